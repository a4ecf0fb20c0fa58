/*
 * Bakes a chosen state of each listed Animator into its recorder at 30 frames per second, then
 * scrubs every animator to one shared normalized time each frame, in edit mode as well as play
 * mode. Refresh must run before scrubbing, and Start calls it.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public sealed class AnimatorPlayer : MonoBehaviour
{
	[Serializable]
	private class AnimatorInfo
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private int layerIndex;
		[SerializeField]
		private string stateName;

		private float stateLength;

		internal void Init()
		{
			if (null == animator || null == animator.runtimeAnimatorController || !animator.isActiveAndEnabled)
			{
				return;
			}
			AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
			stateLength = currentAnimatorStateInfo.length;
			// A 2-second state gives (int)(2*30+2) = 62 recorder frames, and the loop below steps
			// through 61 of them at 1/30 s.
			int frameCount = (int)(currentAnimatorStateInfo.length * 30f + 2f);
			animator.Rebind();
			animator.StopPlayback();
			animator.recorderStartTime = 0f;
			animator.StartRecording(frameCount);
			animator.Play(stateName, layerIndex);
			for (int i = 0; i < frameCount - 1; i++)
			{
				animator.Update(1f / 30f);
			}
			animator.StopRecording();
			animator.StartPlayback();
		}

		internal void Update(float normalizedTime)
		{
			if (null == animator || null == animator.runtimeAnimatorController || !animator.isActiveAndEnabled)
			{
				return;
			}
			// Normalized time 0.5 on a 2-second state sets playback to 1 second, and Update(0)
			// then applies that pose without advancing.
			animator.playbackTime = stateLength * normalizedTime;
			animator.Update(0f);
		}
	}

	[SerializeField]
	private AnimatorInfo[] animators;
	[Range(0f, 1f)]
	[SerializeField]
	private float normalizedTime;

	public void Refresh()
	{
		if (animators != null)
		{
			foreach (AnimatorInfo item in animators)
			{
				item.Init();
			}
		}
	}

	private void Start()
	{
		Refresh();
	}

	private void Update()
	{
		if (animators != null)
		{
			foreach (AnimatorInfo item in animators)
			{
				item.Update(normalizedTime);
			}
		}
	}
}
