// Stand-in for the Qarth framework (Qarth): the audio manager. There is no sound device: it records and logs what plays.
using System;
using System.Collections.Generic;

namespace Qarth
{
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private int m_NextId;

        /// <summary>
        /// Every sound and music name played, in order.
        /// </summary>
        public readonly List<string> played = new List<string>();

        public override void OnSingletonInit()
        {
            Log.i("AudioMgr: no sound device, sounds are only logged");
        }

        /// <summary>
        /// Records the sound; it ends at once, so the callback (if any) gets the id at once.
        /// </summary>
        public int PlaySound(string name, bool loop = false, Action<int> callback = null)
        {
            int id = Play("sound", name);
            callback?.Invoke(id);
            return id;
        }

        public int PlayBg(string name)
        {
            return Play("music", name);
        }

        public void SetVolume(int id, float volume)
        {
        }

        public void Pause(int id)
        {
        }

        public void Resume(int id)
        {
        }

        private int Play(string kind, string name)
        {
            played.Add(name);
            Log.i("AudioMgr: play {0} {1}", kind, name);
            return ++m_NextId;
        }
    }
}
