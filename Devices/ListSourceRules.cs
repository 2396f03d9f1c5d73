/*
 * Mirrors the CPL source-rules list as SourceRulesDispElem objects that raise property changes for
 * data binding, and sends edits back through the subscription. Each element holds a source alias
 * ID, an item handle and six rule values, also exposed as Key1 to Key6 and as the string RulesStr.
 * OnSourceRulesReceived clears both lists at begin-list, routes new and modified items to
 * updateItem, and raises OnListReady at end-list. updateItem keeps a SortedList keyed by alias ID
 * and shares each element with the inherited itemList, so changes appear in place without a
 * rebuild. SetSourceRules and SetSourceRule build a fresh library element from the cached one,
 * apply the requested values and send it as a modify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;


using CplClient;
using Devices.CPLClientDotNet;
using CPLListSubscription = CplClient.CPLListSubscription;
using SourceRulesEventArgs = CplClient.SourceRulesEventArgs;
using LogNut;
using Devices.CplList;

namespace Devices
{
    public class ListSourceRules : DispatcherListBase<ListSourceRules.SourceRulesDispElem>
    {
        public class SourceRulesDispElem : INotifyPropertyChanged
        {
            ushort sourceAliasID;
            /// <summary>
            /// This array always has six entries. RulesAr's setter copies into it rather than
            /// replacing it, so the Key properties and any caller holding the array share the same
            /// storage.
            /// </summary>
            ushort[] _rules = new ushort[6];

            public uint Handle { get; set; }

            public ushort[] RulesAr
            {
                get { return _rules; }
                set {
                    // Copies exactly six values. A null value throws ArgumentNullException, and a
                    // value shorter than six throws ArgumentException. NotifyRefresh then
                    // announces every property, since any key or the rule string may have changed.
                    Array.Copy(value, _rules, 6);
                    NotifyRefresh();
                }
            }

            public ushort SourceAliasID
            {
                get { return sourceAliasID; }
                set 
                {
                    if (sourceAliasID != value)
                    {
                        sourceAliasID = value;
                        OnPropertyChanged("SourceAliasID");
                    }
                }
            }

            public ushort Key1
            {
                get { return RulesAr[0]; }
                set
                {
                    // Writes straight into the shared rules array through the getter, and raises
                    // Key1 only when the value actually differs. Key2 to Key6 follow the same
                    // pattern for their own slots.
                    if (RulesAr[0] != value)
                    {
                        RulesAr[0] = value;
                        OnPropertyChanged("Key1");
                    }
                }
            }

            public ushort Key2
            {
                get { return RulesAr[1]; }
                set
                {
                    if (RulesAr[1] != value)
                    {
                        RulesAr[1] = value;
                        OnPropertyChanged("Key2");
                    }
                }
            }

            public ushort Key3
            {
                get { return RulesAr[2]; }
                set
                {
                    if (RulesAr[2] != value)
                    {
                        RulesAr[2] = value;
                        OnPropertyChanged("Key3");
                    }
                }
            }

            public ushort Key4
            {
                get { return RulesAr[3]; }
                set
                {
                    if (RulesAr[3] != value)
                    {
                        RulesAr[3] = value;
                        OnPropertyChanged("Key4");
                    }
                }
            }

            public ushort Key5
            {
                get { return RulesAr[4]; }
                set
                {
                    if (RulesAr[4] != value)
                    {
                        RulesAr[4] = value;
                        OnPropertyChanged("Key5");
                    }
                }
            }

            public ushort Key6
            {
                get { return RulesAr[5]; }
                set
                {
                    if (RulesAr[5] != value)
                    {
                        RulesAr[5] = value;
                        OnPropertyChanged("Key6");
                    }
                }
            }

            public string RulesStr
            {
                get { return RulesToString(RulesAr); }
            }

            /// <summary>
            /// Each rule becomes one character: 0 gives '0', 1 gives '1' and any other value gives
            /// 'A'. For example, {0, 1, 2, 0, 1, 7} gives "01A01A". An empty array gives an empty
            /// string.
            /// </summary>
            public static string RulesToString(ushort[] arr)
            {
                string s = "";

                for (int i = 0; i < arr.Length; i++)
                {
                    if (Convert.ToInt32(arr[i]) == 0)
                        s = s + "0";
                    else if (Convert.ToInt32(arr[i]) == 1)
                        s = s + "1";
                    else s = s + "A";
                }

                return s;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises a change for every bindable property, including SourceAliasID, so a control
            /// bound to any of them rereads its value after a bulk rule change.
            /// </summary>
            public void NotifyRefresh() {
                OnPropertyChanged("SourceAliasID");
                OnPropertyChanged("Key1");
                OnPropertyChanged("Key2");
                OnPropertyChanged("Key3");
                OnPropertyChanged("Key4");
                OnPropertyChanged("Key5");
                OnPropertyChanged("Key6");
                OnPropertyChanged("RulesStr");
                OnPropertyChanged("RulesAr");
            }

            private void OnPropertyChanged(string prop)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Cache of elements keyed by source alias ID. It is null until the first begin-list event,
        /// so item updates or Set calls before then throw NullReferenceException.
        /// </summary>
        SortedList<int, SourceRulesDispElem> sourceList;

        public ListSourceRules(ushort listNumber, E_SubscribeFlags flag)
            : base(E_LID.CPL_LID_SourceRules, E_DID.CPL_INVALID_DEVICE_ID, listNumber, flag)
        {
            if (listSub != null)
            {
                listSub.ReceivedSourceRulesEvent += new CPLListSubscription.ReceivedSourceRulesEventHandler(OnSourceRulesReceived);
                ListReady += new EventHandler(OnSourceRulesListReady);
            }
        }

        private void OnSourceRulesListReady(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs Unsubscribe and then Subscribe on the dispatcher's thread. A call from any other
        /// thread reposts itself at Send priority and returns at once. With no Dispatcher, it runs
        /// on the caller's thread.
        /// </summary>
        private void ResubscribeList()
        {
            try
            {
                // If we're not in the right thread, then start over
                if (Dispatcher != null)
                    if (!Dispatcher.CheckAccess())
                    {
                        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(ResubscribeList));
                        return;
                    }

                Unsubscribe();
                Subscribe();
            }
            catch (Exception ex) { LogManager.LogException(ex); }
        }

        private void OnSourceRulesReceived(object sender, SourceRulesEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // prepare the plain list
                        if (sourceList == null)
                        {
                            sourceList = new SortedList<int, SourceRulesDispElem>();
                        }

                        // Both lists are emptied before the new list's items arrive, so no element
                        // from the previous list carries over.
                        sourceList.Clear();

                        if (itemList != null)
                        {
                            itemList.Clear();
                        }

                        break;

                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // No rebuild is needed here, because updateItem already placed each
                        // element in itemList as it arrived.
                        OnListReady();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        updateItem(e.Item);
                        break;

                    // New and modified items take the same path, so a modify for an unknown alias
                    // adds it and a new item for a known alias updates it. Delete and any other
                    // status have no case here and change nothing.
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        updateItem(e.Item);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// An existing entry is updated through the cached element, which is the same object held
        /// in itemList, so the position need not match the alias ID.
        /// </summary>
        private void updateItem(CplClient.SourceRulesElement item)
        {
            // Put the new item in the sorted list, if it's not already there, then we will update it.
            int index = item.SourceAliasID;

            // Lookup is by alias ID, not by item handle. Two items with the same alias therefore
            // share one element, and the later item's handle wins.
            if (sourceList.ContainsKey(index))
            {
                // just update it
                SourceRulesDispElem rtr = sourceList[index];
                rtr.Handle = item.ItemHandle;
                rtr.SourceAliasID = item.SourceAliasID;
                rtr.RulesAr = item.RulesAr ;

                // It's not exactly kosher to simply update the internal list, however
                // nothing in the list itself can be changed.  It's a read-only data structure.
                rtr.Handle = item.ItemHandle;
                rtr.SourceAliasID = item.SourceAliasID;
                rtr.RulesAr = item.RulesAr;
            }
            else
            {
                // Create and add a new item
                SourceRulesDispElem rtr = new SourceRulesDispElem();

                rtr.Handle = item.ItemHandle;
                rtr.SourceAliasID = item.SourceAliasID;
                rtr.RulesAr = item.RulesAr;

                sourceList.Add(index, rtr);

                // itemList receives elements in arrival order, while sourceList keeps them ordered
                // by alias ID.
                itemList.Add(sourceList[index]);
            }
        }

        /// <summary>
        /// Rebuilds itemList in ascending alias order from the cache, reusing the same element
        /// objects.
        /// </summary>
        private void prepareInternalList()
        {
            // reset the whole things
            itemList.Clear();

            foreach (KeyValuePair<int, SourceRulesDispElem> kvPair in sourceList)
            {
                itemList.Add(kvPair.Value);
            }
        }

        /// <summary>
        /// Nothing is sent when the alias is not cached. vData must hold at least six values. The
        /// cached element itself is not changed here.
        /// </summary>
        public void SetSourceRules(ushort[] vData, int AliasID)
        {
            // send it out now
            if (sourceList.ContainsKey(AliasID))
            {
                CplClient.SourceRulesElement e = loadRules(AliasID);
                var srcrule_elem = sourceList[AliasID];
                e.ItemHandle = srcrule_elem.Handle;
                
                Array.Copy(vData, e.RulesAr, 6);
                e.ItemStatus = Convert.ToUInt16(E_ListItemStatusStates.CPL_ITEM_MODIFY);
                listSub.SetSourceRulesItem(DID, LID, ListNumber, e);
            }
        }
        
        public void SetSourceRule(int idxData, ushort vData, int AliasID)
        {
            // send it out now
            if (sourceList.ContainsKey(AliasID))
            {
                CplClient.SourceRulesElement e = loadRules(AliasID);
                var srcrule_elm = sourceList[AliasID];
                e.ItemHandle = srcrule_elm.Handle;

                // Only slot idxData is replaced. The other rules keep the cached values that
                // loadRules copied in. An idxData outside the array's range throws
                // IndexOutOfRangeException.
                e.RulesAr[idxData] = vData;
                e.ItemStatus = Convert.ToUInt16(E_ListItemStatusStates.CPL_ITEM_MODIFY);
                listSub.SetSourceRulesItem(DID, LID, ListNumber, e);
            }

           
        }
        
        // Given a source ID number, this will return the CPL item structure
        private CplClient.SourceRulesElement loadRules(int Index)
        {
            // Builds a new library element whose rules are a copy of the cached ones, so edits to
            // it leave the cached element untouched. Index must be a cached alias, or the
            // SortedList indexer throws KeyNotFoundException.
            CplClient.SourceRulesElement pTR = new CplClient.SourceRulesElement();

            pTR.ItemHandle = sourceList[Index].Handle;
            pTR.SourceAliasID = (ushort) 
            Index;
            Array.Copy(sourceList[Index].RulesAr, pTR.RulesAr, 6);

            return pTR;
        }
    }
}
