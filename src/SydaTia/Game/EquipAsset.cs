/*
 * Plain component that carries an equipment sprite, description text and a stat value.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class EquipAsset : MonoBehaviour
    {
        public Sprite sprite;
        public string description;
        public int yourStats;
    }
}
