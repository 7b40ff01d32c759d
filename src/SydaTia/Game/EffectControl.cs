using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Plays the UI effects panels ask for: coins or food that show at a button (or the screen
    /// centre) and vanish after their time.
    /// </summary>
    public class EffectControl : TMonoSingleton<EffectControl>
    {
        private const float EFFECT_TIME = 1f;

        private GameObject m_MoneyEffectPrefab;
        private GameObject m_FoodEffectPrefab;

        public void InitMgr()
        {
            m_MoneyEffectPrefab = Resources.Load("UIEffect/UIMoneyEffect") as GameObject;
            m_FoodEffectPrefab = Resources.Load("UIEffect/UIFoodEffect") as GameObject;
        }

        /// <summary>
        /// count coins float from the origin (the screen centre when null) for time seconds.
        /// </summary>
        public void PlayMoneyFloatEffect(int count, Transform origin = null, float time = EFFECT_TIME)
        {
            for (int i = 0; i < count; i++)
            {
                PlayEffect(m_MoneyEffectPrefab, origin, time);
            }
        }

        public void PlayUIMoneyEffect(Transform origin)
        {
            PlayEffect(m_MoneyEffectPrefab, origin, EFFECT_TIME);
        }

        public void PlayUIFoodEffect(Transform origin)
        {
            PlayEffect(m_FoodEffectPrefab, origin, EFFECT_TIME);
        }

        private void PlayEffect(GameObject prefab, Transform origin, float time)
        {
            GameObject effect = Instantiate(prefab, transform);
            if (origin != null)
            {
                effect.transform.position = origin.position;
            }
            Destroy(effect, time);
        }
    }
}
