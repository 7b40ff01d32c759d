using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The common resources module of the module host. Every asset the game uses is loaded where it
    /// is used (loaders, Resources, ResLoader), so the module has nothing to load.
    /// </summary>
    public class CommonResModule : MonoBehaviour
    {
    }
}
