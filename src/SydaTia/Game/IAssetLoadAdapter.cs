/*
 * Async loading by name that hands a GameObject to a callback, either instantiated or only loaded.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SydaTia.Game
{
    public interface IAssetLoadAdapter
    {
        void InstantiateAsync(string name, Action<GameObject> callback);
        void LoadAssetAsync(string name, Action<GameObject> callback);
        void Release();
    }
}
