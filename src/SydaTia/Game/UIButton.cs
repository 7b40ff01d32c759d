/*
 * While the object is enabled, a listener on its Button plays the chosen sound on each click. Each
 * frame, Update swings the scale or the local x position on a sine wave around the pose that
 * ChangeBtnAnimeState captured.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Sits beside a Button: plays m_SoundType on each click and an idle animation (pulse or
    /// shake) chosen with ChangeBtnAnimeState.
    /// </summary>
    public class UIButton : MonoBehaviour
    {
        /// <summary>
        /// At 6 radians per second, one full swing takes about 1.05 s. A pulse stays within ±5% of
        /// the rest scale, and a shake stays within ±5 local units on x.
        /// </summary>
        private const float ANIME_SPEED = 6f;
        private const float SCALE_RANGE = 0.05f;
        private const float SHAKE_RANGE = 5f;

        public SoundType m_SoundType = SoundType.None;

        private ButtonAnimeType m_AnimeType = ButtonAnimeType.None;
        private Vector3 m_StartScale;
        private Vector3 m_StartPosition;
        private float m_AnimeTime;

        /// <summary>
        /// Adding the listener here and removing it in OnDisable keeps one listener per enable, so
        /// a button that is re-enabled still plays its sound once per click.
        /// </summary>
        private void OnEnable()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnDisable()
        {
            GetComponent<Button>().onClick.RemoveListener(OnClick);
        }

        public void ChangeBtnAnimeState(ButtonAnimeType animeType)
        {
            // Puts the button back where the last animation found it before the new one starts.
            if (m_AnimeType != ButtonAnimeType.None)
            {
                transform.localScale = m_StartScale;
                transform.localPosition = m_StartPosition;
            }
            m_AnimeType = animeType;
            // The rest pose is read after the restore, and time restarts at 0, where the sine is
            // 0, so the new animation starts without a jump.
            m_StartScale = transform.localScale;
            m_StartPosition = transform.localPosition;
            m_AnimeTime = 0;
        }

        private void Update()
        {
            m_AnimeTime += Time.deltaTime;
            float wave = Mathf.Sin(m_AnimeTime * ANIME_SPEED);
            if (m_AnimeType == ButtonAnimeType.Scale)
            {
                // At m_AnimeTime of about 0.26 s the wave is sin(1.57) ≈ 1, so the scale reaches
                // 1.05 times the rest scale.
                transform.localScale = m_StartScale * (1 + SCALE_RANGE * wave);
            }
            else if (m_AnimeType == ButtonAnimeType.Shake)
            {
                transform.localPosition = m_StartPosition + new Vector3(SHAKE_RANGE * wave, 0, 0);
            }
        }

        private void OnClick()
        {
            if (m_SoundType != SoundType.None)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(m_SoundType.ToString());
            }
        }
    }
}
