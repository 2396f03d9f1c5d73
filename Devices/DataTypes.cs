/*
 * Shared value types for the devices layer: enumerations, integer constants, a queue item struct
 * and two small provider interfaces. Most enum members take implicit values from their position,
 * so inserting or reordering a member shifts the number of every member after it. Several enums
 * deliberately give more than one name the same value, which limits switch statements and
 * conversion from numbers back to names.
 */
namespace Devices
{
    /// <summary>
    /// LineDouble is pinned to 0, the same value as None. The two therefore compare equal and
    /// cannot both be case labels in one switch, and Enum.ToString on 0 may return either name.
    /// Interpolated and Interlaced take 1 and 2 from their position, and NOTFOUND is -1.
    /// </summary>
    public enum StillMode
    {
        None,
        Interpolated,
        Interlaced,
        LineDouble = 0,
        NOTFOUND = -1
    }

    /// <summary>
    /// Values run by position from None = 0 to NonValid = 5, so a new mode inserted before NonValid
    /// changes its number.
    /// </summary>
    public enum AspectRatioConvMode
    {
        None,
        Bars,
        Crop,
        HalfBars,
        Stretch,
        NonValid
    }

    public enum AttachmentType
    {
        PRE,
        REPLACE,
        POST
    }

    /// <summary>
    /// These are plain int constants rather than an enum, so they compare directly with integer
    /// fields without casts. The types run from 0 to 11, and All takes the next number, 12.
    /// </summary>
    public static class ExternalDeviceType
    {
        public const int None = 0;
        public const int DVE = 1;
        public const int Editor = 2;
        public const int PBus = 3;
        public const int Midi = 4;
        public const int Router = 5;
        public const int Vtr = 6;
        public const int RemoteAux = 7;
        public const int SrcMachine = 8;
        public const int ContributionTally = 9;
        public const int PBus2Protocol = 10;
        public const int RemoteAuxCtrl = 11;
        public const int All = 12;
    }

    public enum METype
    {
        Keyer,
        Partition,
        Bkgd
    }

    /// <summary>
    /// This is a value type, so assigning or passing it copies all three fields; changing a copy
    /// leaves the queued item as it was.
    /// </summary>
    public struct ThreadQueueItem
    {
        public string Url;
        public bool IsClipStore;
        public uint ItemHandle;
    }

    /// <summary>
    /// Every 29.97 Hz and 59.94 Hz entry is 0, and every 25 Hz and 50 Hz entry is 1. A value
    /// therefore only tells the two rate families apart. Converting a stored number back to a name
    /// gives an arbitrary member of its family, and a switch can hold at most one case per family.
    /// </summary>
    public enum VideoRefStandardType
    {
        Format525_29_97Hz_2To1 = 0,
        Format525_29_97Hz_1To1 = 0,
        Format525_59_94Hz_1To1 = 0,
        Format720_59_94Hz_1To1 = 0,
        Format720_29_97Hz_1To1 = 0,
        Format1080_29_97Hz_2To1 = 0,
        Format1080_29_97Hz_1To1 = 0,
        Format1440x1080_29_97Hz_2To1 = 0,
        FormatMixed_29_97HzRef = 0,
        FormatXga_59_94Hz_1To1 = 0,
        FormatWxga_59_94Hz_1To1 = 0,
        Format625_25Hz_2To1 = 1,
        Format625_25Hz_1To1 = 1,
        Format625_50Hz_1To1 = 1,
        Format720_50Hz_1To1 = 1,
        Format720_25Hz_1To1 = 1,
        Format1080_25Hz_2To1 = 1,
        Format1080_25Hz_1To1 = 1,
        Format1440x1080_25Hz_2To1 = 1,
        FormatMixed_25HzRef = 1,
        FormatXga_50Hz_1To1 = 1,
        FormatWxga_50Hz_1To1 = 1
    }

    /// <summary>
    /// The numbers are explicit, so member order means nothing; for example, AuxBus25x (4320) is
    /// listed after 4323. Suffixed entries append one digit to a base number, so
    /// TakoBusSourceSelect15x, 4741, becomes 47411 and 47412.
    /// </summary>
    public enum ModuleNumber
    {
        BusSourceSelect15x = 4310,
        BusSourceSelect25x = 4316,
        BusSourceSelect35x = 4323,
        AuxBus25x = 4320,
        AuxBus35x = 4326,
        Transition = 4330,
        LocalEMEM = 4335,
        MultiFunction = 4340,
        MasterEMEM = 4350,
        MachineControl = 4355,
        SystemBar = 4379,

        TakoBusSourceSelect10x = 4731,
        TakoBusSourceSelect10x_1 = 47311,
        TakoBusSourceSelect10xDevWin = 4734,
        TakoBusSourceSelect10xDevWin_1 = 47341,

        TakoBusSourceSelect15x = 4741,
        TakoBusSourceSelect15x_1 = 47411,
        TakoBusSourceSelect15x_2 = 47412,
        TakoBusSourceSelect15xSysBar = 4728,
        TakoBusSourceSelect15xSysBar_1 = 47281,
        TakoBusSourceSelect15xSysBar_2 = 47282,
        TakoAuxBus10x = 4737,
        TakoAuxBus15x = 4739,

        TakoLocalEMEMTransition = 4720,
        TakoTransitionLocalEMEM = 4723,
        TakoTransitionHorzKeyer = 4717,
        TakoMultiFunction = 4726,
        TakoMasterEMEM = 4725
    }

    namespace ksp
    {
        /// <summary>
        /// AUXn has the value n - 1, so AUX1 = 0 and AUX45 = 44. Each LAST alias equals the final
        /// member of its group, and the next group continues from it: IS1 = 45, IS6 = 50, eDPM1 =
        /// 51, eDPM4 = 54 and PVW = 55. The test value &gt;= AUX1 &amp;&amp; value &lt;= AUXBUSLAST
        /// picks out only the aux buses and excludes Nothing = -1.
        /// </summary>
        public enum DelegationBus
        {
            Nothing = -1,
            AUX1,
            AUX2,
            AUX3,
            AUX4,
            AUX5,
            AUX6,
            AUX7,
            AUX8,
            AUX9,
            AUX10,
            AUX11,
            AUX12,
            AUX13,
            AUX14,
            AUX15,
            AUX16,
            AUX17,
            AUX18,
            AUX19,
            AUX20,
            AUX21,
            AUX22,
            AUX23,
            AUX24,
            AUX25,
            AUX26,
            AUX27,
            AUX28,
            AUX29,
            AUX30,
            AUX31,
            AUX32,
            AUX33,
            AUX34,
            AUX35,
            AUX36,
            AUX37,
            AUX38,
            AUX39,
            AUX40,
            AUX41,
            AUX42,
            AUX43,
            AUX44,
            AUX45,
            AUXBUSLAST = AUX45,
            IS1,
            IS2,
            IS3,
            IS4,
            IS5,
            IS6,
            ISBUSLAST = IS6,
            eDPM1,
            eDPM2,
            eDPM3,
            eDPM4,
            eDPMBUSLAST = eDPM4,
            PVW
        }

        /// <summary>
        /// This enum has the same layout with 96 aux buses, 2 IS buses and 6 eDPM buses, so its
        /// values leave DelegationBus after AUX45: IS1 = 96, eDPM1 = 98 and PVW = 104. Casting a
        /// number from one enum to the other maps the IS, eDPM and PVW entries to unrelated
        /// members; for example, DelegationBus.IS1 (45) becomes AUX46.
        /// </summary>
        public enum KFrameDelegationBus
        {
            Nothing = -1,
            AUX1,
            AUX2,
            AUX3,
            AUX4,
            AUX5,
            AUX6,
            AUX7,
            AUX8,
            AUX9,
            AUX10,
            AUX11,
            AUX12,
            AUX13,
            AUX14,
            AUX15,
            AUX16,
            AUX17,
            AUX18,
            AUX19,
            AUX20,
            AUX21,
            AUX22,
            AUX23,
            AUX24,
            AUX25,
            AUX26,
            AUX27,
            AUX28,
            AUX29,
            AUX30,
            AUX31,
            AUX32,
            AUX33,
            AUX34,
            AUX35,
            AUX36,
            AUX37,
            AUX38,
            AUX39,
            AUX40,
            AUX41,
            AUX42,
            AUX43,
            AUX44,
            AUX45,
            AUX46,
            AUX47,
            AUX48,
            AUX49,
            AUX50,
            AUX51,
            AUX52,
            AUX53,
            AUX54,
            AUX55,
            AUX56,
            AUX57,
            AUX58,
            AUX59,
            AUX60,
            AUX61,
            AUX62,
            AUX63,
            AUX64,
            AUX65,
            AUX66,
            AUX67,
            AUX68,
            AUX69,
            AUX70,
            AUX71,
            AUX72,
            AUX73,
            AUX74,
            AUX75,
            AUX76,
            AUX77,
            AUX78,
            AUX79,
            AUX80,
            AUX81,
            AUX82,
            AUX83,
            AUX84,
            AUX85,
            AUX86,
            AUX87,
            AUX88,
            AUX89,
            AUX90,
            AUX91,
            AUX92,
            AUX93,
            AUX94,
            AUX95,
            AUX96,
            AUXBUSLAST = AUX96,
            IS1,
            IS2,
            ISBUSLAST = IS2,
            eDPM1,
            eDPM2,
            eDPM3,
            eDPM4,
            eDPM5,
            eDPM6,
            eDPMBUSLAST = eDPM6,
            PVW
        }
    }


    /// <summary>
    /// Values 0 to 12 follow declaration order, so each message's number depends on its position.
    /// </summary>
    public enum PanelErrorMsg
    {
        PCUPS1FanFailure,
        PCUPS2FanFailure,
        PCUFan1Slow,
        PCUFan2Slow,
        PCUFan3Slow,
        PCUTempHigh,
        PCUPS1NotPresent,
        PCUPS2NotPresent,
        PCUPS1Off,
        PCUPS2Off,
        PCUFan1Fault,
        PCUFan2Fault,
        PCUFan3Fault
    };

    namespace ksp
    {
        public enum BusType
        {
            Background,
            Key
        }
    }

    public interface IUCPPConnectionProvider
    {
        /// <summary>
        /// Device connection to the server
        /// </summary>
        Devices.UcppDotNet.UCPPConnectionDotNet Connection { get; }
    }

    public interface ILogicalSource
    {
        IProperty ID { get; }
        CplClient.E_DID DID { get; }
    }
}
