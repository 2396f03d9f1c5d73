/*
 * Wraps a partition transition wipe device, exposing its wipe transition source from the inherited
 * state and a PointOfUse built in the constructor over that same DID and state.
 */
using Devices.CplParameters;

namespace Devices
{
    public class PartitionTransitionWipe : DeviceBase
    {
        private PointOfUse pointOfUse; 

        public PointOfUse POU
        {
            get { return pointOfUse; }
        }

        public IProperty WipeTransitionSource
        {
            get { return State[CplClient.E_PID.CXPID_DPM_PB_TRANS_WIPE_MIX_OF_WIPE_MATTE_TRANS_SOURCE]; }
        }

        public PartitionTransitionWipe(string Name, CplClient.E_DID DID)
            : base(Name, DID)
        {
            pointOfUse = new PointOfUse(this.DID, State);
        }
    }
}
