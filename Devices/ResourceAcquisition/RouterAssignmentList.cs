/*
 * Physical-resource assignment list for router sources, built from the encoded router-source DID
 * and the value 1.
 */
using Devices;

namespace Devices.ResourceAcquisition
{
	public class RouterAssignmentList : PhysicalResourceAssignmentList
    {
		public RouterAssignmentList() : base(CPLHelper.EncodeDIDRouterSource(), 1)
		{}
	}
}
