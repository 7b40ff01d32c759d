/*
 * MonoBehaviour that carries a soldier's visuals and Unity components: animator, NavMeshAgent,
 * shadow, weapon meshes and animation instancing. Factories and controllers reach these through
 * the properties. Init hides every weapon and assigns the shadow material.
 * ChangeWeaponByWeaponType then shows the weaponsList entry whose index equals the weapon enum
 * value. The view also keeps a back-reference to the IAttackableObj the controller registers.
 * Empty virtual hooks let subclasses add helmets, HP bars, skins and batching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AnimationInstancing;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{    
    public class SoldierViewBase : MonoBehaviour,IEntityView
    {
        public static int s_index = 1;
        
        [SerializeField] protected Animator m_Animator;
        [SerializeField] protected NavMeshAgent m_Agent;
        [SerializeField] protected MeshRenderer m_Shadow;
        [SerializeField] protected MeshRenderer m_Weapon;
        [SerializeField] protected AnimationInstancing.AnimationInstancing m_AniInstancing;
        [SerializeField] protected SkinnedMeshRenderer m_Skin;
        
        
        //Weapon
        [SerializeField] private List<GameObject> weaponsList;
        private GameObject currentTakeWeapon;
        
        /// <summary>
        /// Set by the controller's constructor to the controller itself.
        /// </summary>
        private IAttackableObj selfIAttackableObj;//自身IAtackableObj,用于传入Model类
        
        //Customer shadowMat
        private bool m_IsShadowMaterialReseted = false;
        private Material m_ShadowMaterial;
        private Material m_WeaponMaterial;
        
        //Current WeaponType
        private WeaponType m_WeaponType;

        public Animator Animator
        {
            set => m_Animator = value;
            get => m_Animator;
        }
        
        public NavMeshAgent NavMeshAgent
        {
            set=>m_Agent = value;
            get=>m_Agent;
        }

        public AnimationInstancing.AnimationInstancing AniInstancing
        {
            set=>m_AniInstancing = value;
            get=> m_AniInstancing;
        }

        public SkinnedMeshRenderer Skin
        {
            set => m_Skin = value;
            get => m_Skin;
        }
        
        protected virtual IEnumerator Start()
        {
            // Waits one frame, then shrinks the shadow to 0.4 scale and shows it.
            yield return null;
            m_Shadow.transform.localScale = Vector3.one * 0.4f;
            m_Shadow.enabled = true;
        }

        //for extend usage
        public virtual void ShowHelmet()
        {

        }

        //for extend usage
        public virtual void HiddenHelmet()
        {

        }
        
        public virtual void UpdateHPProgress(double progress)
        {
            
        }
        
        public virtual void Init()
        {
            
            //先隐藏所有武器，指定武器留待刷新后再启
            foreach (var wep in weaponsList)
            {
                wep.SetActive(false);
            }

            //刷新材质
            if (m_ShadowMaterial == null)
            {
                // Loaded from Resources once per view and cached for later Init calls.
                m_ShadowMaterial = Resources.Load(Define.PLAYER_SHADOW_MATERIAL) as Material;
            }
            m_Shadow.sharedMaterial = m_ShadowMaterial;
        }

        //for extend usage
        public virtual void ChangeNeedDynamicBatchObjMat()
        {
            
            
        }
        
        public void ShowAttachment()
        {
            // Re-applies the current weapon, then attaches the weapon mesh through the instancing
            // attachment if the object has one.
            ChangeWeapon();
            AniInstancingAttachment attachment = GetComponent<AniInstancingAttachment>();
            if (attachment != null)
            {
                attachment.Attach(m_Weapon.gameObject);
            }
        }

        public void SetSelfIAttackableObj(IAttackableObj selfIAttackableObj)
        {
            this.selfIAttackableObj = selfIAttackableObj;
        }

        public IAttackableObj GetSelfIAttackableObj()
        {
            return selfIAttackableObj;
        }


        public void ChangeWeaponByWeaponType(WeaponType wt)
        {
            m_WeaponType = wt;
            ChangeWeapon();
        }

        private void ChangeWeapon()
        {
            //先隐藏所有已经启用的池元素武器
            if (currentTakeWeapon != null)
            {
                // Hiding the previous weapon first keeps at most one weapon active.
                currentTakeWeapon.SetActive(false);
            }
            // 如果有武器，刷新武器，如果没有，就也没有武器展示
            if (m_WeaponType == WeaponType.None)
            {
                // None leaves the soldier unarmed after the old weapon has been hidden.
                return;
            }
            
            // The enum value is the list index; for example, value 2 shows weaponsList[2], and an
            // index out of range or a null entry leaves no weapon shown.
            int index = (int) m_WeaponType;
            if (weaponsList != null && index >= 0 && index < weaponsList.Count)
            {
                if (weaponsList[index] == null)
                {
                    return;
                }
                
                currentTakeWeapon = weaponsList[index];
                currentTakeWeapon.SetActive(true);
                if (m_WeaponMaterial == null)
                {
                    // Loaded once and cached, so later weapon changes reuse the first material.
                    m_WeaponMaterial = Resources.Load(GetWeaponMatNameByType(m_WeaponType)) as Material;
                }
                currentTakeWeapon.GetComponent<MeshRenderer>().sharedMaterial = m_WeaponMaterial;
            }
        }
        
        //Special For Weapon
        //WeaponType distinguish weapon
        private string GetWeaponMatNameByType(WeaponType wt)
        {
            // Every weapon type maps to the same material constant.
            return Define.WEAPON_MAT1;
        }
        
        public void SetSoldierLookAtSouth()
        {
            // Sets a yaw of 180 degrees around the Y axis.
            transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
        }
        
        public virtual void ChangeSoldierSkin(SkinSoldierType skinType){}
        
    }
}
