/*
 * Builds and owns one Frame that holds the client-side objects for the switcher's devices, CPL
 * lists and timeline sub-levels, and connects them to the CPL provider. Initialize or
 * InitializeForKSP connects first, creates the global objects under lockObject, hooks the system
 * model property and a system fault subscription, then runs InitializeDevicesWithList,
 * InitializeLists and InitializeDevices in that order. Many collection sizes come from the
 * NumberOf* counts, which start at constructor defaults and are replaced when a different system
 * model is reported. That change calls Reinitialize, which rebuilds ImageStoreDevices and reruns
 * InitializeDevices, including the timeline sub-level parameters and keyframes made at its end.
 * Close unsubscribes, stops device threads and closes the provider unless the Frame was built for
 * design mode.
 */
using System;
using Devices.ksp;
using CplClient;
using Devices.CplParameters;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LogNut;
using CsLib;
using System.Diagnostics;
using Devices.CPLClientDotNet;
using CPLSubscription = CplClient.CPLSubscription;
using EventNameEventArgs = CplClient.EventNameEventArgs;
using Devices.CPLClientDotNet.DIDEnums;

namespace Devices
{
    /// <summary>
    /// The constructor is private, so callers reach the single Frame through Instance or
    /// GetDummyInstance, and the device members stay null until one of the initialise methods has
    /// run on it.
    /// </summary>
    public class Frame : INotifyPropertyChanged
    {

        #region delegate declarations

        /// <summary>
        /// Takes a single string: the system fault value for SystemStatus, or the image store IP
        /// for StillStoreIPSet.
        /// </summary>
        public delegate void SystemStatusHandler(string Message);

        #endregion

        #region event declarations
        /// <summary>
        /// Raised from _subSystem_Receive for messages on the continuous kPIDSystemFault
        /// subscription that Initialize and InitializeForKSP set up.
        /// </summary>
        public event SystemStatusHandler SystemStatus = null;
        /// <summary>
        /// Raised by OnListPanelSystemConfigPropertyChanged with the ImageStoreIP of the panel
        /// connections list's SystemConfig, at most once because that handler detaches itself after
        /// the first ImageStoreIP change.
        /// </summary>
        public event SystemStatusHandler StillStoreIPSet = null;
        #endregion

        #region event handlers
        /// <summary>
        /// Created and initialised only by InitializeForKSP, after all device objects. It stays
        /// null on the Initialize path, and Close checks for null before calling Deinitialise.
        /// </summary>
        public CPLManager KSPCplManager { get; private set; }
        #endregion

        #region properties
        /// <summary>
        /// Filled by InitializeDevices with one primary profile per ME index 0 to 4.
        /// MEPartitionSecondaries holds the secondary profile for the same index at the same
        /// position, so the two collections line up by index.
        /// </summary>
        public ObservableCollection<SuiteProfileForDevice> MEPartitionPrimaries { get; private set; }
        public ObservableCollection<SuiteProfileForDevice> MEPartitionSecondaries { get; private set; }
        public SuiteProfileForDevice SwPvw { get; private set; }
        public SourceRules SourceRule { get; private set; }
        /// <summary>
        /// Thirty-two outputs for eGPIOutType 0 to 31, encoded with GPI output device type 0. They
        /// are replaced by new objects each time InitializeDevices runs.
        /// </summary>
        public ObservableCollection<GPIOutput> GPIOutputs { get; private set; }
        public ObservableCollection<GPIOutSysConfig> GPIOutSysConfigs { get; private set; }
        public GPIOutPhysicalManager GPIOutPhysicalManager { get; private set; }
        public ObservableCollection<GPIInSysConfig> GPIInSysConfigs { get; private set; }
        /// <summary>
        /// Two editors with fixed DIDs, rebuilt on each run of InitializeDevices.
        /// </summary>
        public ObservableCollection<Editor> Editors { get; private set; }
        public ObservableCollection<PBus2PortParams> PBus2PortParams { get; private set; }
        public ObservableCollection<PBusII> PBus2DeviceConfigs { get; private set; }
        public ObservableCollection<PBus2Device> PBus2Devices { get; private set; }
        /// <summary>
        /// Twenty-four triggers, each also given its 1-based number, rebuilt on each run of
        /// InitializeDevices.
        /// </summary>
        public ObservableCollection<PBus2Trigger> PBus2Triggers { get; private set; }
        public ObservableCollection<PBus2Device> PBus2DeviceProfiles { get; private set; }
        public RemoteAuxPanel RemoteAuxPanel { get; private set; }
        public SystemResourceMgr SystemResourceMgr { get; private set; }
        public Router Router { get; private set; }
        public RouterSuite RtrSuite { get; private set; }
        /// <summary>
        /// Holds one CueDevice, built for suite 0 with the default eDeviceSelectIDType in
        /// InitializeDevicesWithList. Because Reinitialize does not call that method, this object
        /// survives system model changes.
        /// </summary>
        public CueDevice CueDevices { get; private set; }
        /// <summary>
        /// Two entries for InstanceIDType 0 and 1 under kDveDeviceType, rebuilt by
        /// InitializeDevices.
        /// </summary>
        public ObservableCollection<DveDeviceType> DveDeviceTypes { get; private set; }
        /// <summary>
        /// Thirty-two devices numbered 1 to 32, built once in InitializeDevicesWithList and kept
        /// across model changes. Close stops the clip and event pump threads of each one, so this
        /// collection must exist before Close is called on a Frame that is not in design mode.
        /// </summary>
        public ObservableCollection<ExternalDevice> ExternalDevices { get; private set; }
        /// <summary>
        /// Devices numbered from 33 upward, one per image store pair. The collection is empty until
        /// a system model sets NumberOfImageStorePair; Reinitialize then replaces it, e.g. 3 pairs
        /// give devices 33 to 35 and 10 pairs give devices 33 to 42.
        /// </summary>
        public ObservableCollection<ExternalDevice> ImageStoreDevices { get; private set; }
        /// <summary>
        /// Holds two router types with fixed DIDs after InitializeDevices has finished.
        /// </summary>
        public ObservableCollection<RouterType> RouterTypes { get; private set; }
        /// <summary>
        /// Six outputs and, in StillStoreInputs, three inputs, built once in
        /// InitializeDevicesWithList with DIDs looked up by enum name.
        /// </summary>
        public ObservableCollection<StillStoreOutput> StillStoreOutputs { get; private set; }
        public ObservableCollection<StillStoreInput> StillStoreInputs { get; private set; }
        /// <summary>
        /// Index 0 is the SurfaceCtlPoint property itself, index 1 a second control point whose DID
        /// is one above it. Both are rebuilt by InitializeDevices.
        /// </summary>
        public List<SurfaceCtlPoint> SurfaceCtlPoints { get; private set; }

        /// <summary>
        /// Filled by InitializeDevices with 999 macros, created anew on each build.
        /// </summary>
        public ObservableCollection<Macro> Macros
        {
            get;
            private set;
        }
        public MacroManager MacroManager
        {
            get;
            private set;
        }
        public EMemPrefs EmemPrefs
        {
            get;
            private set;
        }
        public ExtDeviceEditor ExtDeviceEditor
        {
            get;
            private set;
        }
        public ExtDeviceSrcMaps ExtDeviceSourceMaps
        {
            get;
            private set;
        }
        public EngSetup EngSetups
        {
            get;
            private set;
        }
        public EngSetup_Global EngSetups_Global
        {
            get;
            private set;
        }
        public MultipleBusLinking MultipleBusLink
        {
            get;
            private set;
        }
        /// <summary>
        /// Sixteen fixed entries with DIDs computed directly from a base value. They are separate
        /// from MatchDefsEng and MatchDefsEMEM, whose sizes follow the model-driven definition
        /// counts.
        /// </summary>
        public ObservableCollection<MatchDef> MatchDefs
        {
            get;
            private set;
        }
        public ObservableCollection<SetDef> SetDefs
        {
            get;
            private set;
        }
        /// <summary>
        /// Sized by NumberOfMatchDef through an enum bound; see InitializeDevices for how the count
        /// becomes the loop limit.
        /// </summary>
        public ObservableCollection<MatchDef> MatchDefsEng
        {
            get;
            private set;
        }
        public ObservableCollection<SetDefEng> SetDefsEng
        {
            get;
            private set;
        }
        public ObservableCollection<MatchDef> MatchDefsEMEM
        {
            get;
            private set;
        }
        public ObservableCollection<SetDefEng> SetDefsEMEM
        {
            get;
            private set;
        }
        /// <summary>
        /// Two arrays, one per suite, each with NumberOfAuxBusses entries. The array length is
        /// fixed when built, so a new NumberOfAuxBusses only takes effect when InitializeDevices
        /// runs again.
        /// </summary>
        public ObservableCollection<AuxBusMappingPerSuite[]> AuxMappingPerSuite
        {
            get;
            private set;
        }
        /// <summary>
        /// Sized by NumberOfAuxBusses when InitializeDevices builds it; AuxBusVVKs has the same
        /// length with a different DID base.
        /// </summary>
        public AuxVVK[] AuxVVKs
        {
            get;
            private set;
        }
        public AuxVVK[] AuxBusVVKs
        {
            get;
            private set;
        }
        /// <summary>
        /// Length NumberOfPhysicalOutputID, which is 0 until a system model arrives, so on the
        /// first build this is an empty array rather than null.
        /// </summary>
        public OutputMapping[] OutputMapping
        {
            get;
            private set;
        }
        public ObservableCollection<RouterSuitePref> RtrSuitePrefSuite
        {
            get;
            private set;
        }
        public ObservableCollection<RouterSource> RtrSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Six top-level calculators, each holding four child type calculators added through
        /// AddTallyType.
        /// </summary>
        public ObservableCollection<TallyCalc> TallyCalculator
        {
            get;
            private set;
        }
        /// <summary>
        /// Five relay blocks, each holding 32 child relays added through AddTallyRelay.
        /// </summary>
        public ObservableCollection<TallyRelayBlk> TallyRelayBlks
        {
            get;
            private set;
        }
        /// <summary>
        /// Three camera colour tallies, each holding six colour calculators.
        /// </summary>
        public ObservableCollection<TallyCameraColor> TallyCameraColor
        {
            get;
            private set;
        }
        public  ObservableCollection<EthernetTally> EthernetTally { get; private set; }
        /// <summary>
        /// Forty interfaces with DIDs spaced 0x10 apart, rebuilt by InitializeDevices.
        /// </summary>
        public ObservableCollection<ExternalIF> ExternalIFs
        {
            get;
            private set;
        }
        /// <summary>
        /// Four machines for indices 29 to 32 only.
        /// </summary>
        public ObservableCollection<ExtDevSrcMachine> ExtDevSrcMachines
        {
            get;
            private set;
        }
        /// <summary>
        /// Store of the lists registered by InitializeLists, keyed by LID. Initialize and
        /// InitializeForKSP create it before InitializeLists runs, since every registration goes
        /// through it.
        /// </summary>
        public ListCollection ListCollection
        {
            get;
            private set;
        }
        /// <summary>
        /// Kept in this property only: InitializeLists does not register or subscribe it. A second
        /// destination name list, registered in ListCollection, is built separately.
        /// </summary>
        public ListGeneralItem RouterDestinations
        {
            get;
            private set;
        }
        /// <summary>
        /// Registered in ListCollection under kLIDListSuiteDesiredDevices next to two other lists
        /// with the same LID, and also kept here for direct access.
        /// </summary>
        public ListSuiteDesiredDev MatchSetDefScalars
        {
            get;
            private set;
        }
        /// <summary>
        /// Created and subscribed in InitializeDevicesWithList, so Reinitialize leaves this
        /// instance in place.
        /// </summary>
        public ListCacheReserved ImageList
        {
            get;
            private set;
        }
        /// <summary>
        /// Five entries for indices 1 to 5. After the first build InitializeDevices overwrites the
        /// five slots instead of making a new collection, so code holding this collection keeps the
        /// same instance and sees replace notifications. ME_Global follows the same rule.
        /// </summary>
        public ObservableCollection<MixEffect> ME
        {
            get;
            private set;
        }
        public ObservableCollection<MixEffect_Global> ME_Global
        {
            get;
            private set;
        }
        /// <summary>
        /// Two generators for BkgdGenIDType 0 and 1, rebuilt by InitializeDevices.
        /// </summary>
        public ObservableCollection<BkgdGen> BckgdGen
        {
            get;
            private set;
        }
        /// <summary>
        /// One generator for kBkDGnlk, built by a loop that runs a single time.
        /// </summary>
        public ObservableCollection<eDPMBkgdGen> EdpmBckgdGen
        {
            get;
            private set;
        }
        /// <summary>
        /// Sixteen nodes for CtrlPointIDType 0 to 15; ResetSystemNodesStates walks this collection.
        /// </summary>
        public ObservableCollection<SystemNode> SystemNodes
        {
            get;
            private set;
        }
        /// <summary>
        /// One entry for kBkDGnlk. Like ME, it is written in place at index 0 once the collection
        /// exists.
        /// </summary>
        public ObservableCollection<eDPM> EDPM
        {
            get;
            private set;
        }
        public ObservableCollection<StillStoreInputBus> StillStoreInputBuss
        {
            get;
            private set;
        }

        // Singleton
        public AuxBus AuxBus
        {
            // Set near the middle of InitializeDevices. GetDummyInstance treats a null value as a
            // Frame whose device build did not reach this point and replaces it.
            get;
            private set;
        }
        // Singleton
        public Surface Surface
        {
            get;
            private set;
        }
        // Singleton
        public Surface_Global Surface_Global
        {
            get;
            private set;
        }
        // Singleton
        public SystemFrame SystemFrame
        {
            get;
            private set;
        }
        // Singleton
        public SystemSwitcher_Global SystemSwitcher_Global
        {
            get;
            private set;
        }
        // Singleton
        public SystemSwitcher SystemSwitcher
        {
            get;
            private set;
        }
        // Singleton
        public FileIO FileIO
        {
            get;
            private set;
        }
        // Singleton
        public FileIO_Global FileIO_Global
        {
            get;
            private set;
        }
        // Singleton
        public SourceAdjust SourceAdjust
        {
            get;
            private set;
        }
        // Singleton
        public SurfaceCtlPoint SurfaceCtlPoint
        {
            get;
            private set;
        }
        // Singleton
        public SystemConfig SystemConfig
        {
            get;
            private set;
        }
        // Singleton
        public RemAuxMapButton RemAuxMapButton
        {
            get;
            private set;
        }
        // Singleton
        public SystemConfigSuite2 SystemConfigSuite2
        {
            get;
            private set;
        }
        // Singleton
        public SystemConfig_Global SystemConfig_Global
        {
            get;
            private set;
        }
        // Singleton
        public MachineSuitePreference MachineSuitePreference
        {
            get;
            private set;
        }
        // Singleton
        public Tally Tally
        {
            get;
            private set;
        }
        // Singleton
        public EthernetTally TSLUMDTally { get; private set; }

        public ObservableCollection<AuxBusPanel> AuxBusPanels
        {
            get;
            private set;
        }
        // Singleton
        public Sys Sys
        {
            // Built in InitializeDevices with the same encoded DID as SystemSwitcher,
            // kSystemSwitcher with kCopySwapObj.
            get;
            private set;
        }
        // Singleton 
        public Sys_Global Sys_Global
        {
            get;
            private set;
        }
        // Singleton
        public SystemFileOpsManager_Global SystemFileOpsMgr_Global
        {
            get;
            private set;
        }
        // Singleton
        public SysResourceMgr SysResourceMgr
        {
            // Shares its encoded DID with EngSetups, kSystemEngineeringSetup with kCopySwapObj. It
            // is a different object from SystemResourceMgr, which the initialise methods create
            // with a fixed DID.
            get;
            private set;
        }
        // Singleton
        public SurfacePanelMappingButtons SurfacePanelMappingButtons
        {
            get;
            private set;
        }
        // Singleton
        public SurfacePanelOffsets SurfacePanelOffsets
        {
            get;
            private set;
        }
        /// <summary>
        /// Eight devices for machine control slots 0 to 7, named MC 1 to MC 8.
        /// </summary>
        public ObservableCollection<MachineControlDevice> MachineControlDev
        {
            get;
            private set;
        }
        // Singleton
        public SurfacePanelGlobalButtons SurfacePanelGlobalButtons
        {
            get;
            private set;
        }
        // Singleton
        public SurfacePanelStripeMEBusses SurfacePanelStripeMEBusses
        {
            get;
            private set;
        }
        // Singleton
        public StillStore StillStore
        {
            get;
            private set;
        }
        public int MaxCache
        {
            get;
            private set;
        }
        /// <summary>
        /// One level per eEMemLevel value from kEMemLevelMasterPattern through kEMemLevel32, built
        /// in InitializeDevices. Levels holds separate objects with the same names and DIDs, built
        /// by CreateTimeline and not rebuilt on model changes.
        /// </summary>
        public ObservableCollection<EMemLevel> EMemLevels
        {
            get;
            private set;
        }
        /// <summary>
        /// Five parent buses for eLogicalMEId 0 to 4, each holding twelve child buses.
        /// </summary>
        public ObservableCollection<SurfaceMEBus> SurfaceMEBuses
        {
            get;
            private set;
        }
        public SurfaceMEBus SurfaceAux
        {
            get;
            private set;
        }
        /// <summary>
        /// Three parents, one per crossbar type 0 to 2, each holding 35 button objects.
        /// </summary>
        public ObservableCollection<AuxBusDelegation> LocalAuxBusDelegButtonMap
        {
            get;
            private set;
        }
        /// <summary>
        /// Thirty-two enables whose DIDs are encoded in two steps; see InitializeDevices.
        /// </summary>
        public ObservableCollection<GPIOutputEnable> GPIOutEnables
        {
            get;
            private set;
        }
        public ObservableCollection<ChannelPair> ChannelPairs
        {
            get;
            private set;
        }
        /// <summary>
        /// Its size depends on SystemModel at the moment InitializeDevices runs; see the branch
        /// there.
        /// </summary>
        public ObservableCollection<StillStoreInputPair> StillStoreInputPairs
        {
            get;
            private set;
        }
        public ObservableCollection<KacheBack> KacheBacks
        {
            get;
            private set;
        }
        /// <summary>
        /// Kept in this property only and not subscribed by InitializeLists. EDPMEMEMNameList below
        /// is subscribed there.
        /// </summary>
        public ListEmemName RMEMNameList
        {
            get;
            private set;
        }
        public ListEmemName EDPMEMEMNameList
        {
            get;
            private set;
        }
        public MachineControlMapper MachineCtrlMapper
        {
            get;
            private set;
        }
        public CopySwapME CopySwapME
        {
            get;
            private set;
        }
        /// <summary>
        /// Uses the CopySwapMatte type with its own DID.
        /// </summary>
        public CopySwapMatte CopySwapWipe
        {
            get;
            private set;
        }
        public CopySwapMatte CopySwapMatte
        {
            get;
            private set;
        }
        public CopySwapKeyer CopySwapKeyer
        {
            get;
            private set;
        }
        public CopySwapSource CopySwapSource
        {
            get;
            private set;
        }
        public CopySwapTimeline CopySwapTimeline
        {
            get;
            private set;
        }
        public CameraC2IP CameraC2IP
        {
            get;
            private set;
        }
        public CameraConfigEMem CamConfigEmem
        {
            get;
            private set;
        }
        /// <summary>
        /// Indexed as suite bank, then aux bus, then channel: two suite banks, NumberOfAuxBusses
        /// arrays per bank and four channels per array.
        /// </summary>
        public ObservableCollection<ObservableCollection<AuxBusClipStoreChannel[]>> AuxClipStoreChannel
        {
            get;
            private set;
        }
        public Devices.ResourceAcquisition.ResourceAcquisition ResourceAcquisition
        {
            get;
            private set;
        }
        public Devices.ImageStore.ImageStore ImageStore
        {
            get;
            private set;
        }
        public SystemSourceMachinePool SystemSourceMachinePool
        {
            get;
            private set;
        }

        /// <summary>
        /// Sizes the aux mapping arrays, both VVK arrays, the clip store banks and the aux keyframe
        /// sub-levels. It is 96 at construction; OnSystemModelPropertyChanged sets 46 for the
        /// TVEPS3G models and 96 for others.
        /// </summary>
        public int NumberOfAuxBusses
        {
            get;
            private set;
        }

        /// <summary>
        /// Length of OutputMapping: 0 at construction, then 48 for the TVEPS3G models or 96 for
        /// others.
        /// </summary>
        public int NumberOfPhysicalOutputID
        {
            get;
            private set;
        }

        /// <summary>
        /// Number of RouterSuitePref and RouterSource objects. It is 0 at construction, so both
        /// collections start empty, then 96 or 300 depending on the model.
        /// </summary>
        public int NumOfDynamicEngID
        {
            get;
            private set;
        }

        /// <summary>
        /// Number of ImageStoreDevices and of image store sub-level params and keyframes: 0 at
        /// construction, then 3 or 10.
        /// </summary>
        public int NumberOfImageStorePair
        {
            get;
            private set;
        }

        public int NumberOfBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// These four counts start at 0 and become 16, 8, 16 and 8 for the TVEPS3G models or 32
        /// each for others. InitializeDevices parses each one as an enum value and uses it as an
        /// exclusive loop bound.
        /// </summary>
        public int NumberOfMatchDef
        {
            get;
            private set;
        }
        public int NumberOfSetDef
        {
            get;
            private set;
        }
        public int NumberOfMatchDefEMEM
        {
            get;
            private set;
        }
        public int NumberOfSetDefEMEM
        {
            get;
            private set;
        }

        public int NumberOfEDPMChannel
        {
            get;
            private set;
        }

        /// <summary>
        /// The constructor does not set it, so it stays 0 until a system model is received, then
        /// becomes 4 or 6.
        /// </summary>
        public int NumberOfMEKeyers
        {
            get;
            private set;
        }
        /// <summary>
        /// Number of background bus pair indices given sub-levels in SubscribeBkgdBusSubLevels. It
        /// is 0 at construction, so none are made until a model sets 2 or 3.
        /// </summary>
        public int NumberOfBkgdBusPair
        {
            get;
            private set;
        }
        /// <summary>
        /// Number of GPIOutSysConfigs: 40 at construction, 32 for the TVEPS3G models and 40 for
        /// others.
        /// </summary>
        public int NumberOfGPIOutputPhysical
        {
            get;
            private set;
        }
        public int NumberOfEmemSubLevels
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Starts at the enum default. OnSystemModelPropertyChanged updates it, together with the
        /// counts, only when the received model differs. InitializeDevices reads it to choose the
        /// still store input pair layout.
        /// </summary>
        public E_SystemModel SystemModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Taken around each block that assigns device and list members: in Initialize,
        /// InitializeForKSP, the three build methods, InitializeMultipleBuslink and Reinitialize.
        /// </summary>
        protected object lockObject = new Object();
        #endregion
        #region Singleton Constructor
        /// <summary>
        /// The stored Frame. Instance creates it on first use; GetDummyInstance replaces it when it
        /// is null or not fully built.
        /// </summary>
        private static Frame _instance;
        /// <summary>
        /// Set only by GetDummyInstance; when true, Close skips all teardown.
        /// </summary>
        private bool _isInDesignMode;

        /// <summary>
        /// Sets the counts used before any system model is known. The definition counts start at 0,
        /// so the engineering and EMEM definition lists get the enum value 0 as their bound on the
        /// first build. NumberOfAuxBusses starts at 96, so aux objects are built at full size
        /// straight away.
        /// </summary>
        private Frame()
        {
            SystemModel = default(E_SystemModel);
            NumberOfAuxBusses = 96;
            NumberOfGPIOutputPhysical = 40;
            NumberOfPhysicalOutputID = 0;
            NumberOfImageStorePair = 0;
            NumberOfBackground = 6;
            NumberOfMatchDef = 0;
            NumberOfSetDef = 0;
            NumberOfMatchDefEMEM = 0;
            NumberOfSetDefEMEM = 0;
            NumberOfEDPMChannel = 0;
            NumberOfBkgdBusPair = 0;
            NumOfDynamicEngID = 0;
            NumberOfEmemSubLevels = 51;
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Creates the Frame on first access but does not initialise it. A caller must run
        /// Initialize or InitializeForKSP before reading device members, which are null until then.
        /// </summary>
        public static Frame Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Frame();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Builds a Frame for design mode. A null AuxBus marks an instance whose InitializeDevices
        /// did not reach that point, so such an instance is replaced just like a missing one. The
        /// new Frame is marked for design mode before Initialize runs with the address shown and
        /// port 0. Initialize logs and swallows exceptions, so the returned Frame can be partly
        /// built. An existing Frame with AuxBus set is returned unchanged, whether or not it is in
        /// design mode.
        /// </summary>
        public static Frame GetDummyInstance()
        {
            if (_instance == null || _instance.AuxBus == null)
            {
                _instance = new Frame();
                _instance._isInDesignMode = true;
                _instance.Initialize("0.0.0.0", 0);
            }

            return _instance;
        }

        /// <summary>
        /// The order matters: the provider is connected before anything subscribes, and
        /// ListCollection is created before InitializeLists registers into it. ImageStore, made by
        /// InitializeDevicesWithList, must exist before its ImageList subscribes. A failure inside
        /// InitializeDevices is logged there and this method carries on. Any other exception stops
        /// the remaining steps and is logged here without being rethrown.
        /// </summary>
        public void Initialize(string address, int port)
        { 
            try
            {
                // The source port comes from GvRegistry here; InitializeForKSP takes it as a
                // parameter instead.
                int testSourcePort = GvRegistry.CplSourcePort;
                CPLProvider.Instance.Connect(address, port, testSourcePort);

                // SystemSwitcher_Global must exist before its SystemModel property is hooked
                // below.
                lock (lockObject)
                {
                    this.SystemConfig_Global = new SystemConfig_Global();
                   
                    this.SystemResourceMgr = new SystemResourceMgr("SystemResourceMgr", (E_DID)0x01000007);
                    this.SystemSwitcher_Global = new SystemSwitcher_Global();
                    this.Surface_Global = new Surface_Global();
                    this.ResourceAcquisition = new Devices.ResourceAcquisition.ResourceAcquisition();
                    // Subscribes right after creation, before the remaining globals are built.
                    this.ResourceAcquisition.SubscribeToPhysicalResource();
                    this.Sys_Global = new Sys_Global();
                    this.MachineSuitePreference = new MachineSuitePreference();
                    // If SystemModel is not a DeviceProperty, the cast gives null and the next
                    // statement throws into the outer catch, skipping the rest of initialisation.
                    // Once hooked, each change to a different model rebuilds the counts and
                    // devices.
                    var systemModelProperty = this.SystemSwitcher_Global.SystemModel as DeviceProperty;
                    systemModelProperty.PropertyChanged += new PropertyChangedEventHandler(OnSystemModelPropertyChanged);
                    this.SystemConfig = new Devices.SystemConfig("SystemConfig", CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0));

                    this.ListCollection = new ListCollection();
                
                    // Each message on this continuous subscription reaches _subSystem_Receive,
                    // which forwards kPIDSystemFault values through SystemStatus.
                    CPLSubscription subscription = CPLProvider.Instance.CreateSubscription();
                    subscription.Receive += new CPLSubscription.ReceiveEventHandler(_subSystem_Receive);
                    subscription.Subscribe( E_PID.kPIDSystemFault, (E_DID)0x01000002, E_SubscribeFlags.kSubscribeFlagsContinuous );
                }

                // Objects made by InitializeDevicesWithList are not rebuilt by Reinitialize;
                // InitializeDevices is the part rerun when the model changes.
                InitializeDevicesWithList();
                InitializeLists();
                InitializeDevices();
                this.ImageStore.ImageList.SubscribeToPanelList();
                // MultipleBusLink is created only on this path; Close checks it for null, which
                // covers a Frame started through InitializeForKSP.
                InitializeMultipleBuslink();
            }
            catch (Exception ex)
            {
                LogManager.LogException( ex );
            }
        }

        /// <summary>
        /// Follows the same start-up as Initialize, with these differences: the source port is
        /// passed in; MachineSuitePreference, the ImageStore panel list subscription and
        /// MultipleBusLink are not set up; and a CPLManager is created and initialised last.
        /// Exceptions are logged and swallowed in the same way.
        /// </summary>
        public void InitializeForKSP(string address, int port,int sourcePort)
        {
            try
            {
                CPLProvider.Instance.Connect(address, port, sourcePort);

                lock (lockObject)
                {
                    this.SystemConfig_Global = new SystemConfig_Global();
                    this.SystemResourceMgr = new SystemResourceMgr("SystemResourceMgr", (E_DID)0x01000007);
                    this.SystemSwitcher_Global = new SystemSwitcher_Global();
                    this.Surface_Global = new Surface_Global();
                    this.ResourceAcquisition = new Devices.ResourceAcquisition.ResourceAcquisition();
                    this.ResourceAcquisition.SubscribeToPhysicalResource();
                    this.Sys_Global = new Sys_Global();
                    var systemModelProperty = this.SystemSwitcher_Global.SystemModel as DeviceProperty;
                    systemModelProperty.PropertyChanged += new PropertyChangedEventHandler(OnSystemModelPropertyChanged);
                    this.SystemConfig = new Devices.SystemConfig("SystemConfig", CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0));

                    this.ListCollection = new ListCollection();

                    CPLSubscription subscription = CPLProvider.Instance.CreateSubscription();
                    subscription.Receive += new CPLSubscription.ReceiveEventHandler(_subSystem_Receive);
                    subscription.Subscribe(E_PID.kPIDSystemFault, (E_DID)0x01000002, E_SubscribeFlags.kSubscribeFlagsContinuous);
                }

                InitializeDevicesWithList();
                InitializeLists();
                InitializeDevices();

                // Created after all device objects exist; Close calls Deinitialise on it.
                KSPCplManager = new CPLManager();
                KSPCplManager.Initialise();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the objects that do not depend on the model-driven counts, apart from
        /// ImageStoreDevices, and creates the timeline levels. Reinitialize does not call this
        /// method, so everything made here keeps its first instance across model changes. There is
        /// no try block here, so an exception reaches the caller's catch and skips the later
        /// initialise steps.
        /// </summary>
        private void InitializeDevicesWithList()
        {
            lock (lockObject)
            {
                this.ImageStore = new Devices.ImageStore.ImageStore();

                SourceRule = new SourceRules();

                //cue device
                E_DID cueDID = (E_DID)CPLDeviceIdEncoder.Encode(SuiteIDType.kSuite0, default(eDeviceSelectIDType));
                CueDevices = new CueDevice("Cue Device", cueDID);

                ExternalDevices = new ObservableCollection<ExternalDevice>();
                for (int i = 1; i <= 32; i++)
                {
                    string name = $"External Device {i}";
                    ExternalDevice extDevice = new ExternalDevice(name, i);
                    ExternalDevices.Add(extDevice);
                }

                //Image Store Devices
                ImageStoreDevices = new ObservableCollection<ExternalDevice>();

                // Numbering continues after the 32 external devices. NumberOfImageStorePair is 0
                // on the first call, so the loop does not run and the collection stays empty until
                // Reinitialize fills it.
                for (int i = 32 + 1; i <= 32 + NumberOfImageStorePair; i++)
                {
                    string name = $"External Device {i}";
                    ExternalDevice extDevice = new ExternalDevice(name, i);
                    ImageStoreDevices.Add(extDevice);
                }

                //Image List
                ImageList = new ListCacheReserved();
                ImageList.Subscribe();

                //Still Store Outputs
                StillStoreOutputs = new ObservableCollection<StillStoreOutput>();
                for (int i = 1; i <= 6; i++)
                {
                    string name = $"StillStoreOutput {i}";
                    // The DID is looked up by name, kDIDStillStoreOutput1 to
                    // kDIDStillStoreOutput6. Enum.Parse throws ArgumentException when a name is
                    // not a member of E_DID, which ends this method.
                    E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), $"kDIDStillStoreOutput{i}");
                    StillStoreOutput output = new StillStoreOutput(name, i, kDID);
                    StillStoreOutputs.Add(output);
                }

                //Still Store Input
                StillStoreInputs = new ObservableCollection<StillStoreInput>();
                for (int i = 1; i <= 3; i++)
                {
                    string name = $"StillStoreInput {i}";
                    E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), $"kDIDStillStoreInput{i}");
                    StillStoreInput input = new StillStoreInput(name, i, kDID);
                    StillStoreInputs.Add(input);
                }

                // Runs under the same lock as the other objects here and sets MasterEMEMLevel,
                // Levels and EdpmLevels.
                CreateTimeline();
            }
        }

        /// <summary>
        /// Creates a new MultipleBusLinking on each call. Exceptions from its construction are
        /// logged and not rethrown, so MultipleBusLink may keep its earlier value.
        /// </summary>
        public void InitializeMultipleBuslink()
        {
            try
            {
                lock (lockObject)
                {
                    MultipleBusLink = new MultipleBusLinking();
                }
            }
            catch (Exception e)
            {
                LogManager.LogException("in Frame.InitializeDevices", e);
            }
        }

        /// <summary>
        /// Builds the model-dependent and remaining device objects. It runs from both initialise
        /// methods, then again from Reinitialize on each model change. ME, ME_Global and EDPM are
        /// updated in place once they exist; other members get new objects on each call. Any
        /// exception stops the rest of the build and is only logged, so members after the failing
        /// step keep their earlier values, or stay null on the first run.
        /// </summary>
        void InitializeDevices()
        {
            try
            {
                lock (lockObject) // make thread safe
                {
                    // On a rerun the existing collections are kept and their five slots
                    // overwritten. This requires each collection to still hold at least five
                    // items, or the index setter throws.
                    if (ME != null && ME_Global != null)
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            string name;
                            // Index 4 is named PGM/PST and index 5 is named ME 4, while the DID
                            // name uses the index: e.g. i = 5 gives the name ME 4 with kDIDME5,
                            // and i = 2 gives ME 2 with kDIDME2. The else branch below repeats
                            // this naming for the first build.
                            if (i == 4)
                            {
                                name = string.Format("PGM/PST");
                            }
                            else if (i == 5)
                            {
                                name = string.Format("ME 4");
                            }
                            else
                            {
                                name = string.Format("ME {0}", i);
                            }
                            E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDME{0}", i));
                            ME[i - 1] = new MixEffect(name, kDID);
                            ME_Global[i - 1] = new MixEffect_Global(name, kDID);
                        }
                    }
                    else
                    {
                        ME = new ObservableCollection<MixEffect>();
                        ME_Global = new ObservableCollection<MixEffect_Global>();
                        for (int i = 1; i <= 5; i++)
                        {
                            string name;
                            if (i == 4)
                            {
                                name = string.Format("PGM/PST");
                            }
                            else if (i == 5)
                            {
                                name = string.Format("ME 4");
                            }
                            else
                            {
                                name = string.Format("ME {0}", i);
                            }
                            E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDME{0}", i));
                            MixEffect effect = new MixEffect(name, kDID);
                            ME.Add(effect);
                            MixEffect_Global effectGlobal = new MixEffect_Global(name, kDID);
                            ME_Global.Add(effectGlobal);
                        }
                    }

                    if (EDPM != null)
                    {
                        // Start and end of the loop are both kBkDGnlk, so the body runs exactly
                        // once and writes slot 0.
                        for (eLogicalMEId effect = eLogicalMEId.kBkDGnlk; effect <= eLogicalMEId.kBkDGnlk; effect++)
                        {
                            string name = string.Format("EDPM{0}", effect);
                            E_DID kDID = CPLHelper.EncodeDIDMEPartition(effect, eMEPartitionType.kPartitionTypePrimary);

                            EDPM[0] = new eDPM(name, kDID); 
                        }
                    }
                    else
                    {
                        EDPM = new ObservableCollection<eDPM>();
                       
                        for (eLogicalMEId effect = eLogicalMEId.kBkDGnlk; effect <= eLogicalMEId.kBkDGnlk; effect++)
                        {
                            string name = string.Format("EDPM{0}", effect);
                            E_DID kDID = CPLHelper.EncodeDIDMEPartition(effect, eMEPartitionType.kPartitionTypePrimary);

                            eDPM eDPMeffect = new eDPM(name, kDID);
                            EDPM.Add(eDPMeffect);
                        }
                    }

                    // The count is turned into an enum bound by parsing its decimal string.
                    // Enum.Parse accepts a numeric string and returns that value even when no
                    // member has it. One MatchDef is made for each enum value from kME1Nk1 up to
                    // but not including the bound, e.g. a count of 16 stops before the value 16.
                    MatchDefsEng = new ObservableCollection<MatchDef>();
                    E_MatchDefSource matchDefSource = (E_MatchDefSource) Enum.Parse(typeof(E_MatchDefSource), NumberOfMatchDef.ToString());
                    for(E_MatchDefSource defSource = E_MatchDefSource.kME1Nk1; defSource < matchDefSource; defSource++)
                    {
                        string name = $"MatchDef {defSource}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(defSource);
                        MatchDef effect = new MatchDef(name, kDID);
                        MatchDefsEng.Add(effect);
                    }
                            
                    // Same bound rule with NumberOfSetDef, counting E_SetDefConfig values from
                    // kSETME1Nk1.
                    SetDefsEng = new ObservableCollection<SetDefEng>();
                    E_SetDefConfig setDef = (E_SetDefConfig) Enum.Parse(typeof(E_SetDefConfig),NumberOfSetDef.ToString());
                    for (E_SetDefConfig defSetDef = E_SetDefConfig.kSETME1Nk1; defSetDef < setDef; defSetDef++)
                    {
                        string name = $"SetDef {defSetDef}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(defSetDef);
                        SetDefEng eng = new SetDefEng(name,kDID);
                        SetDefsEng.Add(eng);
                    }

                    // Same bound rule with NumberOfMatchDefEMEM over E_MatchDef from kMatchDef1,
                    // encoded at the define master pattern level.
                    MatchDefsEMEM = new ObservableCollection<MatchDef>();
                    E_MatchDef matchDef = (E_MatchDef)Enum.Parse(typeof(E_MatchDef), NumberOfMatchDefEMEM.ToString());
                    for (E_MatchDef defSource = E_MatchDef.kMatchDef1; defSource < matchDef; defSource++)
                    {
                        string name = $"MatchDefEMEM {defSource}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(defSource,eEMemLevel.kEMemLevelDefineMasterPattern);
                        MatchDef effect = new MatchDef(name, kDID);
                        MatchDefsEMEM.Add(effect);
                    }

                    // Same bound rule with NumberOfSetDefEMEM over E_SetDefID from kSetDef1.
                    SetDefsEMEM = new ObservableCollection<SetDefEng>();
                    E_SetDefID setDefEmem = (E_SetDefID)Enum.Parse(typeof(E_SetDefID), NumberOfSetDefEMEM.ToString());
                    for (E_SetDefID defSetDef = E_SetDefID.kSetDef1; defSetDef < setDefEmem; defSetDef++)
                    {
                        string name = $"SetDefEMEM {defSetDef}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(defSetDef,eEMemLevel.kEMemLevelDefineMasterPattern);
                        SetDefEng eng = new SetDefEng(name, kDID);
                        SetDefsEMEM.Add(eng);
                    }

                    // Set to an empty collection here; further down in this method it is replaced
                    // by a collection holding two router types.
                    RouterTypes = new ObservableCollection<RouterType>();
                    this.SystemConfigSuite2 = new Devices.SystemConfigSuite2("SystemConfigSuite2", CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite1));
                    this.Surface = new Devices.Surface("Surface", CPLHelper.EncodeDIDSurface());

                    //surface ME
                    SurfaceMEBuses = new ObservableCollection<SurfaceMEBus>();
                    // Five parents for eLogicalMEId 0 to 4, each on the default bus, with twelve
                    // children for eMEBusIDType values 1 to 12. For example, parent 2 gets
                    // children named SurfaceME 2 Bus 1 to SurfaceME 2 Bus 12.
                    for (int i = 0; i < 5; i++)
                    {
                        eLogicalMEId effect = (eLogicalMEId)i;
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(effect, eMEBusIDType.kDefaultBus);
                        SurfaceMEBus meBus = new SurfaceMEBus($"SurfaceME {i}", kDID);

                        //surface bus
                        for (int j = 1; j <= 12; j++)
                        {
                            string name = $"SurfaceME {i} Bus {j}";
                            E_DID surfaceDID = (E_DID)CPLDeviceIdEncoder.Encode(effect, (eMEBusIDType)j);
                           
                            SurfaceMEBus portId = new SurfaceMEBus(name, surfaceDID);
                            meBus.AddSurfaceMEBus(portId);
                        }

                        SurfaceMEBuses.Add(meBus);
                    }

                    //delegation
                    LocalAuxBusDelegButtonMap = new ObservableCollection<AuxBusDelegation>();
                    // One parent per E_CrossbarTypes value 0 to 2, encoded with button 1. Its 35
                    // children use panel index 0 to 34 cast to eAuxBusDelegationButton. Child
                    // names put the panel index first and the crossbar index plus one second, e.g.
                    // crossbar 0 with panel 7 gives AuxBusDelegation 7 Button 1.
                    for (int i = 0; i < 3; i++)
                    {
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((E_CrossbarTypes)i, eAuxBusDelegationButton.kAuxBusDelegButton1, eAuxBusDelegSection.kAuxBusDelegMap);
                        AuxBusDelegation delegObj = new AuxBusDelegation($"AuxBusDelegation {i}", kDID);

                        for (int iPanelID = 0; iPanelID < 35; iPanelID++)
                        {
                            string name = $"AuxBusDelegation {iPanelID} Button {i + 1}";

                            E_DID surfaceDID = (E_DID)CPLDeviceIdEncoder.Encode((E_CrossbarTypes)i, (eAuxBusDelegationButton)iPanelID, eAuxBusDelegSection.kAuxBusDelegMap);
                            AuxBusDelegation buttonObj = new AuxBusDelegation(name, surfaceDID);

                            delegObj.AddAuxBusDelegation(buttonObj);
                        }

                        LocalAuxBusDelegButtonMap.Add(delegObj);
                    }

                    //Gpio Out Enables
                    GPIOutEnables = new ObservableCollection<GPIOutputEnable>();
                    for (int i = 0; i < 32; i++)
                    {
                        // Each enable is encoded twice: first as a GPI output value under device
                        // type 5, then that number is reinterpreted as a SuiteProfileDeviceIDType
                        // and encoded again to give the DID.
                        uint encGpiOut = CPLDeviceIdEncoder.Encode((eGpiOutputDeviceType)5, (eGPIOutType)i);
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((SuiteProfileDeviceIDType)Enum.ToObject(typeof(SuiteProfileDeviceIDType), encGpiOut));
                        string name = $"GPIOutputEnable{i}";
                        GPIOutEnables.Add(new GPIOutputEnable(name, kDID));
                    }


                    //MSPrefs
                    MEPartitionPrimaries = new ObservableCollection<SuiteProfileForDevice>();
                    MEPartitionSecondaries = new ObservableCollection<SuiteProfileForDevice>();
                    // For each ME index the primary and secondary partitions at the master pattern
                    // level are encoded, then wrapped as suite profile DIDs in the same two-step
                    // way as the GPI output enables.
                    for(int i=0; i<5; i++)
                    {
                        eLogicalMEId meId = (eLogicalMEId)i;
                        
                        //Primary
                        uint id = CPLDeviceIdEncoder.Encode(meId, eMEPartitionType.kPartitionTypePrimary, eEMemLevel.kEMemLevelMasterPattern);
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((SuiteProfileDeviceIDType)Enum.ToObject(typeof(SuiteProfileDeviceIDType), id));
                        SuiteProfileForDevice suiteProfile = new SuiteProfileForDevice($"MEPartitionPrimary{i}", kDID);
                        MEPartitionPrimaries.Add(suiteProfile);

                        //Secondary
                        id = CPLDeviceIdEncoder.Encode(meId, eMEPartitionType.kPartitionTypeSecondary, eEMemLevel.kEMemLevelMasterPattern);
                        kDID = (E_DID)CPLDeviceIdEncoder.Encode((SuiteProfileDeviceIDType)Enum.ToObject(typeof(SuiteProfileDeviceIDType), id));
                        SuiteProfileForDevice suiteProfileSecondary = new SuiteProfileForDevice($"MEPartitionSecondary{i}", kDID);
                        MEPartitionSecondaries.Add(suiteProfileSecondary);
                    }

                    //Switch Preview
                    SwPvw = new SuiteProfileForDevice("SwitchPreview", (E_DID)0x64010002);

                    this.RemAuxMapButton = new Devices.RemAuxMapButton("RemAuxMapButton", (E_DID)0x47000000);
                    this.SystemFrame = new Devices.SystemFrame("SystemFrame", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemFrame, Devices.CPLClientDotNet.eCopySwapObjID.kCopySwapObj)));
                    // GetDummyInstance checks this member to decide whether a Frame finished its
                    // device build up to here.
                    this.AuxBus = new Devices.AuxBus();
                    this.SourceAdjust = new Devices.SourceAdjust("SourceAdjust", (E_DID)0x1B000000);
                    this.ExtDeviceEditor = new Devices.ExtDeviceEditor("ExtDevEditor");
                    ExtDeviceSourceMaps = new Devices.ExtDeviceSrcMaps();
                    this.SystemSwitcher = new Devices.SystemSwitcher("SystemSwitcher", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemSwitcher, Devices.CPLClientDotNet.eCopySwapObjID.kCopySwapObj)));
                    this.SurfaceCtlPoint = new Devices.SurfaceCtlPoint("SuiteSurfaceCtlPoint", CPLHelper.EncodeDIDSuitePreference());
                    this.SurfaceCtlPoints = new List<SurfaceCtlPoint>();
                    this.SurfaceCtlPoints.Add(this.SurfaceCtlPoint);
                    SurfaceCtlPoint psurfaceCtlPts = new Devices.SurfaceCtlPoint("SuiteSurfaceCtlPoint1", CPLHelper.EncodeDIDSuitePreference()+1);
                    this.SurfaceCtlPoints.Add(psurfaceCtlPts);
                    this.FileIO = new Devices.FileIO("FileIO", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemFileIO, Devices.CPLClientDotNet.eCopySwapObjID.kCopySwapObj)));
                    this.FileIO_Global = new FileIO_Global();
                    EngSetups_Global = new EngSetup_Global();
                    EngSetups = new EngSetup("EngSetup", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemEngineeringSetup, Devices.CPLClientDotNet.eCopySwapObjID.kCopySwapObj)));
                    this.Tally = new Devices.Tally("Tally", (E_DID)0x40000009);
                    this.RemoteAuxPanel = new Devices.RemoteAuxPanel("Remote Aux Panel", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(Devices.CPLClientDotNet.eRemAuxPanelDevice.kRemAuxPanelsA)));
                
                    EmemPrefs = new EMemPrefs("EMEMPrefs");
                    // Sys gets the same encoded DID as SystemSwitcher, and SysResourceMgr below
                    // gets the same one as EngSetups.
                    this.Sys = new Devices.Sys("System", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemSwitcher, Devices.CPLClientDotNet.eCopySwapObjID.kCopySwapObj)));
                    this.SysResourceMgr = new Devices.SysResourceMgr("SystemResourceMgr", (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemEngineeringSetup, Devices.CPLClientDotNet.eCopySwapObjID.kCopySwapObj)));
                    SystemFileOpsMgr_Global = new SystemFileOpsManager_Global();
                    this.SystemSourceMachinePool = new Devices.SystemSourceMachinePool("SystemSourceMachinePool", (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(E_SystemComponents.kSystemSourceMachinePool, eCopySwapObjID.kCopySwapObj));

                    this.SurfacePanelMappingButtons = new Devices.SurfacePanelMappingButtons();
                    this.SurfacePanelOffsets = new Devices.SurfacePanelOffsets();

                    MachineControlDev = new ObservableCollection<MachineControlDevice>();
                    for (int i = 0; i <= 7; i++)
                    {
                        string str = "MC " + (i + 1);
                        MachineControlDevice dev = new MachineControlDevice(str, (E_DID)((int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode((Devices.CPLClientDotNet.PanelMachineControlDeviceSlots)i)));
                        MachineControlDev.Add(dev);
                    }

                    this.SurfacePanelGlobalButtons = new Devices.SurfacePanelGlobalButtons();
                    this.SurfacePanelStripeMEBusses = new Devices.SurfacePanelStripeMEBusses();

                    this.StillStore = new Devices.StillStore("StillStore", CPLHelper.EncodeDIDImageStore());
                    this.MachineCtrlMapper = new Devices.MachineControlMapper("MachineControlMapper", (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(Devices.CPLClientDotNet.eMachineControlMapperObjectType.kOSCMachineControlPanelCrossBar, (InstanceIDType)7));
                    // The local aux surface is built from control surface 1, the primary aux panel
                    // and the delegation map section, apart from SurfaceMEBuses.
                    SurfaceAux = new SurfaceMEBus("Surface Local Aux", (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(eCtrlSurface.kCtrlSurface1, AuxPanelIDType.kPrimaryAuxPanel, eAuxBusDelegSection.kAuxBusDelegMap));

                    //background
                    BckgdGen = new ObservableCollection<BkgdGen>();
                    // Fixed at two generators for BkgdGenIDType 0 and 1 at the master pattern
                    // level.
                    for (int i = 0; i < 2; i++)
                    {
                        string name = $"Background Generator {i + 1}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((BkgdGenIDType)i, eEMemLevel.kEMemLevelMasterPattern);
                        BkgdGen effect = new BkgdGen(name, kDID);
                        BckgdGen.Add(effect);
                    }

                    //edpm background
                    EdpmBckgdGen = new ObservableCollection<eDPMBkgdGen>();
                    // A single pass, as in the EDPM loop, giving one generator for kBkDGnlk.
                    for (eLogicalMEId effect = eLogicalMEId.kBkDGnlk; effect <= eLogicalMEId.kBkDGnlk; effect++)
                    {
                        string name = $"EDPM Background Generator {effect}";
                        E_DID kDID = CPLHelper.EncodeDIDMEPartition(effect, eMEPartitionType.kPartitionTypePrimary);

                        eDPMBkgdGen eng = new eDPMBkgdGen(name, kDID);
                        EdpmBckgdGen.Add(eng);
                    }

                    SystemNodes = new ObservableCollection<SystemNode>();
                    for (int i =0; i< 16; i++)
                    {
                        string name = $"System Node {i+1}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((CtrlPointIDType)i);
                        SystemNode node = new SystemNode(name, kDID);
                        SystemNodes.Add(node);
                    }

                    MatchDefs = new ObservableCollection<MatchDef>();
                    // DIDs are computed directly as 0x7F000000 + i, so MatchDef 1 to MatchDef 16
                    // get 0x7F000000 to 0x7F00000F.
                    for (int i = 0; i < 16; i++)
                    {
                        string name = $"MatchDef {i+1}";
                        E_DID kDID = (E_DID)(0x7F000000 + i);
                        CPLDeviceIdEncoder.Encode((E_MatchDef)i, eEMemLevel.kEMemLevelMasterPattern);
                        MatchDef def = new MatchDef(name, kDID);
                        MatchDefs.Add(def);
                    }

                    SetDefs = new ObservableCollection<SetDef>();
                    // DIDs are computed directly as 0x82000000 + i, so SetDef 1 to SetDef 8 get
                    // 0x82000000 to 0x82000007.
                    for (int i = 0; i < 8; i++)
                    {
                        string name = $"SetDef {i+1}";
                        CPLDeviceIdEncoder.Encode((E_SetDefID)i, eEMemLevel.kEMemLevelMasterPattern);
                        E_DID kDID = (E_DID)(0x82000000 + i);
                        SetDef def = new SetDef(name, kDID);
                        SetDefs.Add(def);
                    }

                    RtrSuitePrefSuite = new ObservableCollection<RouterSuitePref>();
                    // Runs NumOfDynamicEngID times, so nothing is built until the model sets 96 or
                    // 300. Source IDs start at 1, not 0.
                    for (int i = 1; i <= NumOfDynamicEngID; i++)
                    {
                        string name = $"RouterSuitePref {i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(eSuitePref.kRouterSuite0Pref0, eRouterIDType.kRouter0, (SourceIDType)i);
                        RouterSuitePref pref = new RouterSuitePref(name, kDID);
                        RtrSuitePrefSuite.Add(pref);
                    }

                    RtrSource = new ObservableCollection<RouterSource>();
                    // Source i gets DID 0x61000000 + i * 16, e.g. i = 1 gives 0x61000010 and i = 3
                    // gives 0x61000030.
                    for (int i = 1; i <= NumOfDynamicEngID; i++)
                    {
                        string name = $"RouterSource {i}";
                        E_DID kDID = (E_DID)(unchecked((int)0x61000000) + (i * 16));
                        CPLDeviceIdEncoder.Encode(eRouterIDType.kRouter0, (SourceIDType)i);
                        RouterSource source = new RouterSource(name, kDID);
                        RtrSource.Add(source);
                    }

                    // Router and RouterSuite are single objects for router 0, the second also tied
                    // to suite 0.
                    E_DID rtr = (E_DID)CPLDeviceIdEncoder.Encode(eRouterIDType.kRouter0, eEMemLevel.kEMemLevelMasterPattern);
                    this.Router = new Router("Router", rtr);

                    E_DID rtrSuite0 = (E_DID)CPLDeviceIdEncoder.Encode(eRouterIDType.kRouter0, SuiteIDType.kSuite0, eEMemLevel.kEMemLevelMasterPattern);
                    RtrSuite = new RouterSuite("RouterSuite", rtrSuite0);


                    DveDeviceTypes = new ObservableCollection<DveDeviceType>();
                    for (int i = 0; i <= 1; i++)
                    {
                        string name = $"DveDeviceType {i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode(eExternalDeviceType.kDveDeviceType,(InstanceIDType)i);
                        DveDeviceType suite = new DveDeviceType(name, kDID);
                        DveDeviceTypes.Add(suite);
                    }
                    
                    //mapping
                    AuxMappingPerSuite = new ObservableCollection<AuxBusMappingPerSuite[]>();
                    // One array per suite, j = 1 or 2. Aux i in suite j gets DID 0x75000000 + (i -
                    // 1) + (j - 1) * 0x100000, e.g. aux 3 in suite 2 gives 0x75100002. Each array
                    // takes its size from NumberOfAuxBusses at the time it is built.
                    for (int j = 1; j <= 2; j++)
                    {
                        AuxBusMappingPerSuite[] per_suite = new AuxBusMappingPerSuite[NumberOfAuxBusses];
                        for (int i = 1; i <= NumberOfAuxBusses; i++)
                        {
                            string name = $"Aux {i}";
                            AuxBusMappingPerSuite aux = new AuxBusMappingPerSuite(name, i, (E_DID)(0x75000000 + (i - 1) + ((j - 1) * 0x100000)));
                            per_suite[i - 1] = aux;
                        }
                        AuxMappingPerSuite.Add(per_suite);
                    }

                    //six channel vvk
                    AuxVVKs = new AuxVVK[NumberOfAuxBusses];
                    // Aux i gets 0x18000000 + (i - 1), e.g. aux 1 gives 0x18000000. AuxBusVVKs
                    // below use the same layout from 0x19000000.
                    for (int i = 1; i <= NumberOfAuxBusses; i++)
                    {
                        string name = $"Aux {i}";
                        AuxVVK aux = new AuxVVK(name, (E_DID)(0x18000000 + (i - 1)));
                        AuxVVKs[i - 1] = aux;
                    }

                    //audio bus vvk
                    AuxBusVVKs = new AuxVVK[NumberOfAuxBusses];
                    for (int i = 1; i <= NumberOfAuxBusses; i++)
                    {
                        string name = $"AuxBusVVK {i}";
                        AuxVVK aux = new AuxVVK(name, (E_DID)(0x19000000 + (i - 1)));
                        AuxBusVVKs[i - 1] = aux;

                    }

                    //Output Mapping
                    this.OutputMapping = new OutputMapping[NumberOfPhysicalOutputID];
                    // Output i gets 0x33000000 + i, so numbering starts at 0x33000001 rather than
                    // at the base. With NumberOfPhysicalOutputID at 0 the loop is skipped and the
                    // array stays empty.
                    for (int i = 1; i <= NumberOfPhysicalOutputID; i++)
                    {
                        string name = $"Output {i}";
                        OutputMapping map = new OutputMapping(name, i, (E_DID)(0x33000000 + i));
                        this.OutputMapping[i - 1] = map;
                    }

                    //Tally
                    TallyCalculator = new ObservableCollection<TallyCalc>(); 
                    // Calculator i has DID 0x58000000 + i, and its type j child has 0x58000000 + i
                    // + j * 16, e.g. calculator 2 type 3 gives 0x58000032. Because i stays below
                    // 16, children of different calculators and the parents themselves get
                    // distinct DIDs.
                    for(int i = 1 ; i<= 6 ; i++)
                    {
                        TallyCalc tallyCalculator = new TallyCalc($"Tally Calculator {i}", (E_DID)(0x58000000+i));

                        for(int j=1; j <=4; j++)
                        {
                            string name = $"Tally Calculator {i} Type {j}";
                        
                            tallyCalculator.AddTallyType(new TallyCalc(name, (E_DID)(0x58000000 + i + j * 16)));
                        }
                        TallyCalculator.Add(tallyCalculator);
                    }

                    this.EthernetTally = new ObservableCollection<EthernetTally>();
                    // Three Ethernet tallies for eEthernetTallyID 0 to 2. The TSLUMD tally is
                    // built separately below and is not part of this collection.
                    for (int i = 0; i <= 2; i++)
                    {
                        string name = $"EthernetTally {i + 1}"; 
                        E_DID kDID = CPLHelper.EncodeDIDEthernetTally((eEthernetTallyID)i);
                        EthernetTally tally = new EthernetTally(name, kDID);
                        this.EthernetTally.Add(tally);
                    }
                    TSLUMDTally = new EthernetTally("TSLUMDTally", CPLHelper.EncodeDIDEthernetTally(eEthernetTallyID.kEthernetTallyTSLUMD));

                    //External Aux Bus
                    ExternalIFs = new ObservableCollection<ExternalIF>();
                    // Forty interfaces spaced 0x10 apart starting at 0x40000007, e.g. i = 3 gives
                    // 0x40000027.
                    for (int i = 1; i <= 40; i++)
                    {
                        string name = $"External IF Remote Aux {i}";
                        ExternalIF aux = new ExternalIF(name, (E_DID)(0x40000007 + ((i -1) * 0x10)));
                        ExternalIFs.Add(aux);
                    }

                    ExtDevSrcMachines = new ObservableCollection<ExtDevSrcMachine>();
                    // Only indices 29 to 32 are built. The DID is 0x40000008 + (i << 4), that is i
                    // * 16, e.g. i = 29 gives 0x40000008 + 0x1D0 = 0x400001D8.
                    for (int i = 29; i <= 32; i++)
                    {
                        string name = $"External IF Source Machine {i}";
                        ExtDevSrcMachine machine = new ExtDevSrcMachine(name, (E_DID)(0x40000008 + ( i << 4 )));
                        ExtDevSrcMachines.Add(machine);
                    }


                    AuxBusPanels = new ObservableCollection<AuxBusPanel>();
                    // Forty panels spaced 0x10 apart starting at 0x45000000, e.g. panel 2 gets
                    // 0x45000010.
                    for (int i = 1; i <= 40; i++)
                    {
                        string name = $"RemoteAuxPanel{i}";
                        AuxBusPanel rap = new AuxBusPanel(name, (E_DID)(0x45000000 + ((i - 1) * 0x10)));
                        AuxBusPanels.Add(rap);
                    }

                    TallyRelayBlks = new ObservableCollection<TallyRelayBlk>();
                    // Five blocks of 32 relays. Block i itself has 0x68000000 + i, and relay j of
                    // block i has 0x68000000 + i + j * 16, e.g. block 1 relay 32 gives 0x68000000
                    // + 1 + 0x200 = 0x68000201.
                    for (int i = 1; i <= 5; i++)
                    {
                        TallyRelayBlk relayBlk = new TallyRelayBlk($"RelayBlk {i}", (E_DID)(0x68000000 + i));
                        for (int j = 1; j <= 32; j++)
                        {
                            string name = $"RelayBlk {i} Instance {j}";

                            relayBlk.AddTallyRelay(new TallyRelayBlk(name, (E_DID)(0x68000000 + ( i ) + ( j * 16))));
                        }

                        TallyRelayBlks.Add(relayBlk);
                    }

                    this.TallyCameraColor = new ObservableCollection<TallyCameraColor>();
                    // Three camera colour tallies with six calculators each, using the same i + k
                    // * 16 layout from 0x98000000, e.g. tally 2 calculator 1 gives 0x98000012.
                    for (int i = 1; i <= 3; i++)
                    {
                        TallyCameraColor tally = new TallyCameraColor($"Tally Camera Color {i}", (E_DID)(0x98000000 + i));

                        for (int k = 1; k <= 6; k++)
                        {
                            string nameColor = $"Tally Camera Color {i} Calc {k}";

                            TallyCameraColor colorCalc = new TallyCameraColor(nameColor, (E_DID)(0x98000000 + ( i ) + ( k * 16)));
                            tally.AddTallyRelayColorCalc(colorCalc);
                        }

                        this.TallyCameraColor.Add(tally);
                    }

                    //PBus2DeviceConfigs
                    PBus2DeviceConfigs = new ObservableCollection<PBusII>();
                    // Each of the four PBus2 collections built below holds 24 entries for number
                    // index 0 to 23. Configs, triggers and profiles are encoded with
                    // kPBus2DeviceProfile, each through its own number enum; PBus2Devices use only
                    // the number and the master pattern level.
                    for (int i = 1; i <= 24; i++)
                    {
                        string name = $"PBus2DeviceConfig{i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((ePBus2DeviceConfigNumberType)(i - 1), ePBus2Trigger.kPBus2DeviceProfile, eEMemLevel.kEMemLevelMasterPattern);
                        PBusII pBusII = new PBusII(name, i, kDID);
                        PBus2DeviceConfigs.Add(pBusII);
                    }

                    this.PBus2PortParams = new ObservableCollection<PBus2PortParams>();
                    for (int i = 1; i <= 24; i++)
                    {
                        string name = $"PBus2PortParams{i}";
                        // Port i gets 0x7B000000 + (i - 1), e.g. port 24 gives 0x7B000017.
                        PBus2PortParams portParam = new PBus2PortParams(name, (E_DID)(0x7B000000 + (i-1)));
                        this.PBus2PortParams.Add(portParam);
                    }

                    PBus2Devices = new ObservableCollection<PBus2Device>();
                    for (int i = 1; i <= 24; i++)
                    {
                        string name = $"PBus2Device{i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((ePBus2NumberType)(i - 1), eEMemLevel.kEMemLevelMasterPattern);
                        PBus2Device device = new PBus2Device(name, kDID);
                        PBus2Devices.Add(device);
                    }

                    PBus2Triggers = new ObservableCollection<PBus2Trigger>();
                    for (int i = 1; i <= 24; i++)
                    {
                        string name = $"PBus2Trigger{i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((ePBus2NumberType)(i - 1), ePBus2Trigger.kPBus2DeviceProfile, eEMemLevel.kEMemLevelMasterPattern);
                        PBus2Trigger trigger = new PBus2Trigger(name, i, kDID);
                        PBus2Triggers.Add(trigger);
                    }

                    PBus2DeviceProfiles = new ObservableCollection<PBus2Device>();
                    for (int i = 1; i <= 24; i++)
                    {
                        string name = $"PBus2DeviceProfile{i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((ePBus2DeviceProfileNumberType)(i - 1), ePBus2Trigger.kPBus2DeviceProfile, eEMemLevel.kEMemLevelMasterPattern);
                        PBus2Device pBusII = new PBus2Device(name, kDID);
                        PBus2DeviceProfiles.Add(pBusII);
                    }
                    // Gpio Outputs
                    GPIOutputs = new ObservableCollection<GPIOutput>();
                    // Encoded with GPI output device type 0, whereas GPIOutEnables use type 5.
                    for (int i = 0; i < 32; i++)
                    {
                        string name = $"GPIOutput {i}";
                        E_DID kDID = (E_DID)CPLDeviceIdEncoder.Encode((eGpiOutputDeviceType)0, (eGPIOutType)i);
                        GPIOutput output = new GPIOutput(name, kDID);
                        GPIOutputs.Add(output);
                    }

                    //GPI Input
                    GPIInSysConfigs = new ObservableCollection<GPIInSysConfig>();
                    // 0x20 is 32 configs; config number i + 1 gets 0x3B000000 + i.
                    for (int i = 0; i < 0x20; i++)
                    {
                        string name = $"GPIInSysConfig {i + 1}";
                        GPIInSysConfig config = new GPIInSysConfig(name, (E_DID)(0x3B000000 + i));
                        GPIInSysConfigs.Add(config);
                    }

                    GPIOutSysConfigs = new ObservableCollection<GPIOutSysConfig>();

                    // The count follows NumberOfGPIOutputPhysical, 40 or 32, and eGPIOutType is
                    // 0-based, so config i uses type i - 1.
                    for (int i = 1; i <= this.NumberOfGPIOutputPhysical; i++)
                    {
                        string name = $"GPIOutSysConfig {i}";
                        E_DID kDID = CPLHelper.EncodeDIDGPIOut((eGPIOutType)(i - 1));
                        GPIOutSysConfig config = new GPIOutSysConfig(name, kDID);
                        GPIOutSysConfigs.Add(config);
                    }

                    // The still store input buses below get DIDs looked up by name,
                    // kDIDStillStoreInputBus1 to 9; a missing name throws and ends the build as
                    // with the other Enum.Parse lookups.
                    this.GPIOutPhysicalManager = new GPIOutPhysicalManager("GPIOutPhysicalManager", CPLHelper.EncodeDIDGPIOutputPhysicalManager());

                    // Still Store Input Buss
                    StillStoreInputBuss = new ObservableCollection<StillStoreInputBus>();
                    for (int i = 1; i <= 9; i++)
                    {
                        string name = $"StillStoreInputBus {i}";
                        E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), $"kDIDStillStoreInputBus{i}");
                        StillStoreInputBus input = new StillStoreInputBus(name, kDID);
                        StillStoreInputBuss.Add(input);
                    }

                    //Still Store Input Pair
                    if (SystemModel == E_SystemModel.TVEPS3G || SystemModel == E_SystemModel.TVEPS3GMEKeyer)
                    {
                        StillStoreInputPairs = new ObservableCollection<StillStoreInputPair>();
                        for (int i = 1; i <= (int)eClipStorePairType.kStillStorePair3; i++)
                        {
                            string name = $"StillStoreInputPair {i}";
                            E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), $"kDIDStillStoreInputPair{i}");
                            StillStoreInputPair input = new StillStoreInputPair(name, kDID);
                            StillStoreInputPairs.Add(input);
                        }
                    }
                    else
                    {
                        StillStoreInputPairs = new ObservableCollection<StillStoreInputPair>();
                        for (int i = 1; i <= 1; i++)
                        {
                            string name = $"StillStoreInputPair {i}";
                            E_DID kDID = unchecked((E_DID)0x8C003601);
                            StillStoreInputPair input = new StillStoreInputPair(name, kDID);
                            StillStoreInputPairs.Add(input);
                            
                        }
                    }
                    // Macro number i + 1 gets 0x77000000 + i, so the first macro's DID is the same
                    // as MacroManager's.
                    this.MacroManager = new Devices.MacroManager("MacroManager", (E_DID)0x77000000);
                    Macros = new ObservableCollection<Macro>();
                    for (int i = 0; i < 999; i++)
                    {
                        string name = $"MacroMgr {i + 1}";
                        Macro macro = new Macro(name, (E_DID)(0x77000000 + i));
                        Macros.Add(macro);
                    }

                    EMemLevels = new ObservableCollection<EMemLevel>();
                    // Iterates enum values up to and including kEMemLevel32 and passes the integer
                    // level as a third argument.
                    for (eEMemLevel i = eEMemLevel.kEMemLevelMasterPattern; i <= eEMemLevel.kEMemLevel32; i++)
                    {
                        string name = $"EMemLevel {(int)i}";
                        E_DID kDID = (E_DID)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(eEMemLevel.kEMemLevelDefineMasterPattern,i);
                        EMemLevel level = new EMemLevel(name, kDID, (int)i);
                        EMemLevels.Add(level);
                    }

                    // ChannelPair
                    ChannelPairs = new ObservableCollection<ChannelPair>();
                    // Loops over the integer values of kStillStorePair1 to kStillStorePair3 and
                    // looks up kDIDStillStoreChannelPair{n} by name.
                    for (int i = (int)eClipStorePairType.kStillStorePair1; i <= (int)eClipStorePairType.kStillStorePair3; i++)
                    {
                        string name = $"ChannelPair {i}";
                        E_DID kDID = (E_DID)Enum.Parse(typeof(E_DID), $"kDIDStillStoreChannelPair{i}");
                        ChannelPair input = new ChannelPair(name, kDID);
                        ChannelPairs.Add(input);
                        
                    }

                    // Replaces the empty collection assigned earlier in this method.
                    RouterTypes = new ObservableCollection<RouterType>();
                    RouterTypes.Add(new RouterType("RouterType1", (E_DID)0x40000005));
                    RouterTypes.Add(new RouterType("RouterType2", (E_DID)0x40000015));

                    Editors = new ObservableCollection<Editor>();
                    Editors.Add(new Editor("Editor1", (E_DID)0x40000002));
                    Editors.Add(new Editor("Editor2", (E_DID)0x40000012));

                    this.CopySwapME = new Devices.CopySwapME("CopySwapME", (E_DID)0x01001003);
                    CopySwapWipe = new Devices.CopySwapMatte("CopySwapWipe", (E_DID)0x01005003);
                    this.CopySwapMatte = new Devices.CopySwapMatte("CopySwapMatte", (E_DID)0x01003003);
                    this.CopySwapKeyer = new Devices.CopySwapKeyer("CopySwapKeyer", (E_DID)0x01002003);
                    this.CopySwapSource = new Devices.CopySwapSource("CopySwapSource", (E_DID)0x01004003);
                    this.CopySwapTimeline = new Devices.CopySwapTimeline("CopySwapTimeline", (E_DID)0x01006003);
                    this.CameraC2IP = new CameraC2IP("CameraC2IP", (E_DID)0x0100000D);
                    CamConfigEmem = new CameraConfigEMem("CameraConfigEmem", unchecked((E_DID)0x9D000000));

                    //aux clip store banks
                    this.AuxClipStoreChannel = new ObservableCollection<ObservableCollection<AuxBusClipStoreChannel[]>>();
                    // Aux i, channel k in suite j gets 0x9C000000 + (i - 1) + (j - 1) * 0x100000 +
                    // k * 0x100, e.g. aux 1 channel 3 in suite 2 gives 0x9C100300. Each bank is
                    // added to the outer collection before it is filled.
                    for (int j = 1; j <= 2; j++)//2 suite
                    {
                        ObservableCollection<AuxBusClipStoreChannel[]> bank = new ObservableCollection<AuxBusClipStoreChannel[]>();
                        AuxClipStoreChannel.Add(bank);
                        
                        for (int i = 1; i <= NumberOfAuxBusses; i++)
                        {
                            AuxBusClipStoreChannel[] per_suite = new AuxBusClipStoreChannel[4];
                           
                            for (int k = 1; k <= 4; k++)// 4 channels per route per suite
                            {
                                string name = $"Aux{i}CSChannel{k}Suite{j}";
                                per_suite[k-1] = new AuxBusClipStoreChannel(name, k, (E_DID)(0x9C000000 + i -1 + ((j - 1) * 0x100000) + k * 0x100));
                            }
                            bank.Add(per_suite);
                        }
                    }

                    // subscribe all after creation to avoid circular references
                    TimeLineSubscribeAll();

                    //KacheBack
                    KacheBacks = new ObservableCollection<KacheBack>();
                    // One per suite, built from the same suite DIDs as SystemConfig and
                    // SystemConfigSuite2.
                    KacheBacks.Add(new KacheBack("KacheBack Suite1", CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0)));
                    KacheBacks.Add(new KacheBack("KacheBack Suite2", CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite1)));
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException("in Frame.InitializeDevices", ex);
            }
        }
       
        /// <summary>
        /// Creates the CPL lists and registers most of them in ListCollection by LID. Some lists
        /// are subscribed here and others only registered. RouterDestinations and RMEMNameList live
        /// only in their properties. kLIDListSuiteDesiredDevices is registered three times with
        /// different DIDs. This method must run after ListCollection is created, and Reinitialize
        /// does not run it again.
        /// </summary>
        private void InitializeLists()
        {
            lock (lockObject)
            {
                // list installed software options
                ListSoftwareOpt opt = new ListSoftwareOpt(E_LID.kLIDSoftwareOptions, E_DID.kDIDSystemSwitcher1, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDSoftwareOptions, opt);
                opt.Subscribe();
                // Attached after Subscribe. When the list is ready the handler copies the clip
                // store input count from the first software option item.
                opt.ListReady += new EventHandler(SWOption_ListReady);

                RouterDestinations = new ListGeneralItem
                (
                    E_LID.kLIDDestinationName,
                    CPLHelper.EncodeDIDRouter(),
                    (ushort)2,
                    E_SubscribeFlags.kSubscribeFlagsContinuous
                );

                // Subscribed here, unlike RMEMNameList, which is only created.
                EDPMEMEMNameList = new ListEmemName(E_LID.kLIDMatPNames, CPLHelper.EncodeDIDME(eLogicalMEId.kBkDGnlk), E_SubscribeFlags.kSubscribeFlagsContinuous);
                EDPMEMEMNameList.Subscribe();

                RMEMNameList = new ListEmemName(E_LID.kLIDMatPNames, CPLHelper.EncodeDIDRouterSuite(eEMemLevel.kEMemLevelMasterPattern), E_SubscribeFlags.kSubscribeFlagsContinuous);

                // Registered but not subscribed here; its SystemConfig property is hooked below.
                ListPanelConnections panels = new ListPanelConnections(E_LID.kLIDPanelConnections, (E_DID)0x01000001, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDPanelConnections, panels);

                // The handler reacts to the first ImageStoreIP change on this SystemConfig object
                // and then removes itself.
                panels.SystemConfig.PropertyChanged += new PropertyChangedEventHandler(OnListPanelSystemConfigPropertyChanged);

                ListJob job = new ListJob(E_LID.kLIDJobs, CPLHelper.EncodeDIDImageStore(), E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDJobs, job);

                ListRouterExtDev devType = new ListRouterExtDev(E_LID.kLIDRoutableExternalDevices, CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0), E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDRoutableExternalDevices, devType);

                ListGeneralItem dest = new ListGeneralItem(E_LID.kLIDDestinationName, CPLHelper.EncodeDIDRouter(), E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDDestinationName, dest);

                ListUInt32 scalar = new ListUInt32(E_LID.kLIDListScalarSetting, CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0), 0, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListScalarSetting, scalar);


                // Uses the same fixed DID as MasterEMEMLevel in CreateTimeline.
                ListEmemName names = new ListEmemName(E_LID.kLIDMatPNames, (E_DID)0x35000001, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDMatPNames, names);
                names.Subscribe();

                // The first of three lists registered under kLIDListSuiteDesiredDevices; only this
                // one is subscribed here.
                ListSuiteDesiredDev desireList = new ListSuiteDesiredDev(E_LID.kLIDListSuiteDesiredDevices, CPLHelper.EncodeDIDSuitePreference(), 1, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListSuiteDesiredDevices, desireList);
                // Match
                desireList.Subscribe();

                //Match & Set
                MatchSetDefScalars = new ListSuiteDesiredDev(E_LID.kLIDListSuiteDesiredDevices, CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0), 0, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListSuiteDesiredDevices, MatchSetDefScalars);

                ListSuiteDesiredDev surfaceConfig = new ListSuiteDesiredDev(E_LID.kLIDListSuiteDesiredDevices, (E_DID)0x1B000000, 1, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListSuiteDesiredDevices, surfaceConfig);

                ListResourceAllocation resourceAlloc = new ListResourceAllocation(E_LID.kLIDListSuiteResourceAllocation, CPLHelper.EncodeDIDSuitePreference(), E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListSuiteResourceAllocation, resourceAlloc);

                // Registered with a count argument of 4 and not subscribed here.
                ListPhysicalResource phyResource = new ListPhysicalResource(E_LID.kLIDListPhysicalResource, E_DID.kDIDSystemSwitcher1, 4, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListPhysicalResource, phyResource);
                
                ListSrcAliasNames list_names = new ListSrcAliasNames(E_LID.kLIDListSourceAliasNames, (E_DID)0x641B0000, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                ListCollection.Add(E_LID.kLIDListSourceAliasNames, list_names);
                list_names.Subscribe();

                // Created here but registered only after the source adjust list is subscribed.
                ListSrcAliasSrcColors list_colors = new ListSrcAliasSrcColors(E_LID.kLIDListSourceAliasSourceColors, CPLHelper.EncodeDIDSurface(), E_SubscribeFlags.kSubscribeFlagsContinuous);
                

                ListSrcAdjust list_src = new ListSrcAdjust(E_LID.kLIDListSourceAdjust, (E_DID)0x1B000000, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                ListCollection.Add(E_LID.kLIDListSourceAdjust, list_src);
                list_src.Subscribe();
                ListCollection.Add(E_LID.kLIDListSourceAliasSourceColors, list_colors);


                // The next four lists take no constructor arguments and are only registered.
                ListCameraSource list_cs = new ListCameraSource();
                ListCollection.Add(E_LID.kLIDListCameraSource, list_cs);

                ListMacroName list_macro = new ListMacroName();
                ListCollection.Add(E_LID.kLIDListMacroName, list_macro);

                ListEngSource list_engsrc = new ListEngSource();
                ListCollection.Add(E_LID.kLIDListAuxBusMapping, list_engsrc);

                AcquireMEList me_list = new AcquireMEList();
                ListCollection.Add(E_LID.kLIDListAcquireME, me_list);

                ListDPM dpm_list = new ListDPM(E_LID.kLIDListDirectPlaybackDevice, CPLHelper.EncodeDIDSystemConfigSuite(SuiteIDType.kSuite0), 1, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListDirectPlaybackDevice, dpm_list);

                ListKeyChain kc_list = new ListKeyChain(E_LID.kLIDListKeyChain, CPLHelper.EncodeDIDSuitePreference(), E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListKeyChain, kc_list);

                ListBkdChain bc_list = new ListBkdChain(E_LID.kLIDListBkgdChain, CPLHelper.EncodeDIDSuitePreference(), E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListBkgdChain, bc_list);

                // Subscribed immediately after registration, like the software option, EMEM name
                // and alias name lists.
                ListNamePlus nameToSuite = new ListNamePlus(E_LID.kLIDListDestinationNameforSuites, CPLHelper.EncodeDIDRouter(), (ushort)3, E_SubscribeFlags.kSubscribeFlagsContinuous);
                ListCollection.Add(E_LID.kLIDListDestinationNameforSuites, nameToSuite);
                nameToSuite.Subscribe();
            }
        }

        /// <summary>
        /// The new ImageStoreDevices collection is filled before it is assigned, so the property
        /// goes straight from the old collection to the complete new one. The lock is released
        /// before InitializeDevices, which takes it again itself.
        /// </summary>
        void Reinitialize()
        {
            lock (lockObject)
            {
                ObservableCollection<ExternalDevice> imageStoreDevices = new ObservableCollection<ExternalDevice>();
                for (int i = 32 + 1; i <= 32 + NumberOfImageStorePair; i++)
                {
                    imageStoreDevices.Add(new ExternalDevice($"External Device {i}", i));
                }
                ImageStoreDevices = imageStoreDevices;
            }
            InitializeDevices();
        }

        /// <summary>
        /// Requires InitializeDevices to have built SystemNodes; if the collection is null, the
        /// foreach throws NullReferenceException.
        /// </summary>
        public void ResetSystemNodesStates()
        {
            foreach (var node in this.SystemNodes)
            {
                node.State.ResetState();
            }
        }

        #region Events Handler
        /// <summary>
        /// Forwards the still store IP at most once. The handler detaches after the first
        /// ImageStoreIP change and ignores changes of other names. If sender is not a SysConfig,
        /// config is null and the next access throws, which the catch logs.
        /// </summary>
        private void OnListPanelSystemConfigPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                ListPanelConnections.SysConfig config = sender as ListPanelConnections.SysConfig;
               
                if (e.PropertyName.Equals("ImageStoreIP"))
                {
                    if (StillStoreIPSet != null)
                    {
                        StillStoreIPSet(config.ImageStoreIP);
                    }

                    config.PropertyChanged -= OnListPanelSystemConfigPropertyChanged;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Reads the model from the DeviceProperty value and acts only when it differs from
        /// SystemModel, so repeated notifications of the same model do not rebuild anything.
        /// TVEPS3G and TVEPS3GMEKeyer get the smaller counts, other models the larger set.
        /// Exceptions are logged and rethrown to whoever raised PropertyChanged.
        /// </summary>
        protected void OnSystemModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                DeviceProperty sysModel = sender as DeviceProperty;
                // Enum.ToObject converts the numeric value without checking that it is a defined
                // model.
                E_SystemModel newModel = (E_SystemModel)Enum.ToObject(typeof(E_SystemModel), sysModel.Property);
                if (!SystemModel.Equals(newModel))
                {
                    this.SystemModel = newModel;
                    if (SystemModel == E_SystemModel.TVEPS3G || SystemModel == E_SystemModel.TVEPS3GMEKeyer)
                    {
                        NumberOfPhysicalOutputID = 48;
                        NumberOfImageStorePair = 3;
                        NumberOfBackground = 4;
                        NumberOfAuxBusses = 46;
                        NumberOfMatchDef = 16;
                        NumberOfSetDef = 8;
                        NumberOfMatchDefEMEM = 16;
                        NumberOfSetDefEMEM = 8;
                        NumberOfEDPMChannel = 4;
                        NumberOfBkgdBusPair = 2;
                        NumberOfMEKeyers = 4;
                        NumberOfGPIOutputPhysical = 32;
                        NumOfDynamicEngID = 96;
                        NumberOfEmemSubLevels = 30;
                    }
                    else
                    {
                        NumberOfPhysicalOutputID = 96;
                        NumberOfImageStorePair = 10;
                        NumberOfBackground = 6;
                        NumberOfAuxBusses = 96;
                        NumberOfMatchDef = 32;
                        NumberOfSetDef = 32;
                        NumberOfMatchDefEMEM = 32;
                        NumberOfSetDefEMEM = 32;
                        NumberOfEDPMChannel = 6;
                        NumberOfBkgdBusPair = 3;
                        NumberOfMEKeyers = 6;
                        NumberOfGPIOutputPhysical = 40;
                        NumOfDynamicEngID = 300;
                        NumberOfEmemSubLevels = 51;
                    }

                    // Reinitialize rebuilds ImageStoreDevices with the new NumberOfImageStorePair
                    // and reruns InitializeDevices. Other objects built in
                    // InitializeDevicesWithList keep their earlier instances. These are
                    // ExternalDevices, the still store inputs and outputs, and the timeline
                    // levels. The lists from InitializeLists are also kept.
                    Reinitialize();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Handles kPIDSystemFault only; other PIDs match no case and are ignored.
        /// </summary>
        void _subSystem_Receive(object sender, EventNameEventArgs e)
        {
            try
            {
                E_PID kPID = e.PID;

                switch (kPID)
                {
                    case E_PID.kPIDSystemFault:
                    {
                            if (SystemStatus != null)
                            {
                                // e.Value as string yields null for a value that is not a string,
                                // so subscribers can receive null.
                                SystemStatus(e.Value as string);
                            }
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
        /// Reads the list through Frame.Instance rather than this. If ItemList is not an
        /// ObservableCollection of SoftwareOptItem, the cast gives null and Count throws, which is
        /// logged. Only the first item's clip store input count is used, and an empty list leaves
        /// ClipStore unchanged.
        /// </summary>
        protected void SWOption_ListReady(object sender, EventArgs e)
        {
            try
            {
                var list = Frame.Instance.ListCollection.SoftwareOptions.ItemList as ObservableCollection<ListSoftwareOpt.SoftwareOptItem>;
                if (list.Count != 0)
                {
                    ClipStore.Instance.NumOfEnabledClipStore = list[0].NumClipStoreInputs;
                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot lead to invoking null.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #endregion

        #region timelines
        /// <summary>
        /// Every CreateKF call in the timeline code uses this keyframe list ID.
        /// </summary>
        private const E_LID KeyFrameListID = E_LID.LID_KEYFRAME_DATA;

        /// <summary>
        /// MasterEMEMLevel, Levels and EdpmLevels are null until CreateTimeline runs in
        /// InitializeDevicesWithList, and are not replaced afterwards.
        /// </summary>
        public MasterEMemLevel MasterEMEMLevel
        {
            get { return masterEMEM; }
        }
        public ObservableCollection<EMemLevel> Levels
        {
            get { return levels; }
        }

        public ObservableCollection<EMemLevel> EdpmLevels
        {
            get { return edpmLevels; }
        }

        /// <summary>
        /// Replaced with a new object each time TimeLineSubscribeAll runs. The Subscribe methods
        /// read it through Instance, so a value set from outside between runs is overwritten by the
        /// next build.
        /// </summary>
        public SubLevelParam SubLevelParam
        {
            get { return subLevelParam; }
            set { subLevelParam = value; }
        }

        public SubLevelEnableParam SubLevelEnableParam
        {
            get { return subLevelEnableParam; }
            set { subLevelEnableParam = value; }
        }

        public SubLevelDefineParam SubLevelDefineParam
        {
            get { return subLevelDefineParam; }
            set { subLevelDefineParam = value; }
        }

        /// <summary>
        /// Null until TimeLineSubscribeAll runs, then replaced on each build of InitializeDevices.
        /// </summary>
        public KFTimelineMgr KFTimelineMgr
        {
            get { return kfTimelineMgr; }
        }

        MasterEMemLevel masterEMEM;
        ObservableCollection<EMemLevel> levels;
        ObservableCollection<EMemLevel> edpmLevels;
        SubLevelParam subLevelParam;
        SubLevelEnableParam subLevelEnableParam;
        SubLevelDefineParam subLevelDefineParam;
        KFTimelineMgr kfTimelineMgr;

        /// <summary>
        /// Called from InitializeDevicesWithList, so Reinitialize keeps these objects. levels gets
        /// one EMemLevel per eEMemLevel value from kEMemLevelMasterPattern through kEMemLevel32,
        /// and edpmLevels gets two fixed levels with their own extra arguments.
        /// </summary>
        private void CreateTimeline()
        {
            masterEMEM = new MasterEMemLevel("MasterEMEMLevel", (E_DID)0x35000001);
            levels = new ObservableCollection<EMemLevel>();
            edpmLevels = new ObservableCollection<EMemLevel>();

            for (eEMemLevel i = eEMemLevel.kEMemLevelMasterPattern; i <= eEMemLevel.kEMemLevel32; i++)
            {
                E_DID did = (E_DID)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(eEMemLevel.kEMemLevelDefineMasterPattern, i);
                string name = string.Format("EMemLevel {0}", (int)i);
                EMemLevel level = new EMemLevel(name, did, (int)i);
                levels.Add(level);
            }

            edpmLevels.Add(new EMemLevel(string.Format("eDPMLevel 1"), (E_DID)0x34000051, 0, 5));
            edpmLevels.Add(new EMemLevel(string.Format("eDPMLevel 2"), (E_DID)0x340001E1, 1, 30));
        }


        /// <summary>
        /// Makes new param containers and a new keyframe manager, then fills them group by group.
        /// Because InitializeDevices calls this on every build, a model change gives brand new
        /// containers sized by the new counts. The containers must be assigned before the Subscribe
        /// methods run, since those reach them through Instance.
        /// </summary>
        private void TimeLineSubscribeAll()
        {
            subLevelParam = new SubLevelParam();
            subLevelEnableParam = new SubLevelEnableParam();
            subLevelDefineParam = new SubLevelDefineParam();
            kfTimelineMgr = new KFTimelineMgr();

            SubscribeAuxSubLevels();
            SubscribeGPIOutSubLevels();
            SubscribePBusSubLevels();
            SubscribeIStoreSubLevels();
            SubscribeExtDevSubLevels();
            SubscribeBkgdSubLevels();
            SubscribeMacroSubLevels();
            SubscribeRMEMSubLevels();
            SubscribeMatchDefSubLevels();
            SubscribeSetDefSubLevels();
            SubscribeCueSubLevels();
            SubscribeMEsSubLevels();
            SubscribeKeyersSubLevels();
            SubscribeWipeSubLevels();
            SubscribeBkgdBusSubLevels();
            SubscribePartitionSubLevels();
            SubscribeiDPMSubLevels();
            SubscribeKeyWipeSubLevels();
            SubscribeGlobelResizers();
            SubscribeKeyerResizers();
            SubscribeBkgdResizers();
        }

        /// <summary>
        /// For each aux index the method makes a sub-level param, its keyframe with continuous
        /// updates and an enable param. Define params follow for each level from 0 through the
        /// integer value of kEMemLevel32, covering 96 aux indices per level regardless of
        /// NumberOfAuxBusses. Instance must return this Frame for the params to land in the
        /// containers just created.
        /// </summary>
        private void SubscribeAuxSubLevels()
        {
            for (int i = 0; i < NumberOfAuxBusses; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelAuxBus);
                Instance.SubLevelParam.CreateParam(sl_did);

                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelAuxBus);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }

            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 96; i++)
                {
                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelAuxBus, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }

        }

        /// <summary>
        /// Same three-part pattern for 16 GPI output indices, with 16 define params per level.
        /// </summary>
        private void SubscribeGPIOutSubLevels()
        {
            for (int i = 0; i < 16; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelGPIOutput);
                Instance.SubLevelParam.CreateParam(sl_did);

                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelGPIOutput);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 16; i++)
                {
                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelGPIOutput, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// Eight PBus crosspoint indices, with eight define params per level.
        /// </summary>
        private void SubscribePBusSubLevels()
        {
            for (int i = 0; i < 8; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelPBusXPt);
                Instance.SubLevelParam.CreateParam(sl_did);

                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelPBusXPt);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 8; i++)
                {
                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelPBusXPt, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// Sub-level, keyframe and enable params follow NumberOfImageStorePair, so none are made
        /// before a model is known. Define params cover six input indices per level regardless of
        /// that count.
        /// </summary>
        private void SubscribeIStoreSubLevels()
        {
            for (int i = 0; i < NumberOfImageStorePair; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelInput);
                Instance.SubLevelParam.CreateParam(sl_did);

                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelInput);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }

            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 6; i++)
                {
                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelInput, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// Thirty-two external device indices, the same count as ExternalDevices, with 32 define
        /// params per level.
        /// </summary>
        private void SubscribeExtDevSubLevels()
        {
            for (int i = 0; i < 32; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelExtDevice);
                Instance.SubLevelParam.CreateParam(sl_did);

                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelExtDevice);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }

            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 32; i++)
                {
                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelExtDevice, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// Two background indices, the same count as BckgdGen, with two define params per level.
        /// </summary>
        private void SubscribeBkgdSubLevels()
        {
            for (int i = 0; i < 2; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgd);
                Instance.SubLevelParam.CreateParam(sl_did);

                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgd);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 2; i++)
                {
                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgd, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// A single macro sub-level at index 0, with one define param per level.
        /// </summary>
        private void SubscribeMacroSubLevels()
        {
            E_DID sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelMacro);
            Instance.SubLevelParam.CreateParam(sl_did);

            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

            E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelMacro);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {

                E_DID define_did = ListSubLevel.EncodeDefineEmenDID(0, (int)eTimelineObjectList.kDIDSubLevelMacro, iSuite);
                Instance.SubLevelDefineParam.CreateParam(define_did);

            }
        }

        /// <summary>
        /// Router group, with the same single-index layout as the macro group.
        /// </summary>
        private void SubscribeRMEMSubLevels()
        {
            E_DID sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelRouter);
            Instance.SubLevelParam.CreateParam(sl_did);

            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

            E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelRouter);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {

                E_DID define_did = ListSubLevel.EncodeDefineEmenDID(0, (int)eTimelineObjectList.kDIDSubLevelRouter, iSuite);
                Instance.SubLevelDefineParam.CreateParam(define_did);
            }
        }

        /// <summary>
        /// The sub-level DID comes from the encoder with kMatchDefEmem rather than from
        /// EncodeSubLevelDID. Enable params are made for 16 indices and define params for 8 indices
        /// per level.
        /// </summary>
        private void SubscribeMatchDefSubLevels()
        {
            E_DID sl_did = (E_DID)CPLDeviceIdEncoder.Encode(eMatchDefEmem.kMatchDefEmem, eEMemLevel.kEMemLevelDefineMasterPattern);
            Instance.SubLevelParam.CreateParam(sl_did);

            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

            for (int i = 0; i < 16; i++)
            {

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelMatchDef);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }


            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 8; i++)
                {

                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelMatchDef, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// Like the match definition group, using kSetDefEmem, with 8 enable params and 8 define
        /// params per level.
        /// </summary>
        private void SubscribeSetDefSubLevels()
        {
            E_DID sl_did = (E_DID)CPLDeviceIdEncoder.Encode(eSetDefEmem.kSetDefEmem, eEMemLevel.kEMemLevelDefineMasterPattern);
            Instance.SubLevelParam.CreateParam(sl_did);

            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

            for (int i = 0; i < 8; i++)
            {

                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelSetDef);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }


            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {
                for (int i = 0; i < 8; i++)
                {

                    E_DID define_did = ListSubLevel.EncodeDefineEmenDID(i, (int)eTimelineObjectList.kDIDSubLevelSetDef, iSuite);
                    Instance.SubLevelDefineParam.CreateParam(define_did);
                }
            }
        }

        /// <summary>
        /// A single cue sub-level at index 0, with one define param per level.
        /// </summary>
        private void SubscribeCueSubLevels()
        {
            E_DID sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelCue);
            Instance.SubLevelParam.CreateParam(sl_did);

            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);

            E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelCue);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

            for (int iSuite = 0; iSuite <= (int)eEMemLevel.kEMemLevel32; iSuite++)
            {

                E_DID define_did = ListSubLevel.EncodeDefineEmenDID(0, (int)eTimelineObjectList.kDIDSubLevelCue, iSuite);
                Instance.SubLevelDefineParam.CreateParam(define_did);
            }
        }

        /// <summary>
        /// Five kinds of sub-level, all at index 0, each getting a param, a keyframe and an enable
        /// param; this group makes no define params.
        /// </summary>
        private void SubscribeMEsSubLevels()
        {
            E_DID sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelME);
            Instance.SubLevelParam.CreateParam(sl_did);
            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
            E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelME);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

            sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelPartition);
            Instance.SubLevelParam.CreateParam(sl_did);
            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
            slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelPartition);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);


            sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelSrcAdjust);
            Instance.SubLevelParam.CreateParam(sl_did);
            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
            slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelSrcAdjust);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

            sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelDPM);
            Instance.SubLevelParam.CreateParam(sl_did);
            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
            slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelDPM);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

            sl_did = CPLHelper.EncodeSubLevelDID(0, (int)eTimelineObjectList.kDIDSubLevelMESettings);
            Instance.SubLevelParam.CreateParam(sl_did);
            kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
            slenable_did = CPLHelper.EncodeSubLevelEnableDID(0, (int)eTimelineObjectList.kDIDSubLevelMESettings);
            Instance.SubLevelEnableParam.CreateParam(slenable_did);

        }

        /// <summary>
        /// Indices 0 to 5, six in all, each with ten kinds covering transition, DSK and their
        /// border variants; no define params are made.
        /// </summary>
        private void SubscribeKeyersSubLevels()
        {
            for (int i = 0; i <= 5; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelTransition);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelTransition);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelDSK);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelDSK);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorder);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorder);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderChoke);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderChoke);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderShadow);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderShadow);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderSoftness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderSoftness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderHardness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKBorderHardness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelTransitionBorder);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelTransitionBorder);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelTransitionBorderSoftness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelTransitionBorderSoftness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelTransitionBorderHardness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelTransitionBorderHardness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 to 3, each with the wipe sub-level and four 2D wipe kinds.
        /// </summary>
        private void SubscribeWipeSubLevels()
        {
            for (int i = 0; i <= 3; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelWipe);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelWipe);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);


                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelWipeWidth);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelWipeWidth);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelWipeSoftness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelWipeSoftness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelWipeHardness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelWipeHardness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelWipePosition);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelWipePosition);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Runs NumberOfBkgdBusPair times: 0 before a model is known, 2 or 3 after. Each pair gets
        /// ten colour-related kinds.
        /// </summary>
        private void SubscribeBkgdBusSubLevels()
        {
            for (int i = 0; i < NumberOfBkgdBusPair; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgdBusPair);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgdBusPair);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColor);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColor);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorHue);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorHue);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorSaturation);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorSaturation);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorLuma);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorLuma);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceLiftColorHue);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceLiftColorHue);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceLiftColorLuma);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceLiftColorLuma);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceGammaColorHue);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceGammaColorHue);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceGammaColorLuma);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceGammaColorLuma);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceGainColorHue);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdBusPairColorKeyBalanceGainColorHue);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 and 1, each with primary and secondary partition kinds and three resized
        /// kinds.
        /// </summary>
        private void SubscribePartitionSubLevels()
        {
            for (int i = 0; i <= 1; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelPartitionPrimary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelPartitionPrimary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelPartitionSecondary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelPartitionSecondary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelMEResized);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelMEResized);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizedCenter);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizedCenter);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizedRotation);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizedRotation);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 to 9, ten in all, each with five primary and secondary kinds.
        /// </summary>
        private void SubscribeiDPMSubLevels()
        {
            for (int i = 0; i <= 9; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelEDPMPrimary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelEDPMPrimary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelEDPMPrimary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelEDPMPrimary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelEDPMSecondary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelEDPMSecondary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelEDPMSecondary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelEDPMSecondary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelEDPMPrimary);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelEDPMPrimary);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 and 1, each with five resize kinds.
        /// </summary>
        private void SubscribeGlobelResizers()
        {
            for (int i = 0; i <= 1; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelMEResize);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelMEResize);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeCenter);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeCenter);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeCenter3D);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeCenter3D);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeRotation);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeRotation);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeRotation3D);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelMEResizeRotation3D);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 to 5, each with transition and DSK resize kinds.
        /// </summary>
        private void SubscribeKeyerResizers()
        {
            for (int i = 0; i <= 5; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelTransitionResize);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelTransitionResize);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelDSKResize);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelDSKResize);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelDSKResizeCenter);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelDSKResizeCenter);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelDSKResizeRotation);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelDSKResizeRotation);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelDSKResizeRotation3D);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelDSKResizeRotation3D);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 to 3, each with five background resize kinds.
        /// </summary>
        private void SubscribeBkgdResizers()
        {
            for (int i = 0; i <= 3; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgdResize);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelBkgdResize);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeCenter);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeCenter);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeCenter3D);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeCenter3D);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeRotation);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeRotation);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeRotation3D);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k3DSubLevelBkgdResizeRotation3D);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        /// <summary>
        /// Indices 0 to 3, the same shape as SubscribeWipeSubLevels but for the DSK wipe kinds.
        /// </summary>
        private void SubscribeKeyWipeSubLevels()
        {
            for (int i = 0; i <= 3; i++)
            {
                E_DID sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.kDIDSubLevelDSKWipe);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                E_DID slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.kDIDSubLevelDSKWipe);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);


                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipeWidth);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipeWidth);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipeSoftness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipeSoftness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipeHardness);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipeHardness);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);

                sl_did = CPLHelper.EncodeSubLevelDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipePosition);
                Instance.SubLevelParam.CreateParam(sl_did);
                kfTimelineMgr.CreateKF(KeyFrameListID, sl_did, E_SubscribeFlags.kSubscribeFlagsContinuousWithUpdates);
                slenable_did = CPLHelper.EncodeSubLevelEnableDID(i, (int)eTimelineObjectList.k2DSubLevelDSKWipePosition);
                Instance.SubLevelEnableParam.CreateParam(slenable_did);
            }
        }

        #endregion
                

        /// <summary>
        /// Tears down in this order: substitution table unsubscribes, the KSP manager, the pump
        /// threads of each external device, then the CPL provider, so the provider is still open
        /// while the earlier steps run. A design mode Frame skips all of it. ExternalDevices must
        /// already be built, since the foreach does not check for null.
        /// </summary>
        public void Close()
        {
            if (!_isInDesignMode)
            {
                // MultipleBusLink is null after InitializeForKSP, so this loop is skipped on that
                // path.
                if (MultipleBusLink != null)
                    for (int i = 0; i < MultipleBusLink.MultipleBusLinkingList.SubstitutionTableListArray.Length;i++)
                    {
                        MultipleBusLink.MultipleBusLinkingList.SubstitutionTableListArray[i].Unsubscribe();
                    }

                if (KSPCplManager != null)
                {
                    KSPCplManager.Deinitialise();
                }

                foreach (ExternalDevice dev in ExternalDevices)
                {
                    dev.Extra.Clips.StopPumpThread();
                    dev.Extra.Events.StopPumpThread();

                }
                CPLProvider.Instance.Close();
            }
           
        }

        
    }
}
