/*
 * Event payload pairing a DPMItem with a list-item status. The constructor creates an empty item,
 * so Item starts non-null, and Status keeps the enum's zero value until set.
 */
namespace CplClient
{
    public class DPMItemEventArgs
    {
        public DPMItemEventArgs()
        {
            Item = new DPMItem();
        }

        #region "Class members"
        private DPMItem item;
        private CplClient.E_ListItemStatusStates status;
        #endregion

        #region "Class properties"
        public DPMItem Item
        {
            get { return item; }
            set { item = value; }
        }
        
        public CplClient.E_ListItemStatusStates Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion
    }
}
