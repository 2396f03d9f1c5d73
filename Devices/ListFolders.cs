/*
 * Uses the shared list handling for the main-list folders list of one device.
 */
namespace Devices
{
    public class ListFolders : ListGeneralItem
    {
        public ListFolders(CplClient.E_DID did, CplClient.E_SubscribeFlags flag)
            : base(CplClient.E_LID.LID_MAIN, did, (ushort)CurrentLists.Folders, flag)
        {

        }

    }
}
