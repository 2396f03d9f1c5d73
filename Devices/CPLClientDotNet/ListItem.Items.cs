// The list item classes ListItem.cs lacks. Their public properties are what the core (de)serialises.
namespace Devices.CPLClientDotNet
{
	/// <summary>
	/// item structure for definable sub levels
	/// </summary>
	public class DefinableSubLevelItem
	{
		/// <summary>
		/// Every field starts at its type's default, which is zero for each number here, so an item
		/// made with new and never filled reports handle 0, level 0, ID 0, state 0 and type 0 until
		/// its setters run.
		/// </summary>
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// Signed 16 bits, unlike the unsigned fields around it, so it takes -32768 to 32767. Every
		/// eEMemLevel value, from kEMemLevelMasterPattern at 0 up to AirEdit_None at 0xFF, fits in
		/// that range.
		/// </summary>
		short	eMemLevel;
		ushort	subLevelID;
		ushort	subLevelState;
		ushort	subLevelType;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			// The setter stores the value as given. Nothing checks it for uniqueness or for zero,
			// so keeping handles distinct depends on whoever fills the item.
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// transaction id
		/// </summary>
		public uint NewDataHandle
		{
			set{newDataHandle = value;}
			get{return newDataHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			// As a ushort the size tops out at 65535. The setter does not compare it with the
			// fields this class holds, so the size and the contents can disagree.
			set{itemSize = value;}
			get{return itemSize;}
		}

		/// <summary>
		/// Returns the signed level unchanged. Turning it into eEMemLevel needs an explicit cast,
		/// and a negative level becomes an enum value with no name.
		/// </summary>
		public short EMemLevel
		{
			set{eMemLevel = value;}
			get{return eMemLevel;}
		}

		/// <summary>
		/// SubLevelID, SubLevelState and SubLevelType are three independent ushort slots. The class
		/// keeps no link between them, so setting one never changes the others.
		/// </summary>
		public ushort SubLevelID
		{
			set{subLevelID = value;}
			get{return subLevelID;}
		}

		public ushort SubLevelState
		{
			set{subLevelState = value;}
			get{return subLevelState;}
		}

		/// <summary>
		/// Holds 0 to 65535 and comes back exactly as stored. No mapping to eTimelineObjectList or
		/// any other enum happens in this class.
		/// </summary>
		public ushort SubLevelType
		{
			set{subLevelType = value;}
			get{return subLevelType;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for source rules
	/// </summary>
	public class SourceRulesElement
	{
		/// <summary>
		/// Unlike DefinableSubLevelItem, this item carries a next-item handle where that class has
		/// a transaction handle.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	sourceAliasID;
		/// <summary>
		/// Each new element gets its own six-slot array of zeros, so RulesAr is not null unless a
		/// caller assigns null.
		/// </summary>
		ushort[]	rulesAr = new ushort[6];

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		/// <summary>
		/// SourceAliasID has the same ushort type in each source alias class in this file, so
		/// values from different items compare directly without a cast.
		/// </summary>
		public ushort SourceAliasID
		{
			set{sourceAliasID = value;}
			get{return sourceAliasID;}
		}

		/// <summary>
		/// The getter returns the stored array itself, so writing RulesAr[i] changes this element.
		/// The setter replaces the reference and accepts any length, so six is only the starting
		/// size, and code that indexes up to 5 depends on callers keeping six slots.
		/// </summary>
		public ushort[] RulesAr
		{
			set{rulesAr = value;}
			get{return rulesAr;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for image metadata
	/// </summary>
	public class ImageMetaItem
	{
		/// <summary>
		/// A new item has zero in every number field and null in imageName until the setters fill
		/// them.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// A full 32-bit unsigned ID, wider than the ushort IDs carried by the source alias items.
		/// </summary>
		uint	imageID;
		ushort	imageComponents;
		ushort	imageFrameRate;
		ushort	imageLineRate;
		ushort	fenceSize;
		/// <summary>
		/// FreezeMode, KeyShaped and State are single bytes from 0 to 255. Nothing here limits them
		/// to flag values.
		/// </summary>
		byte	freezeMode;
		byte	keyShaped;
		byte	state;
		/// <summary>
		/// The nine short fields from here to markThumb are signed, each -32768 to 32767, so a
		/// negative value round-trips unchanged.
		/// </summary>
		short	audioOffset;
		short	clipLength;
		short	keyOffset;
		short	loopCount;
		short	loopFrom;
		short	loopTo;
		/// <summary>
		/// Each mark and loop bound is set on its own. The class enforces no order among MarkIn,
		/// MarkOut, LoopFrom and LoopTo.
		/// </summary>
		short	markIn;
		short	markOut;
		short	markThumb;
		string	imageName;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public uint ImageID
		{
			set{imageID = value;}
			get{return imageID;}
		}

		public ushort ImageComponents
		{
			set{imageComponents = value;}
			get{return imageComponents;}
		}

		public ushort ImageFrameRate
		{
			set{imageFrameRate = value;}
			get{return imageFrameRate;}
		}

		public ushort ImageLineRate
		{
			set{imageLineRate = value;}
			get{return imageLineRate;}
		}

		public ushort FenceSize
		{
			set{fenceSize = value;}
			get{return fenceSize;}
		}

		public byte FreezeMode
		{
			set{freezeMode = value;}
			get{return freezeMode;}
		}

		public byte KeyShaped
		{
			set{keyShaped = value;}
			get{return keyShaped;}
		}

		public byte State
		{
			set{state = value;}
			get{return state;}
		}

		public short AudioOffset
		{
			set{audioOffset = value;}
			get{return audioOffset;}
		}

		public short ClipLength
		{
			set{clipLength = value;}
			get{return clipLength;}
		}

		public short KeyOffset
		{
			set{keyOffset = value;}
			get{return keyOffset;}
		}

		public short LoopCount
		{
			set{loopCount = value;}
			get{return loopCount;}
		}

		public short LoopFrom
		{
			set{loopFrom = value;}
			get{return loopFrom;}
		}

		public short LoopTo
		{
			set{loopTo = value;}
			get{return loopTo;}
		}

		public short MarkIn
		{
			set{markIn = value;}
			get{return markIn;}
		}

		public short MarkOut
		{
			set{markOut = value;}
			get{return markOut;}
		}

		public short MarkThumb
		{
			set{markThumb = value;}
			get{return markThumb;}
		}

		/// <summary>
		/// Reads back null for a new item. Any string is kept exactly as set, with no trimming or
		/// length limit here.
		/// </summary>
		public string ImageName
		{
			set{imageName = value;}
			get{return imageName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for key frames
	/// </summary>
	public class KfListItem
	{
		/// <summary>
		/// Uses the transaction-handle layout of DefinableSubLevelItem, but it stores its level as
		/// unsigned.
		/// </summary>
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// Unsigned 16 bits, while the sub-level items use a signed short for their level. Moving a
		/// value between them needs a cast: 0xFFFF here becomes -1 as a short in an unchecked cast.
		/// </summary>
		ushort	level;
		ushort	subLevel;
		/// <summary>
		/// A 32-bit unsigned value, so it holds 0 to 4294967295 and can never be negative.
		/// </summary>
		uint	kfTime;
		/// <summary>
		/// pause and kfDelegated are plain bytes rather than bool, so any value from 0 to 255 is
		/// stored as given.
		/// </summary>
		byte	pause;
		byte	kfDelegated;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// transaction id
		/// </summary>
		public uint NewDataHandle
		{
			set{newDataHandle = value;}
			get{return newDataHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public ushort Level
		{
			set{level = value;}
			get{return level;}
		}

		public ushort SubLevel
		{
			set{subLevel = value;}
			get{return subLevel;}
		}

		/// <summary>
		/// Returns the time exactly as set. No arithmetic or unit conversion happens in the
		/// property.
		/// </summary>
		public uint KfTime
		{
			set{kfTime = value;}
			get{return kfTime;}
		}

		public byte Pause
		{
			set{pause = value;}
			get{return pause;}
		}

		public byte KfDelegated
		{
			set{kfDelegated = value;}
			get{return kfDelegated;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for router sources and external devices
	/// </summary>
	public class RtrSrcAndExtDevItem
	{
		/// <summary>
		/// Each item carries two parts: a router-source part, made of a valid byte and a name, and
		/// an external-device part, made of an ID and a type.
		/// </summary>
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// A byte, not a bool. The class gives no meaning to any value, so a caller's nonzero value
		/// other than 1 is kept as it is.
		/// </summary>
		byte	validRtrSrc;
		/// <summary>
		/// ExtDevID and ExtDevType are separate ushort values, and neither is derived from the
		/// other or from rtrSrcName.
		/// </summary>
		ushort	extDevID;
		ushort	extDevType;
		string	rtrSrcName;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// transaction id
		/// </summary>
		public uint NewDataHandle
		{
			set{newDataHandle = value;}
			get{return newDataHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public byte ValidRtrSrc
		{
			set{validRtrSrc = value;}
			get{return validRtrSrc;}
		}

		public ushort ExtDevID
		{
			set{extDevID = value;}
			get{return extDevID;}
		}

		/// <summary>
		/// Stored as a ushort, so comparing it with eExternalDeviceType needs a cast.
		/// kDveDeviceType is 0, which is also the value of a new item that has never had this
		/// property set.
		/// </summary>
		public ushort ExtDevType
		{
			set{extDevType = value;}
			get{return extDevType;}
		}

		/// <summary>
		/// Null until set, so callers that read the name before it is filled get null rather than
		/// an empty string.
		/// </summary>
		public string RtrSrcName
		{
			set{rtrSrcName = value;}
			get{return rtrSrcName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for software options
	/// </summary>
	public class SoftwareOptItemMis
	{
		/// <summary>
		/// Options that look like switches are bytes, counts are ushort, and the code, date and
		/// version fields are strings. All of them start at zero or null.
		/// </summary>
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		string	systemID;
		string	authcode;
		/// <summary>
		/// startDate, expiryDate and versionNo are held as text. The class parses nothing, so
		/// comparing two dates means parsing the strings first.
		/// </summary>
		string	startDate;
		string	expiryDate;
		string	versionNo;
		byte	authCodeStatus;
		byte	authCodeType;
		/// <summary>
		/// The only signed int in the class, so it can hold a negative count of days as well as a
		/// positive one.
		/// </summary>
		int	daysToExpire;
		byte	maintenance;
		byte	betaOk;
		byte	netCentral;
		byte	amProtocol;
		/// <summary>
		/// Each field from here to muViewerEnabled is a byte, so it keeps whatever value from 0 to
		/// 255 the setter receives, not just 0 or 1.
		/// </summary>
		byte	doubleTakeEnabled;
		byte	flexiKeyEnabled;
		byte	isMe50Enabled;
		byte	chromaKeyEnabled;
		byte	rgbColor;
		byte	iseDPMEnabled;
		byte	cameraIntegrationEnable;
		byte	snmpEnabled;
		byte	softPanelEnabled;
		byte	kayn40Enabled;
		byte	ethernetTallyEnabled;
		byte	hd3G_1080pEnabled;
		byte	imageStoreClipsEnabled;
		byte	me90Enabled;
		byte	resizerEnabled;
		byte	meViewerEnabled;
		byte	muViewerEnabled;
		/// <summary>
		/// Each count from here to the end is a ushort, from 0 to 65535, and starts at 0 in a new
		/// item.
		/// </summary>
		ushort	numOfiDPMChannels;
		ushort	numOfSetDefOutputs;
		ushort	numOfMatchDefPairs;
		ushort	imageStoreSizeGB;
		ushort	numOfFullMEsAllowed;
		ushort	chromaKeyCount;
		ushort	numClipStoreInputs;
		ushort	numScalers;
		ushort	numOfeDPMAllowed;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// transaction id
		/// </summary>
		public uint NewDataHandle
		{
			set{newDataHandle = value;}
			get{return newDataHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public string SystemID
		{
			set{systemID = value;}
			get{return systemID;}
		}

		public string Authcode
		{
			set{authcode = value;}
			get{return authcode;}
		}

		public string StartDate
		{
			set{startDate = value;}
			get{return startDate;}
		}

		public string ExpiryDate
		{
			set{expiryDate = value;}
			get{return expiryDate;}
		}

		public string VersionNo
		{
			set{versionNo = value;}
			get{return versionNo;}
		}

		public byte AuthCodeStatus
		{
			set{authCodeStatus = value;}
			get{return authCodeStatus;}
		}

		public byte AuthCodeType
		{
			set{authCodeType = value;}
			get{return authCodeType;}
		}

		/// <summary>
		/// Returns the int exactly as set. Nothing here recalculates it from StartDate or
		/// ExpiryDate, so the three values can disagree.
		/// </summary>
		public int DaysToExpire
		{
			set{daysToExpire = value;}
			get{return daysToExpire;}
		}

		public byte Maintenance
		{
			set{maintenance = value;}
			get{return maintenance;}
		}

		public byte BetaOk
		{
			set{betaOk = value;}
			get{return betaOk;}
		}

		public byte NetCentral
		{
			set{netCentral = value;}
			get{return netCentral;}
		}

		public byte AMProtocol
		{
			set{amProtocol = value;}
			get{return amProtocol;}
		}

		public byte DoubleTakeEnabled
		{
			set{doubleTakeEnabled = value;}
			get{return doubleTakeEnabled;}
		}

		public byte FlexiKeyEnabled
		{
			set{flexiKeyEnabled = value;}
			get{return flexiKeyEnabled;}
		}

		public byte IsMe50Enabled
		{
			set{isMe50Enabled = value;}
			get{return isMe50Enabled;}
		}

		public byte ChromaKeyEnabled
		{
			set{chromaKeyEnabled = value;}
			get{return chromaKeyEnabled;}
		}

		public byte RGBColor
		{
			set{rgbColor = value;}
			get{return rgbColor;}
		}

		public byte IseDPMEnabled
		{
			set{iseDPMEnabled = value;}
			get{return iseDPMEnabled;}
		}

		public byte CameraIntegrationEnable
		{
			set{cameraIntegrationEnable = value;}
			get{return cameraIntegrationEnable;}
		}

		public byte SNMPEnabled
		{
			set{snmpEnabled = value;}
			get{return snmpEnabled;}
		}

		public byte SoftPanelEnabled
		{
			set{softPanelEnabled = value;}
			get{return softPanelEnabled;}
		}

		public byte Kayn40Enabled
		{
			set{kayn40Enabled = value;}
			get{return kayn40Enabled;}
		}

		public byte EthernetTallyEnabled
		{
			set{ethernetTallyEnabled = value;}
			get{return ethernetTallyEnabled;}
		}

		public byte HD3G_1080pEnabled
		{
			set{hd3G_1080pEnabled = value;}
			get{return hd3G_1080pEnabled;}
		}

		public byte ImageStoreClipsEnabled
		{
			set{imageStoreClipsEnabled = value;}
			get{return imageStoreClipsEnabled;}
		}

		public byte ME90Enabled
		{
			set{me90Enabled = value;}
			get{return me90Enabled;}
		}

		public byte ResizerEnabled
		{
			set{resizerEnabled = value;}
			get{return resizerEnabled;}
		}

		public byte MeViewerEnabled
		{
			set{meViewerEnabled = value;}
			get{return meViewerEnabled;}
		}

		public byte MuViewerEnabled
		{
			set{muViewerEnabled = value;}
			get{return muViewerEnabled;}
		}

		public ushort NumOfiDPMChannels
		{
			set{numOfiDPMChannels = value;}
			get{return numOfiDPMChannels;}
		}

		public ushort NumOfSetDefOutputs
		{
			set{numOfSetDefOutputs = value;}
			get{return numOfSetDefOutputs;}
		}

		public ushort NumOfMatchDefPairs
		{
			set{numOfMatchDefPairs = value;}
			get{return numOfMatchDefPairs;}
		}

		public ushort ImageStoreSizeGB
		{
			set{imageStoreSizeGB = value;}
			get{return imageStoreSizeGB;}
		}

		public ushort NumOfFullMEsAllowed
		{
			set{numOfFullMEsAllowed = value;}
			get{return numOfFullMEsAllowed;}
		}

		public ushort ChromaKeyCount
		{
			set{chromaKeyCount = value;}
			get{return chromaKeyCount;}
		}

		public ushort NumClipStoreInputs
		{
			set{numClipStoreInputs = value;}
			get{return numClipStoreInputs;}
		}

		public ushort NumScalers
		{
			set{numScalers = value;}
			get{return numScalers;}
		}

		public ushort NumOfeDPMAllowed
		{
			set{numOfeDPMAllowed = value;}
			get{return numOfeDPMAllowed;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for source aliases
	/// </summary>
	public class SourceAliasItem
	{
		/// <summary>
		/// Links an alias ID to an EngSourceID and a KeySourceID, each with its own name string.
		/// IDs and names are set separately, so nothing keeps a name matched to its ID.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	sourceAliasID;
		ushort	engSourceID;
		ushort	keySourceID;
		ushort	logicalMachineID;
		/// <summary>
		/// A byte rather than a bool, stored unchanged. Zero is the value of a new item.
		/// </summary>
		byte	isConfigurable;
		string	sourceAliasName;
		string	sourceAliasNickname;
		string	engSourceName;
		string	sourceAliasModuleName;
		string	sourceAliasMenuName;
		string	keySourceName;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public ushort SourceAliasID
		{
			set{sourceAliasID = value;}
			get{return sourceAliasID;}
		}

		/// <summary>
		/// EngSourceID and KeySourceID are independent ushort values. Setting one leaves the other,
		/// and both names, unchanged.
		/// </summary>
		public ushort EngSourceID
		{
			set{engSourceID = value;}
			get{return engSourceID;}
		}

		public ushort KeySourceID
		{
			set{keySourceID = value;}
			get{return keySourceID;}
		}

		public ushort LogicalMachineID
		{
			set{logicalMachineID = value;}
			get{return logicalMachineID;}
		}

		public byte IsConfigurable
		{
			set{isConfigurable = value;}
			get{return isConfigurable;}
		}

		/// <summary>
		/// Each of the six string properties from here on reads back null until it is set.
		/// </summary>
		public string SourceAliasName
		{
			set{sourceAliasName = value;}
			get{return sourceAliasName;}
		}

		public string SourceAliasNickname
		{
			set{sourceAliasNickname = value;}
			get{return sourceAliasNickname;}
		}

		public string EngSourceName
		{
			set{engSourceName = value;}
			get{return engSourceName;}
		}

		public string SourceAliasModuleName
		{
			set{sourceAliasModuleName = value;}
			get{return sourceAliasModuleName;}
		}

		public string SourceAliasMenuName
		{
			set{sourceAliasMenuName = value;}
			get{return sourceAliasMenuName;}
		}

		public string KeySourceName
		{
			set{keySourceName = value;}
			get{return keySourceName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for source adjustments
	/// </summary>
	public class SourceAdjustItem
	{
		/// <summary>
		/// Every float starts at 0.0 in a new item, so each gain reads 0, not 1, until it is set.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	sourceAliasID;
		/// <summary>
		/// The six flags are bytes. Nothing here ties RedEnabled to the red values, or IsEnabled to
		/// the rest of the fields.
		/// </summary>
		byte	isUncalibrated;
		byte	isEnabled;
		byte	videoProcEnabled;
		byte	redEnabled;
		byte	grnEnabled;
		byte	bluEnabled;
		/// <summary>
		/// Red, green and blue each get a gain, a lift and a gamma, nine floats in all. Luma, Cb
		/// and Cr then each get a gain and an offset.
		/// </summary>
		float	redGain;
		float	redLift;
		float	redGamma;
		float	grnGain;
		float	grnLift;
		float	grnGamma;
		float	bluGain;
		float	bluLift;
		float	bluGamma;
		float	lumaGain;
		float	lumaOffset;
		float	cbGain;
		float	cbOffset;
		float	crGain;
		float	crOffset;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public ushort SourceAliasID
		{
			set{sourceAliasID = value;}
			get{return sourceAliasID;}
		}

		public byte IsUncalibrated
		{
			set{isUncalibrated = value;}
			get{return isUncalibrated;}
		}

		public byte IsEnabled
		{
			set{isEnabled = value;}
			get{return isEnabled;}
		}

		public byte VideoProcEnabled
		{
			set{videoProcEnabled = value;}
			get{return videoProcEnabled;}
		}

		public byte RedEnabled
		{
			set{redEnabled = value;}
			get{return redEnabled;}
		}

		public byte GrnEnabled
		{
			set{grnEnabled = value;}
			get{return grnEnabled;}
		}

		public byte BluEnabled
		{
			set{bluEnabled = value;}
			get{return bluEnabled;}
		}

		/// <summary>
		/// A single-precision float stored as given, including NaN or infinity, with no clamping to
		/// any range.
		/// </summary>
		public float RedGain
		{
			set{redGain = value;}
			get{return redGain;}
		}

		public float RedLift
		{
			set{redLift = value;}
			get{return redLift;}
		}

		public float RedGamma
		{
			set{redGamma = value;}
			get{return redGamma;}
		}

		public float GrnGain
		{
			set{grnGain = value;}
			get{return grnGain;}
		}

		public float GrnLift
		{
			set{grnLift = value;}
			get{return grnLift;}
		}

		public float GrnGamma
		{
			set{grnGamma = value;}
			get{return grnGamma;}
		}

		public float BluGain
		{
			set{bluGain = value;}
			get{return bluGain;}
		}

		public float BluLift
		{
			set{bluLift = value;}
			get{return bluLift;}
		}

		public float BluGamma
		{
			set{bluGamma = value;}
			get{return bluGamma;}
		}

		public float LumaGain
		{
			set{lumaGain = value;}
			get{return lumaGain;}
		}

		public float LumaOffset
		{
			set{lumaOffset = value;}
			get{return lumaOffset;}
		}

		public float CbGain
		{
			set{cbGain = value;}
			get{return cbGain;}
		}

		public float CbOffset
		{
			set{cbOffset = value;}
			get{return cbOffset;}
		}

		public float CrGain
		{
			set{crGain = value;}
			get{return crGain;}
		}

		public float CrOffset
		{
			set{crOffset = value;}
			get{return crOffset;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for source alias icons
	/// </summary>
	public class SourceAliasIconItem
	{
		/// <summary>
		/// Pairs an alias ID with a colour held as a string. The class does not parse the string,
		/// so its format is up to the caller.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	sourceAliasID;
		string	sourceAliasColor;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public ushort SourceAliasID
		{
			set{sourceAliasID = value;}
			get{return sourceAliasID;}
		}

		/// <summary>
		/// Null for a new item until a colour string is assigned.
		/// </summary>
		public string SourceAliasColor
		{
			set{sourceAliasColor = value;}
			get{return sourceAliasColor;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for source alias panel colours
	/// </summary>
	public class SourceAliasPanelDisplayItem
	{
		/// <summary>
		/// Same layout as SourceAliasIconItem, plus an invert byte after the colour.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	sourceAliasID;
		string	sourceAliasColor;
		byte	invert;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public ushort SourceAliasID
		{
			set{sourceAliasID = value;}
			get{return sourceAliasID;}
		}

		public string SourceAliasColor
		{
			set{sourceAliasColor = value;}
			get{return sourceAliasColor;}
		}

		/// <summary>
		/// A byte kept as given. The class attaches no meaning to any value and applies nothing to
		/// SourceAliasColor.
		/// </summary>
		public byte Invert
		{
			set{invert = value;}
			get{return invert;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for sub levels
	/// </summary>
	public class SubLevelListItem
	{
		/// <summary>
		/// Matches DefinableSubLevelItem field for field, except that it has no sub-level state.
		/// </summary>
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		short	eMemLevel;
		ushort	subLevelID;
		ushort	subLevelType;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// transaction id
		/// </summary>
		public uint NewDataHandle
		{
			set{newDataHandle = value;}
			get{return newDataHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		/// <summary>
		/// A signed short, as in DefinableSubLevelItem, so a level moves between the two classes
		/// without a cast.
		/// </summary>
		public short EMemLevel
		{
			set{eMemLevel = value;}
			get{return eMemLevel;}
		}

		public ushort SubLevelID
		{
			set{subLevelID = value;}
			get{return subLevelID;}
		}

		public ushort SubLevelType
		{
			set{subLevelType = value;}
			get{return subLevelType;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for suite physical to logical devices
	/// </summary>
	public class SuitePhysItem
	{
		/// <summary>
		/// Pairs a physical DID with a logical DID and an acquire state, all three 32-bit unsigned.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// A uint holds a whole packed DID. For example, router source 2 of Frame is 0x61000000 +
		/// 16 * 2, which is 0x61000020.
		/// </summary>
		uint	physicalDID;
		uint	acquireState;
		uint	logicalDID;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public uint PhysicalDID
		{
			set{physicalDID = value;}
			get{return physicalDID;}
		}

		/// <summary>
		/// The state is a plain uint. The class does not relate it to whether PhysicalDID or
		/// LogicalDID is set.
		/// </summary>
		public uint AcquireState
		{
			set{acquireState = value;}
			get{return acquireState;}
		}

		public uint LogicalDID
		{
			set{logicalDID = value;}
			get{return logicalDID;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for control point versions
	/// </summary>
	public class VersionItem
	{
		/// <summary>
		/// Four strings hold the version, build and name text. The numeric fields hold type,
		/// status, network values and board data.
		/// </summary>
		uint	itemHandle;
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		string	swVersion;
		string	buildDate;
		string	controlPointName;
		string	buildTimeStamp;
		ushort	controlPointType;
		/// <summary>
		/// The address, gateway and mask are each one uint. The class does no byte-order
		/// conversion, so each reads back exactly as written.
		/// </summary>
		uint	controlPointIPAddress;
		ushort	controlPointStatus;
		uint	defaultGateway;
		uint	subnetMask;
		ushort	cpuBoardVersion;
		/// <summary>
		/// ControlPointId is a ushort, separate from the uint cpuBoardID below, and the class does
		/// not derive either one from the other.
		/// </summary>
		ushort	controlPointId;
		uint	cpuBoardID;

		#region Properties

		/// <summary>
		/// unique item handle
		/// </summary>
		public uint ItemHandle
		{
			set{itemHandle = value;}
			get{return itemHandle;}
		}

		/// <summary>
		/// next item handle
		/// </summary>
		public uint NextItemHandle
		{
			set{nextItemHandle = value;}
			get{return nextItemHandle;}
		}

		/// <summary>
		/// item status
		/// </summary>
		public ushort ItemStatus
		{
			set{itemStatus = value;}
			get{return itemStatus;}
		}

		/// <summary>
		/// size in bytes of data
		/// </summary>
		public ushort ItemSize
		{
			set{itemSize = value;}
			get{return itemSize;}
		}

		public string SWVersion
		{
			set{swVersion = value;}
			get{return swVersion;}
		}

		public string BuildDate
		{
			set{buildDate = value;}
			get{return buildDate;}
		}

		public string ControlPointName
		{
			set{controlPointName = value;}
			get{return controlPointName;}
		}

		public string BuildTimeStamp
		{
			set{buildTimeStamp = value;}
			get{return buildTimeStamp;}
		}

		public ushort ControlPointType
		{
			set{controlPointType = value;}
			get{return controlPointType;}
		}

		public uint ControlPointIPAddress
		{
			set{controlPointIPAddress = value;}
			get{return controlPointIPAddress;}
		}

		public ushort ControlPointStatus
		{
			set{controlPointStatus = value;}
			get{return controlPointStatus;}
		}

		public uint DefaultGateway
		{
			set{defaultGateway = value;}
			get{return defaultGateway;}
		}

		public uint SubnetMask
		{
			set{subnetMask = value;}
			get{return subnetMask;}
		}

		public ushort CpuBoardVersion
		{
			set{cpuBoardVersion = value;}
			get{return cpuBoardVersion;}
		}

		public ushort ControlPointId
		{
			set{controlPointId = value;}
			get{return controlPointId;}
		}

		public uint CpuBoardID
		{
			set{cpuBoardID = value;}
			get{return cpuBoardID;}
		}

		#endregion
	}
}
