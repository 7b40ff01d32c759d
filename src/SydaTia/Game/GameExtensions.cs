using UnityEngine;

namespace SydaTia.Game
{
    public static class GameExtensions
    {
        /// <summary>
        /// The UI world position drawn over a scene position: the scene camera's screen point seen
        /// through the UI camera, on the UI plane (z = 0).
        /// </summary>
        public static Vector3 ScenePosition2UIPosition(Camera sceneCamera, Camera uiCamera, Vector3 scenePos)
        {
            Vector3 screenPos = sceneCamera.WorldToScreenPoint(scenePos);
            Vector3 uiPos = uiCamera.ScreenToWorldPoint(screenPos);
            uiPos.z = 0;
            return uiPos;
        }
    }
}
