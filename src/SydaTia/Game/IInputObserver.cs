/*
 * Receives EasyTouch gestures: touch start, down, up, swipe, long tap, and drag flagged when the
 * touch began on UI.
 */
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    public interface IInputObserver 
    {
        void On_TouchStart(Gesture gesture);
        void On_TouchDown(Gesture gesture);
        void On_TouchUp(Gesture gesture);
        void On_Swipe(Gesture gesture);
        void On_Drag(Gesture gesture, bool isTouchStartFromUI);
        void On_LongTap(Gesture gesture);
    }
}
