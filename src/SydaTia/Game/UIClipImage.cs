using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The clear window of the guide's clip mask: it sits over the target with the given size.
    /// </summary>
    public class UIClipImage : Image
    {
        public void ShowClip(RectTransform target, float clipSize, Vector3 offset)
        {
            RectTransform rt = this.rectTransform();
            rt.position = target.position + offset;
            rt.sizeDelta = new Vector2(clipSize, clipSize);
        }
    }
}
