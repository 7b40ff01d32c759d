using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The input module of the module host. The game reads keys through Input and touches through
    /// EasyTouch's static events, so the module has nothing to set up.
    /// </summary>
    public class InputModule : MonoBehaviour
    {
    }
}
