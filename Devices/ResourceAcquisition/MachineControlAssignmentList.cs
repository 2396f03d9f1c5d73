/*
 * Physical assignment list for the machine device ID ORed with DID_ACQUIRE; the caller chooses the
 * list number.
 */
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class MachineControlAssignmentList : PhysicalResourceAssignmentList
    {
        public MachineControlAssignmentList(ushort listNumber)
            : base(CPLHelper.EncodeDIDMachineID() | E_DID.DID_ACQUIRE, listNumber)
        {

        }
    }
}
