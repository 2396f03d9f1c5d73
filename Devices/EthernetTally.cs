/*
 * Exposes an Ethernet tally device's enabled flag, connection and subscription states, IP address,
 * app name and app version as IProperty objects. Each getter reads through State, which subscribes
 * its parameter on first read.
 */
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class EthernetTally : DeviceBase
    {
        public EthernetTally(string Name, CplClient.E_DID DID)
            : base(Name, DID)
        {
        }
        public IProperty ETallyEnabled
		{
			get{return State[E_PID.PIDCpl2_ETally_Enabled];}
		}
        public IProperty ETallyConnectionState
		{
			get{return State[E_PID.PIDCpl2_ETally_ConnectionState];}
		}
        public IProperty ETallySubscriptionState
		{
			get{return State[E_PID.PIDCpl2_ETally_SubscriptionState];}
		}
        public IProperty ETallyIpAddress
		{
			// Only the IpAddress0 parameter is exposed as the address.
			get{return State[E_PID.PIDCpl2_ETally_IpAddress0];}
		}
        public IProperty ETallyAppName
		{
			get{return State[E_PID.PIDCpl2_ETally_AppName];}
		}
        public IProperty ETallyAppVersion
		{
			get{return State[E_PID.PIDCpl2_ETally_AppVersion];}
		}
    }
}
