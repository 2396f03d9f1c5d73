/*
 * Global system device whose properties report physical ME and EDPM presence, SystemActiveEDPMs,
 * per-suite logical EDPM values and the multi-preview option, all read from state shared through
 * the global factory.
 */
using System;
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    public class Sys_Global : DeviceBase
    {
        /// <summary>
        /// Fixed DID 0x1000001; SystemSwitcher_Global uses the same number, so both call the global
        /// factory's Find with the same DID.
        /// </summary>
        public Sys_Global() : base("System_Global", (E_DID)0x1000001) { }

        protected override DeviceState CreateDeviceState()
        {
            try
            {
                // Looks up shared state rather than creating it; any exception is logged and null
                // is returned as the state.
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        public IProperty PhysicalME1Present { get { return State[Sys_GlobalProperties.PhysicalME1Present]; } }
        public IProperty PhysicalME2Present { get { return State[Sys_GlobalProperties.PhysicalME2Present]; } }
        public IProperty PhysicalME3Present { get { return State[Sys_GlobalProperties.PhysicalME3Present]; } }
        public IProperty PhysicalME4Present { get { return State[Sys_GlobalProperties.PhysicalME4Present]; } }
        public IProperty PhysicalEDPM1Present { get { return State[Sys_GlobalProperties.PhysicalEDPM1Present]; } }

        public IProperty SystemActiveEDPMs { get { return State[Sys_GlobalProperties.SystemActiveEDPMs]; } }

        public IProperty LogicalEDPMAcquiredSuite1 { get { return State[Sys_GlobalProperties.LogicalEDPMAcquiredSuite1]; } }
        public IProperty LogicalEDPMAcquiredSuite2 { get { return State[Sys_GlobalProperties.LogicalEDPMAcquiredSuite2]; } }

        public IProperty MultiPvwOptionAvailable { get { return State[Sys_GlobalProperties.MultiPvwOptionAvailable]; } }
    }
}
