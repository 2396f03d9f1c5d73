/*
 * Presents an external-interface device as a set of IProperty getters over the State inherited
 * from DeviceBase. The values cover remote aux panels, control surface number, VTR protocol, DVE
 * type, machine control and device name. Each getter maps one property name to one parameter ID
 * and returns the State entry for it. The class holds no fields of its own, and its constructor
 * does nothing beyond passing the name and device ID to the base.
 */
using LogNut;
using CplClient;
using Devices.CplParameters;


namespace Devices
{
    /// <summary>
    /// External Interfaces object. There is one each for evetything used in the online application
    /// </summary>
    public class ExternalIF : DeviceBase
    {
        public ExternalIF(string Name, CplClient.E_DID DID) : base (Name, DID) 
        { 
        }

        /// <summary>
        /// The Rem prefix does not always carry into the parameter ID. RemAuxPanelType reads
        /// kPIDAuxPanelType, while RemAuxIPAddr and RemAuxConfigured read IDs that keep the prefix.
        /// </summary>
        public IProperty RemAuxPanelType
        {
            get { return State[E_PID.kPIDAuxPanelType]; }
        }

        public IProperty RemAuxPanelNam
        {
            get { return State[E_PID.kPIDAuxPanelNam]; }
        }

        public IProperty RemAuxPanelID
        {
            get { return State[E_PID.kPIDAuxPanelID]; }
        }

        public IProperty RemAuxIPAddr
        {
            get { return State[E_PID.kPIDRemAuxIPAddr]; }
        }

        public IProperty RemDestinationType
        {
            get { return State[E_PID.kPIDDestinationType]; }
        }

        public IProperty RemAuxPanelOnline
        {
            get { return State[E_PID.kPIDAuxPanelOnline]; }
        }

        public IProperty CtrlSurfaceNumber
        {
            get { return State[E_PID.kPIDCtrlSurfaceNumber]; }
        }

        public IProperty RemAuxConfigured
        {
            get { return State[E_PID.kPIDRemAuxConfigured]; }
        }

        public IProperty VtrIfProtocol
        {
            get { return State[E_PID.kPIDVtrIfProtocol]; }
        }

        public IProperty DveType
        {
            get { return State[E_PID.kPIDDveType]; }
        }

        public IProperty MachineControl
        {
            get { return State[E_PID.kPIDMachineControl]; }
        }

        public IProperty DeviceName
        {
            get { return State[E_PID.kPIDDeviceName]; }
        }
    }
}
