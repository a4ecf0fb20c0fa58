using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public sealed class UIAudioManager
    {
        private const string Bundle = "audios/ui";

        private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        private AudioSource source;

        public void PlayAudio(string name)
        {
            if (clips.TryGetValue(name, out var clip))
            {
                Play(clip);
                return;
            }
            AssetLoader.Load(new AssetID(Bundle, name), asset =>
            {
                var loaded = asset as AudioClip;
                if (loaded == null)
                {
                    Debug.LogWarning("No UI audio named " + name);
                    return;
                }
                clips[name] = loaded;
                Play(loaded);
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
