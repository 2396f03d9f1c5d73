/*
 * Describes one system node through State properties: its name, suite and control surface numbers,
 * a start and end port, and an IP address.
 */
using System;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SystemNode : DeviceBase
    {
        public SystemNode(String Name, E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// Each getter reads State on every call, so values follow the current device state.
        /// </summary>
        public IProperty NodeName { get { return State[SystemNodeProperties.NodeName]; } }
        public IProperty SuiteNumber { get { return State[SystemNodeProperties.SuiteNumber]; } }
        public IProperty ControlSurfaceNumber { get { return State[SystemNodeProperties.ControlSurfaceNumber]; } }
        public IProperty StartPort { get { return State[SystemNodeProperties.StartPort]; } }
        public IProperty EndPort { get { return State[SystemNodeProperties.EndPort]; } }
        public IProperty IPAddress { get { return State[SystemNodeProperties.IPAddress]; } }
    }
}
