/*
 * Physical assignment list for the auxiliary background generator device ID, subscribed as list
 * number 1.
 */
using CplClient;
using Devices.CplList;

namespace Devices.ResourceAcquisition
{
    public class BackgroundGeneratorAssignmentList : PhysicalResourceAssignmentList
    {
        public BackgroundGeneratorAssignmentList()
            : base(E_DID.DID_AUX_BACKGROUND_GEN, 1)
        {

        }
    }
}
