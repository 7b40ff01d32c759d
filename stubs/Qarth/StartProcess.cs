// Stand-in for the Qarth framework (Qarth): the start process, a list of nodes run one after another.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public class ExecuteNode
    {
        internal bool m_Begun;

        public bool isFinish { get; set; }

        public virtual void OnBegin()
        {
        }

        public virtual void OnExecute()
        {
        }
    }

    /// <summary>
    /// InitExechuteContainer runs in Awake. Each frame the current node gets OnBegin once, then
    /// OnExecute until its isFinish is set; the next node starts at once. After the last node,
    /// isFinish is set and onFinish is raised.
    /// </summary>
    public abstract class AbstractStartProcess : MonoBehaviour
    {
        private readonly List<ExecuteNode> m_Nodes = new List<ExecuteNode>();
        private int m_Index;

        public bool isFinish { get; private set; }

        public event Action onFinish;

        protected abstract void InitExechuteContainer();

        protected void Append(ExecuteNode node)
        {
            m_Nodes.Add(node);
        }

        protected virtual void Awake()
        {
            InitExechuteContainer();
        }

        protected virtual void Update()
        {
            if (isFinish)
            {
                return;
            }
            while (m_Index < m_Nodes.Count)
            {
                ExecuteNode node = m_Nodes[m_Index];
                if (!node.m_Begun)
                {
                    node.m_Begun = true;
                    node.OnBegin();
                }
                if (!node.isFinish)
                {
                    node.OnExecute();
                }
                if (!node.isFinish)
                {
                    return;
                }
                m_Index++;
            }
            isFinish = true;
            Log.i("Start process finished");
            onFinish?.Invoke();
        }
    }
}
