/*
 * Mirrors the switcher's source alias list as display items and writes alias changes back through
 * the subscription. Incoming item events keep two parallel lists. One holds the raw
 * SourceAliasItem records, which the setters use as the base for writes. The other holds
 * SourceDispItem rows, whose shown name, color and invert flag are derived from each record and
 * from the separate source color list. Each public setter copies the cached record for an alias
 * ID, changes one or more fields and sends the copy as a MODIFY; neither list changes until a
 * MODIFY event is received. A change of the WhatSuiteAmI property makes the list unsubscribe and
 * subscribe again on the dispatcher thread.
 */
#region Using
using System;
using System.ComponentModel;
using CplClient;
using LogNut;
using System.Windows.Threading;
#endregion

namespace Devices
{
    /// <summary>
    /// DispatcherListBase supplies the listSub, itemList, Dispatcher, DID, LID, ListReady,
    /// OnListReady, Subscribe and Unsubscribe used below.
    /// </summary>
    public class ListSrcAliasNames : Devices.CplList.DispatcherListBase<ListSrcAliasNames.SourceDispItem>
    {
        /// <summary>
        /// Raw records in arrival order. loadAlias reads position ID - 1, so the setters depend on
        /// alias n sitting at position n - 1. The list is null until the first BEGINLIST, and each
        /// BEGINLIST replaces it.
        /// </summary>
        private System.Collections.Generic.List<CplClient.SourceAliasItem> sourceAliasItemList;
        public ListSrcAliasNames(E_LID lid, E_DID did, E_SubscribeFlags flag)
            : base(lid, did, flag)
        {
            // Any exception while wiring is logged, and the registrations after the failing step
            // are then not made.
            try
            {
                if (listSub != null)
                {
                    listSub.ReceiveSourceAliasEvent += new CPLListSubscription.ReceiveSourceAliasEventHandler(OnSrcAliasNamesListReceived);
                    // If WhatSuiteAmI is not a DeviceProperty, the cast gives null and the next
                    // line throws, so ListReady is not hooked either.
                    CplParameters.DeviceProperty deviceProperty = Frame.Instance.Surface_Global.WhatSuiteAmI as CplParameters.DeviceProperty;
                    // Any property change raised by WhatSuiteAmI, whatever the property name,
                    // leads to a full resubscribe.
                    deviceProperty.PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIChanged);
                    // The ListReady handler has no body, because rows are already built one by one
                    // as NEW events arrive, before ENDLIST raises it.
                    this.ListReady += new EventHandler(OnSourceAliasItemListReady);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }       
        }
        #region Event Handlers
        /// <summary>
        /// Completion call back method for the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSourceAliasItemListReady(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Triggered when the WhatSuiteAmI has been updated from the CPLParameters.
        /// </summary>
        private void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Exceptions from the resubscribe are logged and kept from reaching the code that
                // raised PropertyChanged.
                ResubscribeList();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
        #region Source Alias Private Methods
        private void ResubscribeList()
        {
            try
            {
                // Off the dispatcher thread, the call is queued at Send priority, the highest, and
                // this call returns at once without waiting for it. With no Dispatcher, the
                // resubscribe runs on the calling thread.
                if ((Dispatcher != null) && (!Dispatcher.CheckAccess()))
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ResubscribeList));
                }
                else
                {
                    // Unsubscribe runs before Subscribe, so the subscription is released before it
                    // is requested again.
                    Unsubscribe();
                    Subscribe();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
        #region receive events
        /// <summary>
        /// When a Source Alias is received, it creates a Source Alias Item and adds it to the SourceAliasList.
        /// </summary>
        private void OnSrcAliasNamesListReceived(object sender, CplClient.SourceAliasItemEventArgs e)
        {
            try
            {
                // Statuses other than the four handled here are ignored.
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // On a repeated BEGINLIST, both the raw list and the rows are emptied. On
                        // the first one there is no previous raw list, so itemList is left as it
                        // is.
                        if (sourceAliasItemList != null)
                        {
                            sourceAliasItemList.Clear();
                            itemList.Clear();
                        }
                        sourceAliasItemList = new System.Collections.Generic.List<CplClient.SourceAliasItem>();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        this.OnListReady();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        // The row is built before the raw record is stored. AddSourceAliasItem
                        // logs its own exceptions, so the raw record is still appended when
                        // building the row fails.
                        AddSourceAliasItem(e.Item);
                        sourceAliasItemList.Add(e.Item);
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        // The row is found by SourceAliasID - 1, while the raw record is found by
                        // ItemHandle. Only the first raw record with that handle is replaced, in
                        // place, which keeps the list order.
                        ModifySourceAliasItem(e.Item);
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (sourceAliasItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                sourceAliasItemList.RemoveAt(i);
                                sourceAliasItemList.Insert(i, e.Item);
                                break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception in any case is logged and the event is dropped.
                LogManager.LogException(ex);
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Builds one row from a raw record and appends it to itemList; the derived fields come
        /// from the helpers below and from the source color list.
        /// </summary>
        private void AddSourceAliasItem(SourceAliasItem source)
        {
            try
            {
                SourceDispItem sourceAliasItem = new SourceDispItem();
                sourceAliasItem.SourceAliasID = source.SourceAliasID;
                sourceAliasItem.SourceAliasName = source.SourceAliasName;
                sourceAliasItem.SourceAliasNickname = source.SourceAliasNickname;

                sourceAliasItem.KeySourceID = source.KeySourceID;
                sourceAliasItem.EngSourceID = source.EngSourceID;
                sourceAliasItem.EngSourceName = source.EngSourceName;
                sourceAliasItem.LogicalMachineID = source.LogicalMachineID;
                sourceAliasItem.SourceAliasModuleName = source.SourceAliasModuleName;
                sourceAliasItem.SourceAliasMenuName = source.SourceAliasMenuName;
                sourceAliasItem.KeySourceName = source.KeySourceName;
                // For a numeric source value, Convert.ToBoolean gives true for any nonzero value.
                sourceAliasItem.IsConfigurable = Convert.ToBoolean(source.IsConfigurable);

                // The shown name comes from GetSourceName and is cut to 8 characters; for example,
                // STUDIOCAM12 becomes STUDIOCA. Names of 8 characters or fewer stay whole.
                sourceAliasItem.Name = GetSourceName(source);
                if (sourceAliasItem.Name.Length > 8)
                {
                    sourceAliasItem.Name = sourceAliasItem.Name.Substring(0, 8);
                }

                // Color and invert are read from the separate source color list by SourceAliasID.
                // If that list is not loaded, they come out as an empty string and false.
                sourceAliasItem.EngSrcDispName = GetEngSrcDispName(source);
                sourceAliasItem.SourceColor = GetSourceColor(source);
                sourceAliasItem.Invert = GetInvert(source);
                
                itemList.Add(sourceAliasItem);
            }            
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Updates an alias's row in place, and each setter raises PropertyChanged. The row is
        /// found by position: alias ID 3 maps to itemList[2]. An ID of 0 gives -1, and an ID above
        /// the row count is out of range; both are skipped with no change.
        /// </summary>
        private void ModifySourceAliasItem(SourceAliasItem source)
        {
            try
            {
                int itemNum = source.SourceAliasID - 1;
                if ((itemNum >= 0) && (itemList.Count > itemNum))
                {
                    itemList[itemNum].SourceAliasID = source.SourceAliasID;
                    itemList[itemNum].SourceAliasName = source.SourceAliasName;
                    itemList[itemNum].SourceAliasNickname = source.SourceAliasNickname;

                    itemList[itemNum].KeySourceID = source.KeySourceID;
                    itemList[itemNum].EngSourceID = source.EngSourceID;
                    itemList[itemNum].EngSourceName = source.EngSourceName;
                    itemList[itemNum].SourceAliasModuleName = source.SourceAliasModuleName;
                    itemList[itemNum].SourceAliasMenuName = source.SourceAliasMenuName;
                    itemList[itemNum].KeySourceName = source.KeySourceName;
                    itemList[itemNum].LogicalMachineID = source.LogicalMachineID;

                    // The shown name is derived and cut to 8 characters the same way as in
                    // AddSourceAliasItem.
                    itemList[itemNum].Name = GetSourceName(source);
                    if (itemList[itemNum].Name.Length > 8)
                    {
                        itemList[itemNum].Name = itemList[itemNum].Name.Substring(0, 8);
                    }

                    itemList[itemNum].EngSrcDispName = GetEngSrcDispName(source);
                    itemList[itemNum].SourceColor = GetSourceColor(source);
                    itemList[itemNum].Invert = GetInvert(source);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Returns the color text the source color list holds for this alias ID. It returns an
        /// empty string when that list is missing or is not a ListSrcAliasSrcColors.
        /// </summary>
        private string GetSourceColor(SourceAliasItem sourceAliasItem)
        {
            string sourceColor = string.Empty;
            ListSrcAliasSrcColors list = Frame.Instance.ListCollection.SourceAliasSourceColors as ListSrcAliasSrcColors;
            if (list != null)
            {
                sourceColor = list.GetSourceColor(sourceAliasItem.SourceAliasID);
            }
            return sourceColor;
        }
        /// <summary>
        /// Any nonzero byte from GetINV counts as inverted: 0x00 gives false, and 0x01 or 0xFF
        /// gives true. Without the color list the result is false.
        /// </summary>
        private bool GetInvert(SourceAliasItem sourceAliasItem)
        {
            bool invert = false;
            ListSrcAliasSrcColors list = Frame.Instance.ListCollection.SourceAliasSourceColors as ListSrcAliasSrcColors;
            if (list != null)
            {
                byte invertFromList = list.GetINV(sourceAliasItem.SourceAliasID);
                if (invertFromList == 0x00)//false
                {
                    invert = false;
                }
                else//true
                {
                    invert = true;
                }
            }
            return invert;
        }
        /// <summary>
        /// Prefers EngSourceName. When it is null or empty, the numeric EngSourceID is shown
        /// instead; for example, an empty name with ID 12 gives 12.
        /// </summary>
        private string GetEngSrcDispName(SourceAliasItem sourceAliasItem)
        {
            string engName = string.Empty;
            if (!string.IsNullOrEmpty(sourceAliasItem.EngSourceName))
            {
                engName = sourceAliasItem.EngSourceName;
            }
            else
            {
                engName = sourceAliasItem.EngSourceID.ToString();
            }
            return engName;
        }
        /// <summary>
        /// Picks the first non-empty name in this order: SourceAliasMenuName, SourceAliasNickname,
        /// SourceAliasModuleName, EngSourceName, SourceAliasName, then SourceAliasID as text. For
        /// example, an empty menu name and the nickname CAM1 give CAM1. The checks compare only
        /// with string.Empty, so a null field is not skipped and is returned as null.
        /// </summary>
        private string GetSourceName(SourceAliasItem sourceAliasItem)
        {
            string menuName = string.Empty;
            if (sourceAliasItem.SourceAliasMenuName != string.Empty)
            {
                menuName = sourceAliasItem.SourceAliasMenuName;
            }
            else if (sourceAliasItem.SourceAliasNickname != string.Empty)
            {
                menuName = sourceAliasItem.SourceAliasNickname;
            }
            else if (sourceAliasItem.SourceAliasModuleName != string.Empty)
            {
                menuName = sourceAliasItem.SourceAliasModuleName;
            }
            else if (sourceAliasItem.EngSourceName != string.Empty)
            {
                menuName = sourceAliasItem.EngSourceName;
            }
            else if (sourceAliasItem.SourceAliasName != string.Empty)
            {
                menuName = sourceAliasItem.SourceAliasName;
            }
            else
            {
                menuName = sourceAliasItem.SourceAliasID.ToString();
            }
            return menuName;
        }

        #endregion
        #region Dispatcher Item Class

        /// <summary>
        /// A bindable row. Every setter stores the value and raises PropertyChanged with the
        /// property's name, even when the value is unchanged, so each update from
        /// ModifySourceAliasItem notifies every field it sets.
        /// </summary>
        public sealed class SourceDispItem : INotifyPropertyChanged
        {
            //Public interface is using long items where applicable. These get implicitly converted from the CPL item values.
            //If the underlying data type changes you don't need to change your public interface.  Logic in the getters and setters keeps everything running.
            private string name;
            private int keySourceID;
            private int engSourceID;
            private int logicalMachineID;
            private string engSourceName;
            private string engSrcDispName;
            private int sourceAliasID;
            private string sourceAliasName;
            private string sourceAliasNickname;
            private string sourceAliasModName;
            private string sourceAliasMenuName;
            private string keySourceName;
            private bool invert;
            private string sourceColor;
            /// <summary>
            /// Not filled from CPL data; it changes only through the IsSelected setter.
            /// </summary>
            private bool isSelected;
            /// <summary>
            /// Set from the raw IsConfigurable when the row is added.
            /// </summary>
            private bool isConfigurable;
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
            public int KeySourceID
            {
                get
                {
                    return keySourceID;
                }
                set
                {
                    keySourceID = value;
                    OnPropertyChanged("KeySourceID");
                }
            }
            public int EngSourceID
            {
                get
                {
                    return engSourceID;
                }
                set
                {
                    engSourceID = value;
                    OnPropertyChanged("EngSourceID");
                }
            }
            public int LogicalMachineID
            {
                get
                {
                    return logicalMachineID;
                }
                set
                {
                    logicalMachineID = value;
                    OnPropertyChanged("LogicalMachineID");
                }
            }
            public string EngSourceName
            {
                get
                {
                    return engSourceName;
                }
                set
                {
                    engSourceName = value;
                    OnPropertyChanged("EngSourceName");
                }
            }
            public string EngSrcDispName
            {
                get
                {
                    return engSrcDispName;
                }
                set
                {
                    engSrcDispName = value;
                    OnPropertyChanged("EngSrcDispName");
                }
            }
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
            public string SourceAliasName
            {
                get
                {
                    return sourceAliasName;
                }
                set
                {
                    sourceAliasName = value;
                    OnPropertyChanged("SourceAliasName");
                }
            }
            public string SourceAliasNickname
            {
                get
                {
                    return sourceAliasNickname;
                }
                set
                {
                    sourceAliasNickname = value;
                    OnPropertyChanged("SourceAliasNickname");
                }
            }
            public string SourceAliasModuleName
            {
                get
                {
                    return sourceAliasModName;
                }
                set
                {
                    sourceAliasModName = value;
                    OnPropertyChanged("SourceAliasModuleName");
                }
            }
            public string SourceAliasMenuName
            {
                get
                {
                    return sourceAliasMenuName;
                }
                set
                {
                    sourceAliasMenuName = value;
                    OnPropertyChanged("SourceAliasMenuName");
                }
            }
            public string KeySourceName
            {
                get
                {
                    return keySourceName;
                }
                set
                {
                    keySourceName = value;
                    OnPropertyChanged("KeySourceName");
                }
            }
            public bool Invert
            {
                get
                {
                    return invert;
                }
                set
                {
                    invert = value;
                    OnPropertyChanged("Invert");
                }
            }
            public string SourceColor
            {
                get
                {
                    return sourceColor;
                }
                set
                {
                    sourceColor = value;
                    OnPropertyChanged("SourceColor");
                }
            }
            public bool IsSelected
            {
                get
                {
                    return isSelected;
                }
                set
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
            public bool IsConfigurable
            {
                get
                {
                    return isConfigurable;
                }
                set
                {
                    isConfigurable = value;
                    OnPropertyChanged("IsConfigurable");
                }
            }

            /// <summary>
            /// Raises PropertyChanged for SourceAliasID without changing any value, so listeners
            /// read that property again.
            /// </summary>
            public void Notify()
            {
                OnPropertyChanged("SourceAliasID");
            }

            #region Read/writes
            /// <summary>
            /// Raised when a property value changes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Handlers run synchronously on the thread that set the property; with no handler
            /// attached, nothing happens.
            /// </summary>
            void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// Writes EngSourceName for one alias. loadAlias copies the cached record, the field is
        /// changed on the copy, and setAliasItem sends it as a MODIFY. The cached record and the
        /// row stay as they are until a MODIFY event is received.
        /// </summary>
        public void SetSourceName(String vData, int AliasID)
        {
            try
            {
                // An AliasID of 0 is treated as alias 1, so SetSourceName with ID 0 changes alias
                // 1. Negative IDs are passed on and fail in loadAlias.
                if (AliasID == 0)
                    AliasID = 1;                

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.EngSourceName = vData;
                setAliasItem(loadedAlias);
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }        
        }

        /// <summary>
        /// Writes EngSourceID; vData is a ushort, so IDs stay within 0..65535.
        /// </summary>
        public void SetSourceID(ushort vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;                

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.EngSourceID = vData;
                // An ID of 0 also clears EngSourceName. Once a MODIFY with this record is
                // received, GetEngSrcDispName shows 0 and GetSourceName skips that name.
                if(vData ==0)
                    loadedAlias.EngSourceName = "";
                setAliasItem(loadedAlias);
            }   
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }         
        }
        /// <summary>
        /// Writes vData into KeySourceID, the same field SetKeySourceID writes, but here an AliasID
        /// of 0 is mapped to 1.
        /// </summary>
        public void SetDPMID(ushort vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;            

                SourceAliasItem loadedAlias = loadAlias(AliasID);

                loadedAlias.KeySourceID = vData;
                setAliasItem(loadedAlias);
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }        
        }
        /// <summary>
        /// Writes SourceAliasNickname, the second choice in GetSourceName after the menu name.
        /// </summary>
        public void SetAliasNickName(String vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;               

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.SourceAliasNickname = vData;
                setAliasItem(loadedAlias);
            }   
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }         
        }

        /// <summary>
        /// Writes SourceAliasName, the last name GetSourceName tries before the numeric ID.
        /// </summary>
        public void SetAliasName(String vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;               

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.SourceAliasName = vData;
                setAliasItem(loadedAlias);
            }  
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }          
        }

        /// <summary>
        /// Writes SourceAliasModuleName, third in GetSourceName's order.
        /// </summary>
        public void SetAliasModuleName(String vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;             

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.SourceAliasModuleName = vData;
                setAliasItem(loadedAlias);
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }        
        }

        /// <summary>
        /// Sets EngSourceID to vData and KeySourceID to 0 in a single MODIFY. Unlike SetSourceID,
        /// it keeps EngSourceName even when vData is 0.
        /// </summary>
        public void resetEngSourceAndKey(ushort vData, int AliasID)
        {            
            try
            {
                if (AliasID == 0)
                    AliasID = 1;                

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.EngSourceID = vData;
                loadedAlias.KeySourceID = 0x0;
                setAliasItem(loadedAlias);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }  
        }

        /// <summary>
        /// Writes the same value into the module, nickname and menu names in one MODIFY. With an
        /// empty vData, GetSourceName then falls through to EngSourceName, then SourceAliasName,
        /// then the ID.
        /// </summary>
        public void clearAllName(String vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;                

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.SourceAliasModuleName = vData;
                loadedAlias.SourceAliasNickname = vData;
                loadedAlias.SourceAliasMenuName = vData;
                setAliasItem(loadedAlias);
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }        
        }

        /// <summary>
        /// Writes SourceAliasMenuName, the first choice in GetSourceName.
        /// </summary>
        public void SetAliasMenuName(String vData, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;               

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.SourceAliasMenuName = vData;
                setAliasItem(loadedAlias);
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }        
        }

        /// <summary>
        /// Writes KeySourceName for the alias through the same copy, change and send steps as the
        /// other setters.
        /// </summary>
        public void SetKeySourceName(String keySourceName, int AliasID)
        {
            try
            {
                if (AliasID == 0)
                    AliasID = 1;              

                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.KeySourceName = keySourceName;
                setAliasItem(loadedAlias);
            }     
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }       
        }

        /// <summary>
        /// Unlike the other setters, this one does not map an AliasID of 0 to 1. An ID of 0 makes
        /// loadAlias read index -1, which fails, so nothing is sent.
        /// </summary>
        public void SetKeySourceID(ushort keySourceID, int AliasID)
        {
            try
            {
                SourceAliasItem loadedAlias = loadAlias(AliasID);
                loadedAlias.KeySourceID = keySourceID;
                setAliasItem(loadedAlias);
            }      
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }      
        }

        #region Source Alias List Private Methods
        //ask that the switcher overwrite current alias with current item parameters
        private void setAliasItem(CplClient.SourceAliasItem itm)
        {
            try
            {
                // loadAlias copied ItemHandle from the cached record, so the item sent with MODIFY
                // status carries the handle of the entry it overwrites.
                itm.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
                // A failed send is logged here and not rethrown, so the public setters return
                // normally either way.
                listSub.SetSourceAliasItem(DID, LID, (ushort)1, itm);
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }        
        }

        //load an alias to an item but not to the switcher - item can be modified and set later
        private SourceAliasItem loadAlias(int Index)
        {
            // A new item is filled field by field, so the changes a setter makes to it leave the
            // cached record in sourceAliasItemList untouched.
            SourceAliasItem itm = new SourceAliasItem();
            try
            {
                // Index is 1-based. An index that is out of range is logged and rethrown, so the
                // callers send nothing.
                itm.ItemHandle = sourceAliasItemList[Index - 1].ItemHandle;
                itm.SourceAliasID = sourceAliasItemList[Index - 1].SourceAliasID;
                itm.SourceAliasName = sourceAliasItemList[Index - 1].SourceAliasName;
                itm.SourceAliasNickname = sourceAliasItemList[Index - 1].SourceAliasNickname;

                itm.EngSourceID = sourceAliasItemList[Index - 1].EngSourceID;
                itm.EngSourceName = sourceAliasItemList[Index - 1].EngSourceName;
                itm.KeySourceID = sourceAliasItemList[Index - 1].KeySourceID;

                itm.SourceAliasModuleName = sourceAliasItemList[Index - 1].SourceAliasModuleName;
                itm.LogicalMachineID = sourceAliasItemList[Index - 1].LogicalMachineID;
                itm.IsConfigurable = sourceAliasItemList[Index - 1].IsConfigurable;
                itm.SourceAliasMenuName = sourceAliasItemList[Index - 1].SourceAliasMenuName;
                itm.KeySourceName = sourceAliasItemList[Index - 1].KeySourceName;     
            }    
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                // Because the exception is rethrown, the calling setter's own catch logs it a
                // second time.
                throw;
            }        
            return itm;
        }
        #endregion
    }
}
