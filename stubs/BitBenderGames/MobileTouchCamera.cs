// Stand-in for Mobile Touch Camera (BitBenderGames): the touch pan/zoom controller of the main camera.
using UnityEngine;

namespace BitBenderGames
{
    /// <summary>
    /// There is no touch screen to pan or zoom with, so the camera stays where it is placed.
    /// </summary>
    public class MobileTouchCamera : MonoBehaviour
    {
        public void Init()
        {
        }
    }
}
