/*
 * Global system configuration device that reuses shared state from the global factory and exposes
 * suite-wide settings; Surface_Global subscribes to SuiteDefinitionChangeCount to reset its own
 * state.
 */
using System;
using CplClient;
using Devices.CplParameters;
using Devices.CPLClientDotNet;
using LogNut;

namespace Devices
{
    public class SystemConfig_Global : DeviceBase
    {
        /// <summary>
        /// DID is encoded for SuiteIDType.kSuite0 rather than a numbered suite.
        /// </summary>
        public SystemConfig_Global() : base("SystemConfig_Global", CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0) ) { }

        protected override DeviceState CreateDeviceState()
        {
            try
            {
                // A failed lookup is logged and yields null state.
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        public IProperty MultiSuiteOn { get { return State[SystemConfig_GlobalProperties.MultiSuiteOn]; } }
        public IProperty SuiteName { get { return State[SystemConfig_GlobalProperties.SuiteName]; } }
        /// <summary>
        /// Any change of this value makes Surface_Global call State.Reset.
        /// </summary>
        public IProperty SuiteDefinitionChangeCount { get { return State[SystemConfig_GlobalProperties.SuiteDefinitionChangeCount]; } }
        public IProperty EICLoginRestrictedAccessOn { get { return State[SystemConfig_GlobalProperties.EICLoginRestrictedAccessOn]; } }
        public IProperty ServerControlEnable { get { return State[SystemConfig_GlobalProperties.ServerControlEnable]; } }
        public IProperty ClipStoreIPAddress { get { return State[SystemConfig_GlobalProperties.ClipStoreIPAddress]; } }
    }
}
