using CplClient;
using Devices.CplParameters;

namespace Devices
{
    /// <summary>
    /// CPL-Interface class for the MCD machine control device tree.
    /// MachineCtrlAssignment points to device on router that is responsible
    /// for providing pin names for ALL LANs in the device tree.
    /// 
    /// The device tree contains:
    /// <LIST>
    ///    <LI>- MCD - The machine control device - contains MachineCtrlAssignment and list of Machine Control Mappers (SourceDevices, SinkDevices and MultitapDevices))
    ///       <UL>
    ///         <LI>- MCMI - Machine Control Mapper for inputs</LI>
    ///         <LI>- Node - Contains list of SourceMappings (offset + number of pins)</LI>
    ///         <LI>- MCMO - Machine Control Mapper for outputs</LI>
    ///         <LI>- Node - Contains list of SinkMappings (offset + number of pins)</LI>
    ///         <LI>- MCMM - Machine Control Mapper for multitaps</LI>
    ///         <LI>- Node - Contains list of MultitapMappings (offset + number of pins)</LI>
    ///       </UL>
    /// </LIST>
    /// </summary>
    public class MachineControlDevice : DeviceBase
    {
        /// <summary>
        /// Internal, so only this assembly creates the device tree root.
        /// </summary>
        internal MachineControlDevice(string Name, E_DID DID) : base(Name, DID)
        {
        }
        
        /// <summary>
        /// Device name of other (router) device that is responsible for providing
        /// pin names to all LAN's in this device tree.
        /// </summary>
        public IProperty MachineCtrlAssignment
        {
            // Read from State on every access. It holds the name of the router device that
            // supplies pin names for all LANs in the tree.
            get { return State[E_PID.PID_MCD_MACHINE_CONTROL_ASSIGNMENT]; }
        }
    }

    /// <summary>
    /// CPL-Interface class for machine control device sub-tree.
    /// The machine control device may contain more the one control mapper since devices with
    /// multiple LAN chips will need one control mapper pr LAN chip.
    /// So each control mapper will contain SourceMapping, SinkMapping and MultitapMapping for
    /// each LAN chip on the device. Note that LAN chips are numbered from 1 and up while
    /// arrays of mappings are numbered from 0 and up. If a machine control mapper is not
    /// part of a machine control device then LAN chip number is ignored, and the first
    /// element in the arrays of mappings is taken.
    /// </summary>
    public class MachineControlMapper : DeviceBase
    {
        /// <summary>
        /// Unlike MachineControlDevice, this constructor is public and passes true to DeviceBase.
        /// </summary>
        public MachineControlMapper(string Name, E_DID DID)
            : base(Name, DID, true)
        {
        }

        /// <summary>
        /// Current router device DID to be used when handling pin name queries from other devices.
        /// (DID 0 = Panel itself). NOTE: IPin interface to CurrentDevice will fetch list of pin
        /// names also if the property does not exist in the device.
        /// NOTE: Controlling another device will automatically checkin any previous device name pin list.
        /// </summary>
        public IProperty PanelCurrentDevice
        {
            // DID 0 means the panel itself.
            get { return State[E_PID.PID_MCM_CURRENT_DEVICE]; }
        }

    }
}
