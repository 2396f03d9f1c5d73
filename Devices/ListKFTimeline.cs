/*
 * Keeps one timeline's keyframe items in step with the switcher. The keyframe events come through
 * listSub, which the base class provides. A list's begin clears the list, new items are appended,
 * modify and delete find items by ItemHandle, and the list's end raises ListReady. Items therefore
 * build up between a begin and its end, and ListReady tells readers that the list is complete.
 */
using System;
using CplClient;
using Devices.CplList;
using LogNut;

namespace Devices
{
    /// <summary>
    /// The keyframes of one timeline (an effects memory level or sub-level), kept in step with the
    /// switcher's keyframe list events.
    /// </summary>
    public class ListKFTimeline : ObservableListBase<KfListItem>
    {
        public ListKFTimeline(E_LID lid, E_DID did, E_SubscribeFlags flag)
            : base(lid, did, flag)
        {
            // The handler is attached once, here in the constructor.
            listSub.ReceiveKfEvent += new CPLListSubscription.ReceiveKfEventHandler(OnReceiveKfEvent);
        }

        private void OnReceiveKfEvent(object sender, KfListItemEventArgs e)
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
                        // Every item with a matching handle is replaced, not only the first; with
                        // no match the list is unchanged.
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                itemList[i] = e.Item;
                            }
                        }
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // The loop walks backward so that RemoveAt does not shift items not yet
                        // checked; for example, handles [3,5,3] with 3 deleted leave [5].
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
                // Exceptions are logged and swallowed, so a bad event does not escape to the code
                // raising it.
                LogManager.LogException(ex);
            }
        }
    }
}
