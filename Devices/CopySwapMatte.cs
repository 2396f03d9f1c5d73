/*
 * Sends copy, swap and undo requests for matte devices. The caller's source action, destination
 * action and option go straight into the base builder, and the result is issued as a copy/swap
 * event on this object's DID with the shared timeout.
 */
using CplClient;

namespace Devices
{
    public class CopySwapMatte : CopySwapBase
    {
        public CopySwapMatte(string Name, CplClient.E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// All three int arguments are narrowed to Int16 and byte-swapped by the builder. Values
        /// outside -32768 to 32767 throw OverflowException before any request is issued. The three
        /// methods differ only in the command code.
        /// </summary>
        public void Copy(E_DID srcDevice, E_DID destDevice, int srcAction, int destAction, int option)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_COPY,
                srcDevice,
                destDevice,
                srcAction,
                destAction,
                option
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Swap(E_DID srcDevice, E_DID destDevice, int srcAction, int destAction, int option)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_SWAP,
                srcDevice,
                destDevice,
                srcAction,
                destAction,
                option
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }

        public void Undo(E_DID srcDevice, E_DID destDevice, int srcAction, int destAction, int option)
        {

            CopySwapItem item = CreateCopySwapItem(
                eCopySwapAction.CPL_COPYSWAP_UNDO,
                srcDevice,
                destDevice,
                srcAction,
                destAction,
                option
                );

            CPLProvider.Instance.Command.SetEventCopySwap(CopySwapEventID, DID, item, CopySwapTimeout);
        }
    }
}
