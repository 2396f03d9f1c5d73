/*
 * Keeps a camera-source list in step with list events from the subscription and turns it into rows
 * a view can bind to. OnReceivedCameraSourceEvent collects raw CameraSourceItem records in
 * _cameraSourceItemList as items are added, changed or deleted. When the list-end event arrives,
 * ProcessCameraSourceItem rebuilds _cameraSortedList from those records under DataLock, adds
 * localized display strings, sorts the rows by CameraID and calls OnListReady. The public Set*Item
 * methods find a raw record by CameraID, copy it, change one field and send the copy back through
 * listSub as a modify request. None of them edits the local lists directly.
 */
using CplClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Documents;
using Devices.CplList;
using Devices.CPLClientDotNet;
using CameraSourceEventArgs = CplClient.CameraSourceEventArgs;
using CameraSourceItem = CplClient.CameraSourceItem;
using Devices.Shared;
using CPLDeviceIdEncoder = Devices.CPLClientDotNet.CPLDeviceIdEncoder;
using eCameraID = Devices.CPLClientDotNet.eCameraID;
using LogNut;

namespace Devices
{
    public class ListCameraSource : AsynchronousListBase<ListCameraSource.CamSrcItem>

    {
        /// <summary>
        /// Bindable row for one camera. Each setter stores the value and raises PropertyChanged
        /// with the property name, even when the new value equals the old one. The byte flags hold
        /// the raw values copied from CameraSourceItem.
        /// </summary>
        public sealed class CamSrcItem : INotifyPropertyChanged
        {
            private int cameraIndex;

            /// <summary>
            /// Holds the record's position in _cameraSourceItemList when the rows were built, not
            /// its position after sorting. For example, if records with CameraID 5 and then 2
            /// arrive, ID 5 gets index 0 and ID 2 gets index 1, yet ID 2 sorts first.
            /// </summary>
            public int CameraIndex
            {
                get { return cameraIndex; }
                set
                {
                    cameraIndex = value;
                    OnPropertyChanged("CameraIndex");
                }
            }

            private int aspectRatio;

            public int AspectRatio
            {
                get { return aspectRatio; }
                set
                {
                    aspectRatio = value;
                    OnPropertyChanged("AspectRatio");
                }
            }

            private byte autoIrisOn;

            public byte AutoIrisOn
            {
                get { return autoIrisOn; }
                set
                {
                    autoIrisOn = value;
                    OnPropertyChanged("AutoIrisOn");
                }
            }

            private byte autoBlackOn;

            public byte AutoBlackOn
            {
                get { return autoBlackOn; }
                set
                {
                    autoBlackOn = value;
                    OnPropertyChanged("AutoBlackOn");
                }
            }

            private int cameraID;

            public int CameraID
            {
                get { return cameraID; }
                set
                {
                    cameraID = value;
                    OnPropertyChanged("CameraID");
                }
            }

            private string camName;

            public string CamName
            {
                get { return camName; }
                set
                {
                    camName = value;
                    OnPropertyChanged("CamName");
                }
            }

            private byte colorBarsOn;

            public byte ColorBarsOn
            {
                get { return colorBarsOn; }
                set
                {
                    colorBarsOn = value;
                    OnPropertyChanged("ColorBarsOn");
                }
            }

            private string headType;

            public string HeadType
            {
                get { return headType; }
                set
                {
                    headType = value;
                    OnPropertyChanged("HeadType");
                }
            }

            private byte isConnected;

            public byte IsConnected
            {
                get { return isConnected; }
                set
                {
                    isConnected = value;
                    OnPropertyChanged("IsConnected");
                }
            }

            private int nDFilter;

            public int NDFilter
            {
                get { return nDFilter; }
                set
                {
                    nDFilter = value;
                    OnPropertyChanged("NDFilter");
                }
            }


            private int sceneFile;

            public int SceneFile
            {
                get { return sceneFile; }
                set
                {
                    sceneFile = value;
                    OnPropertyChanged("SceneFile");
                }
            }


            private byte tallyRed;

            public byte TallyRed
            {
                get { return tallyRed; }
                set
                {
                    tallyRed = value;
                    OnPropertyChanged("TallyRed");
                }
            }

            private byte tallyGreen;

            public byte TallyGreen
            {
                get { return tallyGreen; }
                set
                {
                    tallyGreen = value;
                    OnPropertyChanged("TallyGreen");
                }
            }

            private byte tallyYellow;

            public byte TallyYellow
            {
                get { return tallyYellow; }
                set
                {
                    tallyYellow = value;
                    OnPropertyChanged("TallyYellow");
                }
            }

            private int suiteID;

            public int SuiteID
            {
                get { return suiteID; }
                set
                {
                    suiteID = value;
                    OnPropertyChanged("SuiteID");
                }
            }

            private int videoMode;

            public int VideoMode
            {
                get { return videoMode; }
                set
                {
                    videoMode = value;
                    OnPropertyChanged("VideoMode");
                }
            }

            /// <summary>
            /// Filled in ProcessCameraSourceItem from the record's CameraID. Clear resets this
            /// object's State for every row before the rows are dropped.
            /// </summary>
            private CameraSource ememSource;

            public CameraSource EmemSource
            {
                get { return ememSource; }
                set
                {
                    ememSource = value;
                    OnPropertyChanged("EmemSource");
                }
            }

            /// <summary>
            /// The three *Disp strings are worked out once, in ProcessCameraSourceItem. Setting
            /// SuiteID, SceneFile or the status flags later does not refresh them.
            /// </summary>
            private string suiteIDDisp;

            public string SuiteIDDisp
            {
                get { return suiteIDDisp; }
                set
                {
                    suiteIDDisp = value;
                    OnPropertyChanged("SuiteIDDisp");
                }
            }

            private string statusDisp;

            public string StatusDisp
            {
                get { return statusDisp; }
                set
                {
                    statusDisp = value;
                    OnPropertyChanged("StatusDisp");
                }
            }

            private string sceneFileDisp;

            public string SceneFileDisp
            {
                get { return sceneFileDisp; }
                set
                {
                    sceneFileDisp = value;
                    OnPropertyChanged("SceneFileDisp");
                }
            }

            private bool isChecked;

            public bool IsChecked
            {
                get { return isChecked; }
                set
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }

            /// <summary>
            /// Raises a CameraID change without changing any value, so bound views read CameraID
            /// again.
            /// </summary>
            public void Notify()
            {
                OnPropertyChanged("CameraID");
            }


            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Does nothing when no handler is attached.
            /// </summary>
            private void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Raw records in arrival order, matched by ItemHandle. Only the event handler changes this
        /// list, and the Set*Item methods read it. No DataLock is taken around it.
        /// </summary>
        private readonly List<CameraSourceItem> _cameraSourceItemList = new List<CameraSourceItem>();
        /// <summary>
        /// Rows exposed through ItemList. This list is cleared and rebuilt only while DataLock is
        /// held.
        /// </summary>
        private readonly List<CamSrcItem> _cameraSortedList = new List<CamSrcItem>();

        /// <summary>
        /// Subscribes to camera-source events. The 1 passed to the base constructor is also the
        /// list number that SetCameraSourceItem sends.
        /// </summary>
        public ListCameraSource()
            : base(E_LID.kLIDListCameraSource, E_DID.eCamSrcMaster, 1, E_SubscribeFlags.eUseControlList)
        {
            try
            {
                listSub.ReceivedCameraSourceEvent += OnReceivedCameraSourceEvent;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                // Rethrows after logging, so a failed subscription does not leave a half-built
                // list behind.
                throw;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see it cleared and refilled in
        /// place.
        /// </summary>
        public override IEnumerable<CamSrcItem> ItemList
        {
            get
            {
                return _cameraSortedList;
            }
        }



        /// <summary>
        /// Expects a sequence of begin-list, then new/modify/delete items, then end-list. Only the
        /// end-list event rebuilds the visible rows. Any exception is logged and swallowed, so one
        /// bad event does not stop later ones.
        /// </summary>
        private void OnReceivedCameraSourceEvent(object sender, CameraSourceEventArgs e)
        {
            try
            {
                switch (e.Status)
                {

                    // Drops both lists before a fresh set of items arrives.
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        Clear();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        ProcessCameraSourceItem();
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        Add(e.Item);
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        Modify(e.Item);
                        break;

                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        Delete(e.Item);
                        break;

                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void Delete(CameraSourceItem item)
        {
            // Removes every record that has this handle, not just the first one.
            _cameraSourceItemList.RemoveAll(i => i.ItemHandle == item.ItemHandle);
        }

        private void Modify(CameraSourceItem item)
        {
            // Replaces the record in place, keeping its position and therefore its later
            // CameraIndex. An exception here, such as no record having this handle, is caught and
            // logged by OnReceivedCameraSourceEvent.
            var index = _cameraSourceItemList.FindIndex(i => i.ItemHandle == item.ItemHandle);
            _cameraSourceItemList[index] = item;
        }

        private void Add(CameraSourceItem item)
        {
            _cameraSourceItemList.Add(item);
        }

        /// <summary>
        /// Resets the state of each visible row's CameraSource before the rows are discarded. After
        /// this clear they would no longer be reachable. The loop runs outside DataLock, and only
        /// the sorted-list clear is locked.
        /// </summary>
        protected override void Clear()
        {

            foreach (var item in _cameraSortedList)
            {
                item.EmemSource.State.ResetState();
            }
            _cameraSourceItemList.Clear();

            using (DataLock.AcquireLock())
            {
                _cameraSortedList.Clear();
            }
        }

        /// <summary>
        /// Turns the raw records into sorted rows. If anything in the rebuild throws, the exception
        /// is logged, OnListReady is not called and _cameraSortedList keeps only the rows added so
        /// far.
        /// </summary>
        private void ProcessCameraSourceItem()
        {

            try
            {
                using (DataLock.AcquireLock())
                {
                    _cameraSortedList.Clear();
             
                    // Counts records in raw-list order. See CamSrcItem.CameraIndex.
                    int camIndex = 0;
                    foreach (CameraSourceItem item in _cameraSourceItemList)
                    {
                        CamSrcItem newItem = new CamSrcItem();

                        newItem.AspectRatio = item.AspectRatio;
                        newItem.AutoIrisOn = item.AutoIrisOn;
                        newItem.AutoBlackOn = item.AutoBlackOn;
                        newItem.CameraID = item.CameraID;
                        newItem.CamName = item.CamName;
                        newItem.ColorBarsOn = item.ColorBarsOn;
                        newItem.HeadType = item.HeadType;
                        newItem.IsConnected = item.IsConnected;
                        newItem.NDFilter = item.NDfilter;
                        newItem.SceneFile = item.SceneFile;
                        newItem.TallyRed = item.TallyRed;
                        newItem.TallyGreen = item.TallyGreen;
                        newItem.TallyYellow = item.TallyYellow;
                        newItem.SuiteID = item.SuiteID;
                        newItem.VideoMode = item.VideoMode;
                        newItem.CameraIndex = camIndex;

                        // Localized display text is built from the values just copied, so the rows
                        // are only as current as the last rebuild.
                        newItem.SuiteIDDisp = GetSuiteIDDisplay(newItem.SuiteID);
                        newItem.StatusDisp = GetStatusDisplay(newItem.ColorBarsOn, newItem.AutoIrisOn,
                                                              newItem.NDFilter, newItem.AutoBlackOn);
                        newItem.SceneFileDisp = GetSceneFileDisplay(newItem.SceneFile);

                        if (newItem.EmemSource == null)
                        {
                            // The name is "Camera Source" followed by the ID, so CameraID 3 gives
                            // "Camera Source3". The device ID comes from passing the camera ID
                            // through CPLDeviceIdEncoder.
                            newItem.EmemSource = new CameraSource(
                                string.Format("Camera Source{0}",
                                              item.CameraID),
                                (E_DID)CPLDeviceIdEncoder.Encode((eCameraID)item.CameraID));
                        }

                        _cameraSortedList.Add(newItem);

                        camIndex++;
                       
                    }
                    // List.Sort is not stable, so rows sharing a CameraID may come out in any
                    // order.
                    _cameraSortedList.Sort((x, y) => x.CameraID.CompareTo(y.CameraID));
                }
                // Called after the lock is released, so listeners can read ItemList without
                // waiting on DataLock.
                OnListReady();
                
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

          
        }

        /// <summary>
        /// Maps the suite number to "S1" or "S2". Enum.ToObject accepts any integer, so a value
        /// that is neither E_Suite1 nor E_Suite2 gives an empty string.
        /// </summary>
        private string GetSuiteIDDisplay(int suiteID)
        {

            E_SuiteIDType suiteType = (E_SuiteIDType) Enum.ToObject(typeof (E_SuiteIDType), suiteID);
            string disp = String.Empty;
            if (suiteType == E_SuiteIDType.E_Suite1)
            {
                disp = "S1";
            }
            else if (suiteType == E_SuiteIDType.E_Suite2)
            {
                disp = "S2";
            }
            return disp;
        }
        /// <summary>
        /// Builds a status line from four parts: color bars, auto iris, auto black and ND filter.
        /// Each part is either a localized label or empty.
        /// </summary>
        private string GetStatusDisplay(byte colorBar, byte autoIris, int ndFilter, byte autoBlack)
        {

            // Convert.ToBoolean treats any nonzero byte as true, so 1 and 255 both count as on.
            bool colorBarBool = Convert.ToBoolean(colorBar);
            bool autoIrisBool = Convert.ToBoolean(autoIris);
            bool autoBlackBool = Convert.ToBoolean(autoBlack);
            E_CameraNDFilter ndFilterEnum = (E_CameraNDFilter) Enum.ToObject(typeof (E_CameraNDFilter), ndFilter);

            string colorBarString = string.Empty;
            string autoIrisString = string.Empty;
            string autoBlackString = string.Empty;
            string ndFilterString = string.Empty;


            ndFilterString = NDFilterCheck(ndFilterEnum);

            if (colorBarBool)
            {
                colorBarString = LocalizationManager.Instance.SelectSingleNode("//MMS_Master/SourceOps/Camera/CB").InnerText;
            
            }
            if (autoIrisBool)
            {
                autoIrisString = LocalizationManager.Instance.SelectSingleNode("//MMS_Master/SourceOps/Camera/AI").InnerText;
            }

            if (autoBlackBool)
            {
                autoBlackString = LocalizationManager.Instance.SelectSingleNode("//MMS_Master/SourceOps/Camera/AB").InnerText;
            }

            // Parts are joined with single spaces even when they are empty. With only auto iris
            // on, the result is a space, the auto-iris label, then two spaces.
            string StatusString = colorBarString + " " + autoIrisString + " " + autoBlackString + " " + ndFilterString;

            colorBarString = null;
            autoIrisString = null;
            autoBlackString = null;
            ndFilterString = null;
            return StatusString;
        }

        /// <summary>
        /// ND filter settings ONE, TWO and THREE all share the same label. Every other value,
        /// including ones outside the enum, gives an empty string.
        /// </summary>
        private string NDFilterCheck(E_CameraNDFilter filter)
        {
            switch (filter)
            {
                case E_CameraNDFilter.eCameraNDFilter_ONE:
                case E_CameraNDFilter.eCameraNDFilter_TWO:
                case E_CameraNDFilter.eCameraNDFilter_THREE:
                    return LocalizationManager.Instance.SelectSingleNode("//MMS_Master/SourceOps/Camera/ND").InnerText;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns "-" unless the value matches scene files ONE through FOUR. In that case it
        /// returns the localized label, a space and the digit; for example, FOUR gives the label
        /// followed by " 4".
        /// </summary>
        private string GetSceneFileDisplay(int scene)
        {
            var sceneFileDisp = "-";
            E_CameraSceneFileRecall sceneFile = (E_CameraSceneFileRecall) Enum.ToObject(
                typeof (E_CameraSceneFileRecall), scene);

            // The label is looked up on every call, even when the result ends up as "-".
            string sFile = LocalizationManager.Instance.SelectSingleNode("//MMS_Master/SourceOps/Camera/SFile").InnerText;

            switch (sceneFile)
            {
                case E_CameraSceneFileRecall.eCameraSceneFile_ONE:
                    sceneFileDisp = sFile + " 1";
                    break;
                case E_CameraSceneFileRecall.eCameraSceneFile_TWO:
                    sceneFileDisp = sFile + " 2";
                    break;
                case E_CameraSceneFileRecall.eCameraSceneFile_THREE:
                    sceneFileDisp = sFile + " 3";
                    break;
                case E_CameraSceneFileRecall.eCameraSceneFile_FOUR:
                    sceneFileDisp = sFile + " 4";
                    break;
            }
            return sceneFileDisp;
        }

        /// <summary>
        /// Stops at the first record whose CameraID matches, and sends nothing if none matches. The
        /// change reaches the local lists only when a modify event comes back through
        /// OnReceivedCameraSourceEvent.
        /// </summary>
        public void SetColorBarsOnItem(bool vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    // CameraID is converted to int before comparing, so it matches the int
                    // argument whatever its stored numeric type.
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.ColorBarsOn = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same lookup as SetColorBarsOnItem, but one method serves two flags.
        /// </summary>
        public void SetAutoIrisBlackOnItem(bool vData, int cameraID, string type)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        // A case-sensitive comparison. Only the exact string "Iris" sets auto
                        // iris; any other value, null included, sets auto black.
                        if (type == "Iris")
                        {
                            item.AutoIrisOn = Convert.ToByte(vData);
                        }
                        else
                        {
                            item.AutoBlackOn = Convert.ToByte(vData);
                        }

                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same lookup and send pattern as SetColorBarsOnItem, applied to the red tally flag.
        /// </summary>
        public void SetTallyRedItem(bool vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.TallyRed = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same lookup and send pattern, applied to the yellow tally flag.
        /// </summary>
        public void SetTallyYellowItem(bool vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.TallyYellow = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same lookup and send pattern, applied to the green tally flag.
        /// </summary>
        public void SetTallyGreenItem(bool vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.TallyGreen = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for values below 0 or above 255. The exception
        /// is caught and logged below, and nothing is sent.
        /// </summary>
        public void SetNDFilterItem(int vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.NDfilter = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as SetNDFilterItem: values outside 0–255 are logged and nothing is sent.
        /// </summary>
        public void SetSceneFileItem(int vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.SceneFile = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as SetNDFilterItem. The value goes through Convert.ToByte, so it must fit
        /// 0–255.
        /// </summary>
        public void SetSuiteIDItem(int vData, int cameraID)
        {
            try
            {
                int i = 0;
                for (i = 0; i < _cameraSourceItemList.Count; i++)
                {
                    if (Convert.ToInt32(_cameraSourceItemList[i].CameraID).Equals(cameraID))
                    {
                        var item = LoadCameraSourceItem(i);
                        item.SuiteID = Convert.ToByte(vData);
                        SetCameraSourceItem(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Marks the copy as a modify request and sends it for this list's DID and LID with list
        /// number 1. Send failures are logged, not rethrown.
        /// </summary>
        private void SetCameraSourceItem(CameraSourceItem item)
        {
            try
            {
                item.ItemStatus = (ushort) E_ListItemStatusStates.CPL_ITEM_MODIFY;
                listSub.SetCameraSourceItem(DID, LID, 1, item);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a fresh CameraSourceItem so the stored record itself is not changed. If any copy
        /// step throws, the partly filled item is still returned after logging. ItemStatus is not
        /// copied, because SetCameraSourceItem sets it.
        /// </summary>
        private CameraSourceItem LoadCameraSourceItem(int index)
        {
            CameraSourceItem item = new CameraSourceItem();

            try
            {
                // The handle must be copied, because it identifies which stored record the modify
                // request refers to.
                item.ItemHandle = _cameraSourceItemList[index].ItemHandle;
                item.AspectRatio = _cameraSourceItemList[index].AspectRatio;
                item.AutoIrisOn = _cameraSourceItemList[index].AutoIrisOn;
                item.AutoBlackOn = _cameraSourceItemList[index].AutoBlackOn;
                item.CameraID = _cameraSourceItemList[index].CameraID;
                item.CamName = _cameraSourceItemList[index].CamName;
                item.ColorBarsOn = _cameraSourceItemList[index].ColorBarsOn;
                item.HeadType = _cameraSourceItemList[index].HeadType;
                item.IsConnected = _cameraSourceItemList[index].IsConnected;
                item.NDfilter = _cameraSourceItemList[index].NDfilter;
                item.SceneFile = _cameraSourceItemList[index].SceneFile;
                item.TallyRed = _cameraSourceItemList[index].TallyRed;
                item.TallyGreen = _cameraSourceItemList[index].TallyGreen;
                item.TallyYellow = _cameraSourceItemList[index].TallyYellow;
                item.SuiteID = _cameraSourceItemList[index].SuiteID;
                item.VideoMode = _cameraSourceItemList[index].VideoMode;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

            return item;
        }
    }
}
