/*
 * Categories of state events, numbered 0 to 10 by position.
 */
namespace Devices.ksp
{
    public enum CPLStateEventType
    {
        None,
        EMEM,
        Macro,
        ME,
        CrossBar,
        KeyState,
        Transition,
        Config,
        System,
        Aux,
        Initialize
    }
}
