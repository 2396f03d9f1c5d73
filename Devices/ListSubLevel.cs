/*
 * Keeps a bindable list of E-Mem sub levels for one E-Mem level, built from sub-level list events
 * that arrive through the inherited listSub subscription. Between a BEGINLIST and an ENDLIST
 * event, each NEW item becomes a SubLevelListDispItem. That item is subscribed through
 * Frame.Instance to its parameter data, its enable data and, when its DID is non-zero, its
 * keyframe data, and is stored in both itemList and OriginalSublevelList. When the base class
 * raises ListReady, ProcessSubLevelItem may rearrange itemList into fixed slots chosen from
 * per-layout index tables, then copies the result into SubLevelList, growing or shrinking it to
 * match. The static Encode methods build the E_DID values used for those subscriptions from a
 * sub-level type, an ID and an ME index or E-Mem level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CplClient;
using LogNut;
using Devices.CPLClientDotNet;
using CPLListSubscription = CplClient.CPLListSubscription;
using SubLevelListItemEventArgs = CplClient.SubLevelListItemEventArgs;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Devices
{
    /// <summary>
    /// Uses the inherited listSub, itemList, ListReady and OnListReady. itemList is the working
    /// list rebuilt on every list transfer, while SubLevelList is the separate collection kept for
    /// display and only updated once the transfer is complete.
    /// </summary>
    public class ListSubLevel : CplList.ObservableListBase<ListSubLevel.SubLevelListDispItem>
    {
        /// <summary>
        /// Set only by the constructor. ProcessSubLevelItem uses it to choose the slot layout: 0 to
        /// 4 and 25 to 29 take the ME layout, 5 and 30 the 39-slot EDPM layout, and any other value
        /// keeps the items in arrival order.
        /// </summary>
        public int EMemLevelID { get; private set; }
        public delegate void ReadyHandler(object sender);

        /// <summary>
        /// Raised with this instance as sender after an ENDLIST event, once OnListReady has
        /// returned, on the same thread that ran OnReceiveSubLevelEvent.
        /// </summary>
        public event ReadyHandler OnSubLevelListIsReady;

        /// <summary>
        /// Stores the E-Mem level and hooks two handlers: sub-level events from listSub fill
        /// itemList item by item, and the base ListReady event triggers the reorder and copy into
        /// SubLevelList. lid, did and flag go unchanged to the base constructor.
        /// </summary>
        public ListSubLevel(CplClient.E_LID lid, CplClient.E_DID did, E_SubscribeFlags flag, int ememLevelID)
            : base(lid, did, flag)
        {
            EMemLevelID = ememLevelID;
            listSub.ReceiveSubLevelEvent += new CPLListSubscription.ReceiveSubLevelEventHandler(OnReceiveSubLevelEvent);
            ListReady += new EventHandler(OnSubLevelListReady);
        }


        /// <summary>
        /// Runs ProcessSubLevelItem when ListReady is raised. Any exception is logged through
        /// LogManager and not rethrown, so a failure leaves SubLevelList however far the update had
        /// got and does not reach the code that raised the event.
        /// </summary>
        private void OnSubLevelListReady(object sender, EventArgs e)
        {

            try
            {
                ProcessSubLevelItem();
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }

        }

        /// <summary>
        /// Backing collection for SubLevelList. ProcessSubLevelItem keeps its row objects and
        /// overwrites their properties where it can, adding or removing rows only at the tail, so
        /// bound views mostly see property changes rather than a rebuilt collection.
        /// </summary>
        private ObservableCollection<SubLevelListDispItem> sublevelList = new ObservableCollection<SubLevelListDispItem>();
        /// <summary>
        /// Items in the order they arrived since the last BEGINLIST; these are the same objects
        /// AddSubLevelItem put into itemList. Sorting replaces itemList with a new list but leaves
        /// this one alone, which is why setDelegateUtilityBus and setEnableUtilityBus walk it.
        /// </summary>
        private ObservableCollection<SubLevelListDispItem> OriginalSublevelList = new ObservableCollection<SubLevelListDispItem>();

        /// <summary>
        /// Always returns the same collection instance, since sublevelList is never reassigned; its
        /// contents change in place.
        /// </summary>
        public ObservableCollection<SubLevelListDispItem> SubLevelList
        {
            get { return sublevelList; }
        }

        /// <summary>
        /// Display row for one sub level. ItemHandle, NextItemHandle, ItemStatus and ItemSize
        /// change silently, while every other property raises PropertyChanged on each set, even
        /// when the new value equals the old one. A row with IsDummy true and SubLevelType 255 is
        /// an empty placeholder slot made by the sort methods.
        /// </summary>
        public class SubLevelListDispItem : INotifyPropertyChanged
        {

            private uint itemHandle;
            /// <summary>
            /// Filled from the incoming item's NewDataHandle in AddSubLevelItem.
            /// </summary>
            private uint nextItemHandle;
            private ushort itemStatus;
            private ushort itemSize;
            private ushort subLevelType;
            private ushort subLevelID;
            private int eMemLevel;
            /// <summary>
            /// True only for placeholder slots created by the sort methods; AddSubLevelItem always
            /// sets it to false.
            /// </summary>
            private bool isDummy;
            /// <summary>
            /// Entry read from Frame.Instance.SubLevelParam.DictionaryList for the DID that
            /// EncodeSubLevelDID built for this sub level.
            /// </summary>
            private SubLevelParam.SubLevelParamItem subLevel;
            /// <summary>
            /// Keyframe timeline list for the same DID; it stays null when that DID encodes to 0.
            /// </summary>
            private ListKFTimeline kfData;
            /// <summary>
            /// Entry read from Frame.Instance.SubLevelEnableParam for the DID built by
            /// EncodeSubLevelEnableDID.
            /// </summary>
            private SubLevelEnableParam.SubLevelEnableParamItem subLevelEnable;

            /// <summary>
            /// No change notification here, unlike the properties from SubLevelType onward, so a
            /// bound view does not refresh when only the handle, status or size changes.
            /// </summary>
            public uint ItemHandle
            {
                get { return itemHandle; }
                set
                {
                    itemHandle = value;
                }
            }
            public uint NextItemHandle
            {
                get { return nextItemHandle; }
                set
                {
                    nextItemHandle = value;
                }
            }
            public ushort ItemStatus
            {
                get { return itemStatus; }
                set
                {
                    itemStatus = value;
                }
            }
            public ushort ItemSize
            {
                get { return itemSize; }
                set
                {
                    itemSize = value;
                }
            }
            public ushort SubLevelType
            {
                get { return subLevelType; }
                set
                {
                    subLevelType = value;
                    OnPropertyChanged("SubLevelType");
                }
            }
            public ushort SubLevelID
            {
                get { return subLevelID; }
                set
                {
                    subLevelID = value;
                    OnPropertyChanged("SubLevelID");
                }
            }
            public int EMemLevel
            {
                get { return eMemLevel; }
                set
                {
                    eMemLevel = value;
                    OnPropertyChanged("EMemLevel");
                }
            }
            public bool IsDummy
            {
                get { return isDummy; }
                set
                {
                    isDummy = value;
                    OnPropertyChanged("IsDummy");
                }
            }

            public SubLevelParam.SubLevelParamItem SubLevel
            {
                get { return subLevel; }
                set
                {
                    subLevel = value;
                    OnPropertyChanged("SubLevel");
                }
            }

            public ListKFTimeline KfData
            {
                get { return kfData; }
                set
                {
                    kfData = value;
                    OnPropertyChanged("KfData");
                }
            }

            public SubLevelEnableParam.SubLevelEnableParamItem SubLevelEnable
            {
                get { return subLevelEnable; }
                set
                {
                    subLevelEnable = value;
                    OnPropertyChanged("SubLevelEnable");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;


            /// <summary>
            /// Copies the delegate to a local before the null check, so a handler removed between
            /// the check and the call cannot cause a null invocation.
            /// </summary>
            protected void OnPropertyChanged(string name)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        /// <summary>
        /// Change event for the list object itself. ProcessSubLevelItem raises it with the name
        /// SubLevelList after it has added or removed rows.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }



        #region Private Methods
        /// <summary>
        /// Dispatches each event from listSub by status. BEGINLIST empties itemList and
        /// OriginalSublevelList, NEW appends one item through AddSubLevelItem, and ENDLIST calls
        /// OnListReady and then raises OnSubLevelListIsReady; other statuses are ignored.
        /// SubLevelList is not touched here and changes only when ListReady leads to
        /// ProcessSubLevelItem. Exceptions are logged and swallowed, so one bad item does not stop
        /// later events from being handled.
        /// </summary>
        private void OnReceiveSubLevelEvent(object sender, SubLevelListItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case CplClient.E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // Both lists are cleared only when itemList exists; if it is null,
                        // OriginalSublevelList is left as it is too.
                        if (itemList != null)
                        {
                            itemList.Clear();
                            OriginalSublevelList.Clear();
                        }
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        OnListReady();
                        if (OnSubLevelListIsReady != null)
                        {
                            OnSubLevelListIsReady(this);
                        }
                        break;

                    case CplClient.E_ListItemStatusStates.CPL_ITEM_NEW:
                        AddSubLevelItem(e.Item);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }




        /// <summary>
        /// Builds one display item from a received list item and links it to live data of three
        /// kinds: sub-level parameters, a keyframe timeline (only for a non-zero DID) and sub-level
        /// enable. Each dictionary is read right after Subscribe has been called for the same DID.
        /// </summary>
        private void AddSubLevelItem(CplClient.SubLevelListItem subLevelItem)
        {
            // Items whose EMemLevel lies outside 0 to 32 inclusive are dropped without a log entry
            // and never reach itemList or the display. For example, 33 is skipped while 0 and 32
            // are kept.
            if ((subLevelItem.EMemLevel >= 0 && subLevelItem.EMemLevel <= 32))
            {
                {
                    SubLevelListDispItem item = new SubLevelListDispItem();
                    item.ItemHandle = subLevelItem.ItemHandle;
                    item.NextItemHandle = subLevelItem.NewDataHandle;
                    item.ItemSize = subLevelItem.ItemSize;
                    item.ItemStatus = subLevelItem.ItemStatus;
                    item.SubLevelType = subLevelItem.SubLevelType;
                    item.SubLevelID = subLevelItem.SubLevelID;
                    item.EMemLevel = subLevelItem.EMemLevel;

                    // EncodeSubLevelDID returns 0 for types it has no encoder for. That zero is
                    // still passed to SubLevelParam.Subscribe and used as the dictionary key, and
                    // the check below uses it to skip keyframe setup.
                    E_DID did = EncodeSubLevelDID(subLevelItem.SubLevelID, subLevelItem.SubLevelType);

                    Frame.Instance.SubLevelParam.Subscribe(did);
                    item.SubLevel = Frame.Instance.SubLevelParam.DictionaryList[did];

                    // For a non-zero DID, the keyframe entry is created first, then its timeline
                    // list is read, then the DID is subscribed. For a zero DID, KfData stays null.
                    if (did != (E_DID)0)
                    {
                        Frame.Instance.KFTimelineMgr.CreateKF(E_LID.LID_KEYFRAME_DATA, did, E_SubscribeFlags.CPL_SUBSCRIBE_FLAG_SYNC | E_SubscribeFlags.CPL_SUBSCRIBE_FLAG_ASYNC);
                        item.KfData = Frame.Instance.KFTimelineMgr.KfTimeDictionary[did].KFTimelineList;
                        Frame.Instance.KFTimelineMgr.Subscribe(did);
                    }

                    // EncodeSubLevelEnableDID always adds base 0x84000000 plus at least 1, so this
                    // DID is never 0 and the enable data is subscribed for every accepted item.
                    E_DID did1 = EncodeSubLevelEnableDID(subLevelItem.SubLevelID, subLevelItem.SubLevelType);
                    Frame.Instance.SubLevelEnableParam.Subscribe(did1);
                    item.SubLevelEnable = Frame.Instance.SubLevelEnableParam.DictionaryList[did1];

                    item.IsDummy = false;
                    // The same object goes into itemList and OriginalSublevelList, so a property
                    // set on it shows in both until sorting replaces itemList.
                    itemList.Add(item);


                    OriginalSublevelList.Add(item);
                }
            }

        }

        /// <summary>
        /// Maps a sub-level type and ID to a slot in the ME layout used when NumberOfEmemSubLevels
        /// is not 51; the five ME variants of each type share one rule. Background bus pairs take
        /// slot 0 for ID 0 and slot 1 for any other ID, partitions take 2 and mix takes 28. Keyers
        /// take three slots per ID starting at 3, so ID 2 gives fill clip 9, mask 10 and key 11.
        /// Types with no case, and ID -1, return int.MinValue, which callers treat as having no
        /// slot.
        /// </summary>
        private int GetMissouriMEEmemSubLevelIndex(E_EMemSubLevelType subLevelType, int subLevelID)
        {
            switch (subLevelType)
            {
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_5:
                    if (subLevelID != -1)
                    {
                        if (subLevelID == 0)
                        {
                            return 0;
                        }
                        return 1;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 2;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 3 + 1;
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 3 + 2;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_5:
                    // Wipe IDs 0, 1 and 2 map to 22, 25 and 23; every other ID, such as 3 or 7,
                    // lands on 26.
                    if (subLevelID != -1)
                    {
                        if (subLevelID == 0)
                        {
                            return 22;
                        }
                        else if (subLevelID == 1)
                        {
                            return 25;
                        }
                        else if (subLevelID == 2)
                        {
                            return 23;
                        }
                        else
                        {
                            return 26;
                        }
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 28;
                    }
                    break;
                default:
                    break;
            }
            return int.MinValue;
        }

        /// <summary>
        /// Slot table for the 51-slot layout. The single slots are bus pair 0, ME background bus 1,
        /// mix 3, partition 6 and master mix resizer 7. Keyers take six slots per ID starting at 9:
        /// for ID 0, fill clip is 9, mask 10, key 11 and key 2 mask 14; for ID 1 those become 15,
        /// 16, 17 and 20. Types with no case, and ID -1, return int.MinValue.
        /// </summary>
        private int GetEnchiladaMEEmemSubLevelIndex(E_EMemSubLevelType subLevelType, int subLevelID)
        {
            switch (subLevelType)
            {
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 0;
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 1;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 6;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 1 + 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 1 + 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_5:
                    if (subLevelID != -1)
                    {
                        // IDs 6 and 8 share slot 45, and 7 and 9 share slot 46. Every other ID
                        // uses the six-per-ID formula, so ID 2 gives 3 * 6 + 5 = 23.
                        if (subLevelID == 6 || subLevelID == 8)
                        {
                            return 45;
                        }
                        else if (subLevelID == 7 || subLevelID == 9)
                        {
                            return 46;
                        }
                        return (subLevelID + 1) * 6 + 2 + 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_5:
                    if (subLevelID != -1)
                    {
                        // Only IDs 0 to 3 have a slot: 0 and 2 give 48, 1 and 3 give 49. Any other
                        // ID falls through to the break and returns int.MinValue.
                        if (subLevelID == 0 || subLevelID == 2)
                        {
                            return 48;
                        }
                        else if (subLevelID == 1 || subLevelID == 3)
                        {
                            return 49;
                        }
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_5:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 2 + 3 + 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 7;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_5:
                    if (subLevelID != -1)
                    {
                        // Wipe IDs alternate between slots 4 and 5: 0 and 2 give 4, while 1 and
                        // every ID from 3 up give 5.
                        if (subLevelID == 0)
                        {
                            return 4;
                        }
                        else if (subLevelID == 1)
                        {
                            return 5;
                        }
                        else if (subLevelID == 2)
                        {
                            return 4;
                        }
                        return 5;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_1:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_2:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_3:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_4:
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_5:
                    if (subLevelID != -1)
                    {
                        return 3;
                    }
                    break;

            }
            return int.MinValue;

        }

        /// <summary>
        /// Slot table for the EDPM layout used when NumberOfEmemSubLevels is not 51; each type here
        /// has a single signal-level variant. Signal level takes 0, partition 2 and mix 22. Keyers
        /// take six slots per ID starting at 6, so ID 1 gives fill clip 12, mask 13 and key 14.
        /// Wipe IDs 0, 1 and 2 give 16, 19 and 17, and any other ID gives 20. Types with no case,
        /// and ID -1, return int.MinValue.
        /// </summary>
        private int GetMissouriEDPMEmemSubLevelIndex(E_EMemSubLevelType subLevelType, int subLevelID)
        {
            switch (subLevelType)
            {
                case E_EMemSubLevelType.E_EMEM_TYPE_SIGNAL_LEVEL:
                    if (subLevelID != -1)
                    {
                        return 0;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return 2;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 1;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 2;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        if (subLevelID == 0)
                        {
                            return 16;
                        }
                        else if (subLevelID == 1)
                        {
                            return 19;
                        }
                        else if (subLevelID == 2)
                        {
                            return 17;
                        }
                        else
                        {
                            return 20;
                        }
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return 22;
                    }
                    break;
                default:
                    break;
            }
            return int.MinValue;
        }

        /// <summary>
        /// EDPM slot table for the 51-slot case. Partition takes 0, master mix resizer 1, signal
        /// level 2 and mix 6. Keyers start three slots earlier than in the other EDPM table, so ID
        /// 0 gives fill clip 3, key 1 mask 4 and key 5, while key 2 mask uses (ID + 1) * 6 + 2,
        /// which is 8 for ID 0. Wipe uses the same 16, 19, 17, 20 table as the other EDPM layout.
        /// </summary>
        private int GetEnchiladaEDPMEmemSubLevelIndex(E_EMemSubLevelType subLevelType, int subLevelID)
        {
            switch (subLevelType)
            {
                case E_EMemSubLevelType.E_EMEM_TYPE_SIGNAL_LEVEL:
                    if (subLevelID != -1)
                    {
                        return 2;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return 1;
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return 0;
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 - 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 1 - 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 2 - 3;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return (subLevelID + 1) * 6 + 2;
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        if (subLevelID == 0)
                        {
                            return 16;
                        }
                        else if (subLevelID == 1)
                        {
                            return 19;
                        }
                        else if (subLevelID == 2)
                        {
                            return 17;
                        }
                        else
                        {
                            return 20;
                        }
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_SGNL_LVL_1:
                    if (subLevelID != -1)
                    {
                        return 6;
                    }
                    break;
                default:
                    break;
            }
            return int.MinValue;
        }


        #endregion Private Methods

        /// <summary>
        /// Sets TimelineDelegate on the sub-level parameters of each ME background bus item, ME 1
        /// to 5, leaving items of every other type alone. It walks OriginalSublevelList, which
        /// still holds the received items whatever sorting did to itemList. An empty list does
        /// nothing.
        /// </summary>
        public void setDelegateUtilityBus(bool isDelegate)
        {
            for (int i = 0; i < OriginalSublevelList.Count; i++)
            {
                // SubLevelType is stored as a ushort and cast straight to the enum here. The sort
                // methods parse its decimal text instead, and both give the member with the same
                // numeric value.
                switch ((E_EMemSubLevelType)OriginalSublevelList[i].SubLevelType)
                {
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_1:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_2:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_3:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_4:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_5:
                        OriginalSublevelList[i].SubLevel.TimelineDelegate.Property = isDelegate;
                        break;

                }
            }
        }

        /// <summary>
        /// Same walk as setDelegateUtilityBus, but the isDelegate value is written to
        /// EmemEnableGroup on each ME background bus item's enable parameters.
        /// </summary>
        public void setEnableUtilityBus(bool isDelegate)
        {
            for (int i = 0; i < OriginalSublevelList.Count; i++)
            {
                switch ((E_EMemSubLevelType)OriginalSublevelList[i].SubLevelType)
                {
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_1:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_2:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_3:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_4:
                    case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_5:
                        OriginalSublevelList[i].SubLevelEnable.EmemEnableGroup.Property = isDelegate;
                        break;

                }
            }
        }

        /// <summary>
        /// Builds a new list of NumberOfEmemSubLevels placeholder slots and moves each received
        /// item into the slot its type and ID map to. The 51-slot table is used when that count is
        /// 51, the other table otherwise. Mapped items are copied field by field onto the
        /// placeholder, so those slots are new objects. Items with no slot, or a slot past the end,
        /// are appended after the fixed slots as the original objects. Slots that nothing maps to
        /// stay dummies with SubLevelType 255.
        /// </summary>
        private ObservableCollection<SubLevelListDispItem> SortMESubLevelItem(ObservableCollection<SubLevelListDispItem> sublevelList)
        {
            ObservableCollection<SubLevelListDispItem> sortedSublevelList = new ObservableCollection<SubLevelListDispItem>();
            // This frame value sets both the number of slots and which index table applies below.
            int listMEEmemSize = Frame.Instance.NumberOfEmemSubLevels;
            // A count of 51 adds placeholders 0 to 50. A count of 0 or less adds none, and then
            // every item fails the bound check and goes to the tail.
            while (sortedSublevelList.Count < listMEEmemSize)
            {
                SubLevelListDispItem item = new SubLevelListDispItem();
                // 255 marks an empty placeholder; a received item that maps to this slot
                // overwrites it.
                item.SubLevelType = 255;
                item.IsDummy = true;
                sortedSublevelList.Add(item);
            }

            // ProcessSubLevelItem passes itemList itself as the argument, so itemList[j] below is
            // the same element as sublevelList[j].
            for (int j = 0; j < sublevelList.Count; j++)
            {
                // Enum.Parse accepts the numeric text even when no member has that value. Such a
                // type matches no case in the index tables and ends up with int.MinValue.
                E_EMemSubLevelType subLevelType = (E_EMemSubLevelType)Enum.Parse(typeof(E_EMemSubLevelType), sublevelList[j].SubLevelType.ToString());
                int arrayIndex;
                // Convert from Missouri Based index to enchilada index..
                if (Frame.Instance.NumberOfEmemSubLevels == 51)
                {
                    arrayIndex = GetEnchiladaMEEmemSubLevelIndex(subLevelType, itemList[j].SubLevelID);
                }
                else
                {
                    arrayIndex = GetMissouriMEEmemSubLevelIndex(subLevelType, itemList[j].SubLevelID);
                }

                // int.MinValue marks no slot; together with the upper-bound check, this keeps the
                // slot index in range for the writes below.
                if ((arrayIndex != int.MinValue) && (arrayIndex < listMEEmemSize))
                {
                    sortedSublevelList[arrayIndex].ItemHandle = sublevelList[j].ItemHandle;
                    sortedSublevelList[arrayIndex].NextItemHandle = sublevelList[j].NextItemHandle;
                    sortedSublevelList[arrayIndex].ItemSize = sublevelList[j].ItemSize;
                    sortedSublevelList[arrayIndex].ItemStatus = sublevelList[j].ItemStatus;
                    sortedSublevelList[arrayIndex].EMemLevel = sublevelList[j].EMemLevel;
                    sortedSublevelList[arrayIndex].SubLevel = sublevelList[j].SubLevel;
                    sortedSublevelList[arrayIndex].SubLevelEnable = sublevelList[j].SubLevelEnable;
                    sortedSublevelList[arrayIndex].KfData = sublevelList[j].KfData;

                    // Several ME background bus items can land on the same slot, index 1, and only
                    // the 51-slot table maps them at all. SubLevelType is written only after this
                    // switch. An item that finds the placeholder type 255, or a different bus
                    // type, takes its ID from bits 4 to 7 of its sub-level DID. One that finds its
                    // own type already written there gets ID 2.
                    switch (subLevelType)
                    {
                        case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_1:
                        case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_2:
                        case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_3:
                        case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_4:
                        case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_5:

                            if (sortedSublevelList[arrayIndex].SubLevelType == sublevelList[j].SubLevelType)
                            {
                                sortedSublevelList[arrayIndex].SubLevelID = 2;
                            }
                            else
                            {
                                E_DID did = sortedSublevelList[arrayIndex].SubLevel.DID;
                                int iSubLevelDID = (int)did;
                                // The mask keeps bits 4 to 7 and the shift drops the low nibble.
                                // For a DID built by EncodeBkgdBusSubLevelID(2, 0), which is
                                // 0x6B000120, this gives (0x20 & 0xF0) >> 4 = 2.
                                int subLevelId = (((iSubLevelDID) & 0xF0) >> 4);
                                sortedSublevelList[arrayIndex].SubLevelID = (ushort)subLevelId;
                            }

                            break;
                        default:
                            sortedSublevelList[arrayIndex].SubLevelID = sublevelList[j].SubLevelID;
                            break;
                    }
                    // Type and dummy flag are copied last, so the comparison above still sees the
                    // slot's previous type.
                    sortedSublevelList[arrayIndex].SubLevelType = sublevelList[j].SubLevelType;
                    sortedSublevelList[arrayIndex].IsDummy = sublevelList[j].IsDummy;
                }
                else
                {
                    // Unmapped items keep their arrival order at the end of the result. This is
                    // the only path where an object from itemList is reused rather than copied
                    // onto a slot.
                    sortedSublevelList.Add(itemList[j]);
                }
            }
            return sortedSublevelList;


        }

        /// <summary>
        /// EDPM counterpart of SortMESubLevelItem, with a fixed 39 placeholder slots whatever
        /// NumberOfEmemSubLevels is, although the choice of index table still depends on whether
        /// that count is 51. Every field, SubLevelID included, is copied unchanged. Unlike the ME
        /// version, items with no slot, or a slot of 39 or more, are dropped, so the result always
        /// has exactly 39 entries.
        /// </summary>
        private ObservableCollection<SubLevelListDispItem> SorteDPMSubLevelItem(ObservableCollection<SubLevelListDispItem> sublevelList)
        {
            ObservableCollection<SubLevelListDispItem> sortedSublevelList = new ObservableCollection<SubLevelListDispItem>();
            while (sortedSublevelList.Count < 39)
            {
                SubLevelListDispItem item = new SubLevelListDispItem();
                item.SubLevelType = 255;
                item.IsDummy = true;
                sortedSublevelList.Add(item);
            }

            for (int i = 0; i < sublevelList.Count; i++)
            {
                E_EMemSubLevelType subLevelType = (E_EMemSubLevelType)Enum.Parse(typeof(E_EMemSubLevelType), sublevelList[i].SubLevelType.ToString());
                int arrayIndex;
                // Convert from Missouri Based index to enchilada index..
                if (Frame.Instance.NumberOfEmemSubLevels == 51)
                {
                    arrayIndex = GetEnchiladaEDPMEmemSubLevelIndex(subLevelType, itemList[i].SubLevelID);
                }
                else
                {
                    arrayIndex = GetMissouriEDPMEmemSubLevelIndex(subLevelType, itemList[i].SubLevelID);
                }

                if ((arrayIndex != int.MinValue) && (arrayIndex < sortedSublevelList.Count))
                {
                    sortedSublevelList[arrayIndex].ItemHandle = sublevelList[i].ItemHandle;
                    sortedSublevelList[arrayIndex].NextItemHandle = sublevelList[i].NextItemHandle;
                    sortedSublevelList[arrayIndex].ItemSize = sublevelList[i].ItemSize;
                    sortedSublevelList[arrayIndex].ItemStatus = sublevelList[i].ItemStatus;
                    sortedSublevelList[arrayIndex].SubLevelID = sublevelList[i].SubLevelID;
                    sortedSublevelList[arrayIndex].EMemLevel = sublevelList[i].EMemLevel;
                    sortedSublevelList[arrayIndex].SubLevel = sublevelList[i].SubLevel;
                    sortedSublevelList[arrayIndex].SubLevelEnable = sublevelList[i].SubLevelEnable;
                    sortedSublevelList[arrayIndex].KfData = sublevelList[i].KfData;
                    sortedSublevelList[arrayIndex].SubLevelType = sublevelList[i].SubLevelType;
                    sortedSublevelList[arrayIndex].IsDummy = sublevelList[i].IsDummy;
                }
            }
            return sortedSublevelList;
        }

        /// <summary>
        /// Runs on ListReady. It rearranges itemList into slots for ME and EDPM levels, then brings
        /// SubLevelList into line with it. Existing rows are reused and overwritten field by field,
        /// so their setters raise PropertyChanged. Rows are appended or removed only at the tail
        /// when the counts differ, and only in those two cases is a SubLevelList change also
        /// announced.
        /// </summary>
        private void ProcessSubLevelItem()
        {
            // For example, EMemLevelID 27 uses the ME slots, 30 the EDPM slots, and 12 skips
            // sorting, so its rows stay in arrival order.
            if ((EMemLevelID >= 0 && EMemLevelID <= 4) ||
                (EMemLevelID >= 25 && EMemLevelID <= 29))
            {

                // itemList is replaced by the new slot list, while OriginalSublevelList still
                // holds the items in arrival order.
                itemList = SortMESubLevelItem(itemList);

            }
            else if ((EMemLevelID == 5) ||
                     (EMemLevelID == 30))
            {

                itemList = SorteDPMSubLevelItem(itemList);

            }

            // Three cases follow. Equal length updates every row in place; a longer itemList
            // updates the existing rows and appends copies; a shorter one first removes rows from
            // the end and then updates the rest.
            if (itemList.Count == sublevelList.Count)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    {

                        // Each setter from SubLevelType onward raises PropertyChanged on the row,
                        // which is the only notice bound views get in this equal-count case.
                        sublevelList[i].ItemHandle = itemList[i].ItemHandle;
                        sublevelList[i].NextItemHandle = itemList[i].NextItemHandle;
                        sublevelList[i].ItemSize = itemList[i].ItemSize;
                        sublevelList[i].ItemStatus = itemList[i].ItemStatus;

                        sublevelList[i].SubLevelType = itemList[i].SubLevelType;
                        sublevelList[i].SubLevelID = itemList[i].SubLevelID;
                        sublevelList[i].EMemLevel = itemList[i].EMemLevel;

                        sublevelList[i].SubLevel = itemList[i].SubLevel;
                        sublevelList[i].SubLevelEnable = itemList[i].SubLevelEnable;
                        sublevelList[i].KfData = itemList[i].KfData;

                        sublevelList[i].IsDummy = itemList[i].IsDummy;

                    }
                }
            }
            else
            {
                if (itemList.Count > sublevelList.Count)
                {
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        if (i < sublevelList.Count)
                        {
                            sublevelList[i].ItemHandle = itemList[i].ItemHandle;
                            sublevelList[i].NextItemHandle = itemList[i].NextItemHandle;
                            sublevelList[i].ItemSize = itemList[i].ItemSize;
                            sublevelList[i].ItemStatus = itemList[i].ItemStatus;

                            sublevelList[i].SubLevelType = itemList[i].SubLevelType;
                            sublevelList[i].SubLevelID = itemList[i].SubLevelID;
                            sublevelList[i].EMemLevel = itemList[i].EMemLevel;

                            sublevelList[i].SubLevel = itemList[i].SubLevel;
                            sublevelList[i].SubLevelEnable = itemList[i].SubLevelEnable;
                            sublevelList[i].KfData = itemList[i].KfData;

                            sublevelList[i].IsDummy = itemList[i].IsDummy;

                        }
                        else
                        {
                            // New rows are fresh copies rather than the itemList objects, so a
                            // later sort that replaces itemList does not change which objects
                            // SubLevelList holds.
                            SubLevelListDispItem subLevelListDispItem = new SubLevelListDispItem();

                            subLevelListDispItem.ItemHandle = itemList[i].ItemHandle;
                            subLevelListDispItem.NextItemHandle = itemList[i].NextItemHandle;
                            subLevelListDispItem.ItemSize = itemList[i].ItemSize;
                            subLevelListDispItem.ItemStatus = itemList[i].ItemStatus;

                            subLevelListDispItem.SubLevelType = itemList[i].SubLevelType;
                            subLevelListDispItem.SubLevelID = itemList[i].SubLevelID;
                            subLevelListDispItem.EMemLevel = itemList[i].EMemLevel;

                            subLevelListDispItem.SubLevel = itemList[i].SubLevel;
                            subLevelListDispItem.SubLevelEnable = itemList[i].SubLevelEnable;
                            subLevelListDispItem.KfData = itemList[i].KfData;

                            subLevelListDispItem.IsDummy = itemList[i].IsDummy;

                            sublevelList.Add(subLevelListDispItem);

                        }

                    }
                    // The below code is to avoid the Animation effect when items are added into List dynamically
                    // while databing with WPF list
                    OnPropertyChanged("SubLevelList");

                }
                else
                {
                    // This works out to itemList.Count: with 10 rows shown and 7 items, size is 10
                    // - (10 - 7) = 7.
                    int size = (sublevelList.Count - (sublevelList.Count - itemList.Count));
                    int count = sublevelList.Count;
                    // Removes from the last index down to size, so lower indexes stay valid during
                    // removal. In the example, rows 9, 8 and 7 go, leaving 7 rows to overwrite.
                    for (int i = count - 1; i >= size; i--)
                    {
                        sublevelList.RemoveAt(i);
                    }

                    // After trimming, both lists have the same length, so every index here is in
                    // range.
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        sublevelList[i].ItemHandle = itemList[i].ItemHandle;
                        sublevelList[i].NextItemHandle = itemList[i].NextItemHandle;
                        sublevelList[i].ItemSize = itemList[i].ItemSize;
                        sublevelList[i].ItemStatus = itemList[i].ItemStatus;

                        sublevelList[i].SubLevelType = itemList[i].SubLevelType;
                        sublevelList[i].SubLevelID = itemList[i].SubLevelID;
                        sublevelList[i].EMemLevel = itemList[i].EMemLevel;

                        sublevelList[i].SubLevel = itemList[i].SubLevel;
                        sublevelList[i].SubLevelEnable = itemList[i].SubLevelEnable;
                        sublevelList[i].KfData = itemList[i].KfData;

                        sublevelList[i].IsDummy = itemList[i].IsDummy;

                    }

                    // The below code is to avoid the Animation effect when items are added into List dynamically
                    // while databing with WPF list
                    OnPropertyChanged("SubLevelList");

                }
            }


        }

        /// <summary>
        /// Empty override: calling Clear on this object leaves itemList, OriginalSublevelList and
        /// SubLevelList as they are. They are emptied only by a BEGINLIST event and reshaped by
        /// ProcessSubLevelItem.
        /// </summary>
        protected override void Clear()
        {
        }

        /// <summary>
        /// Encode a DID for a SubLevel
        /// </summary>
        public static CplClient.E_DID EncodeSubLevelDID(int subLevelID, int subLevelType)
        {
            // Picks an encoder by sub-level type. Device-style types such as aux, GPI, PBUS, still
            // and external device pass E-Mem level 1; the five ME groups pass ME index 0 to 4, and
            // the signal-level types pass 10. did stays 0 for types without a case and for
            // EXT_LEVEL, VUMETER and INSTA_CUT, and AddSubLevelItem takes that 0 as having no
            // keyframe data.
            CplClient.E_DID did = (E_DID)0;
            // subLevelType is parsed from its decimal text, so a value with no enum member does
            // not throw here; it reaches the default case and returns 0.
            E_EMemSubLevelType pType = (E_EMemSubLevelType)Enum.Parse(typeof(E_EMemSubLevelType), subLevelType.ToString());
            switch (pType)
            {
                case E_EMemSubLevelType.E_EMEM_TYPE_AUX_BUS:
                    {
                        did = EncodeAuxVVKID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_GPI_OUTPUT:
                    {
                        did = EncodeGPIOutputID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_PBUS_OUTPUT:
                    {
                        did = EncodePBUSOutputID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_STILL_OUTPUT:
                    {
                        did = did = EncodeStillOutputID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_EXT_DEFINITION:
                    {
                        did = EncodeExtDevID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_GENERATOR:
                    {
                        did = EncodeBkgdGenID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_DVE:
                    {
                        did = EncodeDVEID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_SEQ_ST_MACRO: // for MacroDevice case
                    {
                        // The macro, router memory and cue cases ignore subLevelID and encode only
                        // level 1.
                        did = EncodeMacroDID(1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_RTR_ST_MEMORY: // for ST- RMem case
                    {
                        did = EncodeRMemDID(1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_MATCH_ST_DEFINITION: // for match def's case
                    {
                        did = EncodeMatchDefID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_SET_ST_DEFINITION:  // for Set def's case
                    {
                        did = EncodeSetDefID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_EXTERNAL_VIDEO_INPUT:
                    {
                        did = EncodeCueDID(1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME:
                    {
                        // The ME cases ignore subLevelID and encode only the ME index; here
                        // EncodeMESubLevelID(0) gives 0x2000010.
                        did = EncodeMESubLevelID(0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_1:
                    {
                        did = EncodeBkgdBusPairSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_1:
                    {
                        did = EncodeMEPartitionSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_1:
                    {
                        did = EncodeTransitionSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_1:
                    {
                        did = EncodeMEWipeSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_1:
                    {
                        did = EncodeMEKeyerSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_1:
                    {
                        did = EncodeKeyWipeSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_1:
                    {
                        did = EncodeiDPMSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_1:
                    {
                        did = EncodeDualKeyWipeSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_1:
                    {
                        did = EncodeBkgdBusSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_1:
                    {
                        did = EncodeGlobelResizerSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_1:
                    {
                        did = EncodeKeyerResizerSubLevelID(subLevelID, 0);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_1:
                    {
                        did = EncodeBkgdResizerSubLevelID(subLevelID, 0);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_2:
                    {
                        did = EncodeMESubLevelID(1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_2:
                    {
                        did = EncodeBkgdBusPairSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_2:
                    {
                        did = EncodeMEPartitionSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_2:
                    {
                        did = EncodeTransitionSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_2:
                    {
                        did = EncodeMEWipeSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_2:
                    {
                        did = EncodeMEKeyerSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_2:
                    {
                        did = EncodeKeyWipeSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_2:
                    {
                        did = EncodeiDPMSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_2:
                    {
                        did = EncodeDualKeyWipeSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_2:
                    {
                        did = EncodeBkgdBusSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_2:
                    {
                        did = EncodeGlobelResizerSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_2:
                    {
                        did = EncodeKeyerResizerSubLevelID(subLevelID, 1);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_2:
                    {
                        did = EncodeBkgdResizerSubLevelID(subLevelID, 1);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_3:
                    {
                        did = EncodeMESubLevelID(2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_3:
                    {
                        did = EncodeBkgdBusPairSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_3:
                    {
                        did = EncodeMEPartitionSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_3:
                    {
                        did = EncodeTransitionSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_3:
                    {
                        did = EncodeMEWipeSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_3:
                    {
                        did = EncodeMEKeyerSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_3:
                    {
                        did = EncodeKeyWipeSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_3:
                    {
                        did = EncodeiDPMSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_3:
                    {
                        did = EncodeDualKeyWipeSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_3:
                    {
                        did = EncodeBkgdBusSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_3:
                    {
                        did = EncodeGlobelResizerSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_3:
                    {
                        did = EncodeKeyerResizerSubLevelID(subLevelID, 2);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_3:
                    {
                        did = EncodeBkgdResizerSubLevelID(subLevelID, 2);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_4:
                    {
                        did = EncodeMESubLevelID(3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_4:
                    {
                        did = EncodeBkgdBusPairSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_4:
                    {
                        did = EncodeMEPartitionSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_4:
                    {
                        did = EncodeTransitionSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_4:
                    {
                        did = EncodeMEWipeSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_4:
                    {
                        did = EncodeMEKeyerSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_4:
                    {
                        did = EncodeKeyWipeSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_4:
                    {
                        did = EncodeiDPMSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_4:
                    {
                        did = EncodeDualKeyWipeSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_4:
                    {
                        did = EncodeBkgdBusSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_4:
                    {
                        did = EncodeGlobelResizerSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_4:
                    {
                        did = EncodeKeyerResizerSubLevelID(subLevelID, 3);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_4:
                    {
                        did = EncodeBkgdResizerSubLevelID(subLevelID, 3);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_5:
                    {
                        did = EncodeMESubLevelID(4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_5:
                    {
                        did = EncodeBkgdBusPairSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_1_ME_5:
                    {
                        did = EncodeMEPartitionSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_1_ME_5:
                    {
                        did = EncodeTransitionSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_1_ME_5:
                    {
                        did = EncodeMEWipeSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_ME_5:
                    {
                        did = EncodeMEKeyerSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_ME_5:
                    {
                        did = EncodeKeyWipeSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_ME_5:
                    {
                        did = EncodeiDPMSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_ME_5:
                    {
                        did = EncodeDualKeyWipeSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_1_ME_5:
                    {
                        did = EncodeBkgdBusSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_5:
                    {
                        did = EncodeGlobelResizerSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_ME_5:
                    {
                        did = EncodeKeyerResizerSubLevelID(subLevelID, 4);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_1_ME_5:
                    {
                        did = EncodeBkgdResizerSubLevelID(subLevelID, 4);
                    }
                    break;


                case E_EMemSubLevelType.E_EMEM_TYPE_SIGNAL_LEVEL:
                    {
                        // Signal-level types reuse the ME encoders with 10 in the ME position; for
                        // the signal level itself, EncodeMESubLevelID(10) gives 0x200001A.
                        did = EncodeMESubLevelID(10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_BKGD_BUS_PAIR_SGNL_LVL_1:
                    {
                        did = EncodeBkgdBusPairSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_ME_PARTITION_SGNL_LVL_1:
                    {
                        did = EncodeMEPartitionSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_MIX_SGNL_LVL_1:
                    {
                        did = EncodeTransitionSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_FILL_CLIP_SGNL_LVL_1:
                    {
                        did = EncodeMEKeyerSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_MASK_SGNL_LVL_1:
                    {
                        did = EncodeKeyWipeSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_SGNL_LVL_1:
                    {
                        did = EncodeiDPMSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_TRAN_WIPE_SGNL_LVL_1:
                    {
                        did = EncodeMEWipeSubLevelID(subLevelID, 10);
                    }
                    break;
                // This type is encoded with EncodeExLevelSubLevelID, while
                // E_EMEM_TYPE_BKGD_BUS_PAIR_SGNL_LVL_1 above uses EncodeBkgdBusPairSubLevelID.
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_PAIR_SGNL_LVL_1:
                    {
                        did = EncodeExLevelSubLevelID(subLevelID, 10);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_1_MASK_SGNL_LVL_1:
                    {
                        did = EncodeDualKeyWipeSubLevelID(subLevelID, 10);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_BKGD_BUS_SGNL_LVL_1:
                    {
                        did = EncodeBkgdBusSubLevelID(subLevelID, 10);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_SGNL_LVL_1:
                    {
                        did = EncodeGlobelResizerSubLevelID(subLevelID, 10);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_KEY_2_MASK_SGNL_LVL_1:
                    {
                        did = EncodeKeyerResizerSubLevelID(subLevelID, 10);
                    }
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_ME_RESIZER_SGNL_LVL_1:
                    {
                        did = EncodeBkgdResizerSubLevelID(subLevelID, 10);
                    }
                    break;

                case E_EMemSubLevelType.E_EMEM_TYPE_BUS_LINK:
                    did = EncodeBusLinkID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_CAMERA_SOURCE:
                    did = EncodeCameraSrcID(subLevelID, 1);
                    break;
                // These three types have no encoder and keep DID 0.
                case E_EMemSubLevelType.E_EMEM_TYPE_EXT_LEVEL:
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_VUMETER:
                    break;
                case E_EMemSubLevelType.E_EMEM_TYPE_INSTA_CUT:
                    break;
                default:
                    break;
            }
            return did;
        }

        /// <summary>
        /// Adds the E-Mem level times 256 and the ID to the base, so ID 5 at level 1 gives
        /// 0x18000105. An ID of 256 or more carries into the level byte.
        /// </summary>
        private static CplClient.E_DID EncodeAuxVVKID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x18000000 + eMemLevel * 256 + subLevelID);
            return did;
        }

        /// <summary>
        /// Same layout as EncodeAuxVVKID on a different base: ID 5 at level 1 gives 0x3D000105.
        /// </summary>
        private static CplClient.E_DID EncodeGPIOutputID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x3D000000 + subLevelID + eMemLevel * 256);
            return did;
        }

        /// <summary>
        /// The level handed to the encoder is always EMEMLEVEL1, and subLevelID is cast to
        /// ePBus2NumberType.
        /// </summary>
        private static CplClient.E_DID EncodePBUSOutputID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (CplClient.E_DID)CPLDeviceIdEncoder.Encode((ePBus2NumberType)subLevelID, eEMemLevel.EMEMLEVEL1);
            return did;
        }

        /// <summary>
        /// Encodes the frame output of the image store channel given by subLevelID, at the E-Mem
        /// level cast from eMemLevel.
        /// </summary>
        private static CplClient.E_DID EncodeStillOutputID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = ((CplClient.E_DID)CPLDeviceIdEncoder.Encode((eImageStoreChannelType)subLevelID, eImageStoreOutputType.FrameOutput, (eEMemLevel)eMemLevel));
            return did;
        }

        /// <summary>
        /// The level goes in 4096 steps, the ID in 16 steps, and 2 is added: ID 3 at level 1 gives
        /// 0x3E000000 + 0x1000 + 0x30 + 2 = 0x3E001032.
        /// </summary>
        private static CplClient.E_DID EncodeExtDevID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x3E000000 + eMemLevel * 4096 + subLevelID * 16 + 2);
            return did;
        }

        /// <summary>
        /// ID plus level times 16: ID 2 at level 1 gives 0x13000012.
        /// </summary>
        private static CplClient.E_DID EncodeBkgdGenID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x13000000 + subLevelID + eMemLevel * 16);
            return did;
        }

        /// <summary>
        /// Same layout as EncodeBkgdGenID on base 0x3F000000, so ID 2 at level 1 gives 0x3F000012.
        /// </summary>
        private static CplClient.E_DID EncodeDVEID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x3F000000 + subLevelID + eMemLevel * 16);
            return did;
        }

        /// <summary>
        /// Only the level counts, in 4096 steps: level 1 gives 0x77001000.
        /// </summary>
        private static CplClient.E_DID EncodeMacroDID(int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x77000000 + eMemLevel * 4096);
            return did;
        }

        /// <summary>
        /// Turns the level into eEMemLevel by parsing its decimal text, so 1 becomes the member
        /// whose value is 1, and hands that to CPLHelper.EncodeDIDRouterSuite.
        /// </summary>
        private static CplClient.E_DID EncodeRMemDID(int eMemLevel)
        {
            eEMemLevel cpleboLevel = (eEMemLevel)Enum.Parse(typeof(eEMemLevel), eMemLevel.ToString());
            CplClient.E_DID did = CPLHelper.EncodeDIDRouterSuite(cpleboLevel);
            return did;
        }

        /// <summary>
        /// Gives 0 unless the surface reports the Production suite, and a zero DID makes
        /// AddSubLevelItem skip keyframe setup. Otherwise it is ID plus level times 16 on base
        /// 0x9F000000, for example 0x9F000013 for ID 3 at level 1.
        /// </summary>
        private static CplClient.E_DID EncodeMatchDefID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = 0;
            if ((E_SuiteIDType)Frame.Instance.Surface_Global.WhatSuiteAmI.Property == E_SuiteIDType.Production)
            {
                did = (E_DID)(0x9F000000 + subLevelID + eMemLevel * 16);
            }
            return did;
        }

        private static CplClient.E_DID EncodeSetDefID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = 0;
            // No suite check here: ID 3 at level 1 gives 0xA0000013.
            did = (E_DID)(0xA0000000 + subLevelID + eMemLevel * 16);

            return did;
        }

        private static CplClient.E_DID EncodePartBoundaryID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x84000000 + subLevelID + eMemLevel * 16);
            return did;
        }

        /// <summary>
        /// Only the ME index is added: 0 to 4 give 0x2000010 to 0x2000014, and 10 gives 0x200001A.
        /// </summary>
        private static CplClient.E_DID EncodeMESubLevelID(int ME)
        {
            CplClient.E_DID did = (E_DID)(0x2000010 + ME);
            return did;
        }

        /// <summary>
        /// ID in 16 steps plus the ME index in the low nibble: partition 1 on ME 2 gives 0x3000100
        /// + 0x10 + 2 = 0x3000112. The signal-level value 10 still fits in that nibble.
        /// </summary>
        private static CplClient.E_DID EncodeMEPartitionSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (E_DID)(0x3000100 + subLevelID * 16 + ME);
            return did;
        }

        /// <summary>
        /// Same layout on base 0x6D000100: wipe 3 on ME 0 gives 0x6D000130.
        /// </summary>
        private static CplClient.E_DID EncodeMEWipeSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (E_DID)((uint)0x6D000100 + subLevelID * 16 + ME);
            return did;
        }

        /// <summary>
        /// Keyer 2 on ME 1 gives 0x8000100 + 0x20 + 1 = 0x8000121.
        /// </summary>
        private static CplClient.E_DID EncodeMEKeyerSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (E_DID)(0x8000100 + subLevelID * 16 + ME);
            return did;
        }

        /// <summary>
        /// Bus pair 1 on ME 10 gives 0x6C000100 + 0x10 + 0xA = 0x6C00011A.
        /// </summary>
        private static CplClient.E_DID EncodeBkgdBusPairSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (E_DID)((uint)0x6C000100 + subLevelID * 16 + ME);
            return did;
        }

        /// <summary>
        /// SortMESubLevelItem reads the ID back from bits 4 to 7 of a DID in this layout. ID 2 on
        /// ME 0 gives 0x6B000120, and (0x20 &amp; 0xF0) &gt;&gt; 4 is 2 again; an ID of 16 or more
        /// no longer fits those bits.
        /// </summary>
        private static CplClient.E_DID EncodeBkgdBusSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (E_DID)((uint)0x6B000100 + subLevelID * 16 + ME);
            return did;
        }

        private static CplClient.E_DID EncodeiDPMSubLevelID(int subLevelID, int ME)
        {
            // Key 2 on ME 3 gives 0x90000100 + 0x20 + 3 = 0x90000123. The literal is above
            // int.MaxValue, so C# types it as uint, and adding int terms makes the sum a long
            // before the cast.
            CplClient.E_DID did = (E_DID)(0x90000100 + subLevelID * 16 + ME);
            return did;
        }

        private static CplClient.E_DID EncodeTransitionSubLevelID(int subLevelID, int ME)
        {
            // Transition ID 0 on ME 4 gives 0x91000104.
            CplClient.E_DID did = (E_DID)(0x91000100 + subLevelID * 16 + ME);
            return did;
        }

        /// <summary>
        /// IDs 0 to 5 use base 0x92000100 with the ID times 16, while from 6 upward the count
        /// restarts at 0 on base 0x92001100. So ID 3 on ME 0 gives 0x92000130, and ID 7 on ME 0
        /// gives 0x92001110.
        /// </summary>
        private static CplClient.E_DID EncodeKeyWipeSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did;
            if (subLevelID > 5)
            {
                did = (E_DID)(0x92001100 + 16 * (subLevelID - 6) + ME);
            }
            else
            {
                did = (E_DID)(0x92000100 + subLevelID * 16 + ME);
            }
            return did;
        }
        /// <summary>
        /// Encodes dual key wipe 1 for the keyer given by subLevelID on logical ME ME, at level
        /// EMEMLEVEL1. The signal-level case passes 10 as ME.
        /// </summary>
        public static CplClient.E_DID EncodeDualKeyWipeSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (CplClient.E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (KeyerIDType)subLevelID, eDualKeyWipeID.Dual1, eEMemLevel.EMEMLEVEL1);

            return did;
        }

        /// <summary>
        /// Global resizer for the partition given by subLevelID on logical ME ME, with the level
        /// fixed at EMEMLEVEL1.
        /// </summary>
        public static CplClient.E_DID EncodeGlobelResizerSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (CplClient.E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (eMEPartitionType)subLevelID, eResizerType.GlobalResizer, eEMemLevel.EMEMLEVEL1);

            return did;
        }

        /// <summary>
        /// Keyer resizer for the keyer given by subLevelID, with the level fixed at EMEMLEVEL1.
        /// </summary>
        public static CplClient.E_DID EncodeKeyerResizerSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (CplClient.E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (KeyerIDType)subLevelID, eResizerType.KeyerResizer, eEMemLevel.EMEMLEVEL1);

            return did;
        }

        /// <summary>
        /// Background resizer for the background given by subLevelID, with the level fixed at
        /// EMEMLEVEL1.
        /// </summary>
        public static CplClient.E_DID EncodeBkgdResizerSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (CplClient.E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (BkgdIDType)subLevelID, eResizerType.BkgdResizer, eEMemLevel.EMEMLEVEL1);

            return did;
        }

        /// <summary>
        /// ID in 256 steps, then 16 plus the ME index: ID 2 with ME 10 gives 0x9B000000 + 0x200 +
        /// 0x10 + 0xA = 0x9B00021A.
        /// </summary>
        public static CplClient.E_DID EncodeExLevelSubLevelID(int subLevelID, int ME)
        {
            CplClient.E_DID did = (E_DID)(0x9B000000 + subLevelID * 256 + 16 + ME);
            return did;
        }



        /// <summary>
        /// Level times 256 plus the ID: ID 4 at level 1 gives 0x9A000104.
        /// </summary>
        private static CplClient.E_DID EncodeBusLinkID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (CplClient.E_DID)(0x9A000000 + eMemLevel * 256 + subLevelID);
            return did;
        }

        /// <summary>
        /// The result depends only on eMemLevel: level 1 gives 0x9D000010 for any subLevelID.
        /// </summary>
        private static CplClient.E_DID EncodeCameraSrcID(int subLevelID, int eMemLevel)
        {
            CplClient.E_DID did = (CplClient.E_DID)(0x9D000000 + eMemLevel * 16);
            return did;
        }

        /// <summary>
        /// The level is added directly, so 1 gives 0x8E000001.
        /// </summary>
        private static CplClient.E_DID EncodeCueDID(int eMemLevel)
        {
            CplClient.E_DID did = (CplClient.E_DID)(0x8E000000 + eMemLevel);
            return did;
        }

        /// <summary>
        /// Packs a fixed 6 at bit 16, the low 8 bits of the type into bits 8 to 15, and the low 7
        /// bits of the ID into bits 1 to 7, then sets bit 0, on base 0x84000000. Type 0x20 with ID
        /// 3 gives 0x84060000 + 0x2000 + 6 + 1 = 0x84062007. IDs above 127 wrap through the mask,
        /// so ID 128 encodes like ID 0.
        /// </summary>
        public static CplClient.E_DID EncodeSubLevelEnableDID(int subLevelID, int subLevelType)
        {
            CplClient.E_DID did = (CplClient.E_DID)(0x84000000 + LeftShift(6, 16) + LeftShift(subLevelType & 0xFF, 8) + LeftShift(subLevelID & 0x7F, 1) + 0x01);
            return did;
        }

        /// <summary>
        /// Same packing as EncodeSubLevelEnableDID on base 0x85000000, with the low 6 bits of the
        /// E-Mem level in place of the fixed 6: level 2, type 0x20 and ID 3 give 0x85022007.
        /// </summary>
        public static CplClient.E_DID EncodeDefineEmenDID(int subLevelID, int subLevelType, int eMemLevel)
        {
            CplClient.E_DID did = (E_DID)(0x85000000 + LeftShift(eMemLevel & 0x3f, 16) + LeftShift(subLevelType & 0xFF, 8) + LeftShift(subLevelID & 0x7F, 1) + 0x01);
            return did;
        }

        /// <summary>
        /// Multiplies by 2 to the power nBits through Math.Pow and truncates the factor to int.
        /// Callers here shift by at most 16, a factor of 65536, and their masked inputs keep the
        /// products well inside int.
        /// </summary>
        private static int LeftShift(int nValue, int nBits)
        {
            return (nValue * (int)Math.Pow(2, nBits));
        }
    }
}
