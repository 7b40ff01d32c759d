/*
 * Startup step that logs its name and finishes on its first OnExecute.
 */
using Qarth;

namespace SydaTia.Game
{
	public class LoginNode : ExecuteNode
	{
		public override void OnExecute()
		{
			Log.i("ExecuteNode:" + GetType().Name);

			isFinish = true;
		}
	}
}
