/*
 * Bootstraps the game: Awake logs the type name read from ApplicationMgr.S, then Start destroys
 * the loader's own GameObject.
 */
using Qarth;
using UnityEngine;
namespace SydaTia.Game
{
    public class AppLoader : MonoBehaviour
    {
        /// <summary>
        /// 初始化游戏入口
        /// </summary>
        void Awake()
        {
            Log.i("Init[{0}]", ApplicationMgr.S.GetType().Name);
        }
        /// <summary>
        /// 摧毁自身
        /// </summary>
        void Start()
        {
            // Removes the whole loader object; ApplicationMgr.S was already read in Awake.
            Destroy(gameObject);
        }
    }
}
