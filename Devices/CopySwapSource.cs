/*
 * Sends source-memory copy, swap and undo requests, plus a copy to another source-memory bus.
 * Unlike the other variants, it uses its own builder so that format, both source IDs and the
 * delimiter byte reach the item. Each public method builds one item and issues it as a copy/swap
 * event on this object's DID, using the event ID and timeout from the base class.
 */
using System;
using CplClient;
using System.Net;

namespace Devices
{
    public class CopySwapSource : CopySwapBase
    {
        public CopySwapSource(string Name, CplClient.E_DID DID) : base(Name, DID) { }


        /// <summary>
        /// Takes the same arguments and builds the same payload as Copy, differing only in the
        /// command code sent.
        /// </summary>
        public void CopyAnotherSrcMemBus(E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int format, int option, int srcMemDelimeter)
        {
            CopySwapItem item = this.CreateCopySwapSrcMemItem(
                eCopySwapAction.CPL_COPYSWAP_COPY_ANOTHER_SRCMEM_BUS,
                srcDevice,
                destDevice,
                srcSourceID,
                destSourceID,
                srcAction,
                destAction,
                format,
                option,
                srcMemDelimeter);

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }


        /// <summary>
        /// No argument is validated here. Out-of-range values surface as OverflowException from the
        /// builder before the command call is reached.
        /// </summary>
        public void Copy(E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int format, int option, int srcMemDelimeter)
        {


            CopySwapItem item = this.CreateCopySwapSrcMemItem(
                eCopySwapAction.CPL_COPYSWAP_COPY,
                srcDevice,
                destDevice,
                srcSourceID,
                destSourceID,
                srcAction,
                destAction,
                format,
                option,
                srcMemDelimeter);

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Swap(E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int format, int option, int srcMemDelimeter)
        {

            CopySwapItem item = this.CreateCopySwapSrcMemItem(
                eCopySwapAction.CPL_COPYSWAP_SWAP,
                srcDevice,
                destDevice,
                srcSourceID,
                destSourceID,
                srcAction,
                destAction,
                format,
                option,
                srcMemDelimeter);

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Undo(E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int format, int option, int srcMemDelimeter)
        {

            CopySwapItem item = this.CreateCopySwapSrcMemItem(
                eCopySwapAction.CPL_COPYSWAP_UNDO,
                srcDevice,
                destDevice,
                srcSourceID,
                destSourceID,
                srcAction,
                destAction,
                format,
                option,
                srcMemDelimeter);

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        /// <summary>
        /// Unlike the base helper, this sets nFormat from the caller and carries both source IDs as
        /// network-order Int32 values. The delimiter is a single byte, so it needs no swap. Format
        /// and delimiter must lie in 0 to 255 for Convert.ToByte, so a format of 256 throws
        /// OverflowException. Actions and option must fit Int16. For example, srcSourceID 2 becomes
        /// 0x00000002 and is stored as 0x02000000 on a little-endian host.
        /// </summary>
        private CopySwapItem CreateCopySwapSrcMemItem(eCopySwapAction action, E_DID srcDevice, E_DID destDevice, int srcSourceID, int destSourceID, int srcAction, int destAction, int format, int option, int srcMemDelimeter)
        {
            return new CopySwapItem
            {
                nFormat = Convert.ToByte(format),
                nCommand = Convert.ToByte(action),
                nOption = IPAddress.HostToNetworkOrder(Convert.ToInt16(option)),
                lSrcDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(srcDevice)),
                lDestDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(destDevice)),
                SrcSourceID = IPAddress.HostToNetworkOrder(Convert.ToInt32(srcSourceID)),
                DestSourceID = IPAddress.HostToNetworkOrder(Convert.ToInt32(destSourceID)),
                SrcAction = IPAddress.HostToNetworkOrder(Convert.ToInt16(srcAction)),
                DestAction = IPAddress.HostToNetworkOrder(Convert.ToInt16(destAction)),
                SrcMemDelimeter = Convert.ToByte(srcMemDelimeter)
            };
        }
    }
}
