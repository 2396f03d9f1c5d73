/*
 * Holds one acquire-ME entry filled by AssignFrom from a CplClient.AcquireMEItem; outside code can
 * only read the properties, and the six keyer values live in an array owned by the object.
 */
using System;
using CplClient;
using Devices.CPLClientDotNet;

namespace Devices
{
    public class MEAcquireResourceItem
    {
        #region Public Properties
        public UInt32 ItemHandle { get; private set; }
        public E_DID LogicalMEID { get; private set; }
        public E_MEincarnation MEAvatar { get; private set; }

        public Int16[] KeyerIncarnations
        {
            get { return keyerIncarnations; }
            // Array.Copy takes exactly six elements, so a shorter array throws ArgumentException
            // and null throws ArgumentNullException; the getter hands out the internal array.
            set { Array.Copy(value, keyerIncarnations, 6); }
        }

        #endregion Public Properties

        internal void AssignFrom(CplClient.AcquireMEItem item)
        {
            this.ItemHandle = item.ItemHandle;
            this.LogicalMEID = (E_DID)item.LogicalMeID;
            this.MEAvatar = (E_MEincarnation)item.MEAvatar;
            this.KeyerIncarnations = item.KeyerIncarnations;
        }

        #region Private Members
        private Int16[] keyerIncarnations = new Int16[6];
        #endregion Private Members
    }
}
