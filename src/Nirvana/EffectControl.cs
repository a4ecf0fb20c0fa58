using System;
using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// Plays an effect for its duration, counted in scaled time times PlaybackSpeed, and raises
    /// FinishEvent once when it ends or on the frame after Stop.
    /// </summary>
    public class EffectControl : MonoBehaviour
    {
        [SerializeField, Tooltip("The effect duration in seconds.")]
        private float duration = 1;

        private float elapsed;
        private bool playing;
        private bool stopped;

        public event Action FinishEvent;

        public float PlaybackSpeed { get; set; } = 1;

        public void Play()
        {
            playing = true;
        }

        public void Reset()
        {
            elapsed = 0;
            stopped = false;
        }

        public void Stop()
        {
            stopped = true;
        }

        private void Update()
        {
            if (!playing)
            {
                return;
            }
            elapsed += Time.deltaTime * PlaybackSpeed;
            if (stopped || elapsed >= duration)
            {
                playing = false;
                // The handlers are dropped: a pooled effect gets a new one each time it is reused.
                var finish = FinishEvent;
                FinishEvent = null;
                finish?.Invoke();
            }
        }
    }
}
