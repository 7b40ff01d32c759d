/*
 * Guide step that closes any ad panel, shows a tips panel with localized text and pauses all
 * soldiers. The step finishes when the panel invokes its callback. OnFinish then closes the panel
 * and resumes the soldiers.
 */
using System;

using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class GuideTipsCommand : AbstractGuideCommand
    {
        private string 		m_TipsKey;
        private UnityEngine.Vector3	 		m_Offset;

        /// <summary>
        /// pv[0] is the language-table key, and the optional pv[1] is a string parsed into a
        /// Vector3 offset. Without pv[1] the offset stays zero. An empty array only logs a warning.
        /// </summary>
        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0) {
                Log.w("GuideTipsCommand Init With Invalid Param.");
                return;
            }

            m_TipsKey = (string)pv[0];
            if (pv.Length > 1) {
                m_Offset = Helper.String2Vector3((string)pv[1]);
            }
        }

        protected override void OnStart()
        {
            TSingleton<UIMgrExtend>.S.TryAnimeCloseAdPanel();

            TSingleton<UIMgrExtend>.S.OpenGuideTipsPanel(GetGuideText(m_TipsKey), CallBackMethod, m_Offset);

            TSingleton<SoldierMgr>.S.StopAllSoldierBehave();
        }

        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuideTipsPanel);

            TSingleton<SoldierMgr>.S.ResumeAllSoldierBehave();
        }

        private string[] GetGuideText(string guideKey)
        {
            // Splits the localized text on ';' so each segment becomes one entry of the array
            // passed to the tips panel.
            return TDLanguageTable.Get(guideKey).Split(';');
        }

        private void CallBackMethod()
        {
            FinishStep();
        }
    }
}
