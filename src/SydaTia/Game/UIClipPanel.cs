/*
 * Shows a clip mask around a target UI element by passing args to the child UIClipImage found at
 * init.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class UIClipPanel : AbstractPanel
    {
        private UIClipImage m_ClipImage;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClipImage = GetComponentInChildren<UIClipImage>();
		}

        protected override void OnPanelOpen(params object[] args)
        {
            // The args must hold a Transform with a RectTransform, a float size and a Vector3
            // offset, in that order.
            var targetObj = (Transform)args[0];
            var clipSize = (float)args[1];
            var offset = (Vector3)args[2];
            var rt = targetObj.GetComponent<RectTransform>();
            m_ClipImage.ShowClip(rt, clipSize, offset);
        }
    }
}
