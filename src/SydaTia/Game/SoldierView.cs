/*
 * Drives the visible parts of one soldier: its health bar, shadow, held weapon, skin material and
 * facing. Init resets the view by showing a full health bar, hiding every weapon and assigning
 * shared shadow and batching materials, while the shadow itself only appears one frame after
 * Start. ChangeWeaponByWeaponType stores the weapon type that ChangeWeapon, and later
 * ShowAttachment, use to pick which child object from weaponsList is shown. Loaded materials are
 * cached in fields, so each instance loads its shadow and weapon material from Resources at most
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;
using AnimationInstancing;
using UnityEngine.Events;

namespace SydaTia.Game
{
    public class SoldierView : MonoBehaviour, IEntityView
    {
        public static int s_index = 1;
        
        [SerializeField] private Animator m_Animator;
        public Animator Animator
        {
            get
            {
                return m_Animator;
            }
            set
            {
                m_Animator = value;
            }
        }

        [SerializeField] private NavMeshAgent m_Agent;
        public NavMeshAgent NavMeshAgent
        {
            get
            {
                return m_Agent;
            }
            set
            {
                m_Agent = value;
            }
        }

        [SerializeField] private MeshRenderer m_Shadow;

        [SerializeField] private MeshRenderer m_Weapon;

        [SerializeField] private AnimationInstancing.AnimationInstancing m_AniInstancing;

        public AnimationInstancing.AnimationInstancing AniInstancing
        {
            get
            {
                return m_AniInstancing;
            }
            set
            {
                m_AniInstancing = value;
            }
        }

        [SerializeField] private SkinnedMeshRenderer m_Skin;

        public SkinnedMeshRenderer Skin
        {
            get
            {
                return m_Skin;
            }
            set
            {
                m_Skin = value;
            }
        }

        [SerializeField]
        private List<GameObject> weaponsList;
        private GameObject currentTakeWeapon;



        private IAttackableObj selfIAttackableObj;

        void Awake()
        {
        }

        /// <summary>
        /// Running Start as a coroutine defers the shadow setup by one frame, after which the
        /// shadow is enabled with its local scale replaced by (0.4, 0.4, 0.4).
        /// </summary>
        IEnumerator Start()
        {
            yield return null;
            m_Shadow.transform.localScale = Vector3.one * 0.4f;
            m_Shadow.enabled = true;
        }


        #region sliderProgress

        [SerializeField]
        private BloodController bloodController;


        #endregion

        private bool m_IsShadowMaterialReseted = false;
        private Material m_ShadowMaterial;
        private Material m_WeaponMaterial;
        /// <summary>
        /// 更新血量进度
        /// </summary>
        /// <param name="progress"></param>
        public void UpdateHPProgress(double progress)
        {
            // Without a BloodController the progress value is dropped, and when one is present the
            // value is passed on unchanged, with no clamping here.
            if (bloodController != null)
            {
                bloodController.UpdateHPSlider(progress);
            }
        }

        /// <summary>
        /// Resets the view for reuse. weaponsList must be non-null here, because unlike
        /// ChangeWeapon this loop does not check it.
        /// </summary>
        public void Init()
        {
            if (bloodController != null)
            {
                bloodController.UpdateHPSlider(1.0f);
            }

            for (int i = 0; i < weaponsList.Count; ++i)
            {
                weaponsList[i].SetActive(false);
            }

            // The shadow material is loaded from Resources only on the first Init and reused on
            // later calls.
            if(m_ShadowMaterial == null) 
            {
                m_ShadowMaterial = Resources.Load(Define.PLAYER_SHADOW_MATERIAL) as Material;
            }
            m_Shadow.sharedMaterial = m_ShadowMaterial;

            ChangeNeedDynamicBatchObjMat();
        }

        [SerializeField]
        private List<MeshRenderer> needDynamicBatchObjList = new List<MeshRenderer>();

        [SerializeField]
        private string matName = "";

        /// <summary>
        /// Every listed renderer gets the very same Material asset, which is what lets Unity's
        /// dynamic batching combine them. If loading GameObj/RoadBlockMat/ plus matName returns
        /// nothing, their materials are left as they were.
        /// </summary>
        private void ChangeNeedDynamicBatchObjMat()
        {
            if (needDynamicBatchObjList != null && needDynamicBatchObjList.Count > 0)
            {
                Material m = Resources.Load("GameObj/RoadBlockMat/" + matName) as Material;
                if (m != null)
                {
                    for (int i = 0; i < needDynamicBatchObjList.Count; ++i)
                    {
                        needDynamicBatchObjList[i].sharedMaterial = m;
                    }
                }
            }
        }


        /// <summary>
        /// Re-shows the weapon for the stored type and, when an AniInstancingAttachment component
        /// is present, attaches the m_Weapon object to it. Without that component only the weapon
        /// swap happens.
        /// </summary>
        public void ShowAttachment()
        {
            ChangeWeapon();

            AniInstancingAttachment aniInstancingAttachment = GetComponent<AniInstancingAttachment>();

            if( aniInstancingAttachment != null )
            {
                aniInstancingAttachment.Attach(m_Weapon.gameObject);
            }
        }

        public void SetSelfIAttackableObj(IAttackableObj selfIAttackableObj)
        {
            this.selfIAttackableObj = selfIAttackableObj;
        }

        public IAttackableObj GetSelfIAttackableObj()
        {
            return this.selfIAttackableObj ;
        }


        /// <summary>
        /// Holds the enum's zero value until ChangeWeaponByWeaponType is first called.
        /// </summary>
        WeaponType m_WeaponType;
        public void ChangeWeaponByWeaponType(WeaponType wt)
        {
            m_WeaponType = wt;
            ChangeWeapon();
        }

        /// <summary>
        /// Hides the previously shown weapon first, so at most one entry of weaponsList is active.
        /// The enum's integer value is the list index, so a type with value 2 shows weaponsList[2],
        /// while None, an out-of-range value or a null slot leaves no weapon shown.
        /// </summary>
        void ChangeWeapon()
        {
            if (currentTakeWeapon != null)
            {
                currentTakeWeapon.SetActive(false);
            }
            if(m_WeaponType == WeaponType.None)
                return;
            int index = (int)m_WeaponType;
            if (weaponsList != null && (index >= 0 && index < weaponsList.Count))
            {
                if(weaponsList[index] == null) {return;}
                currentTakeWeapon = weaponsList[index];
                currentTakeWeapon.SetActive(true);
                // The first loaded weapon material is reused for every later weapon, and
                // GetWeaponMatNameByType returns the same path for any type anyway.
                if(m_WeaponMaterial == null){
                    m_WeaponMaterial = Resources.Load(GetWeaponMatNameByType(m_WeaponType)) as Material;
                }
               currentTakeWeapon.GetComponent<MeshRenderer>().sharedMaterial = m_WeaponMaterial; 
            }
        }

        string GetWeaponMatNameByType(WeaponType wt){
            return Define.WEAPON_MAT1;
        }

        public void SetSoldierLookAtSouth()
        {
            // Sets an absolute yaw of 180 degrees, so forward points along world negative Z and
            // any earlier rotation is discarded.
            this.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }


        /// <summary>
        /// Skin types without a case here, or a null material from BlackBox, leave the current skin
        /// untouched.
        /// </summary>
        public void ChangeSoldierSkin(SkinSoldierType skinType)
        {
            if (Skin != null)
            {
                Material m = null;
                switch (skinType)
                {
                    case SkinSoldierType.EnmeyNormal:
                        {
                            m = BlackBox.EnemyNormalMat;
                        }
                        break;
                    case SkinSoldierType.OurNormal:
                        {
                            m = BlackBox.OurNormalMat;
                        }
                        break;
                    case SkinSoldierType.OurReinforcement:
                        {
                            m = BlackBox.ReinforcementsMat;
                        }
                        break;
                }
                if(m == null) { return; }
                Skin.sharedMaterial = m;
            }
        }
    }
}
