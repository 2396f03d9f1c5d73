/*
 * Sends copy and undo requests for timeline devices; no swap is offered. Its private builder
 * carries source IDs like the source-memory variant, but keeps format at zero and sets no
 * delimiter. Each public method issues the built item as a copy/swap event on this object's DID
 * with the shared timeout.
 */
using System;
using CplClient;
using System.Net;

namespace Devices
{
    public class CopySwapTimeline : CopySwapBase
    {
        public CopySwapTimeline(string Name, CplClient.E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// Copy and Undo share one argument list and differ only in the command code passed to the
        /// builder.
        /// </summary>
        public void Copy(E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int option)
        {
            CopySwapItem item = CreateCopySwapTimelineItem(
                eCopySwapAction.CPL_COPYSWAP_COPY,
                srcDevice,
                destDevice,
                srcSourceID,
                destSourceID,
                srcAction,
                destAction,
                option);

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Undo(E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int option)
        {
            CopySwapItem item = CreateCopySwapTimelineItem(
                eCopySwapAction.CPL_COPYSWAP_UNDO,
                srcDevice,
                destDevice,
                srcSourceID,
                destSourceID,
                srcAction,
                destAction,
                option);

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        /// <summary>
        /// Source and destination IDs are narrowed to Int32, and actions and option to Int16,
        /// before conversion to network order. An option of 70000 therefore throws
        /// OverflowException rather than wrapping. The zero format is written as is, since a single
        /// byte has no byte order.
        /// </summary>
        private CopySwapItem CreateCopySwapTimelineItem(eCopySwapAction action, E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int option)
        {
            return new CopySwapItem
            {
                nFormat = 0x00,
                nCommand = Convert.ToByte(action),
                nOption = IPAddress.HostToNetworkOrder(Convert.ToInt16(option)),
                lSrcDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(srcDevice)),
                lDestDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(destDevice)),
                SrcSourceID = IPAddress.HostToNetworkOrder(Convert.ToInt32(srcSourceID)),
                DestSourceID = IPAddress.HostToNetworkOrder(Convert.ToInt32(destSourceID)),
                SrcAction = IPAddress.HostToNetworkOrder(Convert.ToInt16(srcAction)),
                DestAction = IPAddress.HostToNetworkOrder(Convert.ToInt16(destAction))
            };
        }
    }
}
