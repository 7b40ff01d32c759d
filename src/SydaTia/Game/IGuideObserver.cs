/*
 * Notified to set up objects for the current guide step and on step changes.
 */
namespace SydaTia.Game
{
    public interface IGuideObserver
    {
        void InitObjectByGuideStep();
        void OnGuideStepChanged();
    }
}
