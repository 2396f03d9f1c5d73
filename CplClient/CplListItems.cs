/*
 * Plain mutable holders for list items, one class per item kind, each a set of private fields
 * behind get/set properties that accept any value of the field's type without checks. Every class
 * starts with the same four members: a uint ItemHandle, a second uint handle, and ushort
 * ItemStatus and ItemSize. Their types match the status and the two handles that CPLClient.Handle
 * reads ahead of a ListItem body. Four constructors preallocate arrays, and every string stays
 * null until assigned. Instances share no state, and no call order is required.
 */
namespace CplClient
{
    /// <summary>
    /// Application copies of the library's list items (Devices.CPLClientDotNet). The field
    /// types match the library's, so CPLListSubscription copies them field by field.
    /// </summary>
    public class KeyChainItem
    {
        /// <summary>
        /// The second handle is called NewDataHandle here and in nine other classes, but
        /// NextItemHandle in the remaining six. Code that moves handles between items by name must
        /// use whichever one the class declares.
        /// </summary>
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_ChainID;
        /// <summary>
        /// The setter stores the caller's array reference rather than copying into this one, so
        /// after an assignment the length is whatever that array had, not five.
        /// </summary>
        private ushort[] m_MEKeyerState;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort ChainID { get => m_ChainID;  set => m_ChainID = value; }
        /// <summary>
        /// The getter returns the stored array itself. Writing MEKeyerState[0] = 3 through a
        /// returned reference changes this item, and two items given the same array see each
        /// other's writes.
        /// </summary>
        public ushort[] MEKeyerState { get => m_MEKeyerState;  set => m_MEKeyerState = value; }

        public KeyChainItem()
        {
            // Five slots, indexes 0 to 4, so element-wise writes work right after construction
            // without a null check. Writing index 5 throws IndexOutOfRangeException unless a
            // longer array has been assigned first.
            MEKeyerState = new ushort[5];
        }
    }

    /// <summary>
    /// One of the six classes that use NextItemHandle instead of NewDataHandle. It allocates
    /// nothing in a constructor, so its three strings start as null rather than empty.
    /// </summary>
    public class MacroNamesItem
    {
        private uint m_ItemHandle;
        private uint m_NextItemHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_MacroID;
        private string m_macroName;
        private string m_macroPanelName;
        private string m_macroComment;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        /// <summary>
        /// ushort, so an id from 0 to 65535 fits; a negative or larger int must be cast, and the
        /// cast wraps.
        /// </summary>
        public ushort MacroID { get => m_MacroID;  set => m_MacroID = value; }
        /// <summary>
        /// These three property names begin lower case, unlike every other class here. A
        /// case-sensitive reflection lookup or name match against other item classes must use this
        /// spelling.
        /// </summary>
        public string macroName { get => m_macroName;  set => m_macroName = value; }
        public string macroPanelName { get => m_macroPanelName;  set => m_macroPanelName = value; }
        public string macroComment { get => m_macroComment;  set => m_macroComment = value; }
    }

    /// <summary>
    /// Same SourceAliasID and six-slot RulesAr as SourceRulesPatternItem, but it uses
    /// NextItemHandle and has no PatternName.
    /// </summary>
    public class SourceRulesElement
    {
        private uint m_ItemHandle;
        private uint m_NextItemHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_SourceAliasID;
        /// <summary>
        /// The setter swaps the reference rather than filling the preallocated array, so a shorter
        /// array assigned here shortens RulesAr for every later reader.
        /// </summary>
        private ushort[] m_RulesAr;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort SourceAliasID { get => m_SourceAliasID;  set => m_SourceAliasID = value; }
        /// <summary>
        /// The returned array is the stored one, so edits through it change this element in place.
        /// </summary>
        public ushort[] RulesAr { get => m_RulesAr;  set => m_RulesAr = value; }

        public SourceRulesElement()
        {
            // Six ushort slots, indexes 0 to 5, the same length as SourceRulesPatternItem.RulesAr.
            // Array.Copy between the two moves every element as long as neither array has been
            // replaced.
            RulesAr = new ushort[6];
        }
    }

    /// <summary>
    /// Same shape as SourceRulesElement plus a name, but with NewDataHandle in place of
    /// NextItemHandle.
    /// </summary>
    public class SourceRulesPatternItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_SourceAliasID;
        private ushort[] m_RulesAr;
        private string m_PatternName;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort SourceAliasID { get => m_SourceAliasID;  set => m_SourceAliasID = value; }
        public ushort[] RulesAr { get => m_RulesAr;  set => m_RulesAr = value; }
        /// <summary>
        /// Null until set; code that formats or compares it must allow for that.
        /// </summary>
        public string PatternName { get => m_PatternName;  set => m_PatternName = value; }

        public SourceRulesPatternItem()
        {
            // Six slots, indexes 0 to 5, matching SourceRulesElement so values copy slot for slot.
            RulesAr = new ushort[6];
        }
    }

    /// <summary>
    /// Holds a single mark point and a clip name on top of the four common members. It has no
    /// constructor, so ClipName starts as null.
    /// </summary>
    public class ExtDevEventItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private uint m_MarkInPoint;
        private string m_ClipName;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        /// <summary>
        /// uint, 0 to 4294967295, wider than ImageMetaItem.MarkIn, which is a short. A value above
        /// 32767 copied there needs a cast, and the cast wraps: 40000 becomes -25536.
        /// </summary>
        public uint MarkInPoint { get => m_MarkInPoint;  set => m_MarkInPoint = value; }
        public string ClipName { get => m_ClipName;  set => m_ClipName = value; }
    }

    /// <summary>
    /// The class with the widest mix of field types: uint, ushort, byte and signed short side by
    /// side. Copying into or out of it needs a matching type for each field.
    /// </summary>
    public class ImageMetaItem
    {
        private uint m_ItemHandle;
        private uint m_NextItemHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        /// <summary>
        /// uint, the same type as JobItem.ImageID and JobItem.FromImageID, so the values compare
        /// directly without conversion.
        /// </summary>
        private uint m_ImageID;
        private ushort m_ImageComponents;
        private ushort m_ImageFrameRate;
        private ushort m_ImageLineRate;
        private ushort m_FenceSize;
        /// <summary>
        /// These three are bytes, 0 to 255, not bools, so the full stored value is kept rather than
        /// collapsed to true or false.
        /// </summary>
        private byte m_FreezeMode;
        private byte m_KeyShaped;
        private byte m_State;
        private short m_AudioOffset;
        /// <summary>
        /// Signed short, -32768 to 32767, while JobItem.ClipLength is a ushort. Moving 40000 from a
        /// JobItem needs an unchecked cast and yields -25536 here.
        /// </summary>
        private short m_ClipLength;
        private short m_KeyOffset;
        /// <summary>
        /// The loop and mark fields are signed shorts, so negative values are held as given;
        /// nothing here orders LoopFrom against LoopTo or MarkIn against MarkOut.
        /// </summary>
        private short m_LoopCount;
        private short m_LoopFrom;
        private short m_LoopTo;
        private short m_MarkIn;
        private short m_MarkOut;
        private short m_MarkThumb;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string m_ImageName;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public uint ImageID { get => m_ImageID;  set => m_ImageID = value; }
        public ushort ImageComponents { get => m_ImageComponents;  set => m_ImageComponents = value; }
        public ushort ImageFrameRate { get => m_ImageFrameRate;  set => m_ImageFrameRate = value; }
        public ushort ImageLineRate { get => m_ImageLineRate;  set => m_ImageLineRate = value; }
        public ushort FenceSize { get => m_FenceSize;  set => m_FenceSize = value; }
        public byte FreezeMode { get => m_FreezeMode;  set => m_FreezeMode = value; }
        public byte KeyShaped { get => m_KeyShaped;  set => m_KeyShaped = value; }
        public byte State { get => m_State;  set => m_State = value; }
        public short AudioOffset { get => m_AudioOffset;  set => m_AudioOffset = value; }
        public short ClipLength { get => m_ClipLength;  set => m_ClipLength = value; }
        public short KeyOffset { get => m_KeyOffset;  set => m_KeyOffset = value; }
        public short LoopCount { get => m_LoopCount;  set => m_LoopCount = value; }
        public short LoopFrom { get => m_LoopFrom;  set => m_LoopFrom = value; }
        public short LoopTo { get => m_LoopTo;  set => m_LoopTo = value; }
        public short MarkIn { get => m_MarkIn;  set => m_MarkIn = value; }
        public short MarkOut { get => m_MarkOut;  set => m_MarkOut = value; }
        public short MarkThumb { get => m_MarkThumb;  set => m_MarkThumb = value; }
        public string ImageName { get => m_ImageName;  set => m_ImageName = value; }
    }

    /// <summary>
    /// Carries two image ids, several uint counters, a float and four strings. It has no
    /// constructor, so all four strings start as null.
    /// </summary>
    public class JobItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private uint m_ImageID;
        /// <summary>
        /// Same uint type as ImageID, so the two can be compared or swapped directly.
        /// </summary>
        private uint m_FromImageID;
        private uint m_Activity;
        private uint m_State;
        private uint m_LineRate;
        private uint m_FrameRate;
        private uint m_Elements;
        /// <summary>
        /// The only floating-point field among these classes. Comparing it with == can miss values
        /// that differ only in rounding.
        /// </summary>
        private float m_Progress;
        private uint m_Metadata;
        /// <summary>
        /// ushort here but short in ImageMetaItem, so the same length can have different signs in
        /// the two classes once it exceeds 32767.
        /// </summary>
        private ushort m_ClipLength;
        private string m_Path;
        private string m_User;
        /// <summary>
        /// Stored as given, with no trimming, length check or encoding, like the other strings in
        /// this class.
        /// </summary>
        private string m_Pass;
        private string m_Desc;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public uint ImageID { get => m_ImageID;  set => m_ImageID = value; }
        public uint FromImageID { get => m_FromImageID;  set => m_FromImageID = value; }
        public uint Activity { get => m_Activity;  set => m_Activity = value; }
        public uint State { get => m_State;  set => m_State = value; }
        public uint LineRate { get => m_LineRate;  set => m_LineRate = value; }
        public uint FrameRate { get => m_FrameRate;  set => m_FrameRate = value; }
        public uint Elements { get => m_Elements;  set => m_Elements = value; }
        public float Progress { get => m_Progress;  set => m_Progress = value; }
        public uint Metadata { get => m_Metadata;  set => m_Metadata = value; }
        public ushort ClipLength { get => m_ClipLength;  set => m_ClipLength = value; }
        public string Path { get => m_Path;  set => m_Path = value; }
        public string User { get => m_User;  set => m_User = value; }
        public string Pass { get => m_Pass;  set => m_Pass = value; }
        public string Desc { get => m_Desc;  set => m_Desc = value; }
    }

    /// <summary>
    /// Two ushort levels, a uint time and two byte flags. It holds no references, so a
    /// field-by-field copy yields a fully independent item.
    /// </summary>
    public class KfListItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_Level;
        private ushort m_SubLevel;
        /// <summary>
        /// uint, 0 to 4294967295. A negative int assigned through a cast wraps to a large positive
        /// value, for example -1 becomes 4294967295.
        /// </summary>
        private uint m_KfTime;
        /// <summary>
        /// Bytes rather than bools, so any value from 0 to 255 is stored unchanged.
        /// </summary>
        private byte m_Pause;
        private byte m_KfDelegated;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort Level { get => m_Level;  set => m_Level = value; }
        public ushort SubLevel { get => m_SubLevel;  set => m_SubLevel = value; }
        public uint KfTime { get => m_KfTime;  set => m_KfTime = value; }
        public byte Pause { get => m_Pause;  set => m_Pause = value; }
        public byte KfDelegated { get => m_KfDelegated;  set => m_KfDelegated = value; }
    }

    /// <summary>
    /// Pairs ushort ResourceID and ResourceState with a wider uint DeviceID. A DeviceID above 65535
    /// cannot be moved into a ushort field without wrapping.
    /// </summary>
    public class PhysicalResourceItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_ResourceID;
        private ushort m_ResourceState;
        /// <summary>
        /// uint, unlike the ushort ids next to it.
        /// </summary>
        private uint m_DeviceID;
        private string m_ResourceName;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort ResourceID { get => m_ResourceID;  set => m_ResourceID = value; }
        public ushort ResourceState { get => m_ResourceState;  set => m_ResourceState = value; }
        public uint DeviceID { get => m_DeviceID;  set => m_DeviceID = value; }
        public string ResourceName { get => m_ResourceName;  set => m_ResourceName = value; }
    }

    /// <summary>
    /// The fourth class with a preallocated array, here bytes rather than ushorts.
    /// </summary>
    public class ResourceAllocateItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_MeId;
        private ushort m_Part;
        private ushort m_Allocation;
        private byte m_Assigned;
        /// <summary>
        /// A byte, so any stored value from 0 to 255 is kept as is.
        /// </summary>
        private byte m_IsME50;
        /// <summary>
        /// As with the other arrays here, the setter replaces the reference and the getter exposes
        /// the stored array for in-place edits.
        /// </summary>
        private byte[] m_KeyerIsAssigned;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort MeId { get => m_MeId;  set => m_MeId = value; }
        public ushort Part { get => m_Part;  set => m_Part = value; }
        public ushort Allocation { get => m_Allocation;  set => m_Allocation = value; }
        public byte Assigned { get => m_Assigned;  set => m_Assigned = value; }
        public byte IsME50 { get => m_IsME50;  set => m_IsME50 = value; }
        public byte[] KeyerIsAssigned { get => m_KeyerIsAssigned;  set => m_KeyerIsAssigned = value; }

        public ResourceAllocateItem()
        {
            // Six bytes, indexes 0 to 5, all zero until written.
            KeyerIsAssigned = new byte[6];
        }
    }

    /// <summary>
    /// A byte validity field comes before the ushort device id and type, and the name string starts
    /// as null.
    /// </summary>
    public class RtrSrcAndExtDevItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private byte m_ValidRtrSrc;
        private ushort m_ExtDevID;
        private ushort m_ExtDevType;
        private string m_RtrSrcName;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public byte ValidRtrSrc { get => m_ValidRtrSrc;  set => m_ValidRtrSrc = value; }
        public ushort ExtDevID { get => m_ExtDevID;  set => m_ExtDevID = value; }
        public ushort ExtDevType { get => m_ExtDevType;  set => m_ExtDevType = value; }
        public string RtrSrcName { get => m_RtrSrcName;  set => m_RtrSrcName = value; }
    }

    /// <summary>
    /// The largest class: five strings, about twenty byte fields, one int and nine ushort counts,
    /// all stored unvalidated.
    /// </summary>
    public class SoftwareOptItemMis
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private string m_SystemID;
        private string m_Authcode;
        /// <summary>
        /// StartDate and ExpiryDate stay strings and are never parsed here. Ordering them with
        /// string comparison sorts by characters, which matches date order only when both share one
        /// fixed-width format.
        /// </summary>
        private string m_StartDate;
        private string m_ExpiryDate;
        private string m_VersionNo;
        private byte m_AuthCodeStatus;
        private byte m_AuthCodeType;
        /// <summary>
        /// The only signed 32-bit field in this class, so it can hold a negative count.
        /// </summary>
        private int m_DaysToExpire;
        /// <summary>
        /// Each of these is a byte, 0 to 255, not a bool; nothing here limits them to 0 or 1.
        /// </summary>
        private byte m_Maintenance;
        private byte m_BetaOk;
        private byte m_NetCentral;
        private byte m_AMProtocol;
        private byte m_DoubleTakeEnabled;
        private byte m_FlexiKeyEnabled;
        private byte m_IsMe50Enabled;
        private byte m_ChromaKeyEnabled;
        private byte m_RGBColor;
        private byte m_IseDPMEnabled;
        private byte m_CameraIntegrationEnable;
        private byte m_SNMPEnabled;
        private byte m_SoftPanelEnabled;
        private byte m_Kayn40Enabled;
        private byte m_EthernetTallyEnabled;
        private byte m_HD3G_1080pEnabled;
        private byte m_ImageStoreClipsEnabled;
        private byte m_IsME90Enabled;
        private byte m_ResizerEnabled;
        private byte m_MeViewerEnabled;
        private byte m_MuViewerEnabled;
        /// <summary>
        /// ushort counts, 0 to 65535; a larger int must be cast, and the cast wraps.
        /// </summary>
        private ushort m_NumOfiDPMChannels;
        private ushort m_NumOfSetDefOutputs;
        private ushort m_NumOfMatchDefPairs;
        /// <summary>
        /// ushort, so the largest value it can hold is 65535.
        /// </summary>
        private ushort m_ImageStoreSizeGB;
        private ushort m_NumOfFullMEsAllowed;
        private ushort m_ChromaKeyCount;
        private ushort m_NumClipStoreInputs;
        private ushort m_NumScalers;
        private ushort m_NumOfeDPMAllowed;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public string SystemID { get => m_SystemID;  set => m_SystemID = value; }
        public string Authcode { get => m_Authcode;  set => m_Authcode = value; }
        public string StartDate { get => m_StartDate;  set => m_StartDate = value; }
        public string ExpiryDate { get => m_ExpiryDate;  set => m_ExpiryDate = value; }
        public string VersionNo { get => m_VersionNo;  set => m_VersionNo = value; }
        public byte AuthCodeStatus { get => m_AuthCodeStatus;  set => m_AuthCodeStatus = value; }
        public byte AuthCodeType { get => m_AuthCodeType;  set => m_AuthCodeType = value; }
        public int DaysToExpire { get => m_DaysToExpire;  set => m_DaysToExpire = value; }
        public byte Maintenance { get => m_Maintenance;  set => m_Maintenance = value; }
        public byte BetaOk { get => m_BetaOk;  set => m_BetaOk = value; }
        public byte NetCentral { get => m_NetCentral;  set => m_NetCentral = value; }
        public byte AMProtocol { get => m_AMProtocol;  set => m_AMProtocol = value; }
        public byte DoubleTakeEnabled { get => m_DoubleTakeEnabled;  set => m_DoubleTakeEnabled = value; }
        public byte FlexiKeyEnabled { get => m_FlexiKeyEnabled;  set => m_FlexiKeyEnabled = value; }
        public byte IsMe50Enabled { get => m_IsMe50Enabled;  set => m_IsMe50Enabled = value; }
        public byte ChromaKeyEnabled { get => m_ChromaKeyEnabled;  set => m_ChromaKeyEnabled = value; }
        public byte RGBColor { get => m_RGBColor;  set => m_RGBColor = value; }
        public byte IseDPMEnabled { get => m_IseDPMEnabled;  set => m_IseDPMEnabled = value; }
        public byte CameraIntegrationEnable { get => m_CameraIntegrationEnable;  set => m_CameraIntegrationEnable = value; }
        public byte SNMPEnabled { get => m_SNMPEnabled;  set => m_SNMPEnabled = value; }
        public byte SoftPanelEnabled { get => m_SoftPanelEnabled;  set => m_SoftPanelEnabled = value; }
        public byte Kayn40Enabled { get => m_Kayn40Enabled;  set => m_Kayn40Enabled = value; }
        public byte EthernetTallyEnabled { get => m_EthernetTallyEnabled;  set => m_EthernetTallyEnabled = value; }
        public byte HD3G_1080pEnabled { get => m_HD3G_1080pEnabled;  set => m_HD3G_1080pEnabled = value; }
        public byte ImageStoreClipsEnabled { get => m_ImageStoreClipsEnabled;  set => m_ImageStoreClipsEnabled = value; }
        /// <summary>
        /// The library item names this ME90Enabled.
        /// </summary>
        public byte IsME90Enabled { get => m_IsME90Enabled;  set => m_IsME90Enabled = value; }
        public byte ResizerEnabled { get => m_ResizerEnabled;  set => m_ResizerEnabled = value; }
        public byte MeViewerEnabled { get => m_MeViewerEnabled;  set => m_MeViewerEnabled = value; }
        public byte MuViewerEnabled { get => m_MuViewerEnabled;  set => m_MuViewerEnabled = value; }
        public ushort NumOfiDPMChannels { get => m_NumOfiDPMChannels;  set => m_NumOfiDPMChannels = value; }
        public ushort NumOfSetDefOutputs { get => m_NumOfSetDefOutputs;  set => m_NumOfSetDefOutputs = value; }
        public ushort NumOfMatchDefPairs { get => m_NumOfMatchDefPairs;  set => m_NumOfMatchDefPairs = value; }
        public ushort ImageStoreSizeGB { get => m_ImageStoreSizeGB;  set => m_ImageStoreSizeGB = value; }
        public ushort NumOfFullMEsAllowed { get => m_NumOfFullMEsAllowed;  set => m_NumOfFullMEsAllowed = value; }
        public ushort ChromaKeyCount { get => m_ChromaKeyCount;  set => m_ChromaKeyCount = value; }
        public ushort NumClipStoreInputs { get => m_NumClipStoreInputs;  set => m_NumClipStoreInputs = value; }
        public ushort NumScalers { get => m_NumScalers;  set => m_NumScalers = value; }
        public ushort NumOfeDPMAllowed { get => m_NumOfeDPMAllowed;  set => m_NumOfeDPMAllowed = value; }
    }

    /// <summary>
    /// Four ushort ids, one byte and six name strings, with NextItemHandle as its second handle.
    /// All six strings are null until set.
    /// </summary>
    public class SourceAliasItem
    {
        private uint m_ItemHandle;
        private uint m_NextItemHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_SourceAliasID;
        /// <summary>
        /// EngSourceID and KeySourceID are ushort, like SourceAliasID, so they compare with it and
        /// with the ids in the other source alias classes without conversion.
        /// </summary>
        private ushort m_EngSourceID;
        private ushort m_KeySourceID;
        private ushort m_LogicalMachineID;
        /// <summary>
        /// A byte, 0 to 255, kept as stored.
        /// </summary>
        private byte m_IsConfigurable;
        private string m_SourceAliasName;
        private string m_SourceAliasNickname;
        private string m_EngSourceName;
        private string m_SourceAliasModuleName;
        private string m_SourceAliasMenuName;
        private string m_KeySourceName;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort SourceAliasID { get => m_SourceAliasID;  set => m_SourceAliasID = value; }
        public ushort EngSourceID { get => m_EngSourceID;  set => m_EngSourceID = value; }
        public ushort KeySourceID { get => m_KeySourceID;  set => m_KeySourceID = value; }
        public ushort LogicalMachineID { get => m_LogicalMachineID;  set => m_LogicalMachineID = value; }
        public byte IsConfigurable { get => m_IsConfigurable;  set => m_IsConfigurable = value; }
        public string SourceAliasName { get => m_SourceAliasName;  set => m_SourceAliasName = value; }
        public string SourceAliasNickname { get => m_SourceAliasNickname;  set => m_SourceAliasNickname = value; }
        public string EngSourceName { get => m_EngSourceName;  set => m_EngSourceName = value; }
        public string SourceAliasModuleName { get => m_SourceAliasModuleName;  set => m_SourceAliasModuleName = value; }
        public string SourceAliasMenuName { get => m_SourceAliasMenuName;  set => m_SourceAliasMenuName = value; }
        public string KeySourceName { get => m_KeySourceName;  set => m_KeySourceName = value; }
    }

    /// <summary>
    /// Only an id and a color. The color is held as a string, not a parsed color value.
    /// </summary>
    public class SourceAliasIconItem
    {
        private uint m_ItemHandle;
        private uint m_NextItemHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_SourceAliasID;
        /// <summary>
        /// Kept as text; nothing here checks its format.
        /// </summary>
        private string m_SourceAliasColor;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort SourceAliasID { get => m_SourceAliasID;  set => m_SourceAliasID = value; }
        public string SourceAliasColor { get => m_SourceAliasColor;  set => m_SourceAliasColor = value; }
    }

    /// <summary>
    /// Same members as SourceAliasIconItem plus a byte Invert, so an icon item's fields copy into
    /// it one for one and Invert keeps its default of 0.
    /// </summary>
    public class SourceAliasPanelDisplayItem
    {
        private uint m_ItemHandle;
        private uint m_NextItemHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        private ushort m_SourceAliasID;
        private string m_SourceAliasColor;
        private byte m_Invert;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public ushort SourceAliasID { get => m_SourceAliasID;  set => m_SourceAliasID = value; }
        public string SourceAliasColor { get => m_SourceAliasColor;  set => m_SourceAliasColor = value; }
        public byte Invert { get => m_Invert;  set => m_Invert = value; }
    }

    /// <summary>
    /// A generic name-and-number item: a signed int, a byte flag and a string, with NewDataHandle
    /// as its second handle.
    /// </summary>
    public class NameIntItem
    {
        private uint m_ItemHandle;
        private uint m_NewDataHandle;
        private ushort m_ItemStatus;
        private ushort m_ItemSize;
        /// <summary>
        /// Signed int, so negative values are held, unlike the unsigned ids in most other classes
        /// here.
        /// </summary>
        private int m_IntValue;
        private byte m_Flag;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string m_Name;

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }
        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }
        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }
        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }
        public int IntValue { get => m_IntValue;  set => m_IntValue = value; }
        public byte Flag { get => m_Flag;  set => m_Flag = value; }
        public string Name { get => m_Name;  set => m_Name = value; }
    }
}
