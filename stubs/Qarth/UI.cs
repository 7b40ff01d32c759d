// Stand-in for the Qarth framework (Qarth): the UI manager and panel base classes; panels are placeholders carrying the panel class of their name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    /// <summary>
    /// The framework's own panels.
    /// </summary>
    public enum EngineUI
    {
        MaskPanel,
    }

    /// <summary>
    /// The blocking mask opened under popups.
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
    }

    /// <summary>
    /// Optional: the prefab path of a panel id; without it the id's name is the prefab name.
    /// </summary>
    public static class UIDataTable
    {
        internal static readonly Dictionary<string, string> s_Paths = new Dictionary<string, string>();

        public static void AddPanelData<T>(T uiid, string prefabPath)
        {
            s_Paths[uiid.ToString()] = prefabPath;
        }
    }

    public class UIRoot : MonoBehaviour
    {
        public Camera uiCamera;
    }

    /// <summary>
    /// Callbacks, in order: OnUIInit (first open only), OnPanelOpen(args), OnOpen (first open
    /// only: opening an open panel again hands it the new args); OnClose, BeforDestroy on close,
    /// then the object is destroyed.
    /// </summary>
    public abstract class AbstractPanel : MonoBehaviour
    {
        private bool m_Inited;
        internal bool m_Closed;

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void BeforDestroy()
        {
        }

        internal virtual void DoOpen(object[] args)
        {
            bool opening = !m_Inited;
            if (opening)
            {
                m_Inited = true;
                OnUIInit();
            }
            OnPanelOpen(args);
            if (opening)
            {
                OnOpen();
            }
        }

        internal void DoClose()
        {
            m_Closed = true;
            OnClose();
            BeforDestroy();
        }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        protected Sprite FindSprite(string spriteName)
        {
            return Resources.Load<Sprite>(spriteName);
        }

        /// <summary>
        /// Opens that panel for as long as this panel needs it.
        /// </summary>
        protected void OpenDependPanel<T>(T uiid)
        {
            TMonoSingleton<UIMgr>.S.SetDepend(this, uiid.ToString(), true);
        }

        protected void CloseDependPanel<T>(T uiid)
        {
            TMonoSingleton<UIMgr>.S.SetDepend(this, uiid.ToString(), false);
        }
    }

    /// <summary>
    /// There is no animation: OnPanelShowComplete follows the opening at once, and
    /// HideSelfWithAnim calls OnPanelHideComplete at once.
    /// </summary>
    public abstract class AbstractAnimPanel : AbstractPanel
    {
        protected virtual void OnPanelShowComplete()
        {
        }

        protected virtual void OnPanelHideComplete()
        {
        }

        internal override void DoOpen(object[] args)
        {
            base.DoOpen(args);
            OnPanelShowComplete();
        }

        public void HideSelfWithAnim()
        {
            if (!m_Closed)
            {
                OnPanelHideComplete();
            }
        }
    }

    /// <summary>
    /// Opens a panel by its id (an enum whose member name is the panel's prefab name): the prefab
    /// (a placeholder) must carry the AbstractPanel class of that name, else an error is logged and
    /// nothing opens. Panels are placed under uiRoot.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private UIRoot m_UIRoot;
        private readonly Dictionary<string, AbstractPanel> m_Panels = new Dictionary<string, AbstractPanel>();
        private readonly Dictionary<string, HashSet<AbstractPanel>> m_Depends = new Dictionary<string, HashSet<AbstractPanel>>();
        private readonly HashSet<string> m_Loading = new HashSet<string>();

        public UIRoot uiRoot
        {
            get
            {
                if (m_UIRoot == null)
                {
                    m_UIRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
                    var cam = new GameObject("UICamera");
                    cam.transform.SetParent(m_UIRoot.transform);
                    m_UIRoot.uiCamera = cam.AddComponent<Camera>();
                }
                return m_UIRoot;
            }
        }

        /// <summary>
        /// Opens the panel again with the new args when it is open and returns it; else loads it
        /// (it opens on the next frame) and returns null.
        /// </summary>
        public AbstractPanel OpenPanel<T>(T uiid, params object[] args)
        {
            return Open(uiid.ToString(), null, args);
        }

        /// <summary>
        /// As OpenPanel, then calls listener with the panel.
        /// </summary>
        public AbstractPanel OpenTopPanel<T>(T uiid, Action<AbstractPanel> listener, params object[] args)
        {
            return Open(uiid.ToString(), listener, args);
        }

        /// <summary>
        /// The open panel of that id, or null.
        /// </summary>
        public AbstractPanel FindPanel<T>(T uiid)
        {
            return m_Panels.TryGetValue(uiid.ToString(), out AbstractPanel panel) ? panel : null;
        }

        public void ClosePanelAsUIID<T>(T uiid)
        {
            AbstractPanel panel = FindPanel(uiid);
            if (panel != null)
            {
                ClosePanel(panel);
            }
        }

        public void ClosePanel(AbstractPanel panel)
        {
            if (panel == null || panel.m_Closed)
            {
                return;
            }
            m_Panels.Remove(panel.name);
            Log.i("UIMgr: close {0}", panel.name);
            panel.DoClose();
            Destroy(panel.gameObject);
        }

        // A panel that is not open yet loads like an asset: it opens on the next frame, after the
        // rest of the caller's frame has run.
        private AbstractPanel Open(string name, Action<AbstractPanel> listener, object[] args)
        {
            if (m_Panels.TryGetValue(name, out AbstractPanel panel))
            {
                return Show(panel, listener, args);
            }
            if (m_Loading.Add(name))
            {
                StartCoroutine(Load(name, listener, args));
            }
            return null;
        }

        private IEnumerator Load(string name, Action<AbstractPanel> listener, object[] args)
        {
            yield return null;
            m_Loading.Remove(name);
            GameObject prefab = Resources.Load<GameObject>(UIDataTable.s_Paths.TryGetValue(name, out string path) ? path : name);
            if (prefab == null || prefab.GetComponent<AbstractPanel>() == null)
            {
                Log.e("UIMgr: no panel class {0}, nothing opens", name);
                yield break;
            }
            GameObject go = Instantiate(prefab, uiRoot.transform);
            go.name = name;
            AbstractPanel panel = go.GetComponent<AbstractPanel>();
            m_Panels.Add(name, panel);
            Show(panel, listener, args);
        }

        private AbstractPanel Show(AbstractPanel panel, Action<AbstractPanel> listener, object[] args)
        {
            Log.i("UIMgr: open {0}", panel.name);
            panel.DoOpen(args ?? new object[0]);
            listener?.Invoke(panel);
            return panel;
        }

        internal void SetDepend(AbstractPanel owner, string name, bool need)
        {
            if (!m_Depends.TryGetValue(name, out HashSet<AbstractPanel> owners))
            {
                owners = new HashSet<AbstractPanel>();
                m_Depends.Add(name, owners);
            }
            if (need)
            {
                owners.Add(owner);
                if (!m_Panels.ContainsKey(name))
                {
                    // Owners that close while it loads leave it closed.
                    Open(name, loaded =>
                    {
                        if (owners.Count == 0)
                        {
                            ClosePanel(loaded);
                        }
                    }, null);
                }
            }
            else if (owners.Remove(owner) && owners.Count == 0 && m_Panels.TryGetValue(name, out AbstractPanel panel))
            {
                ClosePanel(panel);
            }
        }
    }

    /// <summary>
    /// The floating message line: logged.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Log.i("FloatMessage: {0}", msg);
        }
    }
}
