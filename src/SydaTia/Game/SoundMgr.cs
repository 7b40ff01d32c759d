/*
 * Starts background music at half volume when initialised. When an enemy camp is occupied, it
 * pauses the music to play a success sound and resumes it when that sound ends. It also holds a
 * timing flag and timer that Reset and StopTiming clear.
 */
using UnityEngine;
using Qarth;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SoundMgr : TSingleton<SoundMgr>, IMgr
    {
        private float time = 15;
        float timer;
        private bool isStartTiming = true;
        /// <summary>
        /// Id returned by PlayBg, used for every later volume, pause and resume call.
        /// </summary>
        private int bgmID;

        public bool IsStartTiming { get => isStartTiming; set => isStartTiming = value; }

        public void Init()
        {
            timer = 0;
            TSingleton<EventSystem>.S.Register(EventID.OnEnemyCampOccupied, OnEnemyCampOccupiedMethod);
            bgmID = (int)TMonoSingleton<AudioMgr>.S.PlayBg("bgm");
            TMonoSingleton<AudioMgr>.S.SetVolume(bgmID, 0.5f);
        }

        private void OnLevelPassMethod(int key, object[] param)
        {
            TMonoSingleton<AudioMgr>.S.Resume(bgmID);
        }

        private void OnEnemyCampOccupiedMethod(int key, object[] param)
        {
            StopTiming();
            TMonoSingleton<AudioMgr>.S.Pause(bgmID);
            TMonoSingleton<AudioMgr>.S.PlaySound(Define.OCCUPY_SUCCESS_SOUND, false, (id) =>
            {
                TMonoSingleton<AudioMgr>.S.Resume(bgmID);
            });
        }

        public void Update()
        {
        }

        /// <summary>
        /// Restores the starting state: timer zero and timing on.
        /// </summary>
        public void Reset()
        {
            timer = 0;
            isStartTiming = true;
        }

        public void StopTiming()
        {
            isStartTiming = false;
            timer = 0;
        }
    }
}
