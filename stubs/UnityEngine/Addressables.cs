// Stand-in for Unity Addressables (UnityEngine.AddressableAssets, UnityEngine.ResourceManagement.AsyncOperations):
// loads finish on the next frame with the same asset Resources.Load answers (a blank placeholder when missing).
using System;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    internal sealed class AsyncOperation<T>
    {
        public T m_Result;
        public bool m_Done;
        public bool m_Instance;
        public event Action<AsyncOperationHandle<T>> m_Completed;

        public void Finish(T result)
        {
            m_Result = result;
            m_Done = true;
            m_Completed?.Invoke(new AsyncOperationHandle<T>(this));
            m_Completed = null;
        }
    }

    public struct AsyncOperationHandle<T>
    {
        internal readonly AsyncOperation<T> m_Op;

        internal AsyncOperationHandle(AsyncOperation<T> op)
        {
            m_Op = op;
        }

        /// <summary>
        /// A released handle stays valid in this stub, whereas Unity makes a handle invalid once it
        /// is released.
        /// </summary>
        public bool IsValid() => m_Op != null;
        public T Result => m_Op == null ? default : m_Op.m_Result;

        // Runs the handler when the load finishes (at once if it already has).
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add
            {
                if (m_Op.m_Done)
                {
                    value(this);
                }
                else
                {
                    m_Op.m_Completed += value;
                }
            }
            remove => m_Op.m_Completed -= value;
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            var op = new AsyncOperation<T>();
            // Here the load never fails and always finishes on the next frame, whereas in Unity an
            // unknown key makes the operation fail.
            EngineHost.NextFrame(() => op.Finish((T)(object)EngineHost.LoadAsset(key.ToString(), typeof(T))));
            return new AsyncOperationHandle<T>(op);
        }

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key)
        {
            var op = new AsyncOperation<GameObject> { m_Instance = true };
            EngineHost.NextFrame(() =>
                op.Finish(Object.Instantiate((GameObject)EngineHost.LoadAsset(key.ToString(), typeof(GameObject)))));
            return new AsyncOperationHandle<GameObject>(op);
        }

        // Releasing an InstantiateAsync handle destroys the instance; loaded assets stay cached.
        public static void Release<T>(AsyncOperationHandle<T> handle)
        {
            if (handle.m_Op != null && handle.m_Op.m_Instance && handle.Result is Object instance)
            {
                Object.Destroy(instance);
            }
        }
    }
}
