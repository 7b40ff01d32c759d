/*
 * Startup step that adds a TableModule and stays unfinished until that module's isTableLoadFinish
 * flag becomes true.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class LoadTableNode : ExecuteNode
	{
		private TableModule m_TableModule;
		public override void OnBegin()
		{
			Log.i("ExecuteNode:" + GetType().Name);

			m_TableModule = GameMgr.S.AddCom<TableModule>();
		}
		public override void OnExecute()
		{
			isFinish = m_TableModule.isTableLoadFinish;
		}

	}
}
