/*
 * Three INavAgent implementations sit behind the controller and the move states. NavAgent2D wraps
 * a PolyNavAgent and forwards its arrival callback, while its speed and update calls do nothing.
 * NavAgent3D wraps a Unity NavMeshAgent and detects arrival itself by polling in Update. It pairs
 * m_IsMoving with a pending callback that SetDestination sets and Stop or arrival clears.
 * NavAgent3D_CantMove ignores every call and reports a zero direction.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{
    public class NavAgent2D : INavAgent
    {
        protected PolyNavAgent m_Agent;

        public NavAgent2D(PolyNavAgent nav)
        {
            m_Agent = nav;
        }
        
        public Vector3 GetMoveDirection()
        {
            return m_Agent.movingDirection;
        }

        public void SetDestination(Vector3 pos, Action callback)
        {
            m_Agent.SetDestination(pos, (bool arrive) => {
                // The callback runs only when PolyNav reports arrival; a false result drops it.
                if (arrive && callback != null) {                    
                    callback();
                }
            });
        }

        public void SetMoveSpeed(float moveSpeed)
        {
          
        }

        public void Stop()
        {
            m_Agent.Stop();
        }

        public void Update()
        {
         
        }
    }
    public class NavAgent3D : INavAgent
    {
        private UnityEngine.AI.NavMeshAgent m_NavMeshAgent;
        private bool m_IsMoving;
        private Action m_MoveCallback;

        //for skin adapter
        private SoldierViewBase soldierView;
        private SoldierCampType campType = SoldierCampType.Enemies;

        public NavAgent3D(
            UnityEngine.AI.NavMeshAgent agent
            , SoldierCampType campType
            , SoldierViewBase soldierView
              )
        {
            m_NavMeshAgent = agent;
            this.campType = campType;
            this.soldierView = soldierView;
        }

        public void Update()
        {
            // Arrival counts once the path is computed and less than 0.5 units remain;
            // remainingDistance is not meaningful while pathPending is true.
            if (m_IsMoving && !m_NavMeshAgent.pathPending && m_NavMeshAgent.remainingDistance<0.5f)
            {
                m_IsMoving = false;
				if(m_MoveCallback != null){
					m_MoveCallback ();
					// Cleared after the call so each callback fires at most once.
					m_MoveCallback = null;
				}
            }
        }

        public Vector3 GetMoveDirection()
        {
            
            // Returns the velocity, so its length is the current speed rather than 1.
            return m_NavMeshAgent.velocity;
        }

        public void SetDestination(Vector3 pos, Action callback)
        {
            // conside the soldier is outside the navmesh
            // check
            if (!m_NavMeshAgent.isOnNavMesh)
            { 
                //teleport it back to the navmesh
                if (campType == SoldierCampType.Enemies)
                {
                    //a hack to teleport it back to the navmesh
                    m_NavMeshAgent.Warp(
                        BattleFieldMgr.S.EnemyGatherPos
                        );
                }
                else
                {
                    m_NavMeshAgent.Warp(
                        OurCampMgr.S.SoldierSpawnPos
                        );
                }

            }

            m_IsMoving = true;
            // Each call replaces any pending callback, so the move states' per-frame calls with
            // null discard a callback set earlier.
            m_MoveCallback = callback;

           
            m_NavMeshAgent.isStopped = false;
            m_NavMeshAgent.SetDestination(pos);
        }

        public void Stop()
        {
            m_IsMoving = false;
            m_MoveCallback = null;
            
            // isStopped is only touched when the agent is on the navmesh and active, so Stop can
            // still be called on a disabled or off-mesh agent.
            if (m_NavMeshAgent.isOnNavMesh && m_NavMeshAgent.isActiveAndEnabled)
            {
                m_NavMeshAgent.isStopped = true;
            }
        }
        public void SetMoveSpeed(float moveSpeed)
        {
            m_NavMeshAgent.speed = moveSpeed;
        }
    }

    public class NavAgent3D_CantMove : INavAgent
    {
        public NavAgent3D_CantMove()
        {
            
        }
        public Vector3 GetMoveDirection()
        {
            return Vector3.zero;
        }

        public void SetDestination(Vector3 pos, Action callback)
        {

        }
        public void SetMoveSpeed(float moveSpeed)
        {

        }
        public void Stop()
        {
        }

        public void Update()
        {
        
        }
    }
}
