/*
 * Groups panel parameter IDs into static classes, one per property group, where each member is a
 * const alias of an E_PID value from CplClient. Most aliases repeat the enum member's name, but
 * some rename it: SystemNode members, FrameName, ImageStoreName, Color, and the Tally groups,
 * which drop their prefix. The same E_PID value can appear in several groups; VideoFrameRate, for
 * example, appears in Sys and SystemSwitcher. Because the members are const, their values are
 * compiled into each caller, so any code that reads a changed member has to be rebuilt.
 */
using CplClient;

namespace Devices
{
    /// <summary>
    /// Parameter IDs of the Surface_Global properties.
    /// </summary>
    public static class SurfaceGlobalProperties
    {
        /// <summary>
        /// The single member of its group, with the same name as its E_PID member.
        /// </summary>
        public const E_PID WhatSurfaceAmI = E_PID.WhatSurfaceAmI;
    }

    /// <summary>
    /// Parameter IDs of the SurfacePanelStripeMEBus properties.
    /// </summary>
    public static class SurfacePanelStripeMEBusProperties
    {
        /// <summary>
        /// Renames E_PID.Panel_Button_Color, so callers refer to it as
        /// SurfacePanelStripeMEBusProperties.Color.
        /// </summary>
        public const E_PID Color = E_PID.Panel_Button_Color;
    }

    /// <summary>
    /// Parameter IDs of the Sys properties.
    /// </summary>
    public static class SysProperties
    {
        /// <summary>
        /// Acquired IDs exist as Suite1/Suite2 pairs for the CK, TE, IDPM and EDPM pools. Used IDs
        /// below exist only for CK, TE and EDPM.
        /// </summary>
        public const E_PID SysStatePoolCKAcquiredSuite1 = E_PID.SysStatePoolCKAcquiredSuite1;
        public const E_PID SysStatePoolCKAcquiredSuite2 = E_PID.SysStatePoolCKAcquiredSuite2;
        public const E_PID SysStatePoolTEAcquiredSuite1 = E_PID.SysStatePoolTEAcquiredSuite1;
        public const E_PID SysStatePoolTEAcquiredSuite2 = E_PID.SysStatePoolTEAcquiredSuite2;
        public const E_PID SysStatePoolIDPMAcquiredSuite1 = E_PID.SysStatePoolIDPMAcquiredSuite1;
        public const E_PID SysStatePoolIDPMAcquiredSuite2 = E_PID.SysStatePoolIDPMAcquiredSuite2;
        public const E_PID SysStatePoolEDPMAcquiredSuite1 = E_PID.SysStatePoolEDPMAcquiredSuite1;
        public const E_PID SysStatePoolEDPMAcquiredSuite2 = E_PID.SysStatePoolEDPMAcquiredSuite2;
        public const E_PID SysStatePoolCKUsedSuite1 = E_PID.SysStatePoolCKUsedSuite1;
        public const E_PID SysStatePoolCKUsedSuite2 = E_PID.SysStatePoolCKUsedSuite2;
        public const E_PID SysStatePoolTEUsedSuite1 = E_PID.SysStatePoolTEUsedSuite1;
        public const E_PID SysStatePoolTEUsedSuite2 = E_PID.SysStatePoolTEUsedSuite2;
        public const E_PID SysStatePoolEDPMUsedSuite1 = E_PID.SysStatePoolEDPMUsedSuite1;
        public const E_PID SysStatePoolEDPMUsedSuite2 = E_PID.SysStatePoolEDPMUsedSuite2;
        /// <summary>
        /// SuiteAssignStatus appears only in this group.
        /// </summary>
        public const E_PID SuiteAssignStatus = E_PID.SuiteAssignStatus;
        /// <summary>
        /// These four video IDs hold the same values as the members with the same names in
        /// SystemSwitcherProperties, so they compare equal.
        /// </summary>
        public const E_PID VideoImageResolution = E_PID.VideoImageResolution;
        public const E_PID VideoFrameRate = E_PID.VideoFrameRate;
        public const E_PID VideoInterlace = E_PID.VideoInterlace;
        public const E_PID HDPixelRate = E_PID.HDPixelRate;
        /// <summary>
        /// The same three diagnostic IDs are also declared in SystemConfigProperties and
        /// SystemSwitcherProperties. A switch that used, for example, Sys and SystemSwitcher
        /// DiagnosticTimingAnalyzer as separate case labels would not compile, because the labels
        /// would be duplicate constants.
        /// </summary>
        public const E_PID DiagnosticHorizontalOffset = E_PID.DiagnosticHorizontalOffset;
        public const E_PID DiagnosticVerticalOffset = E_PID.DiagnosticVerticalOffset;
        public const E_PID DiagnosticTimingAnalyzer = E_PID.DiagnosticTimingAnalyzer;
    }

    /// <summary>
    /// Parameter IDs of the SysResourceMgr properties.
    /// </summary>
    public static class SysResourceMgrProperties
    {
        /// <summary>
        /// Availability IDs for the CK and TE pools, as counterparts of the Acquired and Used pairs
        /// in SysProperties.
        /// </summary>
        public const E_PID SysStatePoolCKAvail = E_PID.SysStatePoolCKAvail;
        public const E_PID SysStatePoolTEAvail = E_PID.SysStatePoolTEAvail;
    }

    /// <summary>
    /// Parameter IDs of the Sys_Global properties.
    /// </summary>
    public static class Sys_GlobalProperties
    {
        /// <summary>
        /// Presence flags for four physical MEs and one physical EDPM.
        /// </summary>
        public const E_PID PhysicalME1Present = E_PID.PhysicalME1Present;
        public const E_PID PhysicalME2Present = E_PID.PhysicalME2Present;
        public const E_PID PhysicalME3Present = E_PID.PhysicalME3Present;
        public const E_PID PhysicalME4Present = E_PID.PhysicalME4Present;
        public const E_PID PhysicalEDPM1Present = E_PID.PhysicalEDPM1Present;
        public const E_PID SystemActiveEDPMs = E_PID.SystemActiveEDPMs;
        /// <summary>
        /// Logical EDPM acquisition is a separate E_PID member from
        /// SysStatePoolEDPMAcquiredSuite1/2 and from SystemSwitcher_Global EDPMAcquiredSuite1/2.
        /// </summary>
        public const E_PID LogicalEDPMAcquiredSuite1 = E_PID.LogicalEDPMAcquiredSuite1;
        public const E_PID LogicalEDPMAcquiredSuite2 = E_PID.LogicalEDPMAcquiredSuite2;
        public const E_PID MultiPvwOptionAvailable = E_PID.MultiPvwOptionAvailable;
    }

    /// <summary>
    /// Parameter IDs of the SystemConfig properties.
    /// </summary>
    public static class SystemConfigProperties
    {
        /// <summary>
        /// ServerControlEnable, MultiSuiteOn, EICLoginRestrictedAccessOn and ClipStoreIPAddress
        /// also appear in SystemConfig_GlobalProperties with the same values.
        /// </summary>
        public const E_PID ServerControlEnable = E_PID.ServerControlEnable;
        public const E_PID MultiSuiteOn = E_PID.MultiSuiteOn;
        /// <summary>
        /// FrameName and ImageStoreName rename the PID_MPE_SYSTEM_CONFIG_UNIT_NAME and
        /// PID_MPE_SYSTEM_CONFIG_STORE_NAME members.
        /// </summary>
        public const E_PID FrameName = E_PID.PID_MPE_SYSTEM_CONFIG_UNIT_NAME;
        public const E_PID ImageStoreName = E_PID.PID_MPE_SYSTEM_CONFIG_STORE_NAME;
        /// <summary>
        /// SuiteName is declared here, in SystemConfigSuite1Properties and in
        /// SystemConfig_GlobalProperties, and all three hold E_PID.SuiteName.
        /// </summary>
        public const E_PID SuiteName = E_PID.SuiteName;
        /// <summary>
        /// Top and bottom signal IDs for two test patterns, the second marked by the 2 in its name.
        /// </summary>
        public const E_PID TestPatternTopSignal = E_PID.TestPatternTopSignal;
        public const E_PID TestPatternBottomSignal = E_PID.TestPatternBottomSignal;
        public const E_PID TestPattern2TopSignal = E_PID.TestPattern2TopSignal;
        public const E_PID TestPattern2BottomSignal = E_PID.TestPattern2BottomSignal;
        public const E_PID EICLoginRestrictedAccessOn = E_PID.EICLoginRestrictedAccessOn;
        /// <summary>
        /// Reference offsets are E_PID members separate from the diagnostic offsets further down.
        /// </summary>
        public const E_PID ReferenceHorizontalOffset = E_PID.ReferenceHorizontalOffset;
        public const E_PID ReferenceVerticalOffset = E_PID.ReferenceVerticalOffset;
        public const E_PID ReferenceInputNumber = E_PID.ReferenceInputNumber;
        public const E_PID AnalyzerSourceInputNumber = E_PID.AnalyzerSourceInputNumber;
        public const E_PID ForcedVideoScan = E_PID.ForcedVideoScan;
        public const E_PID ReferenceInput = E_PID.ReferenceInput;
        public const E_PID DiagnosticHorizontalOffset = E_PID.DiagnosticHorizontalOffset;
        public const E_PID DiagnosticVerticalOffset = E_PID.DiagnosticVerticalOffset;
        public const E_PID DiagnosticTimingAnalyzer = E_PID.DiagnosticTimingAnalyzer;
        public const E_PID Definition = E_PID.Definition;
        /// <summary>
        /// PanelName is a separate member from SystemFrameProperties.NetworkConfigPanelName.
        /// </summary>
        public const E_PID PanelName = E_PID.PanelName;
        /// <summary>
        /// Engine source and alias counts each come as a Configurable and a Fixed ID.
        /// </summary>
        public const E_PID NumberOfEngSrcConfigurable = E_PID.NumberOfEngSrcConfigurable;
        public const E_PID NumberOfEngSrcFixed = E_PID.NumberOfEngSrcFixed;
        public const E_PID NumberOfAliasesConfigurable = E_PID.NumberOfAliasesConfigurable;
        public const E_PID NumberOfAliasesFixed = E_PID.NumberOfAliasesFixed;
        public const E_PID NumberOfAuxBuses = E_PID.NumberOfAuxBuses;
        /// <summary>
        /// Image store block counts per suite, the unacquired count and the total count.
        /// </summary>
        public const E_PID NumberOfImageStoreSuite1BlocksAquired = E_PID.NumberOfImageStoreSuite1BlocksAquired;
        public const E_PID NumberOfImageStoreSuite2BlocksAquired = E_PID.NumberOfImageStoreSuite2BlocksAquired;
        public const E_PID NumberOfImageStoreMemoryBlockUnAcquired = E_PID.NumberOfImageStoreMemoryBlockUnAcquired;
        public const E_PID NumberOfImageStoreMemoryBlocks = E_PID.NumberOfImageStoreMemoryBlocks;
        public const E_PID NumberOfImageStoreInput = E_PID.NumberOfImageStoreInput;
        public const E_PID NumberOfImageStoreOuput = E_PID.NumberOfImageStoreOuput;
        public const E_PID ImageStoreMaxClipLength = E_PID.ImageStoreMaxClipLength;
        public const E_PID VideoAspect = E_PID.VideoAspect;
        public const E_PID VideoMatteGenLimiter = E_PID.VideoMatteGenLimiter;
        public const E_PID VideoSettingsSelectAncDataOn = E_PID.VideoSettingsSelectAncDataOn;
        public const E_PID VideoFieldDominance = E_PID.VideoFieldDominance;
        /// <summary>
        /// Crop positions come in two sets of four edges, one with the 16by9 suffix and one
        /// without.
        /// </summary>
        public const E_PID ProductionCropTopPos16by9 = E_PID.ProductionCropTopPos16by9;
        public const E_PID ProductionCropBottomPos16by9 = E_PID.ProductionCropBottomPos16by9;
        public const E_PID ProductionCropRightPos16by9 = E_PID.ProductionCropRightPos16by9;
        public const E_PID ProductionCropLeftPos16by9 = E_PID.ProductionCropLeftPos16by9;
        public const E_PID ProductionCropTopPos = E_PID.ProductionCropTopPos;
        public const E_PID ProductionCropBottomPos = E_PID.ProductionCropBottomPos;
        public const E_PID ProductionCropRightPos = E_PID.ProductionCropRightPos;
        public const E_PID ProductionCropLeftPos = E_PID.ProductionCropLeftPos;
        public const E_PID FrameVideoMode = E_PID.FrameVideoMode;
        public const E_PID SyncVideoMode = E_PID.SyncVideoMode;
        public const E_PID SyncMatchedToVideo = E_PID.SyncMatchedToVideo;
        public const E_PID C2ipGatewayAddress = E_PID.C2ipGatewayAddress;
        public const E_PID C2ipGatewayEnable = E_PID.C2ipGatewayEnable;
        /// <summary>
        /// The clip store IDs sit in this group alongside ClipStoreOnlineStatus in
        /// SystemSrcMachinePoolProperties.
        /// </summary>
        public const E_PID ClipStoreIPAddress = E_PID.ClipStoreIPAddress;
        public const E_PID ClipStoreInputLineRate = E_PID.ClipStoreInputLineRate;
        public const E_PID ClipStoreInputAspectRatio = E_PID.ClipStoreInputAspectRatio;
        public const E_PID ClipStoreTimecodeSource = E_PID.ClipStoreTimecodeSource;
        public const E_PID ClipStoreRecMode = E_PID.ClipStoreRecMode;
    }

    /// <summary>
    /// Parameter IDs of the system config suite properties (read by SystemConfigSuite2 on its own DID).
    /// </summary>
    public static class SystemConfigSuite1Properties
    {
        /// <summary>
        /// Holds the same value as SystemConfigProperties.SuiteName and
        /// SystemConfig_GlobalProperties.SuiteName.
        /// </summary>
        public const E_PID SuiteName = E_PID.SuiteName;
    }

    /// <summary>
    /// Parameter IDs of the SystemConfig_Global properties.
    /// </summary>
    public static class SystemConfig_GlobalProperties
    {
        public const E_PID MultiSuiteOn = E_PID.MultiSuiteOn;
        public const E_PID SuiteName = E_PID.SuiteName;
        /// <summary>
        /// SuiteDefinitionChangeCount is declared only in this group.
        /// </summary>
        public const E_PID SuiteDefinitionChangeCount = E_PID.SuiteDefinitionChangeCount;
        public const E_PID EICLoginRestrictedAccessOn = E_PID.EICLoginRestrictedAccessOn;
        public const E_PID ServerControlEnable = E_PID.ServerControlEnable;
        public const E_PID ClipStoreIPAddress = E_PID.ClipStoreIPAddress;
    }

    /// <summary>
    /// Parameter IDs of the SystemFileOpsManager_Global properties.
    /// </summary>
    public static class SystemFileOpsManager_GlobalProperties
    {
        /// <summary>
        /// Frame status and storage IDs from the file operations group.
        /// </summary>
        public const E_PID SwitcherFullyOperational = E_PID.SwitcherFullyOperational;
        public const E_PID FrameCDriveFreeSpace = E_PID.FrameCDriveFreeSpace;
        public const E_PID DiskOperationMemoryStatus = E_PID.DiskOperationMemoryStatus;
    }

    /// <summary>
    /// Parameter IDs of the SystemFrame properties.
    /// </summary>
    public static class SystemFrameProperties
    {
        /// <summary>
        /// A separate member from SystemConfigProperties.PanelName.
        /// </summary>
        public const E_PID NetworkConfigPanelName = E_PID.NetworkConfigPanelName;
    }

    /// <summary>
    /// Parameter IDs of the SystemNode properties.
    /// </summary>
    public static class SystemNodeProperties
    {
        /// <summary>
        /// Every member of this group renames a PID_MPE_SYSTEM_NODE_ member; StartPort and EndPort
        /// are two separate IDs rather than one range value.
        /// </summary>
        public const E_PID NodeName = E_PID.PID_MPE_SYSTEM_NODE_NAME;
        public const E_PID SuiteNumber = E_PID.PID_MPE_SYSTEM_NODE_SUITE_NO;
        public const E_PID ControlSurfaceNumber = E_PID.PID_MPE_SYSTEM_NODE_CS_NO;
        public const E_PID StartPort = E_PID.PID_MPE_SYSTEM_NODE_START_PORT;
        public const E_PID EndPort = E_PID.PID_MPE_SYSTEM_NODE_END_PORT;
        public const E_PID IPAddress = E_PID.PID_MPE_SYSTEM_NODE_IP;
    }

    /// <summary>
    /// Parameter IDs of the SystemResourceMgr properties.
    /// </summary>
    public static class SystemResourceMgrProperties
    {
        /// <summary>
        /// The only member of its group.
        /// </summary>
        public const E_PID FrameMemoryAvail = E_PID.FrameMemoryAvail;
    }

    /// <summary>
    /// Parameter IDs of the SystemSourceMachinePool properties.
    /// </summary>
    public static class SystemSrcMachinePoolProperties
    {
        /// <summary>
        /// The only member of its group.
        /// </summary>
        public const E_PID ClipStoreOnlineStatus = E_PID.ClipStoreOnlineStatus;
    }

    /// <summary>
    /// Parameter IDs of the SystemSwitcher properties.
    /// </summary>
    public static class SystemSwitcherProperties
    {
        public const E_PID VideoImageResolution = E_PID.VideoImageResolution;
        public const E_PID VideoFrameRate = E_PID.VideoFrameRate;
        public const E_PID VideoInterlace = E_PID.VideoInterlace;
        public const E_PID HDPixelRate = E_PID.HDPixelRate;
        /// <summary>
        /// The IDPM pool license and used counts are E_PID members separate from the per-suite IDPM
        /// acquisition IDs.
        /// </summary>
        public const E_PID IDPMPoolLicenses = E_PID.IDPMPoolLicenses;
        public const E_PID IDPMPoolUsed = E_PID.IDPMPoolUsed;
        /// <summary>
        /// The reference signal's presence and lock are two separate IDs.
        /// </summary>
        public const E_PID IsRefSignalPresent = E_PID.IsRefSignalPresent;
        public const E_PID IsRefSignalLocked = E_PID.IsRefSignalLocked;
        public const E_PID DiagnosticHorizontalOffset = E_PID.DiagnosticHorizontalOffset;
        public const E_PID DiagnosticVerticalOffset = E_PID.DiagnosticVerticalOffset;
        public const E_PID DiagnosticTimingAnalyzer = E_PID.DiagnosticTimingAnalyzer;
    }

    /// <summary>
    /// Parameter IDs of the SystemSwitcher_Global properties.
    /// </summary>
    public static class SystemSwitcher_GlobalProperties
    {
        public const E_PID SystemModel = E_PID.SystemModel;
        /// <summary>
        /// Per-suite IDPM and EDPM acquisition IDs in the global switcher group.
        /// </summary>
        public const E_PID IDPMAcquiredSuite1 = E_PID.IDPMAcquiredSuite1;
        public const E_PID IDPMAcquiredSuite2 = E_PID.IDPMAcquiredSuite2;
        public const E_PID EDPMAcquiredSuite1 = E_PID.EDPMAcquiredSuite1;
        public const E_PID EDPMAcquiredSuite2 = E_PID.EDPMAcquiredSuite2;
    }

    /// <summary>
    /// Parameter IDs of the TallyCalc properties.
    /// </summary>
    public static class TallyCalcProperties
    {
        /// <summary>
        /// Each member drops the TallyCalc prefix from its E_PID name, so that
        /// TallyCalcProperties.CalcOn equals E_PID.TallyCalcCalcOn.
        /// </summary>
        public const E_PID CalcType = E_PID.TallyCalcCalcType;
        public const E_PID METype = E_PID.TallyCalcMEType;
        public const E_PID CalcLevel = E_PID.TallyCalcCalcLevel;
        public const E_PID CalcName = E_PID.TallyCalcCalcName;
        public const E_PID Aux = E_PID.TallyCalcAux;
        public const E_PID AuxOutput = E_PID.TallyCalcAuxOutput;
        public const E_PID MEBus = E_PID.TallyCalcMEBus;
        public const E_PID MEOutput = E_PID.TallyCalcMEOutput;
        public const E_PID SuiteID = E_PID.TallyCalcSuiteID;
        /// <summary>
        /// Tally contribution IDs for ME, Aux, ME lap, DSK and DSK lap, with bus-iso variants for
        /// ME, Aux and DSK.
        /// </summary>
        public const E_PID METallyTrib = E_PID.TallyCalcMETallyTrib;
        public const E_PID AuxTallyTrib = E_PID.TallyCalcAuxTallyTrib;
        public const E_PID MELapTallyTrib = E_PID.TallyCalcMELapTallyTrib;
        public const E_PID BusIsoMETallyTrib = E_PID.TallyCalcBusIsoMETallyTrib;
        public const E_PID CalcOn = E_PID.TallyCalcCalcOn;
        public const E_PID BusIsoAuxTallyTrib = E_PID.TallyCalcBusIsoAuxTallyTrib;
        public const E_PID DSKTallyTrib = E_PID.TallyCalcDSKTallyTrib;
        public const E_PID DSKLapTallyTrib = E_PID.TallyCalcDSKLapTallyTrib;
        public const E_PID BusIsoDSKTallyTrib = E_PID.TallyCalcBusIsoDSKTallyTrib;
    }

    /// <summary>
    /// Parameter IDs of the Tally properties.
    /// </summary>
    public static class TallyProperties
    {
        /// <summary>
        /// The serial port settings drop the Tally prefix from their E_PID names.
        /// </summary>
        public const E_PID SerialPortNum = E_PID.TallySerialPortNum;
        public const E_PID SerialPortParity = E_PID.TallySerialPortParity;
        public const E_PID SerialPortBaudrate = E_PID.TallySerialPortBaudrate;
    }

    /// <summary>
    /// Parameter IDs of the TallyRelayBlk properties.
    /// </summary>
    public static class TallyRelayBlkProperties
    {
        /// <summary>
        /// These members drop the TallyRelayBlk prefix; the board status IDs cover boards 1 and 2.
        /// </summary>
        public const E_PID CalculationContrib = E_PID.TallyRelayBlkCalculationContrib;
        public const E_PID RelayNum = E_PID.TallyRelayBlkRelayNum;
        public const E_PID RelayBoard1Status = E_PID.TallyRelayBlkRelayBoard1Status;
        public const E_PID RelayBoard2Status = E_PID.TallyRelayBlkRelayBoard2Status;
    }
}
