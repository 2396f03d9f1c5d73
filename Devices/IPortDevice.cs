namespace Devices
{
    /// <summary>
    /// Marks a device that is reached through a serial port of the frame (tally, editor, cue
    /// device, external device, remote aux panel). Its port settings come from IPortNumDevice and
    /// IBaudParityDevice.
    /// </summary>
    public interface IPortDevice
    {
    }
}
