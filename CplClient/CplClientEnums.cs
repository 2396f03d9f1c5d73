// The identifiers and settings the CplClient layer shares with the frame. The values are this project's own.
namespace CplClient
{
    /// <summary>
    /// Holds a single named value, 6. Any other integer cast to this type is still accepted by the
    /// language but has no name, so Enum.IsDefined returns false for it and ToString prints the
    /// bare number.
    /// </summary>
    public enum E_BackgroundInputs
    {
        k704 = 6,
    }

    // Bus numbers of the bus linking slave busses (MultipleBusLinking.CreateSlaveBusses): the aux
    // busses take 0 to 95, then each bank (ME1, ME2, ME3, PGM, ME4) twelve, the EDPM channels 156 on.
    public enum E_Buses
    {
        /// <summary>
        /// Each bank spans twelve numbers: its first value is 96 + 12 × bank index (ME1 0, ME2 1,
        /// ME3 2, PGM 3, ME4 4). Slots 0–5 are Key1–Key6, 6–9 are A–D and 10–11 are UT1–UT2. For
        /// example, ME3 Key2 is 96 + 24 + 1 = 121. No member is named below 96.
        /// </summary>
        kBusME1Key1 = 96,
        kBusME1Key2 = 97,
        kBusME1Key3 = 98,
        kBusME1Key4 = 99,
        kBusME1Key5 = 100,
        kBusME1Key6 = 101,
        kBusME1A = 102,
        kBusME1B = 103,
        kBusME1C = 104,
        kBusME1D = 105,
        kBusME1UT1 = 106,
        kBusME1UT2 = 107,
        kBusME2Key1 = 108,
        kBusME2Key2 = 109,
        kBusME2Key3 = 110,
        kBusME2Key4 = 111,
        kBusME2Key5 = 112,
        kBusME2Key6 = 113,
        kBusME2A = 114,
        kBusME2B = 115,
        kBusME2C = 116,
        kBusME2D = 117,
        kBusME2UT1 = 118,
        kBusME2UT2 = 119,
        kBusME3Key1 = 120,
        kBusME3Key2 = 121,
        kBusME3Key3 = 122,
        kBusME3Key4 = 123,
        kBusME3Key5 = 124,
        kBusME3Key6 = 125,
        kBusME3A = 126,
        kBusME3B = 127,
        kBusME3C = 128,
        kBusME3D = 129,
        kBusME3UT1 = 130,
        kBusME3UT2 = 131,
        /// <summary>
        /// PGM sits at bank index 3, between ME3 and ME4, so its block starts at 96 + 36 = 132 and
        /// ME4 follows at 144.
        /// </summary>
        kBusPGMKey1 = 132,
        kBusPGMKey2 = 133,
        kBusPGMKey3 = 134,
        kBusPGMKey4 = 135,
        kBusPGMKey5 = 136,
        kBusPGMKey6 = 137,
        kBusPGMA = 138,
        kBusPGMB = 139,
        kBusPGMC = 140,
        kBusPGMD = 141,
        kBusPGMUT1 = 142,
        kBusPGMUT2 = 143,
        kBusME4Key1 = 144,
        kBusME4Key2 = 145,
        kBusME4Key3 = 146,
        kBusME4Key4 = 147,
        kBusME4Key5 = 148,
        kBusME4Key6 = 149,
        kBusME4A = 150,
        kBusME4B = 151,
        kBusME4C = 152,
        kBusME4D = 153,
        kBusME4UT1 = 154,
        /// <summary>
        /// The last bank ends at 144 + 11 = 155. Every value is written out, so adding a member
        /// renumbers nothing, but a new bus number has to stay clear of 96–155 and of the ranges
        /// named above.
        /// </summary>
        kBusME4UT2 = 155,
    }

    /// <summary>
    /// PID enums each take their own block of a thousand: surface 20000, still store 21000, media
    /// clip 22000, its engineering set 23000, multicam engineering 24000, bus resource 25000, media
    /// server channel 26000 and surface control point 27000. A member added past x999 would run
    /// into the next block's numbers.
    /// </summary>
    public enum E_BusResourceControllerPIDs
    {
        kPID_BackBusSource = 25000,
        kPID_BackSelected = 25001,
        kPID_BusSource = 25002,
        kPID_FrontLatentSign = 25003,
        kPID_IsBusAsynchronized = 25004,
        kPID_IsOverrideSource = 25005,
    }

    /// <summary>
    /// Numbers follow the alphabetical order of the names, not the count they spell: THREE is 1 and
    /// TWO is 2. Don't derive a filter step from the value by arithmetic.
    /// </summary>
    public enum E_CameraNDFilter
    {
        eCameraNDFilter_ONE = 0,
        eCameraNDFilter_THREE = 1,
        eCameraNDFilter_TWO = 2,
    }

    /// <summary>
    /// Same alphabetical numbering: FOUR is 0 and ONE is 1, so a scene file's number is not its
    /// value plus one. Map by name.
    /// </summary>
    public enum E_CameraSceneFileRecall
    {
        eCameraSceneFile_FOUR = 0,
        eCameraSceneFile_ONE = 1,
        eCameraSceneFile_THREE = 2,
        eCameraSceneFile_TWO = 3,
    }

    public enum E_Constants
    {
        /// <summary>
        /// Takes the value of E_DID.kDIDEDPM1Base at compile time, so the two stay equal. The
        /// explicit int cast is required because one enum type doesn't convert implicitly to
        /// another.
        /// </summary>
        kConstEDPM1Base = (int)E_DID.kDIDEDPM1Base,
    }

    /// <summary>
    /// Numbered differently from eCopySwapAction further down. Here Swap is 1 and Undo is 2, while
    /// there SWAP is 2 and UNDO is 3, since that type has CPL_COPYSWAP_COPY_ANOTHER_SRCMEM_BUS at
    /// 1. Casting the integer from one type to the other picks the wrong action, so convert by
    /// name.
    /// </summary>
    public enum E_CopySwapAction
    {
        kCopySwapCmd_Copy = 0,
        kCopySwapCmd_Swap = 1,
        kCopySwapCmd_Undo = 2,
    }

    public enum E_Cpl2SetType
    {
        /// <summary>
        /// E_SET_DEFAULT and Default are separate values, 0 and 1. A field left unassigned, or made
        /// with default(E_Cpl2SetType), reads as E_SET_DEFAULT, not Default.
        /// </summary>
        E_SET_DEFAULT = 0,
        Default = 1,
        ImmediateCommit = 2,
        kCpl2SetVal = 3,
        kSetToStaticVal = 4,
        NoSet = 5,
    }

    public enum E_CPUType
    {
        E_IMAGESTORE = 0,
        E_LNW = 1,
        E_LOCALAPPS_PANEL = 2,
        E_MENU_PANEL = 3,
        E_MOTHER = 4,
        E_MOTORO = 5,
        E_PANEL = 6,
        E_PSACLIENT = 7,
    }

    public enum E_CrossbarTypes
    {
        Crossbar_15_pin_std = 0,
        Crossbar_25_pin = 1,
        Crossbar_35_pin = 2,
        Diamond_256 = 3,
        Diamond_330 = 4,
        Karrera_320 = 5,
        eAuxBusDelegation = 6,
    }

    /// <summary>
    /// SURFACE_ID_UNKNOWN is 4, not 0, so a zero-initialized value reads as PSC_1_ME rather than as
    /// unknown. Code that must tell a never-set value from a real surface can't rely on the
    /// default.
    /// </summary>
    public enum E_CtrlSurfaceIDType
    {
        PSC_1_ME = 0,
        PSC_2_ME = 1,
        PSC_2_ME_DUAL = 2,
        PSC_3_ME = 3,
        SURFACE_ID_UNKNOWN = 4,
    }

    public enum E_CurrentlyEnabledAuthCode
    {
    }

    public enum e_DeviceDid
    {
        /// <summary>
        /// The four values differ only in the top byte, 0x5A to 0x5D, and keep the low 24 bits
        /// zero. They are listed by name, so the first member, 0x5D000000, is the largest. All of
        /// them stay below int.MaxValue (0x7FFFFFFF), so they fit the default int base.
        /// </summary>
        CNTRLPT_BUF_SIZE_DID = 0x5D000000,
        PATH_DID = 0x5A000000,
        PATH_HEAD_DID = 0x5B000000,
        PATH_VIEW_DID = 0x5C000000,
    }

    public enum E_doubleResetBusses
    {
        LIVE_ONLY = 0,
    }

    /// <summary>
    /// kCopySwap at 325 stands apart from the rest, which run without gaps from 2000 to 2100. Every
    /// value is explicit, so a new event can take 2101 without renumbering anything, and that value
    /// stays clear of the 5000–5009 still-store event ids below.
    /// </summary>
    public enum E_EID
    {
        kCopySwap = 325,
        BusAuxRecordTransMsg = 2000,
        CXEID_CLEAR_WORK_BUFFER = 2001,
        CXEVT_CMD_PRESET_BLACK = 2002,
        CXEVT_CMD_TRANS_AUTO = 2003,
        CXEVT_CMD_TRANS_CUT = 2004,
        Data = 2005,
        Delta = 2006,
        EID_BKGD_CLEAR_WB = 2007,
        EID_CLFR_PLAY_DELAY_EVENT = 2008,
        EID_Cpl_Clear_All_Events = 2009,
        EID_Cpl_Cue_Event = 2010,
        EID_Cpl_FF = 2011,
        EID_Cpl_Run_Event = 2012,
        EID_Cpl_RW = 2013,
        EID_Cpl_Stop_Event = 2014,
        EID_Cpl_VarPlay = 2015,
        EID_DevCmd_AVFrameStoreFastFwdOneFrame = 2016,
        EID_DevCmd_AVFrameStoreRevOneFrame = 2017,
        EID_EMemMstr_AddLink = 2018,
        EID_EMemMstr_CancelEffDis = 2019,
        EID_EMemMstr_CancelSeq = 2020,
        EID_EMemMstr_Clear = 2021,
        EID_EMemMstr_ClearSeq = 2022,
        EID_EMemMstr_Get = 2023,
        EID_EMemMstr_Learn = 2024,
        EID_EMemMstr_learnMod = 2025,
        EID_EMemMstr_Put = 2026,
        EID_EMemMstr_Recall = 2027,
        EID_EMemMstr_RemoveLink = 2028,
        EID_EMemMstr_Rewind = 2029,
        EID_EMemMstr_Run = 2030,
        EID_ImageStore_Advance = 2031,
        EID_ImageStore_Beginning = 2032,
        EID_ImageStore_CleanApeture = 2033,
        EID_ImageStore_End = 2034,
        EID_ImageStore_Play = 2035,
        EID_ImageStore_ProductionApeture = 2036,
        EID_ImageStore_ResetPosition = 2037,
        EID_ImageStore_ReversePlay = 2038,
        EID_ImageStore_Stop = 2039,
        EID_ImageStoreCue = 2040,
        EID_ImageStoreMarkIn = 2041,
        EID_ImageStoreMarkOut = 2042,
        EID_KeyDef_ClearWorkBuffer = 2043,
        EID_KeyDef_RestoreWorkBuffer = 2044,
        EID_KTEdit_EffectDuration = 2045,
        EID_KTEdit_InsertKf = 2046,
        EID_KTEdit_lrd = 2047,
        EID_KTEdit_SetStartTime = 2048,
        EID_KTMemSeq_Clipboard = 2049,
        EID_KTMemSeq_Delete = 2050,
        EID_KTPlay_SetCursorTime = 2051,
        EID_MACRO_MANAGER_COPY_MACROS = 2052,
        EID_MACRO_MANAGER_DELETE = 2053,
        EID_PAIR_CMD = 2054,
        EID_PBUS2_TEST_RECALL = 2055,
        EID_PBUS2_TEST_UPDATE = 2056,
        EID_PTRIG_TEST_TRIGGER = 2057,
        EID_UNPAIR_CMD = 2058,
        EID_VIDEO_CLEAR_WORK_BUFFER = 2059,
        EID_VIDEO_KEYER_L_AUTOTRANS = 2060,
        EID_VIDEO_KEYER_L_CUT = 2061,
        EID_VIDEO_SWR_SM_LEARN_CONTINUOUS_LRN = 2062,
        EmptyEvent = 2063,
        ImageStoreInput_RequestKeep = 2064,
        ImageStoreInput_StartClipRecord = 2065,
        ImageStoreInput_StartRecordOperation = 2066,
        kBusLinkingChangeSourceLinkEid = 2067,
        kBusLinkingChangeSourceTableNameEid = 2068,
        kDEVICE_CLEAR_WORK_BUFFER_EID = 2069,
        kEID_GPITrigger_Trigger = 2070,
        kEID_ME_ClearWorkBuffer = 2071,
        kEngSetupEICLongOn = 2072,
        kExtDevCueOn = 2073,
        kExtDevDelClip = 2074,
        kExtDevEject = 2075,
        kExtDevEMemGoToBegin = 2076,
        kExtDevEMemGoToEnd = 2077,
        kExtDevEventListClearAllEvent = 2078,
        kExtDevFFOn = 2079,
        kExtDevInOn = 2080,
        kExtDevJogFwdOn = 2081,
        kExtDevJogRevOn = 2082,
        kExtDevOutOn = 2083,
        kExtDevPlayOn = 2084,
        kExtDevRecOn = 2085,
        kExtDevRevOn = 2086,
        kExtDevRevPlayOn = 2087,
        kExtDevRunOff = 2088,
        kExtDevRunOn = 2089,
        kExtDevTakeOn = 2090,
        kExtDevVarPlayOn = 2091,
        Signal = 2092,
        StillStore_Mark_Thumb_For_Image = 2093,
        StillStore_Marry_Video_And_Key = 2094,
        StillStore_Move_Images = 2095,
        StillStore_Reserve_Image = 2096,
        StillStore_Swap_Images = 2097,
        StillStore_Trim_Clip = 2098,
        SurfacePanelEventEMEMLearnRegister = 2099,
        SurfacePanelEventEMEMLoadRegister = 2100,
    }

    public enum E_EID_ClearWorkBuffer
    {
        /// <summary>
        /// Values are sparse: 6, 7, 10–13, 18 and 19, with 8–9 and 14–17 unnamed. Walk the members
        /// with Enum.GetValues rather than by counting from the first to the last.
        /// </summary>
        EID_ClearWorkBuffer_DelCurFB = 6,
        EID_ClearWorkBuffer_DelFB11 = 7,
        kEIDCWB_ResizerTransformEngine_AllParameters = 10,
        kEIDCWB_ResizerTransformEngine_TransformsOnly = 11,
        kEIDCWB_TransformEngine_AllParameters = 12,
        kEIDCWB_TransformEngine_TransformsOnly = 13,
        LearnDelayedEffDis = 18,
        RestoreFactoryDefaults = 19,
    }

    public enum E_Elements
    {
    }

    public enum E_EMemLevels
    {
    }

    /// <summary>
    /// Numbered 0 to 196 without gaps. Most E_EMEM_TYPE_ groups run ME_1 to ME_5 and then
    /// SGNL_LVL_1 in six consecutive numbers, so within such a group ME n is the group's first
    /// value plus n − 1: E_EMEM_TYPE_KEY_1_MASK_ME_3 is 16 + 2 = 18.
    /// </summary>
    public enum E_EMemSubLevelType
    {
        E_EMEM_TYPE_AUX_BUS = 0,
        E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_1 = 1,
        E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_2 = 2,
        E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_3 = 3,
        E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_4 = 4,
        E_EMEM_TYPE_BKGD_BUS_PAIR_1_ME_5 = 5,
        E_EMEM_TYPE_BKGD_BUS_PAIR_SGNL_LVL_1 = 6,
        E_EMEM_TYPE_BKGD_GENERATOR = 7,
        E_EMEM_TYPE_BUS_LINK = 8,
        E_EMEM_TYPE_CAMERA_SOURCE = 9,
        E_EMEM_TYPE_DVE = 10,
        E_EMEM_TYPE_EXT_DEFINITION = 11,
        E_EMEM_TYPE_EXT_LEVEL = 12,
        E_EMEM_TYPE_EXTERNAL_VIDEO_INPUT = 13,
        E_EMEM_TYPE_GPI_OUTPUT = 14,
        E_EMEM_TYPE_INSTA_CUT = 15,
        E_EMEM_TYPE_KEY_1_MASK_ME_1 = 16,
        E_EMEM_TYPE_KEY_1_MASK_ME_2 = 17,
        E_EMEM_TYPE_KEY_1_MASK_ME_3 = 18,
        E_EMEM_TYPE_KEY_1_MASK_ME_4 = 19,
        E_EMEM_TYPE_KEY_1_MASK_ME_5 = 20,
        E_EMEM_TYPE_KEY_1_MASK_SGNL_LVL_1 = 21,
        /// <summary>
        /// This group has only ME_1 to ME_5 (22–26) and no SGNL_LVL_1 member, so the six-step
        /// pattern breaks here and KEY_2_MASK starts at 27. Don't compute across groups by a fixed
        /// stride.
        /// </summary>
        E_EMEM_TYPE_KEY_1_ME_1 = 22,
        E_EMEM_TYPE_KEY_1_ME_2 = 23,
        E_EMEM_TYPE_KEY_1_ME_3 = 24,
        E_EMEM_TYPE_KEY_1_ME_4 = 25,
        E_EMEM_TYPE_KEY_1_ME_5 = 26,
        E_EMEM_TYPE_KEY_2_MASK_ME_1 = 27,
        E_EMEM_TYPE_KEY_2_MASK_ME_2 = 28,
        E_EMEM_TYPE_KEY_2_MASK_ME_3 = 29,
        E_EMEM_TYPE_KEY_2_MASK_ME_4 = 30,
        E_EMEM_TYPE_KEY_2_MASK_ME_5 = 31,
        E_EMEM_TYPE_KEY_2_MASK_SGNL_LVL_1 = 32,
        E_EMEM_TYPE_KEY_FILL_CLIP_ME_1 = 33,
        E_EMEM_TYPE_KEY_FILL_CLIP_ME_2 = 34,
        E_EMEM_TYPE_KEY_FILL_CLIP_ME_3 = 35,
        E_EMEM_TYPE_KEY_FILL_CLIP_ME_4 = 36,
        E_EMEM_TYPE_KEY_FILL_CLIP_ME_5 = 37,
        E_EMEM_TYPE_KEY_FILL_CLIP_SGNL_LVL_1 = 38,
        E_EMEM_TYPE_KEY_MASK_ME_1 = 39,
        E_EMEM_TYPE_KEY_MASK_ME_2 = 40,
        E_EMEM_TYPE_KEY_MASK_ME_3 = 41,
        E_EMEM_TYPE_KEY_MASK_ME_4 = 42,
        E_EMEM_TYPE_KEY_MASK_ME_5 = 43,
        E_EMEM_TYPE_KEY_MASK_SGNL_LVL_1 = 44,
        E_EMEM_TYPE_KEY_SGNL_LVL_1 = 45,
        E_EMEM_TYPE_MATCH_ST_DEFINITION = 46,
        /// <summary>
        /// The first entry in this group carries no _1 suffix: E_EMEM_TYPE_ME is 47, and _ME_2 to
        /// _ME_5 follow at 48–51, with no SGNL_LVL_1 member.
        /// </summary>
        E_EMEM_TYPE_ME = 47,
        E_EMEM_TYPE_ME_2 = 48,
        E_EMEM_TYPE_ME_3 = 49,
        E_EMEM_TYPE_ME_4 = 50,
        E_EMEM_TYPE_ME_5 = 51,
        E_EMEM_TYPE_ME_BKGD_BUS_1_ME_1 = 52,
        E_EMEM_TYPE_ME_BKGD_BUS_1_ME_2 = 53,
        E_EMEM_TYPE_ME_BKGD_BUS_1_ME_3 = 54,
        E_EMEM_TYPE_ME_BKGD_BUS_1_ME_4 = 55,
        E_EMEM_TYPE_ME_BKGD_BUS_1_ME_5 = 56,
        E_EMEM_TYPE_ME_BKGD_BUS_PAIR_SGNL_LVL_1 = 57,
        E_EMEM_TYPE_ME_BKGD_BUS_SGNL_LVL_1 = 58,
        E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_1 = 59,
        E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_2 = 60,
        E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_3 = 61,
        E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_4 = 62,
        E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_1_ME_5 = 63,
        E_EMEM_TYPE_ME_MASTER_MIX_RESIZER_SGNL_LVL_1 = 64,
        E_EMEM_TYPE_ME_PARTITION_1_ME_1 = 65,
        E_EMEM_TYPE_ME_PARTITION_1_ME_2 = 66,
        E_EMEM_TYPE_ME_PARTITION_1_ME_3 = 67,
        E_EMEM_TYPE_ME_PARTITION_1_ME_4 = 68,
        E_EMEM_TYPE_ME_PARTITION_1_ME_5 = 69,
        E_EMEM_TYPE_ME_PARTITION_SGNL_LVL_1 = 70,
        E_EMEM_TYPE_ME_RESIZER_1_ME_1 = 71,
        E_EMEM_TYPE_ME_RESIZER_1_ME_2 = 72,
        E_EMEM_TYPE_ME_RESIZER_1_ME_3 = 73,
        E_EMEM_TYPE_ME_RESIZER_1_ME_4 = 74,
        E_EMEM_TYPE_ME_RESIZER_1_ME_5 = 75,
        E_EMEM_TYPE_ME_RESIZER_SGNL_LVL_1 = 76,
        E_EMEM_TYPE_PBUS_OUTPUT = 77,
        E_EMEM_TYPE_RTR_ST_MEMORY = 78,
        E_EMEM_TYPE_SEQ_ST_MACRO = 79,
        E_EMEM_TYPE_SET_ST_DEFINITION = 80,
        E_EMEM_TYPE_SIGNAL_LEVEL = 81,
        E_EMEM_TYPE_STILL_OUTPUT = 82,
        E_EMEM_TYPE_TRAN_MIX_1_ME_1 = 83,
        E_EMEM_TYPE_TRAN_MIX_1_ME_2 = 84,
        E_EMEM_TYPE_TRAN_MIX_1_ME_3 = 85,
        E_EMEM_TYPE_TRAN_MIX_1_ME_4 = 86,
        E_EMEM_TYPE_TRAN_MIX_1_ME_5 = 87,
        E_EMEM_TYPE_TRAN_MIX_SGNL_LVL_1 = 88,
        E_EMEM_TYPE_TRAN_WIPE_1_ME_1 = 89,
        E_EMEM_TYPE_TRAN_WIPE_1_ME_2 = 90,
        E_EMEM_TYPE_TRAN_WIPE_1_ME_3 = 91,
        E_EMEM_TYPE_TRAN_WIPE_1_ME_4 = 92,
        E_EMEM_TYPE_TRAN_WIPE_1_ME_5 = 93,
        E_EMEM_TYPE_TRAN_WIPE_SGNL_LVL_1 = 94,
        E_EMEM_TYPE_VUMETER = 95,
        /// <summary>
        /// The RM_ values (96–100) and SL_ values (101–196) continue the same numbering straight
        /// after E_EMEM_TYPE_VUMETER at 95. All three prefixes therefore share one range, and no
        /// value belongs to two names.
        /// </summary>
        RM_CUE = 96,
        RM_MACRO = 97,
        RM_MATCH_DEFINITION = 98,
        RM_RECALL_MEMORY = 99,
        RM_SET_DEFINITION = 100,
        SL_AUX_VVK = 101,
        SL_BKGD = 102,
        /// <summary>
        /// Most SL_ groups take six numbers in the order FUTURE, LIVE, ONAIR, PROGRAM, PVW, TIMED,
        /// but groups interleave. SL_BKGD_BUS_FUTURE to ONAIR are 103–105, the six
        /// SL_BKGD_BUS_PAIR_ values take 106–111, and SL_BKGD_BUS_PROGRAM only comes at 112.
        /// </summary>
        SL_BKGD_BUS_FUTURE = 103,
        SL_BKGD_BUS_LIVE = 104,
        SL_BKGD_BUS_ONAIR = 105,
        SL_BKGD_BUS_PAIR_FUTURE = 106,
        SL_BKGD_BUS_PAIR_LIVE = 107,
        SL_BKGD_BUS_PAIR_ONAIR = 108,
        SL_BKGD_BUS_PAIR_PROGRAM = 109,
        SL_BKGD_BUS_PAIR_PVW = 110,
        SL_BKGD_BUS_PAIR_TIMED = 111,
        SL_BKGD_BUS_PROGRAM = 112,
        SL_BKGD_BUS_PVW = 113,
        SL_BKGD_BUS_TIMED = 114,
        SL_BUS_LINKER = 115,
        SL_CameraSelect = 116,
        SL_DVE = 117,
        SL_EXLEVEL_FUTURE = 118,
        SL_EXTDEVICE = 119,
        SL_EXTERNAL_DEVICE_FUTURE = 120,
        SL_EXTERNAL_DEVICE_LIVE = 121,
        SL_EXTERNAL_DEVICE_ONAIR = 122,
        SL_EXTERNAL_DEVICE_PROGRAM = 123,
        SL_EXTERNAL_DEVICE_PVW = 124,
        SL_EXTERNAL_DEVICE_TIMED = 125,
        SL_GPIO_OUTPUT = 126,
        SL_KEYER_FUTURE = 127,
        /// <summary>
        /// SL_KEYER_GLOBAL sits inside the keyer group, so the keyer states are shifted by one
        /// against other groups: SL_KEYER_LIVE is 127 + 2 = 129, while SL_ME_LIVE is 146 + 1 = 147.
        /// </summary>
        SL_KEYER_GLOBAL = 128,
        SL_KEYER_LIVE = 129,
        SL_KEYER_ONAIR = 130,
        SL_KEYER_PROGRAM = 131,
        SL_KEYER_PVW = 132,
        SL_KEYER_TIMED = 133,
        SL_KEYWIPE_FUTURE = 134,
        SL_KEYWIPE_LIVE = 135,
        SL_KEYWIPE_ONAIR = 136,
        SL_KEYWIPE_PROGRAM = 137,
        SL_KEYWIPE_PVW = 138,
        SL_KEYWIPE_TIMED = 139,
        SL_MATTE_FUTURE = 140,
        SL_MATTE_LIVE = 141,
        SL_MATTE_ONAIR = 142,
        SL_MATTE_PROGRAM = 143,
        SL_MATTE_PVW = 144,
        SL_MATTE_TIMED = 145,
        SL_ME_FUTURE = 146,
        SL_ME_LIVE = 147,
        SL_ME_ONAIR = 148,
        SL_ME_PROGRAM = 149,
        SL_ME_PVW = 150,
        SL_ME_TIMED = 151,
        SL_MEPARTITION_FUTURE = 152,
        SL_MEPARTITION_LIVE = 153,
        SL_MEPARTITION_ONAIR = 154,
        SL_MEPARTITION_PROGRAM = 155,
        SL_MEPARTITION_PVW = 156,
        SL_MEPARTITION_TIMED = 157,
        SL_PATTERN_FUTURE = 158,
        SL_PATTERN_LIVE = 159,
        SL_PATTERN_ONAIR = 160,
        SL_PATTERN_PROGRAM = 161,
        SL_PATTERN_PVW = 162,
        SL_PATTERN_TIMED = 163,
        SL_PBUS_OUTPUT = 164,
        SL_REF_STORE = 165,
        SL_RESIZER_BKGD_FUTURE = 166,
        SL_RESIZER_BKGD_LIVE = 167,
        SL_RESIZER_BKGD_ONAIR = 168,
        SL_RESIZER_BKGD_PROGRAM = 169,
        SL_RESIZER_BKGD_PVW = 170,
        SL_RESIZER_BKGD_TIMED = 171,
        SL_RESIZER_GLOBAL_FUTURE = 172,
        SL_RESIZER_GLOBAL_LIVE = 173,
        SL_RESIZER_GLOBAL_ONAIR = 174,
        SL_RESIZER_GLOBAL_PROGRAM = 175,
        SL_RESIZER_GLOBAL_PVW = 176,
        SL_RESIZER_GLOBAL_TIMED = 177,
        SL_RESIZER_KEYER_FUTURE = 178,
        SL_RESIZER_KEYER_LIVE = 179,
        SL_RESIZER_KEYER_ONAIR = 180,
        SL_RESIZER_KEYER_PROGRAM = 181,
        SL_RESIZER_KEYER_PVW = 182,
        SL_RESIZER_KEYER_TIMED = 183,
        SL_STORE_OUTPUTS = 184,
        SL_TRANSITION_FUTURE = 185,
        SL_TRANSITION_LIVE = 186,
        SL_TRANSITION_ONAIR = 187,
        SL_TRANSITION_PROGRAM = 188,
        SL_TRANSITION_PVW = 189,
        SL_TRANSITION_TIMED = 190,
        SL_WIPE_FUTURE = 191,
        SL_WIPE_LIVE = 192,
        SL_WIPE_ONAIR = 193,
        SL_WIPE_PROGRAM = 194,
        SL_WIPE_PVW = 195,
        SL_WIPE_TIMED = 196,
    }

    public enum E_FileIOScope
    {
        /// <summary>
        /// kScope_DID is 0 and is therefore the default scope of an unassigned field.
        /// </summary>
        kScope_DID = 0,
        kScope_File = 1,
    }

    public enum E_FileTypes
    {
    }

    /// <summary>
    /// The 0x00100000-step values spread over this and five other offset enums below each use a
    /// different digit, 1 to 9, in 0x00X00000, one per member. No two of them are equal.
    /// </summary>
    public enum E_FlatPanelColumnOffset
    {
        eKeyerPaneOffset = 0x00100000,
    }

    public enum E_FlatPanelKeyerPaneOffset
    {
        eChromaCKPrimaryOffset = 0x00200000,
        eChromaCKSecondaryOffset = 0x00300000,
    }

    public enum E_FlatPanelSubMenuOffset
    {
        eVideoProcPaneOffset = 0x00400000,
    }

    public enum E_ImageComponents
    {
    }

    public enum E_KeyerPIDID
    {
        kDIDKeyerPIDiDPMSubLevelEnable = 0xF2,
        kDIDKeyerPIDKeyerWipeSubLevelEnable = 0xF1,
        kDIDKeyerPIDSubLevelEnable = 0xF0,
    }

    public enum E_KeyerWipeGen
    {
        /// <summary>
        /// Both members equal 2, so (E_KeyerWipeGen)2 has two names and ToString or the debugger
        /// may show either one. A switch can't have separate cases for them, because their constant
        /// values are the same.
        /// </summary>
        kKeyerWipeGen2 = 2,
        kNumKeyerWipeGens = 2,
    }

    /// <summary>
    /// LID_KEYFRAME_DATA (3) and kLIDListAuxBusMapping (16) sit below the main run, which goes from
    /// 100 to 141 but skips 108. No member is 108, so don't assume the run is contiguous.
    /// </summary>
    public enum E_LID
    {
        LID_KEYFRAME_DATA = 3,
        kLIDListAuxBusMapping = 16,
        ActiveList = 100,
        CPL_LID_SourceRules = 101,
        CPL_LID_SourceRulesPatterns = 102,
        DL_SUITE_DESIRED_DEV = 103,
        DL_SUITE_PHYS_TO_LOGICAL_DIDS = 104,
        DwStillMgr = 105,
        eToggleControl = 106,
        kEventListingsList = 107,
        kLID_ModularBoardStatus = 109,
        kLID_NewRouterSources = 110,
        kLID_RouterSources = 111,
        kLID_SourceMemory_Learned = 112,
        kLIDDestinationName = 113,
        kLIDJobs = 114,
        kLIDListAcquireME = 115,
        kLIDListBkgdChain = 116,
        kLIDListCameraSource = 117,
        kLIDListDestinationNameforSuites = 118,
        kLIDListDirectPlaybackDevice = 119,
        kLIDListKeyChain = 120,
        kLIDListMacroName = 121,
        kLIDListPhysicalResource = 122,
        kLIDListScalarSetting = 123,
        kLIDListSourceAdjust = 124,
        kLIDListSourceAliasNames = 125,
        kLIDListSourceAliasSourceColors = 126,
        kLIDListSuiteDesiredDevices = 127,
        kLIDListSuiteResourceAllocation = 128,
        kLIDMatPNames = 129,
        kLIDPanelConnections = 130,
        kLIDRoutableExternalDevices = 131,
        kLIDSoftwareOptions = 132,
        kMSEGDefinableSublevelList = 133,
        kMSEGOverlaySublevelList = 134,
        kOS500MultipleBusLinkingListLid = 135,
        kProjKFsTimelineCoordList = 136,
        LID_Ext_Dev_Event_List = 137,
        LID_ImageStoreItem = 138,
        LID_MAIN = 139,
        PHYSICALRESOURCE = 140,
        SourceAlias = 141,
    }

    public enum E_ListItemStatusStates
    {
        /// <summary>
        /// Numbering starts at 1, so zero names no state. The list event args classes don't set
        /// Status in their constructors, so a freshly built args object reports 0 until a status is
        /// assigned.
        /// </summary>
        CPL_ITEM_NEW = 1,
        CPL_ITEM_MODIFY = 2,
        CPL_ITEM_DELETE = 3,
        CPL_ITEM_BEGINLIST = 4,
        CPL_ITEM_ENDLIST = 5,
    }

    public enum E_ListUpdateTrigger
    {
        /// <summary>
        /// The only value is 1, so zero, the default, names no trigger.
        /// </summary>
        ON_ADD_MODIFY = 1,
    }

    public enum E_Lite1RMEFlatPanelKeyerPaneOffset
    {
        eMatFillWashOffset = 0x00700000,
        ePstPtnWashOffset = 0x00800000,
    }

    public enum E_MachineDeviceType
    {
        clipDT_SummitSoloMachine = 0,
    }

    public enum E_MatchDef
    {
        kMatchDef1 = 0,
    }

    public enum E_MatchDefSource
    {
        kME1Nk1 = 0,
    }

    public enum E_MediaClipResourceControllerPIDs
    {
        /// <summary>
        /// Sixteen PIDs, 22000 to 22015. The one engineering PID for media clips sits in a separate
        /// enum at 23000.
        /// </summary>
        kPID_CropBottom = 22000,
        kPID_CropEnable = 22001,
        kPID_CropLeft = 22002,
        kPID_CropRight = 22003,
        kPID_CropTop = 22004,
        kPID_Enable = 22005,
        kPID_Format = 22006,
        kPID_HorizontalOffset = 22007,
        kPID_Hue = 22008,
        kPID_Licenses = 22009,
        kPID_Lightness = 22010,
        kPID_Saturation = 22011,
        kPID_ScalerLineRate = 22012,
        kPID_SetDefSuiteNumber = 22013,
        kPID_Source = 22014,
        kPID_VerticalOffset = 22015,
    }

    public enum E_MediaClipResourceControllerPIDsEngineering
    {
        kPID_OverrideAttachedSetDefSource = 23000,
    }

    public enum E_MediaServerChannelControllerPIDs
    {
        kPID_RemoteAuxSerialPortBaudrate = 26000,
        kPID_RemoteAuxSerialPortNum = 26001,
        kPID_RemoteAuxSerialPortParity = 26002,
        kPID_RouterConnectedStatus = 26003,
        kPID_RouterToUse = 26004,
    }

    public enum E_MEincarnation
    {
        ME_2M_Style = 0,
    }

    public enum E_MixEffectKeyerPanelOffset
    {
        /// <summary>
        /// These nine values use only bits 16–19 (0x00010000 to 0x00090000), below the
        /// 0x00100000-step offsets, so a sum of one value from each splits back apart: 0x00200000 +
        /// 0x00050000 = 0x00250000.
        /// </summary>
        eKeyerPaneBoxgenOffset = 0x00010000,
        eKeyerPaneChromaOffset = 0x00020000,
        eKeyerPaneGlowOffset = 0x00030000,
        eKeyerPaneOpacityOffset = 0x00040000,
        eKeyerPanePositionOffset = 0x00050000,
        eKeyerPanePtnBorderOffset = 0x00060000,
        eKeyerPanePtnOffset = 0x00070000,
        eKeyerPaneSetupOffset = 0x00080000,
        eKeyerPaneShadowOffset = 0x00090000,
    }

    public enum E_MulticamEngineeringPIDs
    {
        kPID_AttachMacroShowSndIvert = 24000,
        kPID_AttachMacroSndInvert = 24001,
        kPID_AttachShowSndInvert = 24002,
        kPID_BKGTransSelRowPosition = 24003,
        kPID_DelegateSndColor = 24004,
        kPID_DelegateSndInvert = 24005,
        kPID_DPopAddKeyTransEnable = 24006,
        kPID_FourthShiftSndColor = 24007,
        kPID_FourthShiftSndInvert = 24008,
        kPID_SecondShiftSndColor = 24009,
        kPID_SecondShiftSndInvert = 24010,
        kPID_ThirdShiftSndColor = 24011,
        kPID_ThirdShiftSndInvert = 24012,
        kPID_TransitionPreviewAutoCancelOn = 24013,
    }

    public enum E_MyMixEffectOffset
    {
        eMyMixEffectFillOffset = 0x00900000,
    }

    public enum E_MyMixEffectPanelOffset
    {
        /// <summary>
        /// Equal to E_MixEffectKeyerPanelOffset.eKeyerPaneBoxgenOffset (0x00010000), so the two
        /// can't be told apart from the number alone once cast to int.
        /// </summary>
        eMyMixEffectPanelVideoProcOffset = 0x00010000,
    }

    public enum E_OptPID
    {
        ALL = 0,
    }

    public enum E_PanelShiftLevels
    {
    }

    public enum E_PanelStripeButtonRows
    {
    }

    public enum E_PanelType
    {
        PANEL_2ME = 0,
        PANEL_MAIN = 1,
        PANEL_ZODIAK = 2,
    }

    public enum E_PhysicalResourceState
    {
    }

    public enum E_RefType
    {
        eSD1080i29_97 = 0,
        Video720p59_94 = 1,
    }

    public enum E_SetDefConfig
    {
        kSETME1Nk1 = 0,
    }

    public enum E_SetDefID
    {
        kSetDef1 = 0,
    }

    public enum E_SfcCtlPointResourceControllerPIDs
    {
        kPID_SfcPanelEMemOffset = 27000,
        kPID_SfcPanelMacroOffset = 27001,
        kPID_SuiteSavedStillStreamOutputOnAir = 27002,
    }

    public enum E_SKDSerivesType
    {
        SKDServicesType_CacheStillLibrary = 0,
        SKDServicesType_ReservedStillLibrary = 1,
    }

    public enum E_SrcMachineServer
    {
        CLIPSTORE_CLIP_RECORDER = 0,
    }

    public enum E_SSOutputMode
    {
    }

    public enum E_State
    {
    }

    /// <summary>
    /// Ten consecutive ids, 5000 to 5009. Although named like the controller PID enums, they form
    /// their own range, well below the 20000-based PID blocks.
    /// </summary>
    public enum E_StillStoreResourceControllerEIDs
    {
        kEID_StillStoreDisplayPause = 5000,
        kEID_StillStoreDisplayPlay = 5001,
        kEID_StillStoreDisplayPlayFullSpeed = 5002,
        kEID_StillStoreDisplaySetToCleanAperture = 5003,
        kEID_StillStoreDisplaySetToProductionAperture = 5004,
        kEID_StillStoreKeepStillImage = 5005,
        kEID_StillStoreLoopRecord = 5006,
        kEID_StillStoreNoRecord = 5007,
        kEID_StillStoreRecord = 5008,
        kEID_StillStoreResetPosition = 5009,
    }

    public enum E_StillStoreResourceControllerPIDs
    {
        kPID_CaptureMonitorDelay = 21000,
        kPID_DisplayCropBottom = 21001,
        kPID_DisplayCropLeft = 21002,
        kPID_DisplayCropRight = 21003,
        kPID_DisplayCropTop = 21004,
        kPID_DisplayImageID = 21005,
        kPID_DisplayMarksDisabled = 21006,
        kPID_DisplayMediaStreamMode = 21007,
        kPID_DisplayMuted = 21008,
        kPID_DisplayMxTransitionDuration = 21009,
        kPID_DisplayPlayEmemRegionStart = 21010,
        kPID_DisplayPlayPosition = 21011,
        kPID_DisplayPlayState = 21012,
        kPID_DisplayPositionHoriz = 21013,
        kPID_DisplayPositionVert = 21014,
        kPID_IDFieldDisplayTime = 21015,
        kPID_RecordAutoIncrementMode = 21016,
        kPID_RecordCaptureAudio = 21017,
        kPID_RecordCaptureKey = 21018,
        kPID_RecordCaptureMode = 21019,
        kPID_RecordCaptureVideo = 21020,
        kPID_RecordClipLength = 21021,
        kPID_RecordContinuous = 21022,
        kPID_RecordedImageClipLength = 21023,
        kPID_RecordFenceSize = 21024,
        kPID_RecordImageID = 21025,
        kPID_RecordOrientation = 21026,
        kPID_RecordStatus = 21027,
    }

    /// <summary>
    /// Each member is one distinct bit, from 0x1 up to 0x1000000 (bit 24), so flags combine with |
    /// and are tested with &amp;: CPL_SUBSCRIBE_FLAG_ASYNC | List is 0x10002, and (f &amp; List) !=
    /// 0 checks a single flag. Zero names no flag. ASYNC and SYNC are separate bits, and the type
    /// lets both be set. With the int base, new bits can go up to 0x40000000; 0x80000000 is outside
    /// the int range and won't compile as written.
    /// </summary>
    [System.Flags]
    public enum E_SubscribeFlags
    {
        Carousel = 0x1,
        CPL_SUBSCRIBE_FLAG_ASYNC = 0x2,
        CPL_SUBSCRIBE_FLAG_SYNC = 0x4,
        CPLSubscribe = 0x8,
        E_SUBFLG_GO_AVAIL = 0x10,
        E_SUBFLG_IMMEDIATE = 0x20,
        eUseControlList = 0x40,
        FLAG_AUTO_INVALIDATE_ALL = 0x80,
        FLAG_CONTINUOUS = 0x100,
        ForChanges = 0x200,
        GlobalAndLocal = 0x400,
        Instant = 0x800,
        kRequestSubscribeFlag = 0x1000,
        kSubscribeFlagsContinuous = 0x2000,
        kSubscribeFlagsContinuousWithUpdates = 0x4000,
        kValidatedUpdates = 0x8000,
        List = 0x10000,
        Mask_NameReg = 0x20000,
        receive_all_list_items_eflag = 0x40000,
        SBF_ASSERTS_ON = 0x80000,
        SSMASK_FORECAST = 0x100000,
        SSUB_RECUR_LIST = 0x200000,
        SSUB_RECUR_PERIOD = 0x400000,
        SUBFLG_ASIO = 0x800000,
        SubscribeLevel_List = 0x1000000,
    }

    public enum E_SuiteIDType
    {
        /// <summary>
        /// Any is 0 and so the default. Values 6–8 and 18–19 are unused. E_Null (2), NONE (14) and
        /// Unknown (20) are three distinct values, so a check for one doesn't catch the others.
        /// </summary>
        Any = 0,
        Archer = 1,
        E_Null = 2,
        E_Suite1 = 3,
        E_Suite2 = 4,
        E_Suite3 = 5,
        Hammer = 9,
        IVGBgenAux = 10,
        kGlobalID = 11,
        kST_3G_HD_SD_A = 12,
        MachineControl = 13,
        NONE = 14,
        Production = 15,
        RP2021_11 = 16,
        Studio = 17,
        Unknown = 20,
    }

    public enum E_SuitePermissionDef
    {
        /// <summary>
        /// ALL_PARAMS is 0, so an unassigned E_SuitePermissionDef field reads as the all-parameters
        /// permission rather than as none. The other members run from 1 to 17.
        /// </summary>
        SUITE_PERMISSION_DEF_ALL_PARAMS = 0,
        SUITE_PERMISSION_DEF_AUX_BUS_0123 = 1,
        SUITE_PERMISSION_DEF_AUX_BUS_02 = 2,
        SUITE_PERMISSION_DEF_AUX_BUS_89 = 3,
        SUITE_PERMISSION_DEF_AUX_BUS_89AB = 4,
        SUITE_PERMISSION_DEF_AUX_BUS_EF = 5,
        SUITE_PERMISSION_DEF_BGEN_PARAM = 6,
        SUITE_PERMISSION_DEF_EXT_DEV_PARAMS = 7,
        SUITE_PERMISSION_DEF_GPIO_CONFIG = 8,
        SUITE_PERMISSION_DEF_ME_DVE = 9,
        SUITE_PERMISSION_DEF_ME_KEYER = 10,
        SUITE_PERMISSION_DEF_ME_PREVIEW = 11,
        SUITE_PERMISSION_DEF_ME_PREVIEW_PROGRAM = 12,
        SUITE_PERMISSION_DEF_ME_SWITCHER = 13,
        SUITE_PERMISSION_DEF_ME_SWITCHER_KEYER = 14,
        SUITE_PERMISSION_DEF_PARAMS_MACROS = 15,
        SUITE_PERMISSION_DEF_PARAMS_SETUP_CLIPS = 16,
        SUITE_PERMISSION_DEF_PBUS_PARAMS = 17,
    }

    public enum E_SystemComponents
    {
        /// <summary>
        /// Numbered from 1 in declaration order rather than by name, so the default value 0 names
        /// no component.
        /// </summary>
        kSystemSwitcher = 1,
        kSystemFileIO = 2,
        kSystemFrame = 3,
        kSystemSourceMachinePool = 4,
        systemFileOpsManager = 5,
        kSuite = 6,
        kSystemEngineeringSetup = 7,
    }

    public enum E_SystemModel
    {
        BCT = 0,
        CapellaMSE = 1,
        Carbon = 2,
        eEdge3200 = 3,
        ElNino26 = 4,
        ElNino32 = 5,
        ElNino48 = 6,
        ElNinoMSE = 7,
        eMCS7104 = 8,
        eMCS7108 = 9,
        eMCS7111 = 10,
        eMCS7112 = 11,
        esde000 = 12,
        kSystemModelSD1_4P2M = 13,
        kSystemModelSD2_4P2M = 14,
        TVEPS3G = 15,
        TVEPS3GMEKeyer = 16,
        /// <summary>
        /// The last two, 17 and 18, follow TVEPS3GMEKeyer out of name order. Like the rest, their
        /// values are fixed, so moving the lines changes nothing.
        /// </summary>
        PH_SYSTEM_KAYENNE = 17,
        PH_SYSTEM_KAYENNE_6M = 18,
    }

    public enum E_SystemSurfaceResourceControllerPIDs
    {
        /// <summary>
        /// Thirty-nine consecutive PIDs, 20000 to 20038. kPID_TransitionPreviewAutoCancelOn is
        /// 20032 here, while E_MulticamEngineeringPIDs has a member of the same name at 24013, so
        /// always qualify it with its enum type.
        /// </summary>
        kPID_ArcPanelOnline = 20000,
        kPID_AutoTransitionRate = 20001,
        kPID_AuxPanelConfiguration = 20002,
        kPID_AuxPanelOnline = 20003,
        kPID_BlueChangesToApply = 20004,
        kPID_ButtonDisplayIntensity = 20005,
        kPID_ButtonHighTallyIntensity = 20006,
        kPID_ButtonLowTallyIntensity = 20007,
        kPID_ColorCorrectorWorkingModeUI = 20008,
        kPID_DisplayChromaKeyAsClipGain = 20009,
        kPID_DisplayLinKeyAsClipGain = 20010,
        kPID_DisplayLumaKeyAsClipGain = 20011,
        kPID_EMemMode = 20012,
        kPID_EnforceReentryRules = 20013,
        kPID_GreenChangesToApply = 20014,
        kPID_ListBackLightIntensity = 20015,
        kPID_ProductionApertureBottomPosition = 20016,
        kPID_ProductionApertureBottomPosition16by9 = 20017,
        kPID_ProductionApertureLeftPosition = 20018,
        kPID_ProductionApertureLeftPosition16by9 = 20019,
        kPID_ProductionApertureRightPosition = 20020,
        kPID_ProductionApertureRightPosition16by9 = 20021,
        kPID_ProductionApertureTopPosition = 20022,
        kPID_ProductionApertureTopPosition16by9 = 20023,
        kPID_RedChangesTOApply = 20024,
        kPID_ScreenColorScheme = 20025,
        kPID_ScreenTextBrightness = 20026,
        kPID_SuiteDesiredChromaCount = 20027,
        kPID_SuiteDesiredSourceMemoriesPerSuite = 20028,
        kPID_SuiteDesiredTECount = 20029,
        kPID_SwitchedPreviewFollowOn = 20030,
        kPID_TransitionCutButtonLayout = 20031,
        kPID_TransitionPreviewAutoCancelOn = 20032,
        kPID_TransitionRateDisplayType = 20033,
        kPID_TransitionRateShowOnPrev = 20034,
        kPID_VideoAspect = 20035,
        kPID_VideoFieldDominance = 20036,
        kPID_VideoMatteGeneratorLimiter = 20037,
        kPID_VideoSettingsSelectAncDataOn = 20038,
    }

    public enum E_SystemType
    {
        kSystemListBase = 0x01000000,
    }

    public enum E_VideoFrameRate
    {
        /// <summary>
        /// NONE is 0 and therefore the default, while VID_FRAME_RATE_UNKNOWN is −1, which the int
        /// base allows. A zeroed field reads as NONE, not as unknown.
        /// </summary>
        NONE = 0,
        VID_FRAME_RATE_UNKNOWN = -1,
        kHzDefault = 60,
    }

    public enum E_VideoProcAMFVAMatteOffset
    {
        eMaskSetupForceOffset = 0x00500000,
        eMaskSetupInhibitOffset = 0x00600000,
    }

    public enum eCopySwapAction
    {
        CPL_COPYSWAP_COPY = 0,
        CPL_COPYSWAP_COPY_ANOTHER_SRCMEM_BUS = 1,
        CPL_COPYSWAP_SWAP = 2,
        CPL_COPYSWAP_UNDO = 3,
    }

    public enum EncodedPath
    {
        /// <summary>
        /// The values are the powers of two 1, 2, 4 and 8, listed out of numeric order, but the
        /// enum has no [Flags] attribute, so a combination such as 1 | 2 = 3 prints as "3".
        /// eAllEncoded is its own bit, 8, not the union 1 | 2 | 4 = 7.
        /// </summary>
        eAllEncoded = 8,
        eChromaEncoded = 2,
        eLinearEncoded = 4,
        eLumaEncoded = 1,
    }

    public enum MixEffectAvatar
    {
        eFillPane = 1,
        /// <summary>
        /// eKeyerPane is 0 even though it is listed second, so it is the default value of
        /// MixEffectAvatar.
        /// </summary>
        eKeyerPane = 0,
    }
}
