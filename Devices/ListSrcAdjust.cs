/*
 * Keeps a client-side mirror of a source-adjust list and lets callers read and change per-source
 * settings. Received list events are stored twice, both appended in arrival order: as raw items in
 * sourceAdjustItemList, and as bindable SourceAdjustDispItem objects in the base class's itemList.
 * Reads build a fresh item from the raw list by 1-based alias ID. Writes send a modified item back
 * through the list subscription without editing either list. A change notification from the
 * surface's WhatSuiteAmI property triggers an unsubscribe and resubscribe on the dispatcher
 * thread.
 */
using CplClient;
using Devices.CplParameters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Devices
{
    /// <summary>
    /// The type parameter is the nested SourceAdjustDispItem, so the inherited itemList holds
    /// display items, while raw items live in the field below.
    /// </summary>
    public class ListSrcAdjust : CplList.DispatcherListBase<ListSrcAdjust.SourceAdjustDispItem>
    {

        /// <summary>
        /// Raw items as received, in the same order as itemList. It stays null until the first
        /// BEGINLIST event, and the read paths check for null before indexing it.
        /// </summary>
        List<CplClient.SourceAdjustItem> sourceAdjustItemList;
        
        public ListSrcAdjust(CplClient.E_LID lid, CplClient.E_DID did, CplClient.E_SubscribeFlags flag)
            : base(lid, did, flag)
        {

            // Handlers are wired only when the base constructor produced a subscription. Any
            // exception during wiring is logged, and the object is still constructed, possibly
            // without handlers.
            try
            {
                if (listSub != null)
                {
                    // Every list status for this list arrives through this one handler, which
                    // switches on the status.
                    listSub.ReceiveSourceAdjustEvent += new CplClient.CPLListSubscription.ReceiveSourceAdjustEventHandler(OnSrcAdjustNamesListReceived);
                    // Each instance hooks the property found at this same global path, and each
                    // resubscribes its own list when it changes.
                    DeviceProperty WhatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                    WhatSuiteAmI.PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIChanged);
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Any change notification from that property triggers a full resubscribe; the property
        /// name in e is not checked.
        /// </summary>
        private void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
        {
            ResubscribeList();
        }

        /// <summary>
        /// When called off the dispatcher thread, this posts itself at Send priority and returns,
        /// so the work runs on the dispatcher thread whenever one exists. With no dispatcher, it
        /// runs on the caller's thread.
        /// </summary>
        private void ResubscribeList()
        {
            try
            {
                if (Dispatcher != null && !Dispatcher.CheckAccess())
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(ResubscribeList));
                }
                else
                {
                    // Unsubscribe runs before Subscribe, so the list is never subscribed twice at
                    // once.
                    Unsubscribe();
                    Subscribe();
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        private void OnSrcAdjustNamesListReceived(object sender, SourceAdjustItemEventArgs e)
        {
            try
            {
                // Only BEGINLIST, ENDLIST, NEW and MODIFY are handled; every other status,
                // including deletes, is ignored. Any exception is logged and swallowed, so the
                // handler stays attached for later events.
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // On a repeat BEGINLIST, both lists are emptied. On the first one, only
                        // the raw list is created, and itemList is left as the base class had it.
                        if (sourceAdjustItemList != null)
                        {
                            sourceAdjustItemList.Clear();
                            itemList.Clear();
                        }
                        else
                        {
                            sourceAdjustItemList = new List<SourceAdjustItem>();
                        }
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // Once all items have arrived, list-ready handling is passed to the base
                        // class.
                        OnListReady();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        // Relies on an earlier BEGINLIST having created the raw list. The display
                        // item is appended first and the raw item second, so the same entry sits
                        // at the same index in both lists.
                        AddSourceAdjustItem(e.Item);
                        sourceAdjustItemList.Add(e.Item);
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // The display item is found by alias ID. The raw item is found by
                        // ItemHandle in this loop and replaced at the same position, keeping its
                        // index unchanged.
                        ModifySourceAdjustItem(e.Item);
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (sourceAdjustItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                sourceAdjustItemList.RemoveAt(i);
                                sourceAdjustItemList.Insert(i, e.Item);
                                break;
                            }
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Converts a raw item into a display item and appends it to itemList. Flags become bool,
        /// with any nonzero value giving true, so 2 gives true and 0 gives false. Gains, lifts,
        /// gammas and offsets are copied as is.
        /// </summary>
        private void AddSourceAdjustItem(SourceAdjustItem source)
        {
            try
            {
                SourceAdjustDispItem tmpSource = new SourceAdjustDispItem();
                tmpSource.SourceAliasID = source.SourceAliasID;
                tmpSource.IsUncalibrated = Convert.ToBoolean(source.IsUncalibrated);
                tmpSource.IsEnabled = Convert.ToBoolean(source.IsEnabled);
                tmpSource.VideoProcEnabled = Convert.ToBoolean(source.VideoProcEnabled);
                tmpSource.RedEnabled = Convert.ToBoolean(source.RedEnabled);
                tmpSource.GrnEnabled = Convert.ToBoolean(source.GrnEnabled);
                tmpSource.BluEnabled = Convert.ToBoolean(source.BluEnabled);
                tmpSource.RedGain = source.RedGain;
                tmpSource.RedLift = source.RedLift;
                tmpSource.RedGamma = source.RedGamma;
                tmpSource.GrnGain = source.GrnGain;
                tmpSource.GrnLift = source.GrnLift;
                tmpSource.GrnGamma = source.GrnGamma;
                tmpSource.BluGain = source.BluGain;
                tmpSource.BluLift = source.BluLift;
                tmpSource.BluGamma = source.BluGamma;
                tmpSource.LumaGain = source.LumaGain;
                tmpSource.LumaOffset = source.LumaOffset;
                tmpSource.CbGain = source.CbGain;
                tmpSource.CbOffset = source.CbOffset;
                tmpSource.CrGain = source.CrGain;
                tmpSource.CrOffset = source.CrOffset;
                itemList.Add(tmpSource);
            
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Updates the existing display item in place; each setter raises PropertyChanged, so bound
        /// views refresh property by property. This relies on alias IDs being 1-based and matching
        /// list order: alias 3 updates itemList[2]. Any failure, such as an alias past the end, is
        /// logged and ignored.
        /// </summary>
        private void ModifySourceAdjustItem(SourceAdjustItem source)
        {
            try
            {
                int i = source.SourceAliasID - 1;
                itemList[i].SourceAliasID = source.SourceAliasID;
                itemList[i].IsUncalibrated = Convert.ToBoolean(source.IsUncalibrated);
                itemList[i].IsEnabled = Convert.ToBoolean(source.IsEnabled);
                itemList[i].VideoProcEnabled = Convert.ToBoolean(source.VideoProcEnabled);
                itemList[i].RedEnabled = Convert.ToBoolean(source.RedEnabled);
                itemList[i].GrnEnabled = Convert.ToBoolean(source.GrnEnabled);
                itemList[i].BluEnabled = Convert.ToBoolean(source.BluEnabled);
                itemList[i].RedGain = source.RedGain;
                itemList[i].RedLift = source.RedLift;
                itemList[i].RedGamma = source.RedGamma;
                itemList[i].GrnGain = source.GrnGain;
                itemList[i].GrnLift = source.GrnLift;
                itemList[i].GrnGamma = source.GrnGamma;
                itemList[i].BluGain = source.BluGain;
                itemList[i].BluLift = source.BluLift;
                itemList[i].BluGamma = source.BluGamma;
                itemList[i].LumaGain = source.LumaGain;
                itemList[i].LumaOffset = source.LumaOffset;
                itemList[i].CbGain = source.CbGain;
                itemList[i].CbOffset = source.CbOffset;
                itemList[i].CrGain = source.CrGain;
                itemList[i].CrOffset = source.CrOffset;
               
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }


        /// <summary>
        /// Builds a detached copy of the raw entry at 1-based position _Index, so callers can
        /// change it without touching the mirror. Index 0 and negatives map to the first entry, and
        /// _Index 5 reads position 4. When the raw list is null or the position is past its end, a
        /// freshly constructed item is returned instead.
        /// </summary>
        SourceAdjustItem loadAdjustItem(int _Index)
        {
            SourceAdjustItem temp = new SourceAdjustItem();
            try
            {                
                int origIndex = (_Index > 0) ? _Index - 1 : 0;
                
                //Load Temp Item from OBJ List
                if(sourceAdjustItemList!= null && origIndex < sourceAdjustItemList.Count)
                {
                    // ItemHandle is copied too, since the MODIFY handler matches raw entries by
                    // it.
                    temp.ItemHandle = sourceAdjustItemList[origIndex].ItemHandle;
                    temp.SourceAliasID =sourceAdjustItemList[origIndex].SourceAliasID;
                    temp.IsUncalibrated = Convert.ToByte(sourceAdjustItemList[origIndex].IsUncalibrated);
                    temp.IsEnabled = Convert.ToByte(sourceAdjustItemList[origIndex].IsEnabled);
                    temp.VideoProcEnabled = Convert.ToByte(sourceAdjustItemList[origIndex].VideoProcEnabled);
                    temp.RedEnabled =  Convert.ToByte(sourceAdjustItemList[origIndex].RedEnabled);
                    temp.GrnEnabled = Convert.ToByte(sourceAdjustItemList[origIndex].GrnEnabled);
                    temp.BluEnabled = Convert.ToByte(sourceAdjustItemList[origIndex].BluEnabled);
                    temp.RedGain = sourceAdjustItemList[origIndex].RedGain;
                    temp.RedLift = sourceAdjustItemList[origIndex].RedLift;
                    temp.RedGamma = sourceAdjustItemList[origIndex].RedGamma;
                    temp.GrnGain = sourceAdjustItemList[origIndex].GrnGain;
                    temp.GrnLift = sourceAdjustItemList[origIndex].GrnLift;
                    temp.GrnGamma = sourceAdjustItemList[origIndex].GrnGamma;
                    temp.BluGain = sourceAdjustItemList[origIndex].BluGain;
                    temp.BluLift = sourceAdjustItemList[origIndex].BluLift;
                    temp.BluGamma = sourceAdjustItemList[origIndex].BluGamma;
                    temp.LumaGain = sourceAdjustItemList[origIndex].LumaGain;
                    temp.LumaOffset = sourceAdjustItemList[origIndex].LumaOffset;
                    temp.CbGain = sourceAdjustItemList[origIndex].CbGain;
                    temp.CbOffset = sourceAdjustItemList[origIndex].CbOffset;
                    temp.CrGain = sourceAdjustItemList[origIndex].CrGain;
                    temp.CrOffset =sourceAdjustItemList[origIndex].CrOffset;
                }

            }
            catch(Exception ex)
            {
                  LogNut.LogManager.LogException(ex);

            }

            return temp;
        }

        /// <summary>
        /// Marks the item as a modification and sends it through the list subscription. Neither
        /// local list changes here, so the mirror reflects the edit only after a matching event
        /// arrives.
        /// </summary>
        void setAdjustItem(SourceAdjustItem itm)
        {
            try
            {
                itm.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                listSub.SetSourceAdjustItem(DID, LID, 1, itm);

            }
            catch(Exception ex)
            {
                 LogNut.LogManager.LogException(ex);
            }


        }

        /// <summary>
        /// Alias 0 is treated as 1. The request is dropped when no list has been received or the
        /// alias is past the end: alias 3 with two entries returns without sending.
        /// </summary>
        public void toggleEnable(int AliasID)
        {
            try
            {

                if (AliasID == 0)
                {
                    AliasID = 1;
                }

                if (sourceAdjustItemList == null || Math.Max(AliasID, 1) > sourceAdjustItemList.Count)
                {
                    return;
                }

                SourceAdjustItem temp = loadAdjustItem(AliasID);
                // Flips the enable flag as a byte: any nonzero value becomes 0, and 0 becomes 1.
                temp.IsEnabled = Convert.ToByte(!Convert.ToBoolean(temp.IsEnabled));
                setAdjustItem(temp);
            }
            catch(Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Alias 0 is read as 1. Unlike toggleEnable, there is no range check here, so an unknown
        /// alias reads the flag of a freshly constructed item. Exceptions are logged and reported
        /// as false.
        /// </summary>
        public bool getEnable(int AliasID)
        {
            try
            {

                if (AliasID == 0)
                {
                    AliasID = 1;
                }

               SourceAdjustItem temp = loadAdjustItem(AliasID);
               return Convert.ToBoolean(temp.IsEnabled);
            }
            catch(Exception ex)
            {
                LogNut.LogManager.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// Uses the same lookup as getEnable but reads the uncalibrated flag, where any nonzero
        /// value means true.
        /// </summary>
        public bool IsUncalibrated(int AliasID)
        {
            try
            {

                if (AliasID == 0)
                {
                    AliasID = 1;
                }

                SourceAdjustItem temp = loadAdjustItem(AliasID);
                return Convert.ToBoolean(temp.IsUncalibrated);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Bindable view of one source's adjust settings. Every setter stores its value and raises
        /// PropertyChanged with its own name, even when the value is unchanged. A full copy in
        /// ModifySourceAdjustItem therefore notifies for every property.
        /// </summary>
        public sealed class SourceAdjustDispItem : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields, one per property, written only through the setters below.
            /// </summary>
            private int sourceAliasID;
            private bool isUncalibrated;
            private bool isEnabled;
            private bool videoProcEnabled;
            private bool redEnabled;
            private bool grnEnabled;
            private bool bluEnabled;
            private float redGain;
            private float redLift;
            private float redGamma;
            private float grnGain;
            private float grnLift;
            private float grnGamma;
            private float bluGain;
            private float bluLift;
            private float bluGamma;
            private float lumaGain;
            private float lumaOffset;
            private float cbGain;
            private float cbOffset;
            private float crGain;
            private float crOffset;

            /// <summary>
            /// The alias ID also acts as the position key: ModifySourceAdjustItem finds this item
            /// at index SourceAliasID - 1.
            /// </summary>
            public int SourceAliasID
            {
                get
                {
                    return sourceAliasID;
                }
                set
                {
                    sourceAliasID = value;
                    OnPropertyChanged("SourceAliasID");
                }
            }
            public bool IsUncalibrated
            {
                get
                {
                    return isUncalibrated;
                }
                set
                {
                    isUncalibrated = value;
                    OnPropertyChanged("IsUncalibrated");
                }
            }
             
             /// <summary>
             /// Holds the raw enable byte as a bool. toggleEnable does not set it; it follows the
             /// raw flag through received MODIFY events.
             /// </summary>
             public bool IsEnabled
            {
                get
                {
                    return isEnabled;
                }
                set
                {
                    isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
              
             public bool VideoProcEnabled
            {
                get
                {
                    return videoProcEnabled;
                }
                set
                {
                    videoProcEnabled = value;
                    OnPropertyChanged("VideoProcEnabled");
                }
            }
            

             public bool RedEnabled 
            {
                get
                {
                    return redEnabled;
                }
                set
                {
                    redEnabled = value;
                    OnPropertyChanged("RedEnabled");
                }
            }
            

             public bool GrnEnabled 
            {
                 get
                 {
                     return grnEnabled;
                 }
                 set
                 {
                     grnEnabled = value;
                     OnPropertyChanged("GrnEnabled");

                 }
             }

             public bool BluEnabled
             {
                 get
                 {
                     return bluEnabled;
                 }
                 set
                 {
                     bluEnabled = value;
                     OnPropertyChanged("BluEnabled");
                 }
             }
             /// <summary>
             /// Each colour channel has a gain, lift and gamma, and luma and the two chroma
             /// channels each have a gain and offset. All are plain floats copied from the raw item
             /// without range checks.
             /// </summary>
             public float RedGain
             {
                 get
                 {
                     return redGain;
                 }
                 set
                 {
                     redGain = value;
                     OnPropertyChanged("RedGain");
                 }
             }
             public float RedLift
             {
                 get
                 {
                     return redLift;
                 }
                 set
                 {
                     redLift = value;
                     OnPropertyChanged("RedLift");
                 }
             }

             public float RedGamma
             {
                 get
                 {
                     return redGamma;
                 }
                 set
                 {
                     redGamma = value;
                     OnPropertyChanged("RedGamma");
                 }
             }
             public float GrnGain
             {
                 get
                 {
                     return grnGain;
                 }
                 set
                 {
                     grnGain = value;
                     OnPropertyChanged("GrnGain");
                 }
             }
             public float GrnLift
             {
                 get
                 {
                     return grnLift;
                 }
                 set
                 {
                     grnLift = value;
                     OnPropertyChanged("GrnLift");
                 }
             }
             public float GrnGamma
             {
                 get
                 {
                     return grnGamma;
                 }
                 set
                 {
                     grnGamma = value;
                     OnPropertyChanged("GrnGamma");
                 }
             }
             public float BluGain
             {
                 get
                 {
                     return bluGain;
                 }
                 set
                 {
                     bluGain = value;
                     OnPropertyChanged("BluGain");
                 }
             }
             public float BluLift
             {
                 get
                 {
                     return bluLift;
                 }
                 set
                 {
                     bluLift = value;
                     OnPropertyChanged("BluLift");
                 }
             }

             public float BluGamma
             {
                 get
                 {
                     return bluGamma;
                 }
                 set
                 {
                     bluGamma = value;
                     OnPropertyChanged("BluGamma");
                 }
             }

             public float LumaGain
             {
                 get
                 {
                     return lumaGain;
                 }
                 set
                 {
                     lumaGain = value;
                     OnPropertyChanged("LumaGain");
                 }
             }
             public float LumaOffset
             {
                 get
                 {
                     return lumaOffset;
                 }
                 set
                 {
                     lumaOffset = value;
                     OnPropertyChanged("LumaOffset");
                 }
             }
             public float CbGain
             {
                 get
                 {
                     return cbGain;
                 }
                 set
                 {
                     cbGain = value;
                     OnPropertyChanged("CbGain");
                 }
             }
             public float CbOffset
             {
                 get
                 {
                     return cbOffset;
                 }
                 set
                 {
                     cbOffset = value;
                     OnPropertyChanged("CbOffset");
                 }
             }
             public float CrGain
             {
                 get
                 {
                     return crGain;
                 }
                 set
                 {
                     crGain = value;
                     OnPropertyChanged("CrGain");
                 }
             }
             public float CrOffset
             {
                 get
                 {
                     return crOffset;
                 }
                 set
                 {
                     crOffset = value;
                     OnPropertyChanged("CrOffset");
                 }
             }
             /// <summary>
             /// Re-announces SourceAliasID only, without changing any value; other properties are
             /// not re-announced.
             /// </summary>
             public void Notify()
             {
                 
                 OnPropertyChanged("SourceAliasID");
             }
             public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
             /// <summary>
             /// Checks for subscribers before raising, so with no listeners a setter only stores
             /// its value.
             /// </summary>
             private void OnPropertyChanged(string propertyName)
             {
                 if (this.PropertyChanged != null)
                 {
                     PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                 }
             }
        }
        
    }

}
