// Stand-in for the Qarth framework (Qarth): plain and MonoBehaviour singletons; both drop their instance on EngineHost.OnReset.
using System;
using UnityEngine;

namespace Qarth
{
    public interface ISingleton
    {
        void OnSingletonInit();
    }

    /// <summary>
    /// S creates the instance on first use (private constructors allowed) and calls OnSingletonInit
    /// when T is an ISingleton.
    /// </summary>
    public class TSingleton<T> : ISingleton where T : class
    {
        private static T s_Instance;

        static TSingleton()
        {
            EngineHost.OnReset += () => s_Instance = null;
        }

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = (T)Activator.CreateInstance(typeof(T), true);
                    (s_Instance as ISingleton)?.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    /// <summary>
    /// Names the object a TMonoSingleton creates, e.g. "[App]/ApplicationMgr": a child of the root "[App]".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TMonoSingletonAttribute : Attribute
    {
        public string path;

        public TMonoSingletonAttribute(string path)
        {
            this.path = path;
        }
    }

    /// <summary>
    /// S answers the instance already in the scene (it registers itself in Awake), else creates its
    /// object, named by TMonoSingletonAttribute or the type name, and adds T.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour, ISingleton where T : MonoBehaviour
    {
        private static T s_Instance;

        static TMonoSingleton()
        {
            EngineHost.OnReset += () => s_Instance = null;
        }

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    var attr = (TMonoSingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TMonoSingletonAttribute));
                    string[] names = (attr != null ? attr.path : typeof(T).Name).Split('/');
                    Transform parent = null;
                    for (int i = 0; i < names.Length - 1; ++i)
                    {
                        GameObject node = parent == null ? GameObject.Find(names[i]) : parent.Find(names[i])?.gameObject;
                        if (node == null)
                        {
                            node = new GameObject(names[i]);
                            node.transform.SetParent(parent);
                        }
                        parent = node.transform;
                    }
                    var go = new GameObject(names[names.Length - 1]);
                    go.transform.SetParent(parent);
                    T com = go.AddComponent<T>();
                    if (s_Instance == null)
                    {
                        s_Instance = com;
                    }
                }
                return s_Instance;
            }
        }

        protected virtual void Awake()
        {
            if (s_Instance == null)
            {
                s_Instance = this as T;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
