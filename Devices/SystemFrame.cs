/*
 * Frame-level system device exposing only NetworkConfigPanelName from its State.
 */
using System;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SystemFrame : DeviceBase
    {
        public SystemFrame(String Name, E_DID DID) : base(Name, DID) { }
        public IProperty NetworkConfigPanelName { get { return State[SystemFrameProperties.NetworkConfigPanelName]; } }
    }
}
