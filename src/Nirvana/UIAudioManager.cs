/*
 * PlayAudio loads "audios/ui/" + name through an AssetPool, which keeps the clip for later calls,
 * and plays it on one AudioSource made on first use. A missing clip logs a warning and plays
 * nothing; each play replaces the source's clip, so it cuts off the one before.
 */
using UnityEngine;

namespace Nirvana
{
    public sealed class UIAudioManager
    {
        private const string Bundle = "audios/ui";

        private readonly AssetPool<AudioClip> clips = new AssetPool<AudioClip>();
        private AudioSource source;

        public void PlayAudio(string name)
        {
            clips.Load(new AssetID(Bundle, name), clip =>
            {
                if (clip == null)
                {
                    Debug.LogWarning("No UI audio named " + name);
                    return;
                }
                Play(clip);
            });
        }

        private void Play(AudioClip clip)
        {
            if (source == null)
            {
                source = new GameObject("UIAudio").AddComponent<AudioSource>();
            }
            source.clip = clip;
            source.Play();
        }
    }
}
