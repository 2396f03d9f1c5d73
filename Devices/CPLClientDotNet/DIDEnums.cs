// The parts that CPLDeviceIdEncoder packs into a device ID (DID). The values are this project's own;
// where the code decodes a part (CPLHelper, CPLClient.GetChannelID) or loops over a range, the value
// follows that code. Names reached only from Frame.cs (through its DIDEnums import) are in the
// DIDEnums namespace; all others are in Devices.CPLClientDotNet.
using CplClient;

namespace Devices.CPLClientDotNet
{
    public enum AuxVideoVideoKeyBusIDType
    {
        eImageStore = 0,
    }

    public enum BkgdBusPairIDType
    {
    }

    /// <summary>
    /// Backgrounds below iBankA get picture manipulation and a resizer (Bkgd.cs).
    /// </summary>
    public enum BkgdIDType
    {
        PrimaryBackground = 0,
        iBankA = 4,
    }

    public enum BusIDType
    {
        eCut = 0,
        eFill = 1,
        eVideo = 2,
    }

    public enum ColorIDType
    {
    }

    /// <summary>
    /// SystemManager subscribes one mapping per button from Row0Col0 to Row1Col6 and reads the
    /// button back from bits 8-11 of the DID, so these stay below 16.
    /// </summary>
    public enum eAuxBusDelegationButton
    {
        Row0Col0 = 0,
        kAuxBusDelegButton1 = 1,
        Row1Col6 = 13,
    }

    public enum eAuxBusDelegSection
    {
        kAuxBusDelegMap = 0,
        eSrcIdMapping = 1,
    }

    public enum eBus
    {
    }

    public enum eBusLinkingBusType
    {
        kBusLinkingBusTypeSource = 0,
    }

    public enum eCameraID
    {
    }

    public enum eCopySwapObjID
    {
        kCopySwapObj = 0,
        GLOBAL_COMPONENT = 15,
    }

    public enum eCtrlSurface
    {
        CtrlSurface = 0,
        kCtrlSurface1 = 1,
    }

    public enum eDualKeyWipeID
    {
        Dual1 = 0,
    }

    /// <summary>
    /// EMEM level of a DID. The master pattern is level 0 and the numbered levels run from 1 to 32
    /// (Frame loops from kEMemLevelMasterPattern to kEMemLevel32); EMEMLEVEL1 is level 1, the level
    /// the sub-level encoders use. The named special levels lie above the numbered ones and all
    /// values fit in one byte.
    /// </summary>
    public enum eEMemLevel
    {
        kEMemLevelMasterPattern = 0,
        EMEMLEVEL1 = 1,
        kEMemLevel32 = 32,
        kEMemLevelDefineMasterPattern = 0x3F,
        Fabric = 0x40,
        Program = 0x41,
        Suite = 0x42,
        IProcessed = 0x80,
        AirEdit_None = 0xFF,
    }

    /// <summary>
    /// Frame builds three Ethernet tallies from 0 to 2 and the TSL UMD tally apart from them.
    /// </summary>
    public enum eEthernetTallyID
    {
        kEthernetTallyTSLUMD = 3,
    }

    public enum eFieldPresent
    {
        Frame = 0,
    }

    public enum eGpiOutputDeviceType
    {
        GpiOutputLogical = 0,
        GpoPhysical = 1,
        GpiOutputMap = 2,
        GpoPhysicalManager = 3,
    }

    public enum eGPIOutType
    {
        Out1 = 0,
    }

    public enum eImageManager
    {
        ImageStore = 0,
    }

    /// <summary>
    /// Channels are numbered from 1 (ImageStore casts its 1-based channel numbers).
    /// </summary>
    public enum eImageStoreChannelType
    {
        FillKey = 0,
        StoreChannel1 = 1,
    }

    public enum eImageStoreInputType
    {
        ePlayback = 0,
    }

    /// <summary>
    /// ImageStore also casts output types 1 and 2 for the two outputs that share a channel.
    /// </summary>
    public enum eImageStoreOutputType
    {
        Full = 0,
        ePlayback = 1,
        FrameOutput = 4,
    }

    public enum eImageStoreType
    {
        Primary = 0,
        PhysicalSource = 1,
        LogicalStore = 2,
        KayenneMap = 3,
    }

    /// <summary>
    /// The logical ME sits in bits 0-3 of a DID. The five MEs are 0 to 4 (kDIDME1 to kDIDME5), the
    /// EDPM is the logical ME after them, and None is the largest value the nibble holds.
    /// </summary>
    public enum eLogicalMEId
    {
        kLogicalME0 = 0,
        kBkDGnlk = 5,
        None = 15,
    }

    public enum eMachineControlMapperObjectType
    {
        kOSCMachineControlPanelCrossBar = 0,
    }

    public enum eMachineControlObjectType
    {
        MachineControlID = 0,
        CPL_MACHINECONTROL_SUITE = 1,
    }

    public enum eMatchDefEmem
    {
        MatchDef = 0,
        kMatchDefEmem = 1,
        Emem = 2,
        Parameters = 3,
    }

    /// <summary>
    /// MixEffect loops over the partition types from 0 to 1 and compares them with Primary and
    /// Secondary.
    /// </summary>
    public enum eMEPartitionType
    {
        Primary = 0,
        Secondary = 1,
        kPartitionTypePrimary = 2,
        kPartitionTypeSecondary = 3,
        PartitionA = 4,
        MEPartition = 5,
    }

    public enum eMEPGMOutputType
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    public enum ePathGroupMEKeyer
    {
    }

    public enum ePathGroupMEVideoProc
    {
        BKG_ME1_a = 0,
        BKG_ME1_b = 1,
        BKG_ME1_c = 2,
        BKG_ME1_d = 3,
        BKG_ME1_ABU1A = 4,
        BKG_ME1_ABU1B = 5,
    }

    /// <summary>
    /// Configurations are numbered from 0 to 23; None lies above them.
    /// </summary>
    public enum ePBus2DeviceConfigNumberType
    {
        None = 0xFF,
    }

    /// <summary>
    /// PBus numbers run from 0 to 23; None lies above them.
    /// </summary>
    public enum ePBus2NumberType
    {
        None = 0xFF,
    }

    /// <summary>
    /// PBus2Trigger builds trigger points 0 to 15; the device profile trigger and None lie above
    /// them, so a trigger device and its points get different DIDs.
    /// </summary>
    public enum ePBus2Trigger
    {
        kPBus2DeviceProfile = 0x10,
        None = 0xFF,
    }

    public enum ePhysicalMEId
    {
        None = 15,
    }

    public enum eRemAuxPanelDevice
    {
        kRemAuxPanelsA = 0,
    }

    public enum eResizerType
    {
        GlobalResizer = 0,
        KeyerResizer = 1,
        BkgdResizer = 2,
    }

    /// <summary>
    /// kRouter0 is 0, so router source i of Frame encodes to 0x61000000 + 16 * i.
    /// </summary>
    public enum eRouterIDType
    {
        kRouter0 = 0,
        RouterHandle = 15,
    }

    public enum eSetDefEmem
    {
        SetDef = 0,
        kSetDefEmem = 1,
    }

    /// <summary>
    /// GraphicSources is 2, the low nibble of the external device DIDs (ExternalDeviceInfo).
    /// </summary>
    public enum eSrcMachineObjectType
    {
        GraphicSources = 2,
    }

    public enum eSuitePref
    {
        FullPrefSuite = 0,
        SUITE = 1,
        kRouterSuite0Pref0 = 2,
    }

    public enum eSystemConfig
    {
        SuiteID = 0,
    }

    public enum eTallyCalcID
    {
        TallyCalculator = 0,
    }

    /// <summary>
    /// MixEffect loops over the wipes from 0 to 1 and compares them with One and Two.
    /// </summary>
    public enum eTransWipe
    {
        One = 0,
        Two = 1,
    }

    public enum eTransWipeGenType
    {
        One = 0,
        Two = 1,
    }

    public enum eUserTransID
    {
    }

    public enum InstanceIDType
    {
    }

    public enum KeyerIDType
    {
        Key1 = 0,
    }

    public enum PanelMachineControlDeviceSlots
    {
    }

    public enum ProtocolType
    {
        DOM = 0,
    }

    /// <summary>
    /// kSuite0 is suite 1 (the value 0 that ListEngSource passes), kSuite1 is suite 2.
    /// </summary>
    public enum SuiteIDType
    {
        kSuite0 = 0,
        kSuite1 = 1,
        ProductionSuite = 2,
        NA = 15,
    }

    /// <summary>
    /// A DID that Encode(SuiteProfileDeviceIDType) folds into a suite profile DID.
    /// </summary>
    public enum SuiteProfileDeviceIDType
    {
    }

    /// <summary>
    /// A DID that Encode(SystemConfigDeviceIDType) folds into a system config DID.
    /// </summary>
    public enum SystemConfigDeviceIDType
    {
    }

    public enum TEChannelIDType
    {
    }

    public enum WipeGenIDType
    {
    }
}

namespace Devices.CPLClientDotNet.DIDEnums
{
    public enum AuxPanelIDType
    {
        kPrimaryAuxPanel = 0,
    }

    public enum BkgdGenIDType
    {
    }

    public enum CtrlPointIDType
    {
    }

    /// <summary>
    /// Frame names the still store pairs from kStillStorePair1 to kStillStorePair3 by value
    /// (kDIDStillStoreChannelPair1 to 3).
    /// </summary>
    public enum eClipStorePairType
    {
        kStillStorePair1 = 1,
        kStillStorePair3 = 3,
    }

    public enum eDeviceSelectIDType
    {
    }

    public enum eExternalDeviceType
    {
        kDveDeviceType = 0,
    }

    /// <summary>
    /// Frame casts the buses 1 to 12 of each surface ME.
    /// </summary>
    public enum eMEBusIDType
    {
        kDefaultBus = 0,
    }

    public enum ePBus2DeviceProfileNumberType
    {
    }

    public enum SourceIDType
    {
    }

    /// <summary>
    /// Sub-level types that Frame passes to CPLHelper's sub-level encoders. Each fits in the type
    /// byte of the enable and define DIDs. The types that EncodeSubLevelDID knows take the value of
    /// their E_EMemSubLevelType, which that method parses from the number; the others are numbered
    /// from 0, below those, and EncodeSubLevelDID gives them DID 0.
    /// </summary>
    public enum eTimelineObjectList
    {
        k2DSubLevelDSKBorder = 0,
        k2DSubLevelDSKBorderChoke = 1,
        k2DSubLevelDSKBorderHardness = 2,
        k2DSubLevelDSKBorderShadow = 3,
        k2DSubLevelDSKBorderSoftness = 4,
        k2DSubLevelDSKWipeHardness = 5,
        k2DSubLevelDSKWipePosition = 6,
        k2DSubLevelDSKWipeSoftness = 7,
        k2DSubLevelDSKWipeWidth = 8,
        k2DSubLevelEDPMPrimary = 9,
        k2DSubLevelEDPMSecondary = 10,
        k2DSubLevelTransitionBorder = 11,
        k2DSubLevelTransitionBorderHardness = 12,
        k2DSubLevelTransitionBorderSoftness = 13,
        k2DSubLevelWipeHardness = 14,
        k2DSubLevelWipePosition = 15,
        k2DSubLevelWipeSoftness = 16,
        k2DSubLevelWipeWidth = 17,
        k3DSubLevelBkgdBusPairColor = 18,
        k3DSubLevelBkgdBusPairColorHue = 19,
        k3DSubLevelBkgdBusPairColorKeyBalanceGainColorHue = 20,
        k3DSubLevelBkgdBusPairColorKeyBalanceGammaColorHue = 21,
        k3DSubLevelBkgdBusPairColorKeyBalanceGammaColorLuma = 22,
        k3DSubLevelBkgdBusPairColorKeyBalanceLiftColorHue = 23,
        k3DSubLevelBkgdBusPairColorKeyBalanceLiftColorLuma = 24,
        k3DSubLevelBkgdBusPairColorLuma = 25,
        k3DSubLevelBkgdBusPairColorSaturation = 26,
        k3DSubLevelBkgdResizeCenter = 27,
        k3DSubLevelBkgdResizeCenter3D = 28,
        k3DSubLevelBkgdResizeRotation = 29,
        k3DSubLevelBkgdResizeRotation3D = 30,
        k3DSubLevelDSKResizeCenter = 31,
        k3DSubLevelDSKResizeRotation = 32,
        k3DSubLevelDSKResizeRotation3D = 33,
        k3DSubLevelEDPMPrimary = 34,
        k3DSubLevelMEResizeCenter = 35,
        k3DSubLevelMEResizeCenter3D = 36,
        k3DSubLevelMEResizedCenter = 37,
        k3DSubLevelMEResizedRotation = 38,
        k3DSubLevelMEResizeRotation = 39,
        k3DSubLevelMEResizeRotation3D = 40,
        kDIDSubLevelBkgdBusPair = 41,
        kDIDSubLevelBkgdResize = 42,
        kDIDSubLevelDPM = 43,
        kDIDSubLevelDSK = 44,
        kDIDSubLevelDSKResize = 45,
        kDIDSubLevelDSKWipe = 46,
        kDIDSubLevelEDPMPrimary = 47,
        kDIDSubLevelEDPMSecondary = 48,
        kDIDSubLevelME = 49,
        kDIDSubLevelMEResize = 50,
        kDIDSubLevelMEResized = 51,
        kDIDSubLevelMESettings = 52,
        kDIDSubLevelPartition = 53,
        kDIDSubLevelPartitionPrimary = 54,
        kDIDSubLevelPartitionSecondary = 55,
        kDIDSubLevelSrcAdjust = 56,
        kDIDSubLevelTransition = 57,
        kDIDSubLevelTransitionResize = 58,
        kDIDSubLevelWipe = 59,
        kDIDSubLevelAuxBus = (int)E_EMemSubLevelType.SL_AUX_VVK,
        kDIDSubLevelGPIOutput = (int)E_EMemSubLevelType.SL_GPIO_OUTPUT,
        kDIDSubLevelPBusXPt = (int)E_EMemSubLevelType.SL_PBUS_OUTPUT,
        kDIDSubLevelInput = (int)E_EMemSubLevelType.SL_STORE_OUTPUTS,
        kDIDSubLevelExtDevice = (int)E_EMemSubLevelType.SL_EXTDEVICE,
        kDIDSubLevelBkgd = (int)E_EMemSubLevelType.SL_BKGD,
        kDIDSubLevelMacro = (int)E_EMemSubLevelType.RM_MACRO,
        kDIDSubLevelRouter = (int)E_EMemSubLevelType.RM_RECALL_MEMORY,
        kDIDSubLevelMatchDef = (int)E_EMemSubLevelType.RM_MATCH_DEFINITION,
        kDIDSubLevelSetDef = (int)E_EMemSubLevelType.RM_SET_DEFINITION,
        kDIDSubLevelCue = (int)E_EMemSubLevelType.RM_CUE,
    }
}
