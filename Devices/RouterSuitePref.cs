/*
 * Device wrapper exposing one State property by parameter ID, built with the two-argument
 * DeviceBase constructor.
 */
using CplClient;

using Devices.CplParameters;

namespace Devices
{
	public class RouterSuitePref : DeviceBase
    {
        public RouterSuitePref(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

		public IProperty ProtectionLevel
		{
			get
			{
				return this.State[(E_PID)4908];
			}
		}
	}
}
