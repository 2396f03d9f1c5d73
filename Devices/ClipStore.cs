/*
 * Wraps a media server channel controller behind one process-wide instance. Initialize connects on
 * a background thread, waits for the server to report ready, and records the reference standard,
 * version and board id. It then starts either a one-second connection monitor or a two-second
 * reconnect loop, and IsConnected feeds property-change and status events to listeners. Clip, bin
 * and channel calls mostly forward to the controller, after turning clip names into
 * volume-relative paths and timecode strings into values chosen by the reference standard. Channel
 * setting writes go to an XML configuration manager, followed by repair passes that keep formats,
 * compression, data rates and offsets consistent.
 */
namespace Devices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml;
    using CplClient;
    using CPLClientDotNet;
    using MediaServerChannelControllerGlobals;
    using LogNut;

    /// <summary>
    /// State here is shared between caller threads and the worker threads started by Initialize,
    /// Close, CheckConnection and Reconnect. Property setters raise PropertyChanged directly on
    /// whichever thread assigns them, so listeners can be called off the UI thread.
    /// </summary>
    public class ClipStore : INotifyPropertyChanged
    {
        #region private primitive attributes
        /// <summary>
        /// InitializeConnection sleeps WAIT_STATUS_POLL milliseconds between IsServerReady calls
        /// and gives up after WAIT_STATUS_TIMEOUT milliseconds. A server that never becomes ready
        /// is therefore asked about fifty times (10000 / 200) before the attempt reports failure.
        /// </summary>
        public const int WAIT_STATUS_POLL = 200;
        public const int WAIT_STATUS_TIMEOUT = 10000;
        /// <summary>
        /// String values written to the configuration manager by SetAspectRatioConvMode, each
        /// chosen from the matching AspectRatioConvMode member.
        /// </summary>
        private const string kBars = "Bars";
        private const string kCrop = "Crop";
        private const string kHalfBars = "HalfBars";
        private const string kStretch = "Stretch";
        /// <summary>
        /// Still play mode strings written by SetStillPlayMode; the interpolated value is written
        /// only when the channel reports output interpolation support.
        /// </summary>
        private const string kInterpolated = "Interpolated";
        private const string kInterlaced = "Interlaced";
        /// <summary>
        /// Line-rate prefixes returned by GetLineRateFromVideoFormat; ConvertLineRateToInt maps
        /// them to 0, 1, 2 and 3 in this order.
        /// </summary>
        private const string Format525 = "Format525";
        private const string Format625 = "Format625";
        private const string Format720 = "Format720";
        private const string Format1080 = "Format1080";
        /// <summary>
        /// Full video format names as stored by the controller and configuration manager. The SD
        /// checks throughout this class test only for the 525 and 625 pair, and every other format,
        /// including unknown ones, falls into the HD branch of those checks.
        /// </summary>
        private const string Format525_29_97Hz_2To1 = "Format525_29_97Hz_2To1";
        private const string Format625_25Hz_2To1 = "Format625_25Hz_2To1";
        private const string Format720_59_94Hz_1To1 = "Format720_59_94Hz_1To1";
        private const string Format720_50Hz_1To1 = "Format720_50Hz_1To1";
        private const string Format1080_29_97Hz_2To1 = "Format1080_29_97Hz_2To1";
        private const string Format1080_25Hz_2To1 = "Format1080_25Hz_2To1";
        /// <summary>
        /// Checked only in SetVideoOutputLineRate, where selecting one of these forces the HD
        /// component type to VESA.
        /// </summary>
        private const string FormatXga_59_94Hz_1To1 = "FormatXga_59_94Hz_1To1";
        private const string FormatWxga_59_94Hz_1To1 = "FormatWxga_59_94Hz_1To1";
        private const string FormatXga_50Hz_1To1 = "FormatXga_50Hz_1To1";
        private const string FormatWxga_50Hz_1To1 = "FormatWxga_50Hz_1To1";
        /// <summary>
        /// AFD code strings exchanged with the controller and configuration manager.
        /// GetInputAspectRatio maps them to InputAspectRatio values, and SetInputAspectRatio picks
        /// one per requested ratio. HD and SD codes travel through separate HD and SD default-AFD
        /// calls.
        /// </summary>
        private const string HD_16_9FullScreenWith4_3Center = "1111w";
        private const string HD_14_9Pillarbox = "1011w";
        private const string HD_16_9FullScreen = "1010w";
        private const string HD_4_3Pillarbox = "1001w";
        private const string HD_Undefined = "0000w";
        private const string SD_14_9Letterbox = "1011";
        private const string SD_16_9Letterbox = "1010";
        private const string SD_4_3FullScreen = "1001";
        private const string SD_16_9FullSCreen = "1010w";
        private const string SD_Undefined = "0000";
        /// <summary>
        /// Timer mode strings. GetTimecodeSource compares the controller's timer mode against
        /// these, and SetTimecodeSource writes them to the configuration manager before the input
        /// and generator settings.
        /// </summary>
        private const string TM_LTC = "0";
        private const string TM_Timer = "1";
        private const string TM_VITC = "2";
        private const string TM_TOD = "3";
        /// <summary>
        /// Timecode input names paired with the timer modes above; TC_INTERNAL serves both the
        /// internal run timer and time of day.
        /// </summary>
        private const string TC_LTC = "Ltc";
        private const string TC_VITC = "Vitc";
        private const string TC_ANCLTC = "AncLtc";
        private const string TC_ANCVITC = "AncVitc";
        private const string TC_INTERNAL = "Internal";
        /// <summary>
        /// Generator modes are written only for the two internal sources: FixedStart with the
        /// internal run timer, TimeOfDay with time of day.
        /// </summary>
        private const string GM_FIXEDSTART = "FixedStart";
        private const string GM_TOD = "TimeOfDay";
        /// <summary>
        /// Compression strings. GetCompressionFormat maps them to E_RecordMode, and the line-rate
        /// and reference passes compare stored compression against them to decide SD and HD
        /// substitutions.
        /// </summary>
        private const string RecModeAVCI = "Avci";
        private const string RecModeDVCProHD = "Dv100";
        private const string RecModeDVCPro50 = "Dv50";
        private const int RIFF_HEADER_SIZE = 52;
        private const int FINF_HEADER_SIZE = 24;
        private const int ANC_SD_MAX_SAMPLES = 2326;
        private const int ANC_SD_REC_SIZE = 65536;
        private const int ANC_SD_FIELD_SIZE = 4676;
        /// <summary>
        /// ANC_SD_F_PER_REC and ANC_HD_F_PER_REC are written as the field-per-riff setting whenever
        /// a channel's format becomes SD or HD, in SetVideoInputLineRate and
        /// CheckVideoInputOutputCodec.
        /// </summary>
        private const int ANC_SD_F_PER_REC = 14;
        private const int ANC_HD_MAX_SAMPLES = 3158;
        private const int ANC_HD_REC_SIZE = 65536;
        private const int ANC_HD_FIELD_SIZE = 6340;
        private const int ANC_HD_F_PER_REC = 10;
        #endregion

        #region private reference attributes

        // public delegates
        public delegate void ClipStoreStatusHandler(string message);

        public delegate void IsConnectedChangedEventHandler(bool status);

        // events
        public event ClipStoreStatusHandler ClipStoreStatus;

        /// <summary>
        /// IsConnectedChangedEvent is raised by the IsConnected setter on every assignment,
        /// including one that leaves the value unchanged. ClipStoreStatus is raised only when the
        /// value flips.
        /// </summary>
        public event IsConnectedChangedEventHandler IsConnectedChangedEvent;

        /// <summary>
        /// Raised through OnPropertyChanged. IsConnected and ClipStoreBoardId raise it on every
        /// set; NumOfEnabledClipStore, VideoRefStandard and ClipStoreVersion raise it only when the
        /// value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        // singleton class
        private static ClipStore _instance;

        // reference to clip store COM interface
        private MediaServerChannelControllerWrapper _controller;

        // reference to clip store xml configuration manager
        private ConfigXMLMgr _configXML;

        // reference to a thread that pings clip store for connectivity
        private Thread _checkConnectionThread;

        // reference to a thread that reconnect to clip store
        private Thread _reconnectThread;

        // bool to activate check connection thread
        private bool _isCheckConnThreadActivated;

        // bool to activate reconnect thread
        private bool _isReconnectThreadActivated;

        // store clip store version
        private string _clipStoreVersion;

        // holds the current video refreence standard
        private int _videoRefStandard;

        // holds the number of enabled clip stores
        private int _numOfEnabledClipStore;

        // keeps the connection status of a clip store
        private bool _isConnected;

        // holds the IP of the clip store being used
        private string _clipStoreIP;

        // store a particular clip store BoardId.
        private int clipStoreBoardId;

        #endregion
        #region Constructor(s)/Destructor(s)
        /// <summary>
        /// The constructor is public, so separate instances can be made, but Instance hands out one
        /// shared object; nothing is connected until Initialize runs.
        /// </summary>
        public ClipStore()
        {
        }
        #endregion

        #region Singleton Initialization
        /// <summary>
        /// Creates the shared object on the first read and returns that same object on every later
        /// read.
        /// </summary>
        public static ClipStore Instance
        {
            get
            {
                // check whether instance has been created
                if (_instance == null)
                {
                    _instance = new ClipStore();
                }

                return _instance;
            }
        }
        #endregion

        #region Initialize and Close Connection
        /// <summary>
        /// Runs the whole connection setup on a new thread and returns at once, so callers learn
        /// the outcome only through IsConnected and the status events. Earlier monitor or reconnect
        /// threads are stopped first and IsConnected is forced false, so a switch to another server
        /// starts from a disconnected state.
        /// </summary>
        public void Initialize(string server)
        {
            Thread initializeThread = new Thread(delegate()
            {
                try
                {
                    // CloseThread must come first: the old monitor and reconnect loops read
                    // _clipStoreIP and the controller on every pass, and they would otherwise pick
                    // up the address stored next.
                    CloseThread();

                    IsConnected = false;
                    ClipStoreIP = server;

                    if (server != "0.0.0.0")
                    {
                        // A fresh configuration manager is created for every real address. The Set
                        // and Check methods that use it throw NullReferenceException until the
                        // first one exists.
                        _configXML = new ConfigXMLMgr();
                        bool status = InitializeConnection(server);
                        // False covers both a failed Connect and a server that never reported
                        // ready within the timeout; either way the reconnect loop retries every
                        // two seconds.
                        if (!status)
                        {
                            InitializeReconnectThread();
                        }
                        else
                        {
                            // IsConnected is still false at this point. The monitor's first pass
                            // sees the controller connected, runs InitializeConnection again and
                            // only then sets IsConnected true, which raises the Connected status.
                            InitializeCheckConnectionThread();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the setup thread after logging, and no reconnect loop is
                    // started in that case.
                    LogManager.LogException(ex);
                }
            });

            initializeThread.Start();
        }

        /// <summary>
        /// Connects the shared controller and waits for it to become ready. The result reflects
        /// readiness, not just Connect: a successful Connect followed by no ready answer within
        /// WAIT_STATUS_TIMEOUT returns false. The reference standard and timecode defaults are set
        /// only when ready, while version and board id are read after any successful Connect.
        /// </summary>
        private bool InitializeConnection(string server)
        {
            // connect to clip store
            if (_controller == null)
            {
                // The controller is created once, with the fixed client name and the first
                // address, and then reused; later calls pass the current address to Connect
                // instead.
                _controller = new MediaServerChannelControllerWrapper(
                    "Kayenne.exe",
                    server);
            }

            // Every caller in this class wraps this method in try/catch, so exceptions from the
            // controller end up logged by that caller.
            bool isSuccTemp = _controller.Connect(server);
            if (isSuccTemp)
            {
                Trace.WriteLine("Clip Store Status: Connected", "OFF");

                // check if clip store manager is ready to take commands
                bool isServerReadyTemp = false;
                // The elapsed-time test stays correct across the TickCount wrap, because int
                // subtraction wraps in C#'s default unchecked context.
                int start = Environment.TickCount;
                while (Environment.TickCount - start < WAIT_STATUS_TIMEOUT)
                {
                    isServerReadyTemp = _controller.IsServerReady();
                    // isSuccTemp now tracks readiness, so leaving the loop on timeout makes the
                    // method return false even though Connect succeeded.
                    isSuccTemp = isServerReadyTemp;
                    if (isServerReadyTemp)
                    {
                        break;
                    }

                    Thread.Sleep(WAIT_STATUS_POLL);
                }

                if (isServerReadyTemp)
                {
                    Trace.WriteLine("Clip Store Status: Server is ready", "OFF");

                    // set video reference
                    VideoRefStandard = GetVideoRefStandard();
                    if (VideoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                    {
                        TCSTD.SetDefault(true, false, false);
                    }
                    else
                    {
                        TCSTD.SetDefault(false, false, false);
                    }
                }
                else
                {
                    Trace.WriteLine("Clip Store status: Server is not ready", "OFF");
                }

                // Version and board id are read whether or not the server became ready. Both
                // setters raise PropertyChanged, the board id one even when the value is
                // unchanged.
                ClipStoreVersion = _controller.GetSoftwareVersion();
                ClipStoreBoardId = _controller.GetClipStoreBoardId();
                Trace.WriteLine("Clip Store Version: " + ClipStoreVersion, "INFO");
                Trace.WriteLine("Clip Store Board Id: " + ClipStoreBoardId, "INFO");

            }
            else
            {
                Trace.WriteLine("Clip Store status: Disconnected", "OFF");
            }

            return isSuccTemp;
        }

        /// <summary>
        /// The run flag is set before the thread starts, so the loop condition already holds on its
        /// first check; only CloseThread clears it.
        /// </summary>
        private void InitializeCheckConnectionThread()
        {
            _isCheckConnThreadActivated = true;
            _checkConnectionThread = new Thread(CheckConnection);
            _checkConnectionThread.Start();
        }

        /// <summary>
        /// Each call replaces the stored thread reference, so CloseThread can only stop the
        /// reconnect thread started most recently.
        /// </summary>
        private void InitializeReconnectThread()
        {
            _isReconnectThreadActivated = true;
            _reconnectThread = new Thread(Reconnect);
            _reconnectThread.Start();
        }
        #endregion

        #region Properties
        public ConfigXMLMgr XmlConfigurationManager
        {
            get
            {
                return _configXML;
            }
        }

        /// <summary>
        /// Read by the monitor and reconnect loops on each connection attempt and by GetFullURI; a
        /// plain assignment with no change notification.
        /// </summary>
        public string ClipStoreIP
        {
            get
            {
                return _clipStoreIP;
            }

            set
            {
                _clipStoreIP = value;
            }
        }

        /// <summary>
        /// Setter order: store the value, raise PropertyChanged and IsConnectedChangedEvent
        /// unconditionally, then raise ClipStoreStatus and trace only if the value flipped.
        /// Example: setting false twice gives two PropertyChanged calls but at most one
        /// "Disconnected" status.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }

            set
            {
                bool oldIsConnected = _isConnected;
                _isConnected = value;
                OnPropertyChanged("IsConnected");

                if (IsConnectedChangedEvent != null)
                {
                    IsConnectedChangedEvent(IsConnected);
                }

                if (oldIsConnected != _isConnected && ClipStoreStatus != null)
                {
                    if (_isConnected)
                    {
                        ClipStoreStatus("Connected");
                        Trace.WriteLine("Clip Store status: Connected", "OFF");
                    }
                    else
                    {
                        ClipStoreStatus("Disconnected");
                        Trace.WriteLine("Clip Store status: Disconnected", "OFF");
                    }
                }
            }
        }

        /// <summary>
        /// Change-guarded: assigning the value already stored raises nothing.
        /// </summary>
        public int NumOfEnabledClipStore
        {
            get
            {
                return _numOfEnabledClipStore;
            }

            set
            {
                if (value != _numOfEnabledClipStore)
                {
                    _numOfEnabledClipStore = value;
                    OnPropertyChanged("NumOfEnabledClipStore");
                }
            }
        }

        public int VideoRefStandard
        {
            get
            {
                return _videoRefStandard;
            }

            set
            {
                if (value != _videoRefStandard)
                {
                    _videoRefStandard = value;
                    OnPropertyChanged("VideoRefStandard");
                }
            }
        }

        /// <summary>
        /// Uses string equality, so a change from a version to null still counts as a change and
        /// raises PropertyChanged.
        /// </summary>
        public string ClipStoreVersion
        {
            get
            {
                return _clipStoreVersion;
            }

            set
            {
                if (value != _clipStoreVersion)
                {
                    _clipStoreVersion = value;
                    OnPropertyChanged("ClipStoreVersion");
                }
            }
        }

        /// <summary>
        /// Unlike the change-guarded properties, this setter raises PropertyChanged on every
        /// assignment, so every connection pass that reads the board id notifies listeners.
        /// </summary>
        public int ClipStoreBoardId
        {
            get
            {
                return clipStoreBoardId;
            }

            set
            {
                clipStoreBoardId = value;
                OnPropertyChanged("ClipStoreBoardId");
            }
        }
        #endregion

        #region public Methods
        public void Close()
        {
            Thread closeThread = new Thread(delegate()
            {
                try
                {
                    ClipStoreIP = "0.0.0.0";
                    CloseConnection();
                    CloseThread();
                    IsConnected = false;
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex);
                }
            });

            closeThread.Start();
        }

        /// <summary>
        /// Disconnects only if a controller was ever created; the controller object is kept and
        /// reused by the next Initialize.
        /// </summary>
        private void CloseConnection()
        {
            if (_controller != null)
            {
                _controller.Disconnect();
            }
        }

        /// <summary>
        /// Clears each run flag, waits up to one second for the loop to notice, and aborts the
        /// thread if it is still alive. A loop can be in a one- or two-second sleep or a connection
        /// wait, so Thread.Abort often ends it. Thread references are kept afterwards, and Join on
        /// a finished thread returns true at once.
        /// </summary>
        private void CloseThread()
        {
            if (_checkConnectionThread != null)
            {
                _isCheckConnThreadActivated = false;
                if (!_checkConnectionThread.Join(1000))
                {
                    _checkConnectionThread.Abort();
                }
            }

            if (_reconnectThread != null)
            {
                _isReconnectThreadActivated = false;
                if (!_reconnectThread.Join(1000))
                {
                    _reconnectThread.Abort();
                }
            }
        }

        /// <summary>
        /// Monitor loop that runs one pass per second while its flag is set. A change in the
        /// controller's connection state is copied into IsConnected. On a change to connected, the
        /// connection is reinitialized first, so the standard, version and board id are current
        /// before listeners hear Connected.
        /// </summary>
        private void CheckConnection()
        {
            try
            {
                while (_isCheckConnThreadActivated)
                {
                    // Asks the controller on every pass, so IsConnected can lag the real state by
                    // up to a second plus the time a reinitialize takes.
                    bool isConnectedTemp = _controller.IsConnected();
                    if (IsConnected != isConnectedTemp)
                    {
                        if (isConnectedTemp)
                        {
                            InitializeConnection(_clipStoreIP);
                        }

                        IsConnected = isConnectedTemp;
                    }

                    // Suspension is checked on each connected pass, so a service that stays
                    // suspended is reinitialized once per second, and each try can wait up to
                    // WAIT_STATUS_TIMEOUT for readiness.
                    if (isConnectedTemp)
                    {
                        bool appServerSuspended = _controller.IsAppServerSuspended();
                        bool mediaMgrSuspended = _controller.IsMediaMgrSuspended();
                        if (appServerSuspended || mediaMgrSuspended)
                        {
                            if (appServerSuspended)
                            {
                                Trace.WriteLine("App Server is suspended", "OFF");
                            }

                            if (mediaMgrSuspended)
                            {
                                Trace.WriteLine("Media Mgr service is not found", "OFF");
                            }

                            InitializeConnection(_clipStoreIP);
                        }
                    }

                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the monitor for good; only a later Initialize or a successful
                // Reconnect starts a new one.
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Retries InitializeConnection every two seconds until it succeeds or CloseThread clears
        /// the flag. On success it starts the monitor, which then raises IsConnected; this loop
        /// never sets IsConnected itself. The two-second sleep still runs after the successful
        /// pass, before the loop ends.
        /// </summary>
        private void Reconnect()
        {
            try
            {
                bool rtnConnect = false;
                while (!rtnConnect && _isReconnectThreadActivated)
                {
                    rtnConnect = InitializeConnection(_clipStoreIP);
                    if (rtnConnect)
                    {
                        InitializeCheckConnectionThread();
                    }

                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Sends one ICMP echo with a 10 ms timeout. Any status other than Success gives false, and
        /// so does any exception, such as the one Ping throws for a null or unresolvable address.
        /// </summary>
        public bool isConnectionAvailable(string ipAddress)
        {
            try
            {
                Ping pingSender = new Ping();

                // create ping request using ping class
                PingReply reply = pingSender.Send(ipAddress, 10);

                // if ip address reachable
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Takes the number after the last '-' and subtracts one, giving a zero-based channel
        /// index. Example: "Channel-3" gives 2, and "4", with no '-', is parsed whole and gives 3.
        /// An empty name returns int.MinValue. A null name, a non-numeric tail, or "---" (empty
        /// tail) throws inside, is logged and returns -1.
        /// </summary>
        public int GetChannelIndex(string deviceName)
        {
            try
            {
                if (deviceName != string.Empty)
                {
                    // Split on a string without '-' returns one element holding the whole string,
                    // so the last-element index is never negative.
                    string[] tempDeviceName = deviceName.Split('-');
                    return Convert.ToInt32(tempDeviceName[(tempDeviceName.Length) - 1]) - 1;
                }

                int chanIndex = int.MinValue;
                if (deviceName != string.Empty && deviceName != "---")
                {
                    int indexOf = deviceName.LastIndexOf('-');
                    if (indexOf != -1)
                    {
                        chanIndex = Convert.ToInt32(deviceName.Substring(indexOf + 1)) - 1;
                    }
                }

                return chanIndex;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

            return -1;
        }
        #endregion
        #region private Methods
        /// <summary>
        /// Copies the handler to a local before the null check, so a listener removed on another
        /// thread between the check and the call cannot cause a null invocation.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Builds the full clip address from the controller's current volume, the stored IP and the
        /// given relative path; the current bin is fetched but not used. An empty volume gives an
        /// empty string. Example: volume "V" and path "bin/clip" give "ed1/cmf//", then the IP,
        /// then "/V/bin/clip".
        /// </summary>
        private string GetFullURI(string imageURI)
        {
            string binName = string.Empty;
            string volName = string.Empty;

            _controller.GetCurrentVolumeBin(out volName, out binName);

            string clipFullURI = string.Empty;

            if (volName != string.Empty)
            {
                clipFullURI = string.Format(
                   "ed1/cmf//{0}/{1}/{2}",
                   _clipStoreIP,
                   volName,
                   imageURI);
            }

            binName = null;
            volName = null;
            return clipFullURI;
        }

        /// <summary>
        /// Builds the volume-relative form used by most clip calls: volume "V" and "bin/clip" give
        /// "V/bin/clip". An empty volume gives an empty string, which is then passed to the
        /// controller as the clip path. Each call asks the controller for the current volume, so a
        /// method taking several clips queries it once per clip.
        /// </summary>
        private string GetURI(string imageURI)
        {
            string binName = string.Empty;
            string volName = string.Empty;

            _controller.GetCurrentVolumeBin(out volName, out binName);

            string clipFullURI = string.Empty;

            if (volName != string.Empty)
            {
                clipFullURI = string.Format(
                   "{0}/{1}",
                   volName,
                   imageURI);
            }

            binName = null;
            volName = null;
            return clipFullURI;
        }

        /// <summary>
        /// Returns null when disconnected or when the controller supplies nothing. Otherwise it
        /// returns the raw object from the controller, which ConvertToImageSource and
        /// GetThumbnailFromServer treat as a byte array.
        /// </summary>
        public object GetThumbnail(string imageURI)
        {
            object thumbnailImage = null;

            if (_isConnected)
            {
                // Uses the full address built with the stored IP, not the volume-relative form
                // that the other clip calls pass.
                string clipFullURI = GetFullURI(imageURI);

                _controller.GetThumbnail(clipFullURI, out thumbnailImage);
                clipFullURI = null;
            }

            return thumbnailImage;
        }

        /// <summary>
        /// Decodes encoded image bytes into a frozen bitmap. OnLoad caching reads the whole stream
        /// during EndInit, which lets the using block dispose the stream right after. Freezing
        /// makes the image usable from threads other than the one that built it. An object that is
        /// not a byte array becomes null through the as cast, and the MemoryStream constructor
        /// throws ArgumentNullException.
        /// </summary>
        public ImageSource ConvertToImageSource(object tbnl)
        {
            ImageSource imageSource = null;

            if (tbnl != null)
            {
                Stream picStream = new MemoryStream(tbnl as byte[]);
                using (Stream outputStream = new MemoryStream(tbnl as byte[]))
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = outputStream;
                    bitmapImage.EndInit();

                    if (bitmapImage.CanFreeze)
                    {
                        bitmapImage.Freeze();
                    }

                    imageSource = bitmapImage;
                }
            }

            return imageSource;
        }

        /// <summary>
        /// Fetches and decodes in one call, using the same steps as ConvertToImageSource. Returns
        /// null when not connected or when no thumbnail came back. The output stream is closed
        /// explicitly after EndInit, which OnLoad caching allows.
        /// </summary>
        public ImageSource GetThumbnailFromServer(string imageURI)
        {
            ImageSource imageSource = null;

            object tbnl = GetThumbnail(imageURI);
            if (tbnl != null)
            {
                Stream picStream = new MemoryStream(tbnl as byte[]);
                Stream outputStream = new MemoryStream(tbnl as byte[]);

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = outputStream;
                bitmapImage.EndInit();

                if (bitmapImage.CanFreeze)
                {
                    bitmapImage.Freeze();
                }

                outputStream.Close();

                imageSource = bitmapImage;
            }

            return imageSource;
        }

        /// <summary>
        /// Calls the controller without checking IsConnected, unlike GetClipLength, so the result
        /// depends on the controller's own behavior when disconnected.
        /// </summary>
        public SClipAttributes GetClipAttributes(string imageURI)
        {
            SClipAttributes clipAttribute = null;

            _controller.GetClipAttributes(GetURI(imageURI), out clipAttribute);
            return clipAttribute;
        }

        /// <summary>
        /// Empty string when disconnected; otherwise the controller's length string for the
        /// volume-relative path.
        /// </summary>
        public string GetClipLength(string imageURI)
        {
            string clipLength = string.Empty;

            if (_isConnected)
            {
                _controller.GetStringClipLength(GetURI(imageURI), out clipLength);
            }

            return clipLength;
        }

        /// <summary>
        /// Bin operations pass the bin name straight through, with no volume prefix.
        /// </summary>
        public bool CreateBin(string strBin)
        {
            return _controller.CreateBin(strBin);
        }

        public bool RenameBin(string strBin, string strNewBinName)
        {
            return _controller.RenameBin(strBin, strNewBinName);
        }

        public bool DeleteBin(string strBin)
        {
            return _controller.DeleteBin(strBin);
        }

        /// <summary>
        /// Clip Handling
        /// </summary>
        public bool RenameClip(string strClip, string strNewClipName)
        {
            // Only the source is converted to a volume path; the new name is passed as given.
            return _controller.RenameClip(GetURI(strClip), strNewClipName);
        }

        public bool TrimClip(string strClip, string markIn, string markOut)
        {
            int markInVal = 0;
            int markOutVal = 0;

            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
            }
            else
            {
                markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
            }

            return _controller.TrimClip(GetURI(strClip), markInVal, markOutVal);
        }

        /// <summary>
        /// Same decoding rule as TrimClip. Both the source and the new clip names are made
        /// volume-relative, so the subclip is placed in the current volume.
        /// </summary>
        public bool CreateSubclip(string strClip, string newStrClip, string markIn, string markOut)
        {
            int markInVal = 0;
            int markOutVal = 0;

            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
            }
            else
            {
                markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
            }

            return _controller.CreateSubclip(GetURI(strClip), GetURI(newStrClip), markInVal, markOutVal);
        }

        /// <summary>
        /// A single mark, decoded with the same NTSC-or-PAL rule as TrimClip.
        /// </summary>
        public bool CreateThumbnail(string strClip, string thumbnailMark)
        {
            int markVal = 0;

            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                markVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(thumbnailMark);
            }
            else
            {
                markVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(thumbnailMark);
            }

            return _controller.CreateThumbnail(GetURI(strClip), markVal);
        }

        /// <summary>
        /// All three names are made volume-relative against the same current volume.
        /// </summary>
        public bool CreateJoinClip(string strClip1, string strClip2, string newStrClip)
        {
            return _controller.CreateJoinClip(GetURI(strClip1), GetURI(strClip2), GetURI(newStrClip));
        }

        /// <summary>
        /// Reads the mark as an integer and formats it as a timecode string with the NTSC or PAL
        /// converter, chosen by the same reference-standard test as TrimClip.
        /// </summary>
        public string GetCurrentClipMarkIn(string strClip)
        {
            int mark = 0;
            _controller.GetCurrentClipMarkIn(GetURI(strClip), out mark);
            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                return MediaServerChannelControllerWrapper.NtscTimecodeConverter(mark);
            }
            else
            {
                return MediaServerChannelControllerWrapper.PalTimecodeConverter(mark);
            }
        }

        /// <summary>
        /// Same conversion as GetCurrentClipMarkIn, applied to the out mark.
        /// </summary>
        public string GetCurrentClipMarkOut(string strClip)
        {
            int mark = 0;
            _controller.GetCurrentClipMarkOut(GetURI(strClip), out mark);
            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                return MediaServerChannelControllerWrapper.NtscTimecodeConverter(mark);
            }
            else
            {
                return MediaServerChannelControllerWrapper.PalTimecodeConverter(mark);
            }
        }

        public bool IsClipExist(string strClip)
        {
            return _controller.IsClipExist(GetURI(strClip));
        }

        /// <summary>
        /// This overload forwards the showException flag to the controller unchanged.
        /// </summary>
        public bool IsClipExist(string strClip, bool showException)
        {
            return _controller.IsClipExist(GetURI(strClip), showException);
        }

        public bool DeleteClip(string strClip)
        {
            return _controller.DeleteClip(GetURI(strClip));
        }

        /// <summary>
        /// Returns the controller's cookie, which is the value GetAsyncOperationStatus and
        /// CompleteMediaConsolidation take.
        /// </summary>
        public int StartMediaConsolidation(string strClip)
        {
            return _controller.StartMediaConsolidation(GetURI(strClip));
        }

        public void CompleteMediaConsolidation(int cookie)
        {
            _controller.CompleteMediaConsolidation(cookie);
        }

        public bool GetAsyncOperationStatus(int cookie, out int percentage, out int errorCount)
        {
            return _controller.GetAsyncOperationStatus(cookie, out percentage, out errorCount);
        }

        public bool DeleteClipConsolidate(string strClip, out object errList, out object errUriList, out Exception exception)
        {
            return _controller.DeleteClipConsolidate(GetURI(strClip), out errList, out errUriList, out exception);
        }

        /// <summary>
        /// Empty list when disconnected. Otherwise the list the controller supplies through the out
        /// parameter replaces the freshly created one.
        /// </summary>
        public List<string> GetAllBins()
        {
            List<string> allBins = new List<string>();

            if (_isConnected)
            {
                _controller.GetAllBins(out allBins);
            }

            return allBins;
        }

        /// <summary>
        /// Same pattern as GetAllBins for the clips of one bin; the bin name is passed as given.
        /// </summary>
        public List<string> GetAllClips(string strBin)
        {
            List<string> clipCollection = new List<string>();

            if (_isConnected)
            {
                _controller.GetAllClips(out clipCollection, strBin);
            }

            return clipCollection;
        }

        /// <summary>
        /// Parses the controller's standard name into VideoRefStandardType and returns its integer.
        /// Enum.Parse throws ArgumentException for a name that is not a member and
        /// ArgumentNullException for null.
        /// </summary>
        public int GetVideoRefStandard()
        {
            string videoRef = _controller.GetVideoRefStandard();
            return (int)Enum.Parse(typeof(VideoRefStandardType), videoRef);
        }

        /// <summary>
        /// Export and import pass their paths as given and return a token through the out
        /// parameter; CheckTransferStatus, AbortClipTransfer and RemoveQueuedClipTransfer take that
        /// token.
        /// </summary>
        public bool ExportClip(
            string summitName,
            string summitClipPath,
            string shareClipUNC,
            out int token)
        {
            return _controller.ExportClip(summitName, summitClipPath, shareClipUNC, out token);
        }

        public bool ImportClip(
            string summitName,
            string summitClipPath,
            string shareClipUNC,
            out int token)
        {
            return _controller.ImportClip(summitName, summitClipPath, shareClipUNC, out token);
        }

        public bool IsBinExist(string strBin)
        {
            return _controller.IsBinExist(strBin);
        }

        /// <summary>
        /// Unlike most clip calls, MoveClip passes both paths without a volume prefix.
        /// </summary>
        public bool MoveClip(string strClip, string strNewClip)
        {
            return _controller.MoveClip(strClip, strNewClip);
        }

        /// <summary>
        /// Turns the controller's XfrOpState into its member name, and Enum.GetName gives null for
        /// a value with no named member. percentage starts at 0, but the controller's out value
        /// replaces it.
        /// </summary>
        public bool CheckTransferStatus(int token, out float percentage, out string xfrState, out int errorCode)
        {
            XfrOpState outXfrState = XfrOpState.XFR_NOSTATE;
            bool result = false;
            percentage = 0;

            result = _controller.CheckTransferStatus(token, out percentage, out outXfrState, out errorCode);

            xfrState = Enum.GetName(typeof(XfrOpState), outXfrState);

            return result;
        }

        public bool GetClipsProperties(string strVol, string strBin, out Object clipProp)
        {
            return _controller.GetClipsProperties(strVol, strBin, out clipProp);
        }

        /// <summary>
        /// Without a timecode mode, mark in, mark out and offset all go through the NTSC or PAL
        /// decoder chosen by the reference standard. The MinValue and MaxValue starting values are
        /// replaced in both branches.
        /// </summary>
        public bool AddAudioTrack(string strClip, string strClipToAdd, string markIn, string markOut, string offset)
        {
            int markInVal = Int32.MinValue;
            int markOutVal = Int32.MaxValue;
            int audioOffsetVal = 0;

            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                audioOffsetVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(offset);
            }
            else
            {
                markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                audioOffsetVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(offset);
            }

            return _controller.AddAudioTrack(GetURI(strClip), GetURI(strClipToAdd), markInVal, markOutVal, audioOffsetVal);
        }

        public bool RemoveAllAudioTracks(string strClip)
        {
            return _controller.RemoveAllAudioTracks(GetURI(strClip));
        }

        /// <summary>
        /// Same decoding as AddAudioTrack, for a key track; the offset is decoded into the variable
        /// named for audio and passed as the key offset.
        /// </summary>
        public bool AddKeyTrack(string strClip, string strClipToAdd, string markIn, string markOut, string offset)
        {
            int markInVal = Int32.MinValue;
            int markOutVal = Int32.MaxValue;
            int audioOffsetVal = 0;

            if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
            {
                markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                audioOffsetVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(offset);
            }
            else
            {
                markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                audioOffsetVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(offset);
            }

            return _controller.AddKeyTrack(GetURI(strClip), GetURI(strClipToAdd), markInVal, markOutVal, audioOffsetVal);
        }

        public bool RemoveKeyTrack(string strClip)
        {
            return _controller.RemoveKeyTrack(GetURI(strClip));
        }

        /// <summary>
        /// The path is passed as given, not made volume-relative.
        /// </summary>
        public int GetClipSize(string strClip)
        {
            return _controller.GetClipSize(strClip);
        }
        #endregion

        #region Channel Function
        /// <summary>
        /// Loads the volume-relative clip into the zero-based channel index, the form
        /// GetChannelIndex produces from device names.
        /// </summary>
        public bool Load(int chanIndex, string strClip)
        {
            return _controller.Load(chanIndex, GetURI(strClip));
        }

        /// <summary>
        /// The channel role calls forward the index unchanged.
        /// </summary>
        public bool Eject(int chanIndex)
        {
            return _controller.Eject(chanIndex);
        }

        public bool SetChannelToDefault(int chanIndex)
        {
            return _controller.SetChannelToDefault(chanIndex);
        }

        public bool SetChannelToPlayer(int chanIndex)
        {
            return _controller.SetChannelToPlayer(chanIndex);
        }

        public bool SetChannelToRecorder(int chanIndex)
        {
            return _controller.SetChannelToRecorder(chanIndex);
        }
        #endregion

        #region Channel Parameter Accessor Functions
        /// <summary>
        /// Extracts the rate between the first '_' and "Hz", keeps "Hz" and turns '_' into '.'.
        /// Example: "Format1080_29_97Hz_2To1" becomes "29_97Hz_2To1", then "29_97Hz", then
        /// "29.97Hz"; "Format625_25Hz_2To1" gives "25Hz". A name with no '_' gives an empty string,
        /// and a tail without "Hz" is returned as cut.
        /// </summary>
        private string GetFrameRateFromVideoFormat(string videoFormat)
        {
            string frameRate = string.Empty;

            if (videoFormat != "VideoFormat_NA" && videoFormat != "Unknown")
            {
                int pos = videoFormat.IndexOf('_');
                if (pos != -1)
                {
                    frameRate = videoFormat.Substring(pos + 1);
                    int tempPos = frameRate.IndexOf("Hz");
                    if (tempPos != -1)
                    {
                        // Remove at tempPos + 2 keeps the two characters of "Hz" and drops
                        // everything after them, such as "_2To1".
                        frameRate = frameRate.Remove(tempPos + 2);
                        if (frameRate.Contains("_"))
                        {
                            frameRate = frameRate.Replace('_', '.');
                        }
                    }
                }
            }

            return frameRate;
        }

        /// <summary>
        /// Returns the text before the first '_', such as "Format720" from "Format720_50Hz_1To1". A
        /// name without '_' comes back whole. The two not-available names give "-1", which
        /// ConvertLineRateToInt turns into -1.
        /// </summary>
        private string GetLineRateFromVideoFormat(string videoFormat)
        {
            string lineRate = "-1";

            if (videoFormat != "VideoFormat_NA" && videoFormat != "Unknown")
            {
                string[] splippedString = videoFormat.Split('_');
                if (splippedString.Length > 0)
                {
                    return splippedString[0];
                }
            }

            return lineRate;
        }

        /// <summary>
        /// The channel index is not used; the frame rate comes from the global reference standard,
        /// not from the channel's own format.
        /// </summary>
        public string GetStrVideoFrameRate(int chanIndex)
        {
            string temp = _controller.GetVideoRefStandard();
            string output = GetFrameRateFromVideoFormat(temp);
            temp = null;
            return output;
        }

        /// <summary>
        /// Example: an input format of "Format720_59_94Hz_1To1" gives "Format720" and then 2; any
        /// unlisted prefix gives -1.
        /// </summary>
        public int GetIntVideoInputLineRate(int chanIndex)
        {
            string temp = _controller.GetVideoInputFormat(chanIndex);
            int output = ConvertLineRateToInt(GetLineRateFromVideoFormat(temp));
            temp = null;
            return output;
        }

        /// <summary>
        /// Same mapping as the input version, applied to the output format.
        /// </summary>
        public int GetIntVideoOutputLineRate(int chanIndex)
        {
            string temp = _controller.GetVideoOutputFormat(chanIndex);
            int output = ConvertLineRateToInt(GetLineRateFromVideoFormat(temp));
            temp = null;
            return output;
        }

        /// <summary>
        /// The local starts false and is replaced by the controller's out value; the other presence
        /// and lock getters follow the same pattern.
        /// </summary>
        public bool GetReferencePresentStatus(int chanIndex)
        {
            bool referencePresentStatus = false;
            _controller.GetReferencePresentStatus(chanIndex, out referencePresentStatus);
            return referencePresentStatus;
        }

        public bool GetReferenceLockedStatus(int chanIndex)
        {
            bool referenceLockedStatus = false;
            _controller.GetReferenceLockedStatus(chanIndex, out referenceLockedStatus);
            return referenceLockedStatus;
        }

        public bool GetANCVITCPresentStatus(int chanIndex)
        {
            bool vitcStatus = false;
            _controller.GetANCVITCPresentStatus(chanIndex, out vitcStatus);
            return vitcStatus;
        }

        public bool GetANCLTCPresentStatus(int chanIndex)
        {
            bool ltcStatus = false;
            _controller.GetANCLTCPresentStatus(chanIndex, out ltcStatus);
            return ltcStatus;
        }

        /// <summary>
        /// NonValid when the controller returns an empty string. Any other string must name an
        /// AspectRatioConvMode member, or Enum.Parse throws.
        /// </summary>
        public int GetAspectRatioConvMode(int chanIndex)
        {
            int foundAndSetCorrectly = (int)AspectRatioConvMode.NonValid;
            string temp = _controller.GetAspectRatioConversionMode(chanIndex);
            if (temp != string.Empty)
            {
                foundAndSetCorrectly = (int)Enum.Parse(typeof(AspectRatioConvMode), temp);
            }

            return foundAndSetCorrectly;
        }

        /// <summary>
        /// Same pattern with StillMode, where NOTFOUND stands for an empty answer.
        /// </summary>
        public int GetStillPlayMode(int chanIndex)
        {
            int foundAndCorrect = (int)StillMode.NOTFOUND;
            string temp = _controller.GetStillPlayMode(chanIndex);
            if (temp != string.Empty)
            {
                foundAndCorrect = (int)Enum.Parse(typeof(StillMode), temp);
            }

            return foundAndCorrect;
        }

        /// <summary>
        /// Null or empty gives false. Other text goes through Convert.ToBoolean, which accepts
        /// "True" or "False" in any letter case and throws FormatException for anything else.
        /// </summary>
        public bool GetTestMode(int chanIndex)
        {
            bool testMode = false;
            string temp = _controller.GetTestMode(chanIndex);

            if (!string.IsNullOrEmpty(temp))
            {
                testMode = Convert.ToBoolean(temp);
            }

            temp = null;
            return testMode;
        }

        public int GetVITCLine1(int chanIndex)
        {
            return _controller.GetVITCLine1(chanIndex);
        }

        public int GetVITCLine2(int chanIndex)
        {
            return _controller.GetVITCLine2(chanIndex);
        }

        public int GetVideoSampleOffset(int chanIndex)
        {
            return _controller.GetVideoSampleOffset(chanIndex);
        }

        public int GetVideoLineOffset(int chanIndex)
        {
            return _controller.GetVideoLineOffset(chanIndex);
        }

        public bool SetEEMode(int chanIndex, bool bOn)
        {
            return _controller.SetEEMode(chanIndex, bOn);
        }

        /// <summary>
        /// Only RecModeAVCI, RecModeDVCProHD and RecModeDVCPro50 are recognized. Every other
        /// string, including the Mpeg and Xdcam names handled elsewhere in this class, gives
        /// Unknown.
        /// </summary>
        public E_RecordMode GetCompressionFormat(int chanIndex)
        {
            E_RecordMode compressionMode = E_RecordMode.Unknown;

            string temp = _controller.GetCompressionFormat(chanIndex);

            switch (temp)
            {
                case RecModeAVCI:
                    compressionMode = E_RecordMode.Avci;
                    break;

                case RecModeDVCProHD:
                    compressionMode = E_RecordMode.DvcProHD;
                    break;

                case RecModeDVCPro50:
                    compressionMode = E_RecordMode.DvcPro50;
                    break;

                default:
                    break;
            }

            temp = null;
            return compressionMode;
        }

        /// <summary>
        /// Combines the controller's timer mode with its current input. Mode "0" with input "Ltc"
        /// gives TimecodeIn, and with any other input TimecodeInAnc. Mode "2" with "Vitc" gives
        /// TimecodeInVITC, otherwise TimecodeInAncVITC. Modes "1" and "3" map to InternalRun and
        /// TimeOfDay without reading the input. SetTimecodeSource writes the same pairs, but to the
        /// configuration manager.
        /// </summary>
        public int GetTimecodeSource(int chanIndex)
        {
            int timecodeSource = 0;

            string temp = _controller.GetTimerMode(chanIndex);
            string temp2 = string.Empty;

            switch (temp)
            {
                case TM_LTC:
                    temp2 = _controller.GetCurrentTcInput(chanIndex);
                    if (temp2 == TC_LTC)
                    {
                        timecodeSource = (int)TimecodeSource.TimecodeIn;
                    }
                    else
                    {
                        timecodeSource = (int)TimecodeSource.TimecodeInAnc;
                    }

                    break;

                case TM_Timer:
                    timecodeSource = (int)TimecodeSource.InternalRun;
                    break;

                case TM_VITC:
                    temp2 = _controller.GetCurrentTcInput(chanIndex);
                    if (temp2 == TC_VITC)
                    {
                        timecodeSource = (int)TimecodeSource.TimecodeInVITC;
                    }
                    else
                    {
                        timecodeSource = (int)TimecodeSource.TimecodeInAncVITC;
                    }

                    break;

                case TM_TOD:
                    timecodeSource = (int)TimecodeSource.TimeOfDay;
                    break;

                default:
                    timecodeSource = (int)TimecodeSource.Unknown;
                    break;
            }

            temp = null;
            temp2 = null;
            return timecodeSource;
        }

        /// <summary>
        /// The input format decides which AFD is read: anything other than the two SD formats reads
        /// the HD default AFD. HD_14_9Pillarbox and unlisted HD codes give NonValid, as do
        /// SD_14_9Letterbox and unlisted SD codes.
        /// </summary>
        public int GetInputAspectRatio(int chanIndex)
        {
            int aspectRatio = (int)InputAspectRatio.NonValid;

            string temp = _controller.GetVideoInputFormat(chanIndex);
            bool isSDFormat = (temp == Format525_29_97Hz_2To1 || temp == Format625_25Hz_2To1);
            if (!isSDFormat)
            {
                temp = _controller.GetDefaultAfdHd(chanIndex);

                switch (temp)
                {
                    case HD_14_9Pillarbox:
                        aspectRatio = (int)InputAspectRatio.NonValid;
                        break;

                    case HD_16_9FullScreenWith4_3Center:
                        aspectRatio = (int)InputAspectRatio.AspectRatio_16_9;
                        break;

                    case HD_16_9FullScreen:
                        aspectRatio = (int)InputAspectRatio.AspectRatio_16_9;
                        break;

                    case HD_4_3Pillarbox:
                        aspectRatio = (int)InputAspectRatio.AspectRatio_4_3;
                        break;

                    default:
                        aspectRatio = (int)InputAspectRatio.NonValid;
                        break;
                }

                temp = null;
            }
            else
            {
                string temp1 = _controller.GetDefaultAfd(chanIndex);
                // An empty SD AFD returns NonValid before the switch; the HD path has no such
                // check, and an empty HD code falls to the default case instead.
                if (temp1 == string.Empty)
                {
                    return aspectRatio;
                }

                switch (temp1)
                {
                    case SD_14_9Letterbox:
                        aspectRatio = (int)InputAspectRatio.NonValid;
                        break;

                    case SD_16_9Letterbox:
                        aspectRatio = (int)InputAspectRatio.AspectRatio_16_9;
                        break;

                    case SD_4_3FullScreen:
                        aspectRatio = (int)InputAspectRatio.AspectRatio_4_3;
                        break;

                    case SD_16_9FullSCreen:
                        aspectRatio = (int)InputAspectRatio.AspectRatio_16_9;
                        break;

                    default:
                        aspectRatio = (int)InputAspectRatio.NonValid;
                        break;
                }

                temp1 = null;
            }

            temp = null;
            return aspectRatio;
        }

        /// <summary>
        /// Maps a prefix to its index: Format525 to 0, Format625 to 1, Format720 to 2, Format1080
        /// to 3. These are the indexes GetVideoFormatFromLineRate and the supported-rate checks
        /// take; anything else gives -1.
        /// </summary>
        private int ConvertLineRateToInt(string lineRate)
        {
            switch (lineRate)
            {
                case Format525:
                    return 0;

                case Format625:
                    return 1;

                case Format720:
                    return 2;

                case Format1080:
                    return 3;
            }

            return -1;
        }

        public bool GetChannelOfflineStatus(int chanIndex)
        {
            bool offline = false;
            _controller.GetChannelOfflineStatus(chanIndex, out offline);
            return offline;
        }

        public bool AbortClipTransfer(int token)
        {
            return _controller.AbortClipTransfer(token);
        }

        public bool RemoveQueuedClipTransfer(int token)
        {
            return _controller.RemoveQueuedClipTransfer(token);
        }

        public bool InvokeRenameBin(string oldURI, string newBin, out Object errList, out Object errUriList)
        {
            return _controller.InvokeRenameBin(oldURI, newBin, out errList, out errUriList);
        }

        /// <summary>
        /// Both paths are passed as given, with no volume prefix.
        /// </summary>
        public bool CopyClip(string strClip, string strNewClip)
        {
            return _controller.CopyClip(strClip, strNewClip);
        }

        /// <summary>
        /// The XML text goes straight to the controller, not through the local configuration
        /// manager that the Set methods below use.
        /// </summary>
        public bool SetConfigXml(string xmlData)
        {
            return _controller.SetConfigXml(xmlData);
        }

        public bool ValidateConfigXml(string xmlData)
        {
            return _controller.ValidateConfigXml(xmlData);
        }

        public string GetSystemModel()
        {
            return _controller.GetSystemModel();
        }

        public bool SystemRestart()
        {
            return _controller.SystemRestart();
        }

        public bool IsChannelDefault(int chanIndex)
        {
            return _controller.IsChannelDefault(chanIndex);
        }

        public bool IsChannelPlayer(int chanIndex)
        {
            return _controller.IsChannelPlayer(chanIndex);
        }

        public bool IsChannelRecorder(int chanIndex)
        {
            return _controller.IsChannelRecorder(chanIndex);
        }

        /// <summary>
        /// Turns a four-field timecode into the form with a dot before the frames. Example:
        /// "01:02:03:04" becomes "01:02:03.04". Null, empty, text already containing '.', and any
        /// field count other than four come back unchanged.
        /// </summary>
        private string ValidateTimecode(string timecode)
        {
            if (!string.IsNullOrEmpty(timecode) && !timecode.Contains('.'))
            {
                string[] tokens = timecode.Split(':');
                if (tokens.Length == 4)
                {
                    string temp = string.Format(
                        "{0}:{1}:{2}.{3}",
                        tokens[0],
                        tokens[1],
                        tokens[2],
                        tokens[3]);
                    tokens = null;
                    return temp;
                }

                tokens = null;
            }

            return timecode;
        }

        /// <summary>
        /// DF and NDF modes use the integer decoders, as the three-argument TrimClip does. Every
        /// other mode builds TC values from the dot-normalized strings and calls the controller's
        /// TC overload.
        /// </summary>
        public bool TrimClip(string strClip, string markIn, string markOut, E_TimecodeMode timecodeMode)
        {
            if (timecodeMode == E_TimecodeMode.DF || timecodeMode == E_TimecodeMode.NDF)
            {
                int markInVal = 0;
                int markOutVal = 0;

                if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                {
                    markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                }
                else
                {
                    markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                }

                return _controller.TrimClip(GetURI(strClip), markInVal, markOutVal);
            }
            else
            {
                TC src = new TC(ValidateTimecode(markIn));
                TC dest = new TC(ValidateTimecode(markOut));

                return _controller.TrimClip(GetURI(strClip), src, dest);
            }
        }

        /// <summary>
        /// Same split by timecode mode as the four-argument TrimClip, for creating a subclip.
        /// </summary>
        public bool CreateSubclip(string strClip, string newStrClip, string markIn, string markOut, E_TimecodeMode timecodeMode)
        {
            if (timecodeMode == E_TimecodeMode.DF || timecodeMode == E_TimecodeMode.NDF)
            {
                int markInVal = 0;
                int markOutVal = 0;

                if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                {
                    markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                }
                else
                {
                    markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                }

                return _controller.CreateSubclip(GetURI(strClip), GetURI(newStrClip), markInVal, markOutVal);
            }
            else
            {
                TC src = new TC(ValidateTimecode(markIn));
                TC dest = new TC(ValidateTimecode(markOut));

                return _controller.CreateSubclip(GetURI(strClip), GetURI(newStrClip), src, dest);
            }
        }

        /// <summary>
        /// Same split by timecode mode, applied to a single thumbnail mark.
        /// </summary>
        public bool CreateThumbnail(string strClip, string thumbnailMark, E_TimecodeMode timecodeMode)
        {
            if (timecodeMode == E_TimecodeMode.DF || timecodeMode == E_TimecodeMode.NDF)
            {
                int markVal = 0;

                if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                {
                    markVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(thumbnailMark);
                }
                else
                {
                    markVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(thumbnailMark);
                }

                return _controller.CreateThumbnail(GetURI(strClip), markVal);
            }
            else
            {
                TC mark = new TC(ValidateTimecode(thumbnailMark));

                return _controller.CreateThumbnail(GetURI(strClip), mark);
            }
        }

        /// <summary>
        /// In the non-DF/NDF branch, mark in and offset become TC values, while mark out is still
        /// decoded to an integer by the NTSC or PAL decoder; the controller overload used takes TC,
        /// int, TC.
        /// </summary>
        public bool AddAudioTrack(string strClip, string strClipToAdd, string markIn, string markOut, string offset, E_TimecodeMode timecodeMode)
        {
            if (timecodeMode == E_TimecodeMode.DF || timecodeMode == E_TimecodeMode.NDF)
            {
                int markInVal = Int32.MinValue;
                int markOutVal = Int32.MaxValue;
                int audioOffsetVal = 0;

                if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                {
                    markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                    audioOffsetVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(offset);
                }
                else
                {
                    markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                    audioOffsetVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(offset);
                }

                return _controller.AddAudioTrack(GetURI(strClip), GetURI(strClipToAdd), markInVal, markOutVal, audioOffsetVal);
            }
            else
            {
                TC tcMarkIn = new TC(ValidateTimecode(markIn));
                Int32 tcMarkOut = (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1) ? MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut) : MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                TC tcOffset = new TC(ValidateTimecode(offset));

                return _controller.AddAudioTrack(GetURI(strClip), GetURI(strClipToAdd), tcMarkIn, tcMarkOut, tcOffset);
            }
        }

        /// <summary>
        /// Same mixed TC and integer handling as AddAudioTrack, for a key track.
        /// </summary>
        public bool AddKeyTrack(string strClip, string strClipToAdd, string markIn, string markOut, string offset, E_TimecodeMode timecodeMode)
        {
            if (timecodeMode == E_TimecodeMode.DF || timecodeMode == E_TimecodeMode.NDF)
            {
                int markInVal = Int32.MinValue;
                int markOutVal = Int32.MaxValue;
                int audioOffsetVal = 0;

                if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                {
                    markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                    audioOffsetVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(offset);
                }
                else
                {
                    markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                    audioOffsetVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(offset);
                }

                return _controller.AddKeyTrack(GetURI(strClip), GetURI(strClipToAdd), markInVal, markOutVal, audioOffsetVal);
            }
            else
            {
                TC tcMarkIn = new TC(ValidateTimecode(markIn));
                Int32 tcMarkOut = (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1) ? MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut) : MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                TC tcOffset = new TC(ValidateTimecode(offset));

                return _controller.AddKeyTrack(GetURI(strClip), GetURI(strClipToAdd), tcMarkIn, tcMarkOut, tcOffset);
            }
        }

        /// <summary>
        /// clip store related
        /// </summary>
        public bool RenameClip(string strClip, string strNewClipName, out Exception exceptionMsg)
        {
            // The controller's exception comes back through the out parameter, alongside the
            // result.
            return _controller.RenameClip(GetURI(strClip), strNewClipName, out exceptionMsg);
        }

        public bool CreateJoinClip(string strClip1, string strClip2, string newStrClip, out Exception exception)
        {
            return _controller.CreateJoinClip(GetURI(strClip1), GetURI(strClip2), GetURI(newStrClip), out exception);
        }

        /// <summary>
        /// Same branching as the five-argument CreateSubclip; the controller's exception comes back
        /// through the out parameter.
        /// </summary>
        public bool CreateSubclip(string strClip, string newStrClip, string markIn, string markOut, E_TimecodeMode timecodeMode, out Exception exception)
        {
            if (timecodeMode == E_TimecodeMode.DF || timecodeMode == E_TimecodeMode.NDF)
            {
                int markInVal = 0;
                int markOutVal = 0;

                if (_videoRefStandard == (int)VideoRefStandardType.Format525_29_97Hz_2To1)
                {
                    markInVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.NtscTimecodeDecoder(markOut);
                }
                else
                {
                    markInVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markIn);
                    markOutVal = MediaServerChannelControllerWrapper.PalTimecodeDecoder(markOut);
                }

                return _controller.CreateSubclip(GetURI(strClip), GetURI(newStrClip), markInVal, markOutVal, out exception);
            }
            else
            {
                TC src = new TC(ValidateTimecode(markIn));
                TC dest = new TC(ValidateTimecode(markOut));

                return _controller.CreateSubclip(GetURI(strClip), GetURI(newStrClip), src, dest, out exception);
            }
        }

        public bool InvokeRenameBin(string oldURI, string newBin, out object errList, out object errUriList, out Exception exception)
        {
            return _controller.InvokeRenameBin(oldURI, newBin, out errList, out errUriList, out exception);
        }

        /// <summary>
        /// Empty string when disconnected; the video format getter below follows the same rule.
        /// </summary>
        public string GetClipCompressionType(string imageURI)
        {
            string videoCompType = string.Empty;

            if (_isConnected)
            {
                _controller.GetVideoCompressionType(GetURI(imageURI), out videoCompType);
            }

            return videoCompType;
        }

        public string GetClipVideoFormat(string imageURI)
        {
            string videoFormat = string.Empty;

            if (_isConnected)
            {
                _controller.GetVideoFormat(GetURI(imageURI), out videoFormat);
            }

            return videoFormat;
        }

        public string GetCurrentLoadedClipName(int chanIndex)
        {
            return _controller.GetCurrentLoadedClipName(chanIndex);
        }

        /// <summary>
        /// "KeyFillPlayer" maps to E_Player. Any other string, including "KeyFillPlayerRecorder"
        /// and null, gives UnitiallizedChannel.
        /// </summary>
        public E_K2SummitChannelType GetChannelTypeEnum(int chanIndex)
        {
            // The channel definition is read live from the controller, not from the configuration
            // manager that SetVideoInputLineRate consults.
            string channelDef = _controller.GetChannelDef(chanIndex);

            switch (channelDef)
            {
                case "Default":
                    return E_K2SummitChannelType.E_General;

                case "KeyFillPlayer":
                    return E_K2SummitChannelType.E_Player;

                case "KeyFillRecorder":
                    return E_K2SummitChannelType.E_Recorder;

                case "MultiCamRecorder":
                    return E_K2SummitChannelType.E_MultiCamRecorder;

                case "SloMoRecorder":
                    return E_K2SummitChannelType.E_SloMoRecorder;

                default:
                    return E_K2SummitChannelType.UnitiallizedChannel;
            }
        }

        /// <summary>
        /// The total frame count and drop-frame flag are forwarded unchanged for the
        /// volume-relative clip.
        /// </summary>
        public bool StripeTimeCode(string strClip, int totalFrame, bool dropFrameStatus)
        {
            return _controller.StripeTimeCode(GetURI(strClip), totalFrame, dropFrameStatus);
        }

        public bool GetDropFrameStatus(string strClip)
        {
            bool dropFrame = false;
            _controller.GetDropFrameStatus(GetURI(strClip), out dropFrame);
            return dropFrame;
        }

        public bool TryGetRemainingRecordTime(int channelIndex, out string remainingTime)
        {
            return _controller.TryGetRemainingRecordTime(channelIndex, out remainingTime);
        }
        #endregion

        #region tab channel / CPL

        /// <summary>
        /// Maps the AspectRatioConvMode integer to its string and writes it to the configuration
        /// manager. Any other value returns false without writing.
        /// </summary>
        public bool SetAspectRatioConvMode(int chanIndex, int aspectRatioConvMode)
        {
            string temp = string.Empty;

            switch (aspectRatioConvMode)
            {
                case (int)AspectRatioConvMode.Bars:
                    temp = kBars;
                    break;

                case (int)AspectRatioConvMode.Crop:
                    temp = kCrop;
                    break;

                case (int)AspectRatioConvMode.HalfBars:
                    temp = kHalfBars;
                    break;

                case (int)AspectRatioConvMode.Stretch:
                    temp = kStretch;
                    break;

                default:
                    return false;
            }

            return _configXML.SetAspectRatioConversionMode(chanIndex, temp);
        }

        /// <summary>
        /// Interpolated is accepted only if the configuration says the channel's output supports
        /// interpolation. Otherwise, and for any value other than the two modes, the method returns
        /// false and writes nothing.
        /// </summary>
        public bool SetStillPlayMode(int chanIndex, int stillPlayMode)
        {
            string temp = string.Empty;

            switch (stillPlayMode)
            {
                case (int)StillMode.Interpolated:
                    if (_configXML.HasVideoOutputInterpolation(chanIndex))
                    {
                        temp = kInterpolated;
                    }
                    else
                    {
                        return false;
                    }

                    break;

                case (int)StillMode.Interlaced:
                    temp = kInterlaced;
                    break;

                default:
                    return false;
            }

            return _configXML.SetStillPlayMode(chanIndex, temp);
        }

        /// <summary>
        /// Writes the same "true" or "false" to the video and the audio test mode. The &amp;&amp;
        /// short-circuits, so when the video write fails, the audio write is skipped.
        /// </summary>
        public bool SetTestMode(int chanIndex, bool testMode)
        {
            string testModeTemp = string.Empty;
            if (testMode)
            {
                testModeTemp = "true";
            }
            else
            {
                testModeTemp = "false";
            }

            return (_configXML.SetTestMode(chanIndex, testModeTemp) && _configXML.SetAudioTestMode(chanIndex, testModeTemp));
        }

        public bool SetVITCLine1(int chanIndex, int vitcLine1)
        {
            return _configXML.SetVITCLine1(chanIndex, vitcLine1);
        }

        public bool SetVITCLine2(int chanIndex, int vitcLine2)
        {
            return _configXML.SetVITCLine2(chanIndex, vitcLine2);
        }

        public bool SetVideoSampleOffset(int chanIndex, int sampleOffset)
        {
            return _configXML.SetVideoSampleOffset(chanIndex, sampleOffset);
        }

        public bool SetVideoLineOffset(int chanIndex, int lineOffset)
        {
            return _configXML.SetVideoLineOffset(chanIndex, lineOffset);
        }

        /// <summary>
        /// Each source writes the timer mode, then the timecode input, then, for the two internal
        /// sources, the generator mode, and stops at the first failed write with earlier writes
        /// left in place. Example: TimeOfDay writes "3", "Internal", "TimeOfDay". An unknown value
        /// writes nothing and returns false.
        /// </summary>
        public bool SetTimecodeSource(int chanIndex, int timecodeSource)
        {
            switch (timecodeSource)
            {
                case (int)TimecodeSource.TimecodeIn:
                    if (!_configXML.SetTimerMode(chanIndex, TM_LTC))
                    {
                        return false;
                    }

                    if (!_configXML.SetCurrentTcInput(chanIndex, TC_LTC))
                    {
                        return false;
                    }

                    break;

                case (int)TimecodeSource.TimecodeInAnc:
                    if (!_configXML.SetTimerMode(chanIndex, TM_LTC))
                    {
                        return false;
                    }

                    if (!_configXML.SetCurrentTcInput(chanIndex, TC_ANCLTC))
                    {
                        return false;
                    }

                    break;

                case (int)TimecodeSource.TimecodeInVITC:
                    if (!_configXML.SetTimerMode(chanIndex, TM_VITC))
                    {
                        return false;
                    }

                    if (!_configXML.SetCurrentTcInput(chanIndex, TC_VITC))
                    {
                        return false;
                    }

                    break;

                case (int)TimecodeSource.TimecodeInAncVITC:
                    if (!_configXML.SetTimerMode(chanIndex, TM_VITC))
                    {
                        return false;
                    }

                    if (!_configXML.SetCurrentTcInput(chanIndex, TC_ANCVITC))
                    {
                        return false;
                    }

                    break;

                case (int)TimecodeSource.InternalRun:
                    if (!_configXML.SetTimerMode(chanIndex, TM_Timer))
                    {
                        return false;
                    }

                    if (!_configXML.SetCurrentTcInput(chanIndex, TC_INTERNAL))
                    {
                        return false;
                    }

                    if (!_configXML.SetGeneratorMode(chanIndex, GM_FIXEDSTART))
                    {
                        return false;
                    }

                    break;

                case (int)TimecodeSource.TimeOfDay:
                    if (!_configXML.SetTimerMode(chanIndex, TM_TOD))
                    {
                        return false;
                    }

                    if (!_configXML.SetCurrentTcInput(chanIndex, TC_INTERNAL))
                    {
                        return false;
                    }

                    if (!_configXML.SetGeneratorMode(chanIndex, GM_TOD))
                    {
                        return false;
                    }

                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// SD or HD is decided by the input format in the configuration, and the matching AFD code
        /// goes through the SD or HD setter. The method returns true whatever the write reports.
        /// </summary>
        public bool SetInputAspectRatio(int chanIndex, int inputAspectRatio)
        {
            string temp = SD_Undefined;

            string inputFormat = _configXML.GetVideoInputFormat(chanIndex);
            bool isSDFormat = (inputFormat == Format525_29_97Hz_2To1 || inputFormat == Format625_25Hz_2To1);
            if (!isSDFormat)
            {
                switch (inputAspectRatio)
                {
                    case (int)InputAspectRatio.NonValid:
                        temp = HD_Undefined;
                        break;

                    case (int)InputAspectRatio.AspectRatio_16_9:
                        temp = HD_16_9FullScreen;
                        break;

                    case (int)InputAspectRatio.AspectRatio_4_3:
                        temp = HD_4_3Pillarbox;
                        break;
                }

                _configXML.SetDefaultAfdHd(chanIndex, temp);
            }
            else
            {
                switch (inputAspectRatio)
                {
                    case (int)InputAspectRatio.NonValid:
                        temp = SD_Undefined;
                        break;

                    case (int)InputAspectRatio.AspectRatio_16_9:
                        temp = SD_16_9FullSCreen;
                        break;

                    case (int)InputAspectRatio.AspectRatio_4_3:
                        temp = SD_4_3FullScreen;
                        break;
                }

                _configXML.SetDefaultAfd(chanIndex, temp);
            }

            inputFormat = null;
            temp = null;
            return true;
        }

        /// <summary>
        /// HD formats store Avci or Dv100 as requested, with any other mode stored as Avci. SD
        /// formats store Dv50 whatever mode is requested. Write results are not checked, and the
        /// method returns true.
        /// </summary>
        public bool SetCompressionFormat(int chanIndex, E_RecordMode recordMode)
        {
            string inputFormat = _configXML.GetVideoInputFormat(chanIndex);
            bool isSDFormat = (inputFormat == Format525_29_97Hz_2To1 || inputFormat == Format625_25Hz_2To1);
            if (!isSDFormat)
            {
                switch (recordMode)
                {
                    case E_RecordMode.Avci:
                        _configXML.SetCompressionFormat(chanIndex, RecModeAVCI);
                        break;

                    case E_RecordMode.DvcProHD:
                        _configXML.SetCompressionFormat(chanIndex, RecModeDVCProHD);
                        break;

                    default:
                        _configXML.SetCompressionFormat(chanIndex, RecModeAVCI);
                        break;
                }
            }
            else
            {
                _configXML.SetCompressionFormat(chanIndex, RecModeDVCPro50);
            }

            return true;
        }

        /// <summary>
        /// Moves a channel to the format for the requested line rate and then repairs dependent
        /// settings. The method does nothing and returns true when the rate maps to no format
        /// (outside 0 to 3) or to the format already stored. Compression is re-read after each
        /// change, so later checks see the stored value. Any failed write returns false, with
        /// earlier writes left in place.
        /// </summary>
        public bool SetVideoInputLineRate(int chanIndex, int inputLineRate)
        {
            string inputFormat = _configXML.GetVideoInputFormat(chanIndex);
            string videoFormat = GetVideoFormatFromLineRate(inputLineRate);
            if (inputFormat != videoFormat && !string.IsNullOrEmpty(videoFormat))
            {
                if (!IsInputLineRateSupported(chanIndex, inputLineRate))
                {
                    return false;
                }

                if (!_configXML.SetVideoInputFormat(chanIndex, videoFormat))
                {
                    return false;
                }

                // Reading the format back confirms the configuration kept it; a mismatch stops the
                // method before any dependent setting changes.
                if (videoFormat != _configXML.GetVideoInputFormat(chanIndex))
                {
                    return false;
                }

                ////clean-up
                bool oldSD = (inputFormat == Format525_29_97Hz_2To1 || inputFormat == Format625_25Hz_2To1);
                // oldSD and newSD describe the previous and the requested format. oldSD != newSD
                // marks an SD/HD crossing, which later drives the timecode input and ANC steps.
                bool newSD = (videoFormat == Format525_29_97Hz_2To1 || videoFormat == Format625_25Hz_2To1);

                string compressionFormat = _configXML.GetCompressionFormat(chanIndex);

                bool isNotNewVideoFormat720 = false;

                // Compression limits by target format: a 1080 target keeps every Xdcam variant, a
                // 720 target drops plain Xdcam but keeps Xdcam422 and XdcamEx, and an SD target
                // drops all three. A dropped format becomes Mpeg.
                if (videoFormat != Format1080_29_97Hz_2To1 && videoFormat != Format1080_25Hz_2To1)
                {
                    isNotNewVideoFormat720 = (videoFormat != Format720_59_94Hz_1To1 && videoFormat != Format720_50Hz_1To1);
                    if (compressionFormat == "Xdcam" ||
                        (isNotNewVideoFormat720 && (compressionFormat == "Xdcam422" || compressionFormat == "XdcamEx")))
                    {
                        if (!_configXML.SetCompressionFormat(chanIndex, "Mpeg"))
                        {
                            return false;
                        }

                        compressionFormat = _configXML.GetCompressionFormat(chanIndex);
                    }
                }

                // Crossing from SD to HD replaces any compression other than Mpeg, Dv100 and Avci
                // with Dv100. Crossing from HD to SD replaces Dv100 and Avci with Dv50.
                if (oldSD && !newSD)
                {
                    if (compressionFormat != "Mpeg" && compressionFormat != RecModeDVCProHD && compressionFormat != RecModeAVCI)
                    {
                        if (!_configXML.SetCompressionFormat(chanIndex, RecModeDVCProHD))
                        {
                            return false;
                        }

                        compressionFormat = _configXML.GetCompressionFormat(chanIndex);
                    }
                }
                else if (!oldSD && newSD)
                {
                    if (compressionFormat == RecModeDVCProHD || compressionFormat == RecModeAVCI)
                    {
                        if (!_configXML.SetCompressionFormat(chanIndex, RecModeDVCPro50))
                        {
                            return false;
                        }

                        compressionFormat = _configXML.GetCompressionFormat(chanIndex);
                    }
                }

                if (compressionFormat == "Mpeg")
                {
                    string chromaFormat = _configXML.GetMPEGChromaFormat(chanIndex);
                    // A non-numeric stored rate makes Convert.ToInt64 throw out of this method;
                    // the rate is rewritten only when clamping changed it.
                    long lDataRate = Convert.ToInt64(_configXML.GetMPEGDataRate(chanIndex));
                    long lNewDataRate = 0;

                    if (CheckVideoDataRate(videoFormat, chromaFormat, lDataRate, chanIndex, out lNewDataRate))
                    {
                        if (!_configXML.SetMPEGDataRate(chanIndex, lNewDataRate.ToString()))
                        {
                            return false;
                        }
                    }
                }

                if (compressionFormat == "Xdcam" || compressionFormat == "Xdcam422" || compressionFormat == "XdcamEx")
                {
                    // Adjusts the Xdcam data rate for the new format; that helper logs its own
                    // exceptions and reports nothing back.
                    CheckVideoXdcamDataRate(chanIndex);
                }

                // A second DV pass based on the new format alone, not on the crossing: SD with
                // Dv100 becomes Dv50, and HD with Dv50, Dv25 or Dvcam becomes Dv100.
                if (newSD && compressionFormat == RecModeDVCProHD)
                {
                    if (!_configXML.SetCompressionFormat(chanIndex, RecModeDVCPro50))
                    {
                        return false;
                    }

                    compressionFormat = _configXML.GetCompressionFormat(chanIndex);
                }
                else if (!newSD)
                {
                    if (compressionFormat == RecModeDVCPro50 || compressionFormat == "Dv25" || compressionFormat == "Dvcam")
                    {
                        if (!_configXML.SetCompressionFormat(chanIndex, RecModeDVCProHD))
                        {
                            return false;
                        }

                        compressionFormat = _configXML.GetCompressionFormat(chanIndex);
                    }
                }

                // Avci also needs its own format entry and a data rate of 50 or 100; any other
                // rate is reset to 50.
                if (compressionFormat == RecModeAVCI)
                {
                    if (!_configXML.SetAVCICompressionFormat(chanIndex, RecModeAVCI))
                    {
                        return false;
                    }

                    long lDataRate = Convert.ToInt64(_configXML.GetAVCIDataRate(chanIndex));
                    if (lDataRate != 50 && lDataRate != 100)
                    {
                        if (!_configXML.SetAVCIDataRate(chanIndex, "50"))
                        {
                            return false;
                        }
                    }
                }

                // An SD/HD crossing resets the timecode input to "Internal".
                if ((oldSD && !newSD) || (!oldSD && newSD))
                {
                    if (!_configXML.SetCurrentTcInput(chanIndex, "Internal"))
                    {
                        return false;
                    }
                }

                // Example: moving to Format1080_25Hz_2To1 writes ANC_HD_F_PER_REC, which is 10;
                // moving to an SD format writes ANC_SD_F_PER_REC, which is 14.
                int fieldPerRiff = newSD ? ANC_SD_F_PER_REC : ANC_HD_F_PER_REC;
                if (!_configXML.SetFieldPerRiff(chanIndex, fieldPerRiff.ToString()))
                {
                    return false;
                }

                if ((oldSD && !newSD) || (!oldSD && newSD))
                {
                    // On a crossing, ANC data is marked assigned for HD targets and unassigned for
                    // SD targets.
                    bool ancAssignedForHD = newSD ? false : true;
                    if (!_configXML.SetAncDataAssigned(chanIndex, ancAssignedForHD))
                    {
                        return false;
                    }
                }

                // Runs the allowed-compression pass last among the format fixes. Its own writes
                // are not checked, and it can change the input format again.
                CheckVideoFormatAndCompression(chanIndex);
                // clean up for player recorder
                string strChannelType = _configXML.GetChannelType(chanIndex);
                string strChanDef = _configXML.GetChannelDef(chanIndex);

                // Recorder definitions of a player-recorder channel copy the final input format to
                // the output. Reading the input again picks up any change made by
                // CheckVideoFormatAndCompression.
                if (strChannelType == "PlayerRecorder")
                {
                    if (strChanDef == "SloMoRecorder" ||
                        strChanDef == "KeyFillRecorder")
                    {
                        if (!_configXML.SetVideoOutputFormat(chanIndex, _configXML.GetVideoInputFormat(chanIndex)))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Indexes 0 and 1 check the same SD capability, because GetVideoFormatFromLineRate maps
        /// both to the reference's SD format. Indexes outside 0 to 3 are not checked and pass.
        /// </summary>
        private bool IsInputLineRateSupported(int chanIndex, int inputLineRate)
        {
            if (inputLineRate == 0 || inputLineRate == 1)
            {
                if (!_configXML.HasInputFormatPAL(chanIndex))
                {
                    return false;
                }
            }
            else if (inputLineRate == 2)
            {
                if (!_configXML.HasInputFormat720p(chanIndex))
                {
                    return false;
                }
            }
            else if (inputLineRate == 3)
            {
                if (!_configXML.HasInputFormat1080i(chanIndex))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same index rules as IsInputLineRateSupported, checked against the output capabilities.
        /// </summary>
        private bool IsOutputLineRateSupported(int chanIndex, int outputLineRate)
        {
            if (outputLineRate == 0 || outputLineRate == 1)
            {
                if (!_configXML.HasOutputFormatPAL(chanIndex))
                {
                    return false;
                }
            }
            else if (outputLineRate == 2)
            {
                if (!_configXML.HasOutputFormat720p(chanIndex))
                {
                    return false;
                }
            }
            else if (outputLineRate == 3)
            {
                if (!_configXML.HasOutputFormat1080i(chanIndex))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same no-op rule as SetVideoInputLineRate, for the output. After the verified write, 1080
        /// formats switch a VESA component type to SMPTE_YUV and the Xga and Wxga formats force
        /// VESA. The field, line, sample and subpixel offsets are then reset to 0 in that order,
        /// stopping at the first failed write.
        /// </summary>
        public bool SetVideoOutputLineRate(int chanIndex, int outputLineRate)
        {
            string outputFormat = _configXML.GetVideoOutputFormat(chanIndex);
            string videoFormat = GetVideoFormatFromLineRate(outputLineRate);
            if (outputFormat != videoFormat && !string.IsNullOrEmpty(videoFormat))
            {
                if (!IsOutputLineRateSupported(chanIndex, outputLineRate))
                {
                    return false;
                }

                if (!_configXML.SetVideoOutputFormat(chanIndex, videoFormat))
                {
                    return false;
                }

                if (videoFormat != _configXML.GetVideoOutputFormat(chanIndex))
                {
                    return false;
                }

                if (videoFormat == Format1080_29_97Hz_2To1 || videoFormat == Format1080_25Hz_2To1)
                {
                    string hvb = _configXML.GetHDComponentType(chanIndex);
                    if (hvb == "VESA")
                    {
                        if (!_configXML.SetHDComponentType(chanIndex, "SMPTE_YUV"))
                        {
                            return false;
                        }
                    }
                }

                if (videoFormat == FormatXga_59_94Hz_1To1 ||
                    videoFormat == FormatWxga_59_94Hz_1To1 ||
                    videoFormat == FormatXga_50Hz_1To1 ||
                    videoFormat == FormatWxga_50Hz_1To1)
                {
                    string hvb = _configXML.GetHDComponentType(chanIndex);
                    if (hvb != "VESA")
                    {
                        if (!_configXML.SetHDComponentType(chanIndex, "VESA"))
                        {
                            return false;
                        }
                    }
                }

                if (!_configXML.SetVideoFieldOffset(chanIndex, 0))
                {
                    return false;
                }

                if (!_configXML.SetVideoLineOffset(chanIndex, 0))
                {
                    return false;
                }

                if (!_configXML.SetVideoSampleOffset(chanIndex, 0))
                {
                    return false;
                }

                if (!_configXML.SetVideoSubpixelOffset(chanIndex, 0))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clamps an MPEG data rate into a range chosen by format and chroma, applying Min first
        /// and Max second, so the lower bound wins if the upper bound is smaller. SD 4_2_0 gives 2
        /// to 15, and other SD chroma gives 4 to the configured SD maximum. 1080 gives 20 up to the
        /// configured MPEG maximum, or up to 80 for 4_2_0 and 100 otherwise when that maximum is 0.
        /// Returns true only when the rate changed.
        /// </summary>
        public bool CheckVideoDataRate(string strInputFmt, string strChromaFmt, long lDataRate, int channelIndex, out long lNewDataRate)
        {
            // Both limits are read outside the try, so a failure here reaches the caller instead
            // of being logged.
            long lMaxSdDataRaten = _configXML.GetMaxSDDataRate(channelIndex);
            long lMaxMpegDataRate = _configXML.GetMaxMpegDataRate(channelIndex);

            lNewDataRate = lDataRate;
            try
            {
                if (strInputFmt == Format525_29_97Hz_2To1 || strInputFmt == Format625_25Hz_2To1)
                {
                    if (strChromaFmt == "4_2_0")
                    {
                        // Example: SD 4_2_0 with a rate of 20 gives Min 15 and Max 15, so 15 and
                        // true; a rate of 1 gives 2 and true.
                        lNewDataRate = Math.Min(15, lDataRate);
                        lNewDataRate = Math.Max(2, lNewDataRate);
                    }
                    else
                    {
                        lNewDataRate = Math.Min(lMaxSdDataRaten, lDataRate);
                        lNewDataRate = Math.Max(4, lNewDataRate);
                    }
                }
                else if (strInputFmt == Format1080_29_97Hz_2To1 || strInputFmt == Format1080_25Hz_2To1)
                {
                    if (strChromaFmt == "4_2_0")
                    {
                        ////MaxMpegDataRate
                        if (lMaxMpegDataRate != 0)
                        {
                            lNewDataRate = Math.Min(lMaxMpegDataRate, lDataRate);
                        }
                        else
                        {
                            // Example: 1080 4_2_0, rate 90, configured maximum 0: Min(80, 90) is
                            // 80 and Max(20, 80) is 80, so the method returns true with 80.
                            lNewDataRate = Math.Min(80, lDataRate);
                        }

                        lNewDataRate = Math.Max(20, lNewDataRate);
                    }
                    else
                    {
                        ////MaxMpegDataRate
                        if (lMaxMpegDataRate != 0)
                        {
                            lNewDataRate = Math.Min(lMaxMpegDataRate, lDataRate);
                        }
                        else
                        {
                            lNewDataRate = Math.Min(100, lDataRate);
                        }

                        lNewDataRate = Math.Max(20, lNewDataRate);
                    }
                }
                else if (strInputFmt == Format720_59_94Hz_1To1 || strInputFmt == Format720_50Hz_1To1)
                {
                    // 720 uses the same upper limits as 1080, but the 4_2_0 lower bound is 12
                    // instead of 20. Formats outside SD, 1080 and 720 keep their rate and return
                    // false.
                    if (strChromaFmt == "4_2_0")
                    {
                        ////MaxMpegDataRate
                        if (lMaxMpegDataRate != 0)
                        {
                            lNewDataRate = Math.Min(lMaxMpegDataRate, lDataRate);
                        }
                        else
                        {
                            lNewDataRate = Math.Min(80, lDataRate);
                        }

                        lNewDataRate = Math.Max(12, lNewDataRate);
                    }
                    else
                    {
                        ////MaxMpegDataRate
                        if (lMaxMpegDataRate != 0)
                        {
                            lNewDataRate = Math.Min(lMaxMpegDataRate, lDataRate);
                        }
                        else
                        {
                            lNewDataRate = Math.Min(100, lDataRate);
                        }

                        lNewDataRate = Math.Max(20, lNewDataRate);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

            return (lNewDataRate != lDataRate);
        }

        /// <summary>
        /// Makes compression and input format agree with the compression nodes allowed for recorder
        /// channel definitions. Each input format is classed as HD or not, and as 29.97 Hz family
        /// or not. An input outside the six listed formats is logged and left alone, and
        /// definitions without a non-empty node list change nothing. Write results are not checked,
        /// and exceptions are logged.
        /// </summary>
        public void CheckVideoFormatAndCompression(int m_lChanIndex)
        {
            try
            {
                bool isOutFmt720or1080 = false;
                bool isOutFmt525or1080 = false;
                bool isNLXOrKayenneNLE = false;
                bool isNLXOrKayenneHDNLE = false;
                bool isLightNLE = false;
                bool isLightHDNLE = false;
                bool isOutFmtSameInFmt = false;

                string strChanDef = _configXML.GetChannelDef(m_lChanIndex);
                string strInputFormat = _configXML.GetVideoInputFormat(m_lChanIndex);
                string strOutputFormat = _configXML.GetVideoOutputFormat(m_lChanIndex);
                string strCompressionFormat = _configXML.GetCompressionFormat(m_lChanIndex);
                string strChannelType = _configXML.GetChannelType(m_lChanIndex);

                ////check for invalid input format
                bool isValidInputFormat = false;

                // Flags: 720/59.94 and 1080/29.97 are HD and in the 29.97 family, 720/50 and
                // 1080/25 are HD only, 525 is in the 29.97 family only, and 625 sets neither.
                if (strInputFormat == Format720_59_94Hz_1To1 || strInputFormat == Format1080_29_97Hz_2To1)
                {
                    isOutFmt720or1080 = true;
                    isOutFmt525or1080 = true;
                    isValidInputFormat = true;
                }
                else if (strInputFormat == Format720_50Hz_1To1 || strInputFormat == Format1080_25Hz_2To1)
                {
                    isOutFmt720or1080 = true;
                    isValidInputFormat = true;
                }
                else if (strInputFormat == Format525_29_97Hz_2To1)
                {
                    isOutFmt525or1080 = true;
                    isValidInputFormat = true;
                }
                else if (strInputFormat == Format625_25Hz_2To1)
                {
                    isValidInputFormat = true;
                }

                if (!isValidInputFormat)
                {
                    Trace.Write("Invalid video input format: " + strInputFormat + " on channel " + m_lChanIndex, "ERROR");
                    return;
                }

                XmlNodeList spCompNodeList = null;
                // Only the slow-motion, multicam, key-fill recorder and key-fill player-recorder
                // definitions return a node list and true. Every other definition leaves the list
                // null, which skips the rest of the pass.
                isOutFmtSameInFmt = GetWantOutFmtSame(m_lChanIndex, strChanDef, out spCompNodeList);

                long lSpCompNodeCount = 0;
                if (spCompNodeList != null)
                {
                    lSpCompNodeCount = spCompNodeList.Count;
                }

                // Checking the count first guarantees the first MoveNext below lands on a node, so
                // the walk starts on a real element.
                if (lSpCompNodeCount > 0)
                {
                    string strKayenneCompressionFormat = string.Empty;
                    string strKayenneNLECompressionFormat = string.Empty;
                    XmlNode spCompNode = null;

                    // Walks the allowed-compression nodes by name. Dv100 (RecModeDVCProHD) and
                    // Avci form the HD group; Dv25, Dvcam and Dv50 form the SD group. The first
                    // name seen in each group is kept as that group's fallback. A group's match
                    // flag is set when the current compression is one of its names. The walk ends
                    // when MoveNext finds no further node.
                    IEnumerator enumer = spCompNodeList.GetEnumerator();
                    enumer.MoveNext();
                    spCompNode = (XmlNode)enumer.Current;

                    while (spCompNode != null)
                    {
                        string nodeName = spCompNode.Name;

                        if (nodeName == RecModeDVCProHD || nodeName == RecModeAVCI)
                        {
                            isNLXOrKayenneNLE = true;
                            if (strCompressionFormat == nodeName)
                            {
                                isNLXOrKayenneHDNLE = true;
                            }

                            if (strKayenneCompressionFormat == string.Empty)
                            {
                                strKayenneCompressionFormat = nodeName;
                            }
                        }
                        else if (nodeName == "Dv25" || nodeName == "Dvcam" || nodeName == RecModeDVCPro50)
                        {
                            isLightNLE = true;
                            if (strCompressionFormat == nodeName)
                            {
                                isLightHDNLE = true;
                            }

                            if (strKayenneNLECompressionFormat == string.Empty)
                            {
                                strKayenneNLECompressionFormat = nodeName;
                            }
                        }

                        nodeName = null;
                        spCompNode = enumer.MoveNext() ? (XmlNode)enumer.Current : null;
                    }

                    string compressionFormat = string.Empty;
                    string vidFmt = string.Empty;

                    // Both groups allowed: the input format is kept, and a compression outside the
                    // group matching the input's HD or SD class switches to that group's first
                    // name.
                    if (isNLXOrKayenneNLE && isLightNLE)
                    {
                        if (isOutFmt720or1080)
                        {
                            if (!isNLXOrKayenneHDNLE)
                            {
                                compressionFormat = strKayenneCompressionFormat;
                            }
                        }
                        else
                        {
                            if (!isLightHDNLE)
                            {
                                compressionFormat = strKayenneNLECompressionFormat;
                            }
                        }
                    }
                    else if (isNLXOrKayenneNLE)
                    {
                        // Only the HD group allowed: an SD input moves to 1080 in its own
                        // frequency family, and a compression outside the group becomes the
                        // group's first name. Example: Format625_25Hz_2To1 with nodes Dv100 then
                        // Avci and compression Dv50 becomes Format1080_25Hz_2To1 with Dv100.
                        if (!isOutFmt720or1080)
                        {
                            if (isOutFmt525or1080)
                            {
                                vidFmt = Format1080_29_97Hz_2To1;
                            }
                            else
                            {
                                vidFmt = Format1080_25Hz_2To1;
                            }
                        }

                        if (!isNLXOrKayenneHDNLE)
                        {
                            compressionFormat = strKayenneCompressionFormat;
                        }
                    }
                    else if (isLightNLE)
                    {
                        // Only the SD group allowed: an HD input drops to 525 or 625 by family,
                        // and a compression outside the group becomes the group's first name.
                        if (isOutFmt720or1080)
                        {
                            if (isOutFmt525or1080)
                            {
                                vidFmt = Format525_29_97Hz_2To1;
                            }
                            else
                            {
                                vidFmt = Format625_25Hz_2To1;
                            }
                        }

                        if (!isLightHDNLE)
                        {
                            compressionFormat = strKayenneNLECompressionFormat;
                        }
                    }
                    else
                    {
                        Trace.Write("Couldn't figure out compression and input formats: channel " + m_lChanIndex, "ERROR");
                        return;
                    }

                    // Empty strings mean no change was chosen, so only the settings that differ
                    // are written.
                    if (compressionFormat != string.Empty)
                    {
                        _configXML.SetCompressionFormat(m_lChanIndex, compressionFormat);
                    }

                    if (vidFmt != string.Empty)
                    {
                        _configXML.SetVideoInputFormat(m_lChanIndex, vidFmt);
                    }

                    // For player-recorder channels the output follows the input: the new input
                    // format if one was chosen, otherwise the format read at the start of the
                    // pass.
                    if (isOutFmtSameInFmt && strChannelType == "PlayerRecorder")
                    {
                        string tempVarStr = "";
                        if (vidFmt == string.Empty)
                        {
                            tempVarStr = strInputFormat;
                        }
                        else
                        {
                            tempVarStr = vidFmt;
                        }

                        _configXML.SetVideoOutputFormat(m_lChanIndex, tempVarStr);
                        tempVarStr = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Forces the Xdcam data rate to an allowed value for the stored compression. Plain Xdcam
        /// keeps 18, 25 or 35 and otherwise becomes 25, and Xdcam422 must be 50. XdcamEx becomes 35
        /// on 1080 unless it is already 35; on 720 it keeps 25 or 35 and otherwise becomes 35.
        /// XdcamEx on other formats is left alone.
        /// </summary>
        public void CheckVideoXdcamDataRate(int m_lChanIndex)
        {
            try
            {
                string strCompressionFormat = _configXML.GetCompressionFormat(m_lChanIndex);

                if (strCompressionFormat == "Xdcam" || strCompressionFormat == "Xdcam422" || strCompressionFormat == "XdcamEx")
                {
                    long lDataRate = 0;
                    string strDataRate = _configXML.GetXdcamDataRate(m_lChanIndex);
                    // An empty rate returns with nothing written. A non-numeric rate throws
                    // FormatException in the next step, which the catch logs.
                    if (string.IsNullOrEmpty(strDataRate))
                    {
                        return;
                    }

                    lDataRate = Convert.ToInt64(strDataRate);

                    string vidFmt = _configXML.GetVideoInputFormat(m_lChanIndex);
                    if (strCompressionFormat == "Xdcam")
                    {
                        if (lDataRate != 18 && lDataRate != 25 && lDataRate != 35)
                        {
                            _configXML.SetXdcamDataRate(m_lChanIndex, "25");
                        }
                    }
                    else if (strCompressionFormat == "Xdcam422")
                    {
                        if (lDataRate != 50)
                        {
                            _configXML.SetXdcamDataRate(m_lChanIndex, "50");
                        }
                    }
                    else if (strCompressionFormat == "XdcamEx")
                    {
                        if (vidFmt == Format1080_29_97Hz_2To1 || vidFmt == Format1080_25Hz_2To1)
                        {
                            if (lDataRate != 35)
                            {
                                _configXML.SetXdcamDataRate(m_lChanIndex, "35");
                            }
                        }
                        else if (vidFmt == Format720_59_94Hz_1To1 || vidFmt == Format720_50Hz_1To1)
                        {
                            ////EX or EX4
                            if (lDataRate != 25 && lDataRate != 35)
                            {
                                _configXML.SetXdcamDataRate(m_lChanIndex, "35");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Parses the argument as an XML document, then uses the same argument as the XPath for
        /// SelectSingleNode. Returns the trimmed inner text, or null when nothing matches. A null
        /// XmlResolver stops the parser from fetching external resources, and parse errors are not
        /// caught here.
        /// </summary>
        private string GetXmlAttributeValue(string xmlPath)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(xmlPath);
            XmlNode xRoot = xDoc.SelectSingleNode(xmlPath);
            if (xRoot != null)
            {
                return xRoot.InnerText.Trim();
            }

            return null;
        }

        /// <summary>
        /// Same load-and-select as GetXmlAttributeValue, but returns the node itself, and any
        /// exception gives null after logging.
        /// </summary>
        private XmlNode TrySelectSingleNode(string xmlPath)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(xmlPath);
                XmlNode xRoot = xDoc.SelectSingleNode(xmlPath);
                return xRoot;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns null after logging when the XPath is invalid or the node is null.
        /// </summary>
        private XmlNodeList TrySelectNodes(XmlNode node, string xmlPath)
        {
            try
            {
                XmlNodeList spCompNodeList = node.SelectNodes(xmlPath);
                return spCompNodeList;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string after logging when reading the name throws, as it does for a
        /// null node.
        /// </summary>
        private string TryGetNodeName(XmlNode spCompNode)
        {
            try
            {
                return spCompNode.Name;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// SloMoRecorder reads its own node list, while the multicam, key-fill recorder and
        /// key-fill player-recorder definitions share another. Both cases report that the output
        /// should follow the input; every other definition gets false and a null list.
        /// </summary>
        private bool GetWantOutFmtSame(int m_lChanIndex, string strChanDef, out XmlNodeList spCompNodeList)
        {
            bool isOutFmtSameInFmt = false;
            spCompNodeList = null;

            if (strChanDef == "SloMoRecorder")
            {
                spCompNodeList = _configXML.GetSloMoRecorderNodeList(m_lChanIndex);
                isOutFmtSameInFmt = true;
            }
            else if (strChanDef == "MultiCamRecorder" ||
                strChanDef == "KeyFillRecorder" ||
                strChanDef == "KeyFillPlayerRecorder")
            {
                spCompNodeList = _configXML.GetCamKeyFillPlayerRecorderNodeList(m_lChanIndex);
                isOutFmtSameInFmt = true;
            }

            return isOutFmtSameInFmt;
        }

        /// <summary>
        /// Changes the global reference, then conforms channels 0 through 3 in order, stopping at
        /// the first channel that fails with earlier channels already changed. An empty value or
        /// one already stored returns false without doing anything, so an unchanged reference looks
        /// like a failure to the caller.
        /// </summary>
        public bool SetVideoReference(string videoReferenceStd)
        {
            string videoReference = _configXML.GetVideoReference();

            if (videoReference != videoReferenceStd && !string.IsNullOrEmpty(videoReferenceStd))
            {
                if (!_configXML.SetVideoReference(videoReferenceStd))
                {
                    return false;
                }

                // The write is confirmed by reading it back before any channel is touched.
                if (videoReferenceStd != _configXML.GetVideoReference())
                {
                    return false;
                }

                if (!CheckVideoInputOutputCodec(0, videoReferenceStd))
                {
                    return false;
                }

                if (!CheckVideoInputOutputCodec(1, videoReferenceStd))
                {
                    return false;
                }

                if (!CheckVideoInputOutputCodec(2, videoReferenceStd))
                {
                    return false;
                }

                if (!CheckVideoInputOutputCodec(3, videoReferenceStd))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Conforms one channel to a new reference. Input and output formats are converted with
        /// CheckVideoFormat and confirmed by reading back, and an output equal to the reference
        /// gets a 4:3 aspect ratio. Offsets reset to 0, the MPEG rate is clamped, the AVCI entry is
        /// set, and DV compression is swapped between Dv50 and Dv100. Then field-per-riff is set
        /// and ANC data is marked unassigned. The first failed write returns false.
        /// </summary>
        private bool CheckVideoInputOutputCodec(int chanIndex, string videoReferenceStd)
        {
            string videoFormat = CheckVideoFormat(_configXML.GetVideoInputFormat(chanIndex), videoReferenceStd);

            if (!_configXML.SetVideoInputFormat(chanIndex, videoFormat))
            {
                return false;
            }

            if (videoFormat != _configXML.GetVideoInputFormat(chanIndex))
            {
                return false;
            }

            string outputVideoFormat = CheckVideoFormat(_configXML.GetVideoOutputFormat(chanIndex), videoReferenceStd);

            if (!_configXML.SetVideoOutputFormat(chanIndex, outputVideoFormat))
            {
                return false;
            }

            if (outputVideoFormat != _configXML.GetVideoOutputFormat(chanIndex))
            {
                return false;
            }

            // Only an output converted all the way to the reference itself gets the 4:3 aspect
            // ratio; outputs that keep an HD size are left as they are.
            if (outputVideoFormat == videoReferenceStd)
            {
                if (!_configXML.SetVideoOutputAspectRatio(chanIndex, "4:3"))
                {
                    return false;
                }
            }

            // The four offsets are reset in the same order as SetVideoOutputLineRate resets them,
            // stopping at the first failure.
            if (!_configXML.SetVideoFieldOffset(chanIndex, 0))
            {
                return false;
            }

            if (!_configXML.SetVideoLineOffset(chanIndex, 0))
            {
                return false;
            }

            if (!_configXML.SetVideoSampleOffset(chanIndex, 0))
            {
                return false;
            }

            if (!_configXML.SetVideoSubpixelOffset(chanIndex, 0))
            {
                return false;
            }

            if (_configXML.HasMpegNode(chanIndex))
            {
                string chromaFormat = _configXML.GetMPEGChromaFormat(chanIndex);
                // The clamp uses the converted input format, the same rule SetVideoInputLineRate
                // applies.
                long dataRate = Convert.ToInt64(_configXML.GetMPEGDataRate(chanIndex));
                long newDataRate = 0;

                if (CheckVideoDataRate(videoFormat, chromaFormat, dataRate, chanIndex, out newDataRate))
                {
                    if (!_configXML.SetMPEGDataRate(chanIndex, newDataRate.ToString()))
                    {
                        return false;
                    }
                }
            }

            if (_configXML.HasAvciNode(chanIndex))
            {
                if (!_configXML.SetAVCICompressionFormat(chanIndex, RecModeAVCI))
                {
                    return false;
                }
            }

            // SD here means the converted input format, and this flag drives both the DV swap and
            // the field-per-riff choice below.
            bool isSDVidFormat = (videoFormat == Format525_29_97Hz_2To1 || videoFormat == Format625_25Hz_2To1);
            if (_configXML.HasDvNode(chanIndex))
            {
                string compressionFormat = _configXML.GetCompressionFormat(chanIndex);
                if (isSDVidFormat && compressionFormat == RecModeDVCProHD)
                {
                    if (!_configXML.SetCompressionFormat(chanIndex, RecModeDVCPro50))
                    {
                        return false;
                    }
                }
                else if (!isSDVidFormat)
                {
                    if (compressionFormat == RecModeDVCPro50 ||
                        compressionFormat == "Dv25" ||
                        compressionFormat == "Dvcam")
                    {
                        if (!_configXML.SetCompressionFormat(chanIndex, RecModeDVCProHD))
                        {
                            return false;
                        }
                    }
                }
            }

            int fieldPerRiff = isSDVidFormat ? ANC_SD_F_PER_REC : ANC_HD_F_PER_REC;
            if (!_configXML.SetFieldPerRiff(chanIndex, fieldPerRiff.ToString()))
            {
                return false;
            }

            // Unlike SetVideoInputLineRate, which marks ANC data assigned for HD, this always
            // marks it unassigned whatever the new format.
            if (!_configXML.SetAncDataAssigned(chanIndex, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps the HD size but moves it to the reference's frequency family: under a 525
        /// reference, 1080/25 becomes 1080/29.97 and 720/50 becomes 720/59.94, and under a 625
        /// reference the reverse. Any other pairing returns the reference itself.
        /// </summary>
        private string CheckVideoFormat(string videoFormat, string videoReferenceStd)
        {
            string tempVideoReference = string.Empty;

            if (videoReferenceStd == Format525_29_97Hz_2To1)
            {
                if (videoFormat == Format1080_25Hz_2To1)
                {
                    tempVideoReference = Format1080_29_97Hz_2To1;
                }
                else if (videoFormat == Format720_50Hz_1To1)
                {
                    tempVideoReference = Format720_59_94Hz_1To1;
                }
            }
            else if (videoReferenceStd == Format625_25Hz_2To1)
            {
                if (videoFormat == Format1080_29_97Hz_2To1)
                {
                    tempVideoReference = Format1080_25Hz_2To1;
                }
                else if (videoFormat == Format720_59_94Hz_1To1)
                {
                    tempVideoReference = Format720_50Hz_1To1;
                }
            }

            if (string.IsNullOrEmpty(tempVideoReference))
            {
                tempVideoReference = videoReferenceStd;
            }

            return tempVideoReference;
        }

        /// <summary>
        /// Maps a line-rate index to a format under the global reference. Indexes 0 and 1 both give
        /// 525 under a 525 reference and 625 otherwise, 2 gives a 720 format and 3 a 1080 format.
        /// The 59.94/29.97 Hz form is used only when the reference is Format525_29_97Hz_2To1.
        /// Indexes outside 0 to 3 give an empty string, which callers treat as no change.
        /// </summary>
        private string GetVideoFormatFromLineRate(int lineRate)
        {
            string vidFmt = string.Empty;

            ////We can not switch line rate for 25 Hz and 24 Hz.
            ////So we will use the global setting
            string vidRef = _configXML.GetVideoReference();

            switch (lineRate)
            {
                case 0:
                case 1:
                    if (vidRef == Format525_29_97Hz_2To1)
                    {
                        vidFmt = Format525_29_97Hz_2To1;
                    }
                    else
                    {
                        vidFmt = Format625_25Hz_2To1;
                    }

                    break;

                case 2:
                    if (vidRef == Format525_29_97Hz_2To1)
                    {
                        vidFmt = Format720_59_94Hz_1To1;
                    }
                    else
                    {
                        vidFmt = Format720_50Hz_1To1;
                    }

                    break;

                case 3:
                    if (vidRef == Format525_29_97Hz_2To1)
                    {
                        vidFmt = Format1080_29_97Hz_2To1;
                    }
                    else
                    {
                        vidFmt = Format1080_25Hz_2To1;
                    }
                    break;
            }

            return vidFmt;
        }

        /// <summary>
        /// Unlike the E_RecordMode overload, this sends the string straight to the controller
        /// instead of the configuration manager, with no SD or HD check.
        /// </summary>
        public bool SetCompressionFormat(int chanIndex, string format)
        {
            return _controller.SetCompressionFormat(chanIndex, format);
        }
        #endregion
    }
}
