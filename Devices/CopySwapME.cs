/*
 * Sends copy, swap and undo requests for ME devices, the simplest variant. Each method takes only
 * source and destination devices and fills the action and option fields with zero through the base
 * builder. It then issues the item as a copy/swap event on this object's DID.
 */
using CplClient;

namespace Devices
{
    public class CopySwapME : CopySwapBase
    {
        public CopySwapME(string Name, CplClient.E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// The three methods differ only in the command code. None of them checks its arguments or
        /// returns a result.
        /// </summary>
        public void Copy(E_DID srcDevice, E_DID destDevice)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_COPY,
                srcDevice,
                destDevice,
                0x00,
                0x00,
                0x00
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Swap(E_DID srcDevice, E_DID destDevice)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_SWAP,
                srcDevice,
                destDevice,
                0x00,
                0x00,
                0x00
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Undo(E_DID srcDevice, E_DID destDevice)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_UNDO,
                srcDevice,
                destDevice,
                0x00,
                0x00,
                0x00
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }
    }
}
