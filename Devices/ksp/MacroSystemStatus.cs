/*
 * Macro system state: stopped, playing or recording, pinned to 0, 1 and 2.
 */
namespace Devices.ksp
{
    public enum MacroSystemStatus
    {
        Stopped = 0,
        Playing = 1,
        Recording = 2
    }
}
