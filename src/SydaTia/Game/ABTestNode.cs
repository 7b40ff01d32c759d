/*
 * Startup step that adds an ABTestModule to GameMgr and reports finished once that module's
 * isABLoadFinish flag is true.
 */
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// 初始化时加载AB配置节点
    /// </summary>
    public class ABTestNode : ExecuteNode
    {
        private ABTestModule m_ABTestModule;

        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            m_ABTestModule = GameMgr.S.AddCom<ABTestModule>();
        }

        public override void OnExecute()
        {
            // If AddCom returned null, isFinish is left unchanged.
            if (null != m_ABTestModule)
            {
                isFinish = m_ABTestModule.isABLoadFinish;
            }
        }
    }
}
