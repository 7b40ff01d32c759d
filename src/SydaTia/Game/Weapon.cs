/*
 * Empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class Weapon : MonoBehaviour
    {
        
    }
}
