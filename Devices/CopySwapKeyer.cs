/*
 * Sends copy, swap and undo requests for keyer devices. Each method builds an item through the
 * base helper with both action fields zero and the caller's option. It then issues the item as one
 * copy/swap event addressed to this object's own DID, with the shared timeout.
 */
using CplClient;

namespace Devices
{
    public class CopySwapKeyer : CopySwapBase
    {
        public CopySwapKeyer(string Name, CplClient.E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// The source and destination devices travel inside the item, not as the event's target.
        /// The option must fit in Int16, or the builder throws before anything is sent.
        /// </summary>
        public void Copy(E_DID srcDevice, E_DID destDevice, int option)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_COPY,
                srcDevice,
                destDevice,
                0x00,
                0x00,
                option
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Swap(E_DID srcDevice, E_DID destDevice, int option)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_SWAP,
                srcDevice,
                destDevice,
                0x00,
                0x00,
                option
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Undo(E_DID srcDevice, E_DID destDevice, int option)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_UNDO,
                srcDevice,
                destDevice,
                0x00,
                0x00,
                option
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }
    }
}
