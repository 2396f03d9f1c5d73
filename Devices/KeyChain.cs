/*
 * Device wrapper that exposes one property, the ME combination, read from the inherited State by
 * parameter ID.
 */
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class KeyChain : DeviceBase
    {
        public KeyChain(string Name, E_DID DID) : base(Name, DID) { }

        public IProperty MEKeyChain
        {
            get { return State[E_PID.PID_DevCmd_MECombination]; }
        }
    }
}
