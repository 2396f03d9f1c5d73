/*
 * Physical assignment list for the GPI output map device ID from CPLHelper, list number 1.
 */
using CplClient;
using Devices.CplList;

namespace Devices.ResourceAcquisition
{
    public class GPIOuputAssignmentList : PhysicalResourceAssignmentList
    {
        public GPIOuputAssignmentList()
            : base(CPLHelper.EncodeDIDGPIOutputMap(), 1)
        {

        }
    }
}
