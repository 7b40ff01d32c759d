/*
 * Lazily loads four shared materials from Resources, using paths from Define. Each is cached in a
 * static field, so later reads return the same instance. A getter loads again while its field is
 * still null. A missing asset, or one that is not a Material (the as cast yields null), makes
 * every read call Resources.Load again and return null.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class BlackBox
    {
        static Material m_EnemyNormalMat;
        public static Material EnemyNormalMat {
            get {
                // Unity's overloaded == also treats a destroyed material as null, so a destroyed
                // cached material is loaded again here.
                if (m_EnemyNormalMat == null)
                {
                    m_EnemyNormalMat = Resources.Load(Define.MAT_ENEMY_NORMAL) as Material;
                }
                return m_EnemyNormalMat;
            }
        }

        static Material m_OurNormalMat;
        public static Material OurNormalMat {
            get {
                if (m_OurNormalMat == null)
                {
                    m_OurNormalMat = Resources.Load(Define.MAT_OUR_NORMAL) as Material;
                }
                return m_OurNormalMat;
            }
        }

        static Material m_ReinforcementsMat;
        public static Material ReinforcementsMat {
            get {
                if (m_ReinforcementsMat == null)
                {
                    m_ReinforcementsMat = Resources.Load(Define.MAT_OUR_REINFORCEMENTS) as Material;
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
                    m_HelmetMat = Resources.Load(Define.MAT_HELMET) as Material;
                }
                return m_HelmetMat;
            }
        }
    }
}
