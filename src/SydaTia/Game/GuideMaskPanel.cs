/*
 * Declares a panel type that adds nothing to AbstractPanel's behaviour.
 */
using Qarth;
using UnityEngine.UI;
namespace SydaTia.Game
{
	public class GuideMaskPanel : AbstractPanel
	{
	}
}
