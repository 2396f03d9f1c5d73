/*
 * Mirrors the CPL source-rules pattern list as bindable SourceRulesPatternDispElem objects and
 * sends pattern edits back through the subscription. Each element carries an alias ID, an item
 * handle, six rule values and a pattern name. OnSourceRulesPatternReceived clears the cache and
 * itemList at begin-list, passes new and modified items to UpdateItem, and raises OnListReady at
 * end-list. UpdateItem keeps a SortedList keyed by alias ID whose elements are the same objects
 * held in itemList. SetSourceRulesPattern builds a library item from the cached element, replaces
 * its rules and name, and sends it as a modify.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;



using CplClient;
using Devices.CPLClientDotNet;
using CPLListSubscription = CplClient.CPLListSubscription;
using SourceRulesPatternEventArgs = CplClient.SourceRulesPatternEventArgs;
using LogNut;
using Devices.CplList;

namespace Devices
{
    public class ListSourceRulesPattern : ObservableListBase<ListSourceRulesPattern.SourceRulesPatternDispElem>
    {
        public class SourceRulesPatternDispElem : INotifyPropertyChanged
        {
            ushort sourceAliasID;
            ushort[] rulesAr = new ushort[6];
            string patternName;

            public uint Handle { get; set; }

            public ushort[] RulesAr
            {
                get { return rulesAr; }
                set
                {
                    // Copies six values into the existing array and keeps its reference. The value
                    // must be non-null with at least six entries, or Array.Copy throws. Only
                    // RulesAr is announced, since this class has no per-rule properties.
                    Array.Copy(value, rulesAr, 6);
                    OnPropertyChanged("RulesAr");
                }
            }

            public ushort SourceAliasID
            {
                get { return sourceAliasID; }
                set 
                {
                    // PropertyChanged fires here only on a real change, whereas PatternName
                    // announces on every set, even when the text is the same.
                    if (sourceAliasID != value)
                    {
                        sourceAliasID = value;
                        OnPropertyChanged("SourceAliasID");
                    }
                }
            }

            public string PatternName
            {
                get { return patternName; }
                set
                {
                    patternName = value;
                    OnPropertyChanged("PatternName");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void OnPropertyChanged(string prop)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
        /// <summary>
        /// This is null until the first begin-list event, so UpdateItem or SetSourceRulesPattern
        /// before then throws NullReferenceException.
        /// </summary>
        SortedList<int, SourceRulesPatternDispElem> sourceRulesPatternList; 

        public ListSourceRulesPattern(E_SubscribeFlags flag)
            : base(E_LID.CPL_LID_SourceRulesPatterns, E_DID.CPL_INVALID_DEVICE_ID, flag)
        {
            if (listSub != null)
            {
                ListReady += new EventHandler(OnSourceRulesPatternListReady);

                listSub.ReceivedSourceRulesPatternEvent += new CPLListSubscription.ReceivedSourceRulesPatternEventHandler(OnSourceRulesPatternReceived);
            }
        }



        private void OnSourceRulesPatternReceived(object sender, SourceRulesPatternEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // prepare the plain list
                        if (sourceRulesPatternList == null)
                        {
                            sourceRulesPatternList = new SortedList<int, SourceRulesPatternDispElem>();
                        }

                        // The cache and itemList are both emptied, so no element from the previous
                        // list carries over into the new one.
                        sourceRulesPatternList.Clear();

                        if (itemList != null)
                        {
                            itemList.Clear();
                        }
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // prepare the observable list to be bound to a GUI component
                        OnListReady();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        UpdateItem(e.Item);
                        break;

                    // A modify for an alias that is not yet cached adds it like a new item. Delete
                    // and any other status have no case here and change nothing.
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        UpdateItem(e.Item);
                        break;
                }
            }
            catch (Exception ex) 
            {
                LogManager.LogException(ex); 
            }
        }

        private void OnSourceRulesPatternListReady(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updating an existing entry goes through the cached element, which is the same object held
        /// in itemList, so the position need not match the alias ID.
        /// </summary>
        private void UpdateItem(CplClient.SourceRulesPatternItem item)
        {
            // Put the new item in the sorted list, if it's not already there, then we will update it.
            int index = item.SourceAliasID;

            // The cache is keyed by alias ID rather than item handle, so a later item with a known
            // alias overwrites the element's handle, rules and name.
            if (sourceRulesPatternList.ContainsKey(index))
            {
                // just update it
                SourceRulesPatternDispElem rtr = sourceRulesPatternList[index];
                rtr.Handle = item.ItemHandle;
                rtr.SourceAliasID = item.SourceAliasID;
                rtr.RulesAr = item.RulesAr;
                rtr.PatternName = item.PatternName;

                // It's not exactly kosher to simply update the internal list, however
                // nothing in the list itself can be changed.  It's a read-only data structure.
                rtr.Handle = item.ItemHandle;
                rtr.SourceAliasID = item.SourceAliasID;
                rtr.RulesAr = item.RulesAr;
                rtr.PatternName = item.PatternName;
            }
            else
            {
                // Create and add a new item
                SourceRulesPatternDispElem rtr = new SourceRulesPatternDispElem();

                rtr.Handle = item.ItemHandle;
                rtr.SourceAliasID = item.SourceAliasID;
                rtr.RulesAr = item.RulesAr;
                rtr.PatternName = item.PatternName;

                sourceRulesPatternList.Add(index, rtr);

                // Elements are appended, so itemList follows arrival order while the SortedList
                // orders them by alias.
                itemList.Add(sourceRulesPatternList[index]);
            }
        }

        public void SetSourceRulesPattern(int aliasID, ushort[] srcRulesArr, string patternName)
        {
            // No cache check comes before the send, so an unknown aliasID throws from
            // GetSourceRulesPatternItem and nothing is sent.
            CplClient.SourceRulesPatternItem e = GetSourceRulesPatternItem(aliasID);
            e.RulesAr = srcRulesArr;
            e.PatternName = patternName;
            // The item is sent as a modify. The cached element is not updated here.
            e.ItemStatus = Convert.ToUInt16(E_ListItemStatusStates.CPL_ITEM_MODIFY);
            listSub.SetSourceRulesPatternItem(DID, LID, ListNumber, e);
        }

        private CplClient.SourceRulesPatternItem GetSourceRulesPatternItem(int aliasID)
        {
            CplClient.SourceRulesPatternItem pTR = new CplClient.SourceRulesPatternItem();

            // Each field is read from the cached element for aliasID. An uncached alias throws
            // KeyNotFoundException at this first indexer call.
            pTR.ItemHandle = sourceRulesPatternList[aliasID].Handle;
            pTR.SourceAliasID = sourceRulesPatternList[aliasID].SourceAliasID;
            pTR.RulesAr = sourceRulesPatternList[aliasID].RulesAr;
            pTR.PatternName = sourceRulesPatternList[aliasID].PatternName;

            return pTR;
        }
    }
}
