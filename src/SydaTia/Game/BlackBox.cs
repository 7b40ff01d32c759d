using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads unit materials from Resources on first access and caches them in static fields.
    /// </summary>
    public class BlackBox
    {
        static Material m_EnemyNormalMat;
        public static Material EnemyNormalMat {
            get {
                // A missing asset, or one that is not a Material, leaves the field null, so every
                // later access tries the load again.
                if (m_EnemyNormalMat == null)
                {
                    // These paths repeat MAT_ENEMY_NORMAL, MAT_OUR_NORMAL, MAT_OUR_REINFORCEMENTS
                    // and MAT_HELMET in Define; change both places together.
                    m_EnemyNormalMat = Resources.Load("GameObj/SoldierMat/EnemySoldierMat") as Material;
                }
                return m_EnemyNormalMat;
            }
        }

        static Material m_OurNormalMat;
        public static Material OurNormalMat {
            get {
                if (m_OurNormalMat == null)
                {
                    m_OurNormalMat = Resources.Load("GameObj/SoldierMat/OurSoldierMat") as Material;
                }
                return m_OurNormalMat;
            }
        }

        static Material m_ReinforcementsMat;
        public static Material ReinforcementsMat {
            get {
                if (m_ReinforcementsMat == null)
                {
                    m_ReinforcementsMat = Resources.Load("GameObj/SoldierMat/ReinforcementsMat") as Material;
                }
                return m_ReinforcementsMat;
            }
        }

        static Material m_HelmetMat;
        public static Material HelmetMat
        {
            get
            {
                if (m_HelmetMat == null)
                {
                    m_HelmetMat = Resources.Load("GameObj/HelmetMat/HelmetMat") as Material;
                }
                return m_HelmetMat;
            }
        }
    }
}
