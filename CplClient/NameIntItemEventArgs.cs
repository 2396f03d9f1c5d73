/*
 * Event payload pairing a NameIntItem with a list-item status, which keeps the enum's zero value
 * until set.
 */
namespace CplClient
{
    public class NameIntItemEventArgs
    {
        #region "Class members"
        private NameIntItem        item;
        private E_ListItemStatusStates  status;
        #endregion

        #region "Class properties"
        /// <summary>
        /// Property: Item
        /// </summary>
        public NameIntItem Item
        {
            get { return this.item; }
            set { this.item = value; }
        }

        /// <summary>
        /// Property: Status
        /// </summary>
        public E_ListItemStatusStates Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
        #endregion

        public NameIntItemEventArgs()
        {
            // Creates the item up front so that Item is non-null after construction; it becomes
            // null only if a caller later assigns null.
            this.Item = new NameIntItem();
        }
    }
}
