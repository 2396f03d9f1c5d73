/*
 * Wraps a suite configuration device with a single SuiteName property, read using the
 * SystemConfigSuite1Properties key.
 */
using System;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SystemConfigSuite2 : DeviceBase
    {
        public SystemConfigSuite2(String Name, E_DID DID) : base(Name, DID) { }
        public IProperty SuiteName { get { return State[SystemConfigSuite1Properties.SuiteName]; } }
    }
}
