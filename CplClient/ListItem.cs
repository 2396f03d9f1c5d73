namespace CplClient
{
    /// <summary>
    /// Holds five values set and read through plain properties; no setter checks or converts its
    /// input, so any value, null for Value included, is stored as given.
    /// </summary>
    public class ListItem
    {
        /// <summary>
        /// Until assigned, each numeric backing field reads as zero and Value_t as null, so a new
        /// instance reports zero for every number.
        /// </summary>
        private uint ItemHandle_t;
        private ushort ItemSize_t;
        private ushort ItemStatus_t;
        private uint NewDataHandle_t;
        private string Value_t;

        #region properties
        public uint ItemHandle
        {
            get
            {
                return ItemHandle_t;
            }
            set
            {
                ItemHandle_t = value;
            }
        }

        public ushort ItemSize
        {
            get
            {
                return ItemSize_t;
            }
            set
            {
                ItemSize_t = value;
            }
        }

        public ushort ItemStatus
        {
            get
            {
                return ItemStatus_t;
            }
            set
            {
                ItemStatus_t = value;
            }
        }
        public uint NewDataHandle
        {
            get
            {
                return NewDataHandle_t;
            }
            set
            {
                NewDataHandle_t = value;
            }
        }
        /// <summary>
        /// Returns null for an instance whose Value was never set, so callers must handle that
        /// case.
        /// </summary>
        public string Value
        {
            get
            {
                return Value_t;
            }
            set
            {
                Value_t = value;
            }
        }
        #endregion
    }
}
