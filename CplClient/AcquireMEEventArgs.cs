/*
 * Defines a mutable record for one ME acquisition list item and an event-argument wrapper that
 * pairs such an item with a list-item status. The wrapper's constructor creates an empty item, so
 * handlers can fill its properties in place without allocating one. The item's constructor in turn
 * allocates a six-slot keyer array. No property checks the values it is given.
 */
using System;

namespace CplClient
{
    /// <summary>
    /// Class: AcquireMEItem
    /// </summary>
    public class AcquireMEItem
    {
        #region "Class members"
        private UInt32  itemHandle;
        private UInt32  newDataHandle;
        private UInt16  itemStatus;
        private UInt16  itemSize;
        private Int16   logicalMeID;
        private Int16   meAvatar;
        /// <summary>
        /// Stored on its own; nothing ties this count to the length of KeyerIncarnations.
        /// </summary>
        private UInt16  keyerCount;
        /// <summary>
        /// Holds one value per keyer. It starts as a six-element array from the constructor, but
        /// the setter accepts any array, including null or one of another length.
        /// </summary>
        private Int16[] keyerIncarnations;
        #endregion

        #region "Class properties"
        /// <summary>
        /// Property: ItemHandle
        /// </summary>
        public UInt32 ItemHandle
        {
            get { return this.itemHandle; }
            set { this.itemHandle = value; }
        }

        /// <summary>
        /// Property: NewDataHandle
        /// </summary>
        public UInt32 NewDataHandle
        {
            get { return this.newDataHandle; }
            set { this.newDataHandle = value; }
        }
        
        /// <summary>
        /// Property: ItemStatus
        /// </summary>
        public UInt16 ItemStatus
        {
            get { return this.itemStatus; }
            set { this.itemStatus = value; }
        }

        /// <summary>
        /// Property: ItemSize
        /// </summary>
        public UInt16 ItemSize
        {
            get { return this.itemSize; }
            set { this.itemSize = value; }
        }

        /// <summary>
        /// Property: LogicalMeID
        /// </summary>
        public Int16 LogicalMeID
        {
            get { return this.logicalMeID; }
            set { this.logicalMeID = value; }
        }

        /// <summary>
        /// Property: MEAvatar
        /// </summary>
        public Int16 MEAvatar
        {
            get { return this.meAvatar; }
            set { this.meAvatar = value; }
        }

        /// <summary>
        /// Property: KeyerCount
        /// </summary>
        public UInt16 KeyerCount
        {
            get { return this.keyerCount; }
            set { this.keyerCount = value; }
        }

        /// <summary>
        /// Property: KeyerIncarnations
        /// </summary>
        public Int16[] KeyerIncarnations
        {
            get { return this.keyerIncarnations; }
            set { this.keyerIncarnations = value; }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public AcquireMEItem() 
        {
            // Allocating here means a fresh item always has six zeroed entries to index into.
            // Replacing the array through the property skips this size.
            this.KeyerIncarnations = new Int16[6];
        }
    }

    /// <summary>
    /// Class: AcquireMEEventArgs
    /// </summary>
    public class AcquireMEEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AcquireMEEventArgs()
        {
            // Gives every new instance a ready item, so Item is non-null until a caller assigns
            // null through the setter.
            this.Item = new AcquireMEItem();
        }

        #region "Class members"
        private AcquireMEItem           item;
        /// <summary>
        /// Keeps the enum's zero value until Status is set.
        /// </summary>
        private CplClient.E_ListItemStatusStates  status;
        #endregion

        #region "Class properties"
        /// <summary>
        /// Property: Item
        /// </summary>
        public AcquireMEItem Item
        {
            get { return this.item; }
            set { this.item = value; }
        }

        /// <summary>
        /// Property: Status
        /// </summary>
        public CplClient.E_ListItemStatusStates Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
        #endregion
    }
}
