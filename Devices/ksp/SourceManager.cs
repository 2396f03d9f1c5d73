/*
 * Keeps a table of source alias items received from a CPL list subscription and answers name and
 * lookup queries against it. The constructor subscribes at once. Each item the subscription
 * delivers with a non-zero handle replaces or adds the entry under its SourceAliasID, and then
 * StateChanged is raised with CPLStateEventType.Config. GetSource scans that table, and
 * GetSourceName picks a display name from an item.
 */
using System;
using System.Collections.Generic;
using CplClient;

namespace Devices.ksp
{
    public class SourceManager
    {
        #region delegates/events

        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        public event StateChangeEvent StateChanged;

        #endregion

        #region private members

        /// <summary>
        /// Keyed by SourceAliasID, so a later item with the same ID overwrites the earlier one.
        /// </summary>
        Dictionary<ushort, SourceAliasItem> sources;
        private CPLClient client;
        private CPLListSubscription subList;

        #endregion

        #region constructror

        public SourceManager(CPLClient client)
        {
            sources = new Dictionary<ushort, SourceAliasItem>();

            this.client = client;
            subList = null;

            // With a null client Subscribe does nothing and the table stays empty.
            Subscribe();
        }

        #endregion

        #region constants

        public const int SourceNothing = 0;
        public const int SourceDelegation = -1;
        public const int SourceShift2nd = -2;
        public const int SourceShift3rd = -3;
        public const int SourceShift4th = -4;

        public const String ButtonText2nd = "2nd";
        public const String ButtonText3rd = "3rd";
        public const String ButtonText4th = "4th";

        #endregion

        #region public static methods

        /// <summary>
        /// Falls back through menu name, nickname, module name and EngSourceName, returning the
        /// first that isn't String.Empty. For example, an item with only the nickname "Cam 1" gives
        /// "Cam 1", and one with all four empty gives its ID as text. A null item gives
        /// String.Empty.
        /// </summary>
        public static String GetSourceName(SourceAliasItem item)
        {
            if (item != null)
            {
                if (item.SourceAliasMenuName != String.Empty)
                    return item.SourceAliasMenuName;

                if (item.SourceAliasNickname != String.Empty)
                    return item.SourceAliasNickname;

                if (item.SourceAliasModuleName != String.Empty)
                    return item.SourceAliasModuleName;

                if (item.EngSourceName != String.Empty)
                    return item.EngSourceName;

                return item.SourceAliasID.ToString();
            }

            return String.Empty;
        }

        #endregion

        #region public methods

        public void Subscribe()
        {
            try
            {
                if (client != null)
                {
                    subList = client.CreateListSubscription();
                    subList.ReceiveSourceAliasEvent += new CPLListSubscription.ReceiveSourceAliasEventHandler(subList_ReceiveSourceAliasEvent);
                    // The handler is attached before the Subscribe call, and any exception from
                    // either is logged rather than thrown.
                    subList.Subscribe(E_LID.SourceAlias, (ushort)1, E_DID.SourceAlias, E_SubscribeFlags.SSUB_RECUR_LIST);
                }
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        public void Unsubscribe()
        {
            try
            {
                // If Subscribe never created subList, this throws and the exception is only
                // logged.
                subList.Unsubscribe();
                subList = null;
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        /// <summary>
        /// Linear scan of the values; since the table is keyed by SourceAliasID, at most one item
        /// matches, and null is returned when none does.
        /// </summary>
        public SourceAliasItem GetSource(uint logicalSourceID)
        {
            foreach (SourceAliasItem item in sources.Values)
            {
                if (item.SourceAliasID == logicalSourceID)
                    return item;
            }

            return null;
        }

        #endregion

        #region cpl handlers

        private void sub_Receive(object sender, EventNameEventArgs e)
        {
        }

        private void subList_ReceiveSourceAliasEvent(object sender, SourceAliasItemEventArgs e)
        {
            try
            {
                // Items with a zero ItemHandle are ignored and raise no event.
                if (e.Item.ItemHandle != 0)
                {
                    if (sources.ContainsKey(e.Item.SourceAliasID))
                        sources[e.Item.SourceAliasID] = e.Item;
                    else
                        sources.Add(e.Item.SourceAliasID, e.Item);

                    if (StateChanged != null)
                        StateChanged(this, CPLStateEventType.Config);
                }
            }
            catch (Exception exc) { LogNut.LogManager.LogException(exc); }
        }

        #endregion
    }
}
