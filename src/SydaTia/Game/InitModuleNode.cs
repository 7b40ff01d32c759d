/*
 * Startup step that, inside OnBegin, initializes ads, adds four modules to GameMgr, starts the
 * sign system, runs the security check and finishes.
 */
using Qarth;

namespace SydaTia.Game
{
	public class InitModuleNode : ExecuteNode
	{
		public override void OnBegin()
		{
			Log.i("ExecuteNode:" + GetType().Name);

			AdsMgr.S.InitAllAdData();
			GameMgr.S.AddCom<UIDataModule>();
			GameMgr.S.AddCom<InputModule>();
			GameMgr.S.AddCom<CommonResModule>();
			GameMgr.S.AddCom<GuideModule>();
			SignSystem.S.InitSignSystem();
			SecurityMgr.S.DoSecurityChecker();

			isFinish = true;
		}
	}
}
