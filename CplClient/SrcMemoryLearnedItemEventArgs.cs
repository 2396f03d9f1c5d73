/*
 * Event payload named SourceMemoryLearnedItemEventArgs that pairs a SrcMemoryLearnedItem with a
 * list-item status. Its constructor creates an empty item so Item starts non-null, and Status
 * holds the enum's zero value until set.
 */
namespace CplClient
{
    public class SourceMemoryLearnedItemEventArgs
    {
        public SourceMemoryLearnedItemEventArgs()
        {
            Item = new SrcMemoryLearnedItem();
        }

        #region "Class members"
        private SrcMemoryLearnedItem item;
        private E_ListItemStatusStates status;
        #endregion

        #region "Class properties"
        public SrcMemoryLearnedItem Item
        {
            get { return item; }
            set { item = value; }
        }

        public E_ListItemStatusStates Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion

    }
}
