using System;
using CplClient;
using Devices.CplList;
using LogNut;

namespace Devices
{
    /// <summary>
    /// The bus linking lists of the bus linking device. The frame keeps every substitution table
    /// as one item of a single list (each item carries its table number, name and defined links),
    /// so the array holds that one list.
    /// </summary>
    public class ListMultipleBusLinking
    {
        /// <summary>
        /// The substitution tables, kept in step with the switcher's bus linking list events.
        /// </summary>
        public class SubstitutionTableList : ObservableListBase<BusLinkingItem>
        {
            public SubstitutionTableList(E_LID lid, E_DID did, E_SubscribeFlags flag)
                : base(lid, did, flag)
            {
                listSub.ReceivedBusLinkingEvent += new CPLListSubscription.ReceivedBusLinkingEventHandler(OnReceivedBusLinkingEvent);
            }

            private void OnReceivedBusLinkingEvent(object sender, BusLinkingEventArgs e)
            {
                try
                {
                    switch (e.Status)
                    {
                        case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                            itemList.Clear();
                            break;

                        case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                            OnListReady();
                            break;

                        case E_ListItemStatusStates.CPL_ITEM_NEW:
                            itemList.Add(e.Item);
                            break;

                        case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                            for (int i = 0; i < itemList.Count; i++)
                            {
                                if (itemList[i].ItemHandle == e.Item.ItemHandle)
                                {
                                    itemList[i] = e.Item;
                                }
                            }
                            break;

                        case E_ListItemStatusStates.CPL_ITEM_DELETE:
                            for (int i = itemList.Count - 1; i >= 0; i--)
                            {
                                if (itemList[i].ItemHandle == e.Item.ItemHandle)
                                {
                                    itemList.RemoveAt(i);
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }
        }

        public SubstitutionTableList[] SubstitutionTableListArray { get; private set; }

        public ListMultipleBusLinking(E_LID lid, E_DID did, E_SubscribeFlags flag)
        {
            SubstitutionTableListArray = new SubstitutionTableList[] { new SubstitutionTableList(lid, did, flag) };
        }
    }
}
