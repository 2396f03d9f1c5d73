/*
 * Mirrors a definable sub-level list from a CPL list subscription as a bindable collection of
 * display items. Subscription events arrive at OnReceiveSubLevelEvent. A begin marker empties the
 * working itemList, and each new item in the accepted EMem range becomes a display item linked to
 * shared parameter and keyframe entries from Frame.Instance. An end marker calls OnListReady and
 * then raises OnSubLevelListIsReady. The ListReady handler attached in the constructor runs
 * ProcessSubLevelItem, which publishes the working list into SubLevelList.
 */
using CplClient;
using LogNut;
using System;
using System.Timers;
using System.Collections.ObjectModel;
using System.Linq;

using System.ComponentModel;
using System.Windows.Threading;
using Devices.CplList;


namespace Devices
{
    public class ListDefinableSubLevel : ObservableListBase<ListDefinableSubLevel.SubLevelListDispItem>
    {
        #region Properties
        /// <summary>
        /// Raised after each end-of-list marker, immediately after OnListReady, with this instance
        /// as sender and no other data.
        /// </summary>
        public event ReadyHandler OnSubLevelListIsReady;


        /// <summary>
        /// Set once by the constructor; AddSubLevelItem filters on each item's own EMemLevel, not
        /// on this value.
        /// </summary>
        public int EMemLevelID { get; private set; }


        /// <summary>
        /// After a rebuild this holds the same item instances as itemList; a later pass with the
        /// same count updates those instances in place instead of replacing them.
        /// </summary>
        ObservableCollection<SubLevelListDispItem> sublevelList = new ObservableCollection<SubLevelListDispItem>();
        public ObservableCollection<SubLevelListDispItem> SubLevelList
        {
            get { return sublevelList; }
        }
        #endregion


        #region Constructors
        /// <summary>
        /// Attaches the incoming-item handler to the base's listSub and the list-ready handler to
        /// ListReady; nothing is processed until the subscription sends its begin, new and end
        /// statuses.
        /// </summary>
        public ListDefinableSubLevel(E_LID lid, E_DID did, E_SubscribeFlags flag, int ememLevelID)
            : base(lid, did, flag)
        {
            this.EMemLevelID = ememLevelID;
            listSub.ReceiveDefinableSubLevelEvent += new CPLListSubscription.ReceiveDefinableSubLevelEventHandler(OnReceiveSubLevelEvent);
            ListReady += new EventHandler(OnSubLevelListReady);

        }
        #endregion Constructors


        #region Events - INotifyPropertyChanged
        /// <summary>
        /// Raised only when ProcessSubLevelItem rebuilds SubLevelList; in-place updates notify
        /// through each item instead.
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
        #endregion Events - INotifyPropertyChanged


        #region event handler
        /// <summary>
        /// Exceptions from the publish step are logged and swallowed here, so they never reach
        /// whoever raised ListReady.
        /// </summary>
        private void OnSubLevelListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessSubLevelItem();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

        }
        /// <summary>
        /// Only begin, end and new statuses are handled; any other status falls through the switch
        /// and is ignored, so changes reach SubLevelList only through a fresh begin, new and end
        /// sequence.
        /// </summary>
        private void OnReceiveSubLevelEvent(object sender, DefinableSubLevelItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        {
                            // SubLevelList keeps showing the previous pass until the end marker
                            // publishes the new one.
                            if (itemList != null)
                                itemList.Clear();
                            break;
                        }
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        {
                            OnListReady();
                            if (OnSubLevelListIsReady != null)
                                OnSubLevelListIsReady(this);
                            break;
                        }
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        {
                            AddSubLevelItem(e.Item);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion event handler


        #region private method
        /// <summary>
        /// Only EMemLevel values from 0 to 32 inclusive are kept: 0 and 32 are added, while -1 or
        /// 33 are dropped silently and never reach itemList.
        /// </summary>
        private void AddSubLevelItem(DefinableSubLevelItem subLevelItem)
        {
            if (subLevelItem.EMemLevel >= 0 && subLevelItem.EMemLevel <= 32)
            {
                SubLevelListDispItem newItem = new SubLevelListDispItem();
                newItem.ItemHandle = subLevelItem.ItemHandle;
                newItem.NextItemHandle = subLevelItem.NewDataHandle;
                newItem.ItemSize = subLevelItem.ItemSize;
                newItem.ItemStatus = subLevelItem.ItemStatus;
                newItem.SubLevelType = subLevelItem.SubLevelType;
                newItem.SubLevelID = subLevelItem.SubLevelID;
                newItem.SubLevelState = subLevelItem.SubLevelState;
                newItem.EMemLevel = subLevelItem.EMemLevel;

                // Each parameter is subscribed before DictionaryList is indexed with the same DID,
                // and the item keeps the entry returned for that DID.
                E_DID subLevelDID = ListSubLevel.EncodeSubLevelDID(subLevelItem.SubLevelID, subLevelItem.SubLevelType);
                Frame.Instance.SubLevelParam.Subscribe(subLevelDID);
                newItem.SubLevel = Frame.Instance.SubLevelParam.DictionaryList[subLevelDID];
                // The keyframe timeline is created and subscribed only for a known DID; otherwise
                // KfData is left unset.
                if (subLevelDID != E_DID.DID_UNKNOWN)
                {
                    Frame.Instance.KFTimelineMgr.CreateKF(E_LID.LID_KEYFRAME_DATA, subLevelDID, E_SubscribeFlags.FLAG_CONTINUOUS | E_SubscribeFlags.FLAG_AUTO_INVALIDATE_ALL);
                    newItem.KfData = Frame.Instance.KFTimelineMgr.KfTimeDictionary[subLevelDID].KFTimelineList;
                    Frame.Instance.KFTimelineMgr.Subscribe(subLevelDID);
                }


                E_DID subLevelEnableDID = ListSubLevel.EncodeSubLevelEnableDID(subLevelItem.SubLevelID, subLevelItem.SubLevelType);
                Frame.Instance.SubLevelEnableParam.Subscribe(subLevelEnableDID);
                newItem.SubLevelEnable = Frame.Instance.SubLevelEnableParam.DictionaryList[subLevelEnableDID];

                // The define DID is encoded from EMemLevel as well as the sub-level ID and type.
                E_DID subLevelDefineDID = ListSubLevel.EncodeDefineEmenDID(subLevelItem.SubLevelID, subLevelItem.SubLevelType, subLevelItem.EMemLevel);
                Frame.Instance.SubLevelDefineParam.Subscribe(subLevelDefineDID);
                newItem.SubLevelDefine = Frame.Instance.SubLevelDefineParam.DictionaryList[subLevelDefineDID];
                // The item joins only the working list here; SubLevelList changes when
                // ProcessSubLevelItem runs.
                itemList.Add(newItem);


            }
        }


        /// <summary>
        /// When both counts are equal, for example 3 and 3, the item at each index i receives the
        /// values of itemList[i] in place. Bound items therefore keep their identity, and the
        /// notifying setters raise per-property changes. When the counts differ, for example 3
        /// received and 2 shown, the collection is cleared and refilled with the same instances
        /// from itemList, and SubLevelList is then announced as changed. Two empty lists leave
        /// everything untouched.
        /// </summary>
        private void ProcessSubLevelItem()
        {
            if (itemList.Count == sublevelList.Count)
            {

                for (int i = 0; i < itemList.Count; i++)
                {
                    sublevelList[i].ItemHandle = itemList[i].ItemHandle;
                    sublevelList[i].NextItemHandle = itemList[i].NextItemHandle;
                    sublevelList[i].ItemSize = itemList[i].ItemSize;
                    sublevelList[i].ItemStatus = itemList[i].ItemStatus;
                    sublevelList[i].SubLevelType = itemList[i].SubLevelType;
                    sublevelList[i].SubLevelID = itemList[i].SubLevelID;
                    sublevelList[i].SubLevelState = itemList[i].SubLevelState;
                    sublevelList[i].EMemLevel = itemList[i].EMemLevel;
                    sublevelList[i].SubLevel = itemList[i].SubLevel;
                    sublevelList[i].SubLevelEnable = itemList[i].SubLevelEnable;
                    sublevelList[i].SubLevelDefine = itemList[i].SubLevelDefine;
                    sublevelList[i].KfData = itemList[i].KfData;
                }
            }
            else
            {
                sublevelList.Clear();
                foreach (SubLevelListDispItem keys in itemList)
                {
                    sublevelList.Add(keys);
                }
                OnPropertyChanged("SubLevelList");
            }

        }

        #endregion private method

        #region - override -


        /// <summary>
        /// Empty override: calling Clear on this list leaves itemList and SubLevelList untouched.
        /// </summary>
        protected override void Clear()
        {
        }

        #endregion - override -

        #region Class - SubLevelListDispItem -

        /// <summary>
        /// This clas is used for binding in stack panel
        /// </summary>
        public class SubLevelListDispItem : INotifyPropertyChanged
        {
            #region Properties

            /// <summary>
            /// The handle, next-handle, status and size setters raise no PropertyChanged, unlike
            /// the sub-level properties below, so bound views are not told when these change.
            /// </summary>
            uint itemHandle;
            public uint ItemHandle
            {
                get { return itemHandle; }
                set { itemHandle = value; }
            }

            uint nextItemHandle;
            public uint NextItemHandle
            {
                get { return nextItemHandle; }
                set { nextItemHandle = value; }
            }

            UInt16 itemStatus;
            public UInt16 ItemStatus
            {
                get { return itemStatus; }
                set { itemStatus = value; }
            }

            UInt16 itemSize;
            public UInt16 ItemSize
            {
                get { return itemSize; }
                set { itemSize = value; }
            }

            UInt16 subLevelType;
            public UInt16 SubLevelType
            {
                get { return subLevelType; }
                set { subLevelType = value; OnPropertyChanged("SubLevelType"); }
            }

            UInt16 subLevelID;
            public UInt16 SubLevelID
            {
                get { return subLevelID; }
                set { subLevelID = value; OnPropertyChanged("SubLevelID"); }
            }


            UInt16 subLevelState;
            public UInt16 SubLevelState
            {
                get { return subLevelState; }
                set { subLevelState = value; OnPropertyChanged("SubLevelState"); }
            }

            Int32 eMemLevel;
            public Int32 EMemLevel
            {
                get { return eMemLevel; }
                set { eMemLevel = value; OnPropertyChanged("EMemLevel"); }
            }

            SubLevelParam.SubLevelParamItem subLevel;
            public SubLevelParam.SubLevelParamItem SubLevel
            {
                get { return subLevel; }
                set { subLevel = value; OnPropertyChanged("SubLevel"); }
            }

            ListKFTimeline kfData;
            public ListKFTimeline KfData
            {
                get { return kfData; }
                set { kfData = value; OnPropertyChanged("KfData"); }
            }


            SubLevelEnableParam.SubLevelEnableParamItem subLevelEnable;
            public SubLevelEnableParam.SubLevelEnableParamItem SubLevelEnable
            {
                get { return subLevelEnable; }
                set { subLevelEnable = value; OnPropertyChanged("SubLevelEnable"); }
            }

            SubLevelDefineParam.SubLevelDefineParamItem subLevelDefine;
            public SubLevelDefineParam.SubLevelDefineParamItem SubLevelDefine
            {
                get { return subLevelDefine; }
                set { subLevelDefine = value; OnPropertyChanged("SubLevelDefine"); }
            }
            #endregion Properties


            #region - INotifyPropertyChanged -

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string name)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
            #endregion - INotifyPropertyChanged -

        }
        #endregion Class - SubLevelListDispItem -

        /// <summary>
        /// Signature for OnSubLevelListIsReady; it passes only the sender.
        /// </summary>
        public delegate void ReadyHandler(object sender);
    }
}
