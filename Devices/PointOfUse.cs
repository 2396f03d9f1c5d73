/*
 * Groups the soft-edge, flip-flop, border and clip and gain settings of a device into one object
 * that holds a DID and a DeviceState handed in by its owner, such as PartitionTransitionWipe. Each
 * property looks its value up in that shared state by parameter id when read, so it reflects
 * whatever the owning device's state holds at that moment.
 */
using Devices.CplParameters;

namespace Devices
{
    public class PointOfUse
    {
        CplClient.E_DID did;
        DeviceState state;

        public CplClient.E_DID DID
        {
            get { return did; }
        }

        public IProperty SoftnessOn
        {
            get { return state[CplClient.E_PID.CXPID_XPOVR_SOFT_EDGE_ON]; }
        }

        public IProperty Direction
        {
            get { return state[CplClient.E_PID.CXPID_XPOVR_SOFT_EDGE_DIRECTION]; }
        }

        public IProperty FlipFlopOn
        {
            get { return state[CplClient.E_PID.CXPID_BKGD_WIPE_FLIP_FLOP]; }
        }

        public IProperty BorderSoftnessSymmetry
        {
            get { return state[CplClient.E_PID.CXPID_BORDER_SOFTNESS_SYMMETRY]; }
        }

        public IProperty BorderOpacity
        {
            get { return state[CplClient.E_PID.CXPID_BORDER_ADJUST_LEV]; }
        }

        public IProperty BorderWidth
        {
            get { return state[CplClient.E_PID.CXPID_BORDER_WIDTH]; }
        }

        public IProperty BorderOn
        {
            get { return state[CplClient.E_PID.CXPID_BORDER_ON]; }
        }

        public IProperty BorderOffset
        {
            get { return state[CplClient.E_PID.CXPID_BORDER_OFFSET_LEV]; }
        }

        public IProperty ClipSize
        {
            get { return state[CplClient.E_PID.CXPID_XPOVR_SSC_CLIP]; }
        }

        public IProperty GainSoftness
        {
            get { return state[CplClient.E_PID.CXPID_XPOVR_SSC_GAIN]; }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create it; State is not checked for null,
        /// and a null state throws only when a property is read.
        /// </summary>
        internal PointOfUse(CplClient.E_DID DID, DeviceState State)
        {
            did = DID;
            state = State;
        }
    }
}
