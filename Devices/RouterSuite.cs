/*
 * Device wrapper for a router suite exposing four properties, each a State entry looked up by a
 * fixed parameter ID. Like RouterSource, it passes true as the third DeviceBase argument.
 */
using CplClient;

using Devices.CplParameters;

namespace Devices
{
	public class RouterSuite : DeviceBase
    {
		public RouterSuite(string Name, E_DID DID) : base(Name, DID, true)
		{}

		public IProperty EnableAllSources
		{
			get
			{
				return this.State[(E_PID)4904];
			}
		}

		public IProperty PreviewRegister
		{
			get
			{
				return this.State[(E_PID)4903];
			}
		}

		public IProperty AutoRecall
		{
			get
			{
				return this.State[(E_PID)5015];
			}
		}

		public IProperty CurRegisterNumber
        {
            get
            {
                return State[(E_PID)5007];
            }
        }
	}
}
