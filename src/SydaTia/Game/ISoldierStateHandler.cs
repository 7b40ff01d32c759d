/*
 * Gives a state handler its state machine and soldier controller.
 */
namespace SydaTia.Game
{
    public interface ISoldierStateHandler
    {
        SoldierStateMachine GetStateMachine();
        ISoldierController GetCtr();
    }
}
