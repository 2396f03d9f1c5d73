using CplClient;


namespace Devices
{
    // Default panel types
    public enum POPType
    {
        /// <summary>
        /// The default pop panel types. The values count up from zero in the order listed.
        /// </summary>
        SPOP,
        DPOP,
        MacroSPOP,
        KnobSPOP
    }

    /// <summary>
    /// Serial port device interface
    /// </summary>
    public interface IPortNumDevice
    {
        /// <summary>
        /// The serial port number, as a live parameter.
        /// </summary>
        IProperty SerialPortNum { get; }
    }


    /// <summary>
    /// Baudrate and parity device interface
    /// </summary>
    public interface IBaudParityDevice
    {
        /// <summary>
        /// Parity and baud rate are separate parameters, so each can be set on its own.
        /// </summary>
        IProperty SerialPortParity { get; }
        IProperty SerialPortBaudrate { get; }
    }

    /// <summary>
    /// Panel device interface
    /// </summary>
    public interface IPanelDevice
    {
        /// <summary>
        /// Workplace, group and module IDs locate the panel.
        /// </summary>
        string Name { get; set; }
        int WorkplaceID { get; set; }
        int GroupID { get; set; }
        int ModuleID { get; set; }
    }

    /// <summary>
    /// Panel color device interface
    /// </summary>
    public interface IPanelColorProperty
    {
        /// <summary>
        /// The panel colour, as a live parameter.
        /// </summary>
        IProperty Color { get; }
    }
}
