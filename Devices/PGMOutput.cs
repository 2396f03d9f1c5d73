/*
 * Represents a program output device whose only exposed setting, Enable, is read from the
 * inherited state by parameter id.
 */
using Devices.CplParameters;

namespace Devices
{
    public class PGMOutput : DeviceBase
    {
        #region constructors
        public PGMOutput(string Name, CplClient.E_DID DID)
            : base(Name, DID)
        {
        }
        #endregion constructors

        public IProperty Enable
        {
            get { return State[CplClient.E_PID.CXPID_PGM_OUTPUT_ENABLE]; }
        }
    }
}
