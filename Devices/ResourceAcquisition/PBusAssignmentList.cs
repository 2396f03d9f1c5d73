/*
 * Physical assignment list for DID_PBUS ORed with DID_ACQUIRE, list number 1.
 */
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class PBusAssignmentList : PhysicalResourceAssignmentList
    {
        public PBusAssignmentList()
            : base(E_DID.DID_PBUS | E_DID.DID_ACQUIRE, 1)
        {

        }
    }
}
