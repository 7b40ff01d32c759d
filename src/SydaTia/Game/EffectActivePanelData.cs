/*
 * Holds what an effect-activation panel needs: background and content image names, title and
 * description text, and optional confirm and close callbacks.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class EffectActivePanelData
    {
        public string bgImageName = string.Empty;

        public string titleText = string.Empty;

        public string descriptionText = string.Empty;

        public string contentImageName = string.Empty;

        public Action confirmCallback = default;

        public Action closeCallback = default;

        /// <summary>
        /// Every field is set from the arguments, so a null passed in replaces the string.Empty
        /// defaults; both callbacks default to null.
        /// </summary>
        public EffectActivePanelData(string bgImageName, string titleText, string descriptionText, 
            string contentImageName, Action confirmCallback = null, Action closeCallback = null)
        {
            this.bgImageName = bgImageName;
            this.titleText = titleText;
            this.descriptionText = descriptionText;
            this.contentImageName = contentImageName;

            this.confirmCallback = confirmCallback;
            this.closeCallback = closeCallback;
        }
    }
}
