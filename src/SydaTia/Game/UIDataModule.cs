using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Registers every UIID panel with the UI data, the member's name being its prefab name.
    /// </summary>
    public class UIDataModule : MonoBehaviour
    {
        private void Awake()
        {
            foreach (UIID uiid in Enum.GetValues(typeof(UIID)))
            {
                UIDataTable.AddPanelData(uiid, uiid.ToString());
            }
        }
    }
}
