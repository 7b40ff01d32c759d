/*
 * Startup step that initializes resources and app config, seeds RandomHelper, and finishes inside
 * OnBegin.
 */
using Qarth;
using System;
using UnityEngine.AddressableAssets;

namespace SydaTia.Game
{
	public class InitEnvironmentNode : ExecuteNode
	{
		public override void OnBegin()
		{
			Log.i("ExecuteNode:" + GetType().Name);

			ResMgr.S.InitResMgr();

			AppConfig.S.InitAppConfig();

			// The long-to-int cast keeps only the low 32 bits, so 4294967297 ticks gives seed 1.
			RandomHelper.seed = (int)DateTime.Now.Ticks;

			isFinish = true;
		}
	}

}
