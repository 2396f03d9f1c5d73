/*
 * Keeps the switcher's macro names in two lists. The raw MacroNamesItem entries follow the list
 * events one by one, and the display list of MacroNameItem copies is rebuilt from them only when a
 * list ends. A begin clears the raw list, new items are appended, and modify and delete match
 * items by ItemHandle. Between a begin and its end, the display list still holds the previous full
 * list. A later single modify or delete changes only the raw list until the next end arrives.
 */
using System;
using System.Collections.Generic;

namespace Devices
{
    /// <summary>
    /// Keeps the names of the switcher's macros. The display list is rebuilt when a full list has
    /// arrived, just before ListReady is raised, so ListReady handlers read the new names.
    /// </summary>
    public class ListMacroName : CplList.DispatcherListBase<ListMacroName.MacroNameItem>
    {
        /// <summary>
        /// Raw items as received; modify and delete events change this list, not the display list.
        /// </summary>
        private List<CplClient.MacroNamesItem> macroNamesItemList = new List<CplClient.MacroNamesItem>();

        public class MacroNameItem
        {
            #region Variables
            private ushort macroID;
            private string macroName;
            private string macroPanelName;
            #endregion

            #region VariableProperty
            public ushort MacroID
            {
                get { return macroID; }
                set { macroID = value; }
            }
            public string MacroName
            {
                get { return macroName; }
                set { macroName = value; }
            }
            /// <summary>
            /// The shorter name shown on the panel; empty when the macro has none.
            /// </summary>
            public string MacroPanelName
            {
                get { return macroPanelName; }
                set { macroPanelName = value; }
            }
            #endregion
        }

        public ListMacroName()
            : base(CplClient.E_LID.kLIDListMacroName, CplClient.E_DID.MacroSystem, CplClient.E_SubscribeFlags.kSubscribeFlagsContinuous)
        {
            try
            {
                this.listSub.ReceivedMacroNamesEvent += new CplClient.CPLListSubscription.ReceivedMacroNamesEventHandler(MacroNames_ReceiveEvent);
            }
            catch (Exception e)
            {
                // A failure to attach the handler is only logged; the object is still built but
                // receives no names.
                LogNut.LogManager.LogException(e);
            }
        }

        #region EventHandlers
        private void MacroNames_ReceiveEvent(object sender, CplClient.MacroNamesEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        this.macroNamesItemList.Clear();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // The rebuild must run before OnListReady so that handlers see the new
                        // names; for example, begin, new A, new B, end leaves the display list as
                        // A then B.
                        ProcessMacroNameItem();
                        this.OnListReady();
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_NEW:
                        this.macroNamesItemList.Add(e.Item);
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        for (int i = 0; i < this.macroNamesItemList.Count; i++)
                        {
                            if (this.macroNamesItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                this.macroNamesItemList[i] = e.Item;
                            }
                        }
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // Removes every raw item with the deleted handle; the display list keeps
                        // that name until the next list end.
                        this.macroNamesItemList.RemoveAll(i => i.ItemHandle == e.Item.ItemHandle);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
        #endregion

        #region Methods
        private void ProcessMacroNameItem()
        {
            // The display list is cleared and then refilled in raw-list order, so it holds exactly
            // one copy of each raw item.
            this.itemList.Clear();

            foreach (CplClient.MacroNamesItem item in this.macroNamesItemList)
            {
                MacroNameItem macroNameItem = new MacroNameItem();
                macroNameItem.MacroID = item.MacroID;
                macroNameItem.MacroName = item.macroName;
                macroNameItem.MacroPanelName = item.macroPanelName;

                this.itemList.Add(macroNameItem);
            }
        }
        #endregion
    }
}
