/*
 * Enums choosing which UI sound category applies and how a controller gives input.
 */
namespace DoozyUI
{
    public enum SoundType
    {
        All,
        UIButtons,
        UIElements
    }

    public enum ControllerInputMode
    {
        None,
        KeyCode,
        VirtualButton
    }
}
