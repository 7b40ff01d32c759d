/*
 * Builds the startup sequence by appending environment, table, module, login and A/B test nodes in
 * that order.
 */
using Qarth;

namespace SydaTia.Game
{
	public class StartProcessModule : AbstractStartProcess
	{
		protected override void InitExechuteContainer()
		{
			Append(new InitEnvironmentNode());
			Append(new LoadTableNode());
			Append(new InitModuleNode());
			Append(new LoginNode());
			Append(new ABTestNode());
		}
	}
}
