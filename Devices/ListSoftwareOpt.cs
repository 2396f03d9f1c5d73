/*
 * Keeps a local copy of software option records delivered by a list subscription and turns them
 * into display rows of SoftwareOptItem. One handler receives every item event: BEGINLIST starts a
 * fresh raw list, NEW appends to it, MODIFY replaces matching records and rebuilds the rows at
 * once, DELETE removes a record, and ENDLIST calls OnListReady, after which the ListReady handler
 * rebuilds the rows. The raw list and the inherited itemList are the shared state. In this class
 * the rows are rebuilt whole from the raw list and never patched one by one. BEGINLIST has to come
 * before any other event in a pass, because it creates the raw list that the other cases use.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows.Threading;

using CplClient;
using LogNut;

#endregion

namespace Devices
{
    /// <summary>
    /// Gets its typed display list from ObservableListBase, which provides the listSub, itemList,
    /// ListReady and OnListReady used below; the constructor arguments pass straight to it.
    /// </summary>
    public class ListSoftwareOpt : Devices.CplList.ObservableListBase<ListSoftwareOpt.SoftwareOptItem>
    {
        /// <summary>
        /// Raw records, held in arrival order except where MODIFY replaced one in place. The field
        /// stays null until the first BEGINLIST, so a NEW, MODIFY or DELETE before then throws
        /// NullReferenceException, which the handler logs and drops.
        /// </summary>
        private List<CplClient.SoftwareOptItemMis> softwareOptItemList;

        #region Constructor

        /// <summary>
        /// Constructor to set the CplSubscription object and start list subscription.
        /// </summary>
        public ListSoftwareOpt(E_LID lid, E_DID did, E_SubscribeFlags flag)
            : base(lid, did, flag)
        {
            // When listSub is null, no handler is attached and nothing ever fills this list.
            if (listSub != null)
            {
                // Every item event of this subscription arrives in SoftwareOptList_ReceiveEvent,
                // from BEGINLIST through ENDLIST and the later changes.
                listSub.ReceiveSoftwareOptMisEvent += new CPLListSubscription.ReceiveSoftwareOptMisEventHandler(SoftwareOptList_ReceiveEvent);
                // ENDLIST calls OnListReady; hooking ListReady here is what turns a finished pass
                // into rebuilt rows.
                this.ListReady += new EventHandler(OnSoftwareOptItemListReady);
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Completion call back method for the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSoftwareOptItemListReady(object sender, EventArgs e)
        {
            // Exceptions from the rebuild are logged here and are not passed back to whatever
            // raised ListReady.
            try
            {
                ProcessSoftwareOptItem();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Called when a software option item is received; keeps the received software option list up to date.
        /// </summary>
        private void SoftwareOptList_ReceiveEvent(object sender, SoftwareOptItemMisEventArgs e)
        {
            try
            {
                // Status values other than the five handled here fall through the switch and are
                // ignored.
                switch (e.Status)
                {
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        // itemList is not touched in this case, so the previous rows stay in place
                        // until the rebuild that follows ENDLIST.
                        if (softwareOptItemList != null)
                        {
                            softwareOptItemList.Clear();
                        }
                        softwareOptItemList = new List<CplClient.SoftwareOptItemMis>();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // Raising ListReady leads to OnSoftwareOptItemListReady, which rebuilds
                        // all rows from the records gathered since BEGINLIST.
                        this.OnListReady();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        // NEW only extends the raw list; a row for it appears at the next rebuild,
                        // after ENDLIST or on a MODIFY.
                        softwareOptItemList.Add(e.Item);
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        {
                            // The loop does not stop at the first hit, so every record with the
                            // matching handle is replaced, each in its own position. Example:
                            // handles [10, 20, 30] and a MODIFY for 20 replace index 1, and the
                            // order stays 10, 20, 30.
                            for (int i = 0; i < softwareOptItemList.Count; i++)
                            {
                                if (softwareOptItemList[i].ItemHandle == e.Item.ItemHandle)
                                {
                                    softwareOptItemList.RemoveAt(i);
                                    softwareOptItemList.Insert(i, e.Item);
                                }
                            }
                            // Unlike NEW and DELETE, a change shows at once, because all rows are
                            // rebuilt from the updated raw list.
                            ProcessSoftwareOptItem();
                        }
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        // Only the first record with the handle is removed. The rows are not
                        // rebuilt here, so the removed option stays in itemList until the next
                        // rebuild.
                        for (int i = 0; i < softwareOptItemList.Count; i++)
                        {
                            if (softwareOptItemList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                softwareOptItemList.RemoveAt(i);
                                break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure in any case is logged and the event is dropped; the raw list keeps
                // whatever changes were made before the failure.
                LogManager.LogException(ex);
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Rebuilds itemList with one SoftwareOptItem per raw record, in raw-list order. itemList
        /// is cleared first, so if a conversion below throws, or the raw list is still null,
        /// itemList is left holding only the rows built before the failure. Both callers catch and
        /// log the exception.
        /// </summary>
        private void ProcessSoftwareOptItem()
        {
            itemList.Clear();
            
            foreach (SoftwareOptItemMis listModelItem in softwareOptItemList)
            {
                SoftwareOptItem listItem = new SoftwareOptItem();
                listItem.SystemID = listModelItem.SystemID;
                listItem.AuthCode = listModelItem.Authcode;
                listItem.StartDate = listModelItem.StartDate;
                listItem.ExpiryDate = listModelItem.ExpiryDate;
                listItem.Version = listModelItem.VersionNo;
                // The numeric status is cast straight to E_CurrentlyEnabledAuthCode; a value with
                // no named member becomes an unnamed enum value without any error.
                listItem.EnabledAuthCode = (E_CurrentlyEnabledAuthCode)listModelItem.AuthCodeStatus;
                // For a numeric source field, Convert.ToBoolean gives true for any nonzero value:
                // 0 gives false, and 1 or 5 gives true.
                listItem.Maintenance = Convert.ToBoolean(listModelItem.Maintenance);
                listItem.DaysToExpire = listModelItem.DaysToExpire;
                // Flags shown as text go through BooleanToStringConverter, so true becomes "Yes"
                // and false becomes "---". Maintenance, IsMe50Enabled, RGBColorCorrector,
                // IsME90Enabled, MEViewerEnabled and MuViewerEnabled stay bool.
                listItem.BetaOK = BooleanToStringConverter(Convert.ToBoolean(listModelItem.BetaOk));
                listItem.NetCentral = BooleanToStringConverter(Convert.ToBoolean(listModelItem.NetCentral));
                listItem.AmpProtocol = BooleanToStringConverter(Convert.ToBoolean(listModelItem.AMProtocol));
                listItem.AuthCodeType = listModelItem.AuthCodeType;
                listItem.DoubleTakeEnable = BooleanToStringConverter(Convert.ToBoolean(listModelItem.DoubleTakeEnabled));
                listItem.FlexiKeyEnable = BooleanToStringConverter(Convert.ToBoolean(listModelItem.FlexiKeyEnabled));
                listItem.IsMe50Enabled = Convert.ToBoolean(listModelItem.IsMe50Enabled);
                listItem.ChromaKeyEnabled = BooleanToStringConverter(Convert.ToBoolean(listModelItem.ChromaKeyEnabled));
                listItem.RGBColorCorrector = Convert.ToBoolean(listModelItem.RGBColor);
                listItem.IseDPMEnabled = BooleanToStringConverter(Convert.ToBoolean(listModelItem.IseDPMEnabled));
                listItem.NumOfiDPMChannels = listModelItem.NumOfiDPMChannels;
                listItem.NumOfSetDefOutputs = listModelItem.NumOfSetDefOutputs;
                listItem.NumOfMatchDefPairs = listModelItem.NumOfMatchDefPairs;
                listItem.ImageStoreSizeGB = listModelItem.ImageStoreSizeGB;
                listItem.NumOfFullMEsAllowed = listModelItem.NumOfFullMEsAllowed;
                listItem.ChromaKeyCount = listModelItem.ChromaKeyCount;
                listItem.NumClipStoreInputs = listModelItem.NumClipStoreInputs;
                listItem.CameraIntegrationEnable = BooleanToStringConverter(Convert.ToBoolean(listModelItem.CameraIntegrationEnable));
                listItem.SNMPEnable = BooleanToStringConverter(Convert.ToBoolean(listModelItem.SNMPEnabled));                              
                listItem.SoftPanelEnable = BooleanToStringConverter(Convert.ToBoolean(listModelItem.SoftPanelEnabled));                              
                listItem.Kayenne40Enable = BooleanToStringConverter(Convert.ToBoolean(listModelItem.Kayn40Enabled));            
                // Convert.ToInt16 limits the value to -32768..32767 before it widens to int. A
                // larger source value throws OverflowException and stops the rebuild part way.
                listItem.NumOfEDPMEnabled = Convert.ToInt16(listModelItem.NumOfeDPMAllowed);
                listItem.IsEthernetTallyEnabled = BooleanToStringConverter(Convert.ToBoolean(listModelItem.EthernetTallyEnabled));
                listItem.IsHD1080pEnabled = BooleanToStringConverter(Convert.ToBoolean(listModelItem.HD3G_1080pEnabled));
                listItem.IsImageStoreClipsEnabled = BooleanToStringConverter(Convert.ToBoolean(listModelItem.ImageStoreClipsEnabled));
                listItem.IsME90Enabled = Convert.ToBoolean(listModelItem.IsME90Enabled);
                listItem.IsResizerEnabled = BooleanToStringConverter(Convert.ToBoolean(listModelItem.ResizerEnabled));
                listItem.NumScalers = listModelItem.NumScalers;
                listItem.MEViewerEnabled = Convert.ToBoolean(listModelItem.MeViewerEnabled);
                listItem.MuViewerEnabled = Convert.ToBoolean(listModelItem.MuViewerEnabled);
                // Rows are appended in the same order as the raw records, so row n matches raw
                // record n.
                itemList.Add(listItem);            
            }
        }

        /// <summary>
        /// Maps false to "---" and true to "Yes" for the text columns filled in
        /// ProcessSoftwareOptItem.
        /// </summary>
        private string BooleanToStringConverter(bool boolValue)
        {
            bool trueString = true;
            bool boolen = boolValue;
            if (!boolen)
            {
                return "---";
            }
            else if (boolen == trueString)
            {
                return "Yes";
            }
            else
            {
                return "";
            }
        }


        #endregion

        #region SoftwareOptItem class
        /// <summary>
        /// A plain row with get/set properties and no change notification. Here rows are never
        /// updated in place, so new data reaches consumers only through itemList being cleared and
        /// refilled.
        /// </summary>
        public class SoftwareOptItem
        {
            //Public interface is using long items where applicable. These get implicitly converted from the CPL item values.
            //If the underlying data type changes you don't need to change your public interface.  Logic in the getters and setters keeps everything running.
            private long itemHandle;
            private long nextItemHandle;
            private int itemStatus;
            private int itemSize;

            /// <summary>
            /// Holds the auth code status cast from the raw record's numeric value.
            /// </summary>
            private  E_CurrentlyEnabledAuthCode enabledAuthCode;
            private string systemID;
            private string authCode;
            private string startDate;
            private string expiryData;            
            private string version;
            private bool maintenance;
            private long daysToExpire;
            /// <summary>
            /// The flag fields typed string hold the "Yes" or "---" text set by
            /// ProcessSoftwareOptItem, not a boolean.
            /// </summary>
            private string betaOK;
            private string netCentral;
            private string ampProtocol;
            private byte authCodeType;
            private string flexiKeyEnable;
            private string doubleTakeEnable;            
            private string isEthernetTallyEnabled;
            private string isHD1080pEnabled;
            private string isImageStoreClipsEnabled;
            private bool isME90Enabled;
            private string isResizerEnabled;
            private int numScalers;
            /// <summary>
            /// Filled from NumOfeDPMAllowed after an Int16 conversion, so it only holds values in
            /// the short range.
            /// </summary>
            private int numOfEDPMEnabled;

            private bool rgbColorCorrector;
            private bool isMe50Enabled;
            private string chromaKeyEnabled;
            private string iseDPMEnabled;            
            private int numOfiDPMChannels;
            private int numOfSetDefOutputs;
            private int numOfMatchDefPairs;
            private int imageStoreSizeGB;
            private int numOfFullMEsAllowed;
            private int chromaKeyCount;            
            private int numClipStoreInputs;            
            private string cameraIntegrationEnable;
            private string kayn40Enable;
            private string softPanelEnable;            
            private string snmpEnable;
            private bool meViewerEnabled;
            private bool muViewerEnabled;
            

            #region Public Properties
            public long ItemHandle
            {
                get { return itemHandle; }
                set { itemHandle = value; }
            }

            public long NextItemHandle
            {
                get { return nextItemHandle; }
                set { nextItemHandle = value; }
            }

            public int ItemStatus
            {
                get { return itemStatus; }
                set { itemStatus = value; }
            }

            public int ItemSize
            {
                get { return itemSize; }
                set { itemSize = value; }
            }

            public E_CurrentlyEnabledAuthCode EnabledAuthCode
            {
                get { return enabledAuthCode; }
                set { enabledAuthCode = value; }
            }
            public string SystemID
            {
                get { return systemID; }
                set { systemID = value; }
            }

            public string AuthCode
            {
                get { return authCode; }
                set { authCode = value; }
            }
            public string ExpiryDate
            {
                get { return expiryData; }
                set { expiryData = value; }
            }
            public string StartDate
            {
                get { return startDate; }
                set { startDate = value; }
            }
            public string Version
            {
                get { return version; }
                set { version = value; }
            }
            public bool Maintenance
            {
                get { return maintenance; }
                set { maintenance = value; }
            }
            /// <summary>
            /// Copied unchanged from the raw record; no date arithmetic with StartDate or
            /// ExpiryDate is done here.
            /// </summary>
            public long DaysToExpire
            {
                get { return daysToExpire; }
                set { daysToExpire = value; }
            }
            public string BetaOK
            {
                get { return betaOK; }
                set { betaOK = value; }
            }
            public string NetCentral
            {
                get { return netCentral; }
                set { netCentral = value; }
            }
            public string AmpProtocol
            {
                get { return ampProtocol; }
                set { ampProtocol = value; }
            }
            /// <summary>
            /// Copied as a byte from the raw record with no mapping.
            /// </summary>
            public byte AuthCodeType
            {
                get { return authCodeType; }
                set { authCodeType = value; }
            }
            public string FlexiKeyEnable
            {
                get { return flexiKeyEnable; }
                set { flexiKeyEnable = value; }
            }
            public string DoubleTakeEnable
            {
                get { return doubleTakeEnable; }
                set { doubleTakeEnable = value; }
            }
            public bool IsMe50Enabled
            {
                get { return isMe50Enabled; }
                set { isMe50Enabled = value; }
            }
            public string ChromaKeyEnabled
            {
                get { return chromaKeyEnabled; }
                set { chromaKeyEnabled = value; }
            }
            public bool RGBColorCorrector
            {
                get { return rgbColorCorrector; }
                set { rgbColorCorrector = value; }
            }
            public string IseDPMEnabled
            {
                get { return iseDPMEnabled; }
                set { iseDPMEnabled = value; }
            }
            public int NumOfiDPMChannels
            {
                get { return numOfiDPMChannels; }
                set { numOfiDPMChannels = value; }
            }

            public int NumOfSetDefOutputs
            {
                get { return numOfSetDefOutputs; }
                set { numOfSetDefOutputs = value; }
            }
            public int NumOfMatchDefPairs
            {
                get { return numOfMatchDefPairs; }
                set { numOfMatchDefPairs = value; }
            }
            public int ImageStoreSizeGB
            {
                get { return imageStoreSizeGB; }
                set { imageStoreSizeGB = value; }
            }
            public int NumOfFullMEsAllowed
            {
                get { return numOfFullMEsAllowed; }
                set { numOfFullMEsAllowed = value; }
            }
            public int ChromaKeyCount
            {
                get { return chromaKeyCount; }
                set { chromaKeyCount = value; }
            }
            public int NumClipStoreInputs
            {
                get { return numClipStoreInputs; }
                set { numClipStoreInputs = value; }
            }
            public string CameraIntegrationEnable
            {
                get { return cameraIntegrationEnable; }
                set { cameraIntegrationEnable = value; }
            }
            public string SoftPanelEnable
            {
                get { return softPanelEnable; }
                set { softPanelEnable = value; }
            }
            /// <summary>
            /// Backed by kayn40Enable and filled from Kayn40Enabled as "Yes" or "---".
            /// </summary>
            public string Kayenne40Enable
            {
                get { return kayn40Enable; }
                set { kayn40Enable = value; }
            }
            public string SNMPEnable
            {
                get { return snmpEnable; }
                set { snmpEnable = value; }
            }
            public string IsEthernetTallyEnabled
            {
                get { return isEthernetTallyEnabled; }
                set { isEthernetTallyEnabled = value; }
            }

            public string IsHD1080pEnabled
            {
                get { return isHD1080pEnabled; }
                set { isHD1080pEnabled = value; }
            }

            public string IsImageStoreClipsEnabled
            {
                get { return isImageStoreClipsEnabled; }
                set { isImageStoreClipsEnabled = value; }
            }

            public bool IsME90Enabled
            {
                get { return isME90Enabled; }
                set { isME90Enabled = value; }
            }

            public string IsResizerEnabled
            {
                get { return isResizerEnabled; }
                set { isResizerEnabled = value; }
            }

            public int NumScalers
            {
                get { return numScalers; }
                set { numScalers = value; }
            }

            public int NumOfEDPMEnabled
            {
                get { return numOfEDPMEnabled; }
                set { numOfEDPMEnabled = value; }
            }

            /// <summary>
            /// MEViewerEnabled and MuViewerEnabled hold bools converted from the raw record, not
            /// display text.
            /// </summary>
            public bool MEViewerEnabled
            {
                get { return meViewerEnabled; }
                set { meViewerEnabled = value; }
            }

            public bool MuViewerEnabled
            {
                get { return muViewerEnabled; }
                set { muViewerEnabled = value; }
            }
            #endregion    
        }
        #endregion
    }    
}
