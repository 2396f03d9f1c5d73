/*
 * Physical assignment list for logical ME 0's encoded device ID with its low eight bits all set.
 */
using CplClient;
using Devices.CPLClientDotNet;

namespace Devices.ResourceAcquisition
{
    public class MixEffectAssignmentList : PhysicalResourceAssignmentList
    {
        public MixEffectAssignmentList(ushort listNumber)
            : base(CPLHelper.EncodeDIDME(eLogicalMEId.kLogicalME0) | (E_DID)0xFF, listNumber)
        {

        }
    }
}
