using System;
using CplClient;
namespace Devices.CPLClientDotNet
{
	/// <summary>
	/// item structure for contributor lists
	/// </summary>
	public class ListItem
	{
		/// <summary>
		/// All numeric fields start at zero and Value starts as null until it is set, so an unset
		/// item cannot be told apart from one whose handle really is zero.
		/// </summary>
		uint itemHandle;
		uint newDataHandle;
		ushort itemStatus;
		/// <summary>
		/// The size is a ushort, so it can record at most 65535 bytes.
		/// </summary>
		ushort itemSize;
		string value;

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
		/// name of item
		/// </summary>
		public string Value
		{
			// The field must be qualified with this because inside a setter the bare name value
			// means the incoming argument. Without the qualifier the argument would be assigned to
			// itself and the stored name would never change.
			set{this.value = value;}
			// In the getter there is no incoming argument, so the bare name value reads the field.
			get{return value;}
		}

		#endregion

	}

	/// <summary>
	/// item structure for suite desired labels
	/// </summary>
	public class SuiteDesiredDevItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// LogicalDID and IsDesired are both uint, so IsDesired accepts any value, not only 0 or 1.
		/// </summary>
		uint	logicalDID;
		uint    isDesired;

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
		/// logical device id
		/// </summary>
		public uint LogicalDID
		{
			set{logicalDID = value;}
			get{return logicalDID;}
		}

		/// <summary>
		/// is device desired
		/// </summary>
		public uint IsDesired
		{
			set{isDesired = value;}
			get{return isDesired;}
		}

		#endregion
	}

	
	/// <summary>
	/// item structure for unsigned integers
	/// </summary>
	public class UInt32Item
	{
		uint itemHandle;
		uint newDataHandle;
		ushort itemStatus;
		ushort itemSize;
		uint value;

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
		/// unsigned 32 bit integer
		/// </summary>
		public uint Value
		{
			// As in ListItem, this.value is the field and the bare value is the setter argument.
			// Dropping the qualifier turns the assignment into a no-op.
			set{this.value = value;}
			// The bare name here reads the uint field, because getters have no implicit value
			// argument.
			get{return value;}
		}

		#endregion
	}


	/// <summary>
	/// item structure for job listings
	/// </summary>
	public class JobItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		uint	imageID;
		uint	fromImageID;
		uint	activity;
		uint	state;
		uint	lineRate;
		uint	frameRate;
		uint	elements;
		/// <summary>
		/// The progress is a float with no range enforced here. Any value, including negative or
		/// NaN, is accepted.
		/// </summary>
		float	progress;
		uint	metadata;
		/// <summary>
		/// The clip length is a ushort, so it wraps past 65535 if a larger value is cast into it.
		/// </summary>
		ushort	clipLength;
		/// <summary>
		/// The string fields below start as null rather than empty until they are set.
		/// </summary>
		string	path;
		/// <summary>
		/// User and Pass are held as ordinary strings with no handling beyond storage.
		/// </summary>
		string	user;
		string	pass;
		string	desc;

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
		
		public uint ImageID
		{
			set{imageID = value;}
			get{return imageID;}
		}

		public uint FromImageID
		{
			set{fromImageID = value;}
			get{return fromImageID;}
		}

		public uint Activity
		{
			set{activity = value;}
			get{return activity;}
		}

		public uint State
		{
			set{state = value;}
			get{return state;}
		}

		/// <summary>
		/// video standard (e.g. 720p50)
		/// </summary>
		public uint LineRate
		{
			set{lineRate = value;}
			get{return lineRate;}
		}

		/// <summary>
		/// if progressive than this is the progressive frame rate
		/// </summary>
		public uint FrameRate
		{
			set{frameRate = value;}
			get{return frameRate;}
		}
	
		public uint Elements
		{
			set{elements = value;}
			get{return elements;}
		}

		public float Progress
		{
			set{progress = value;}
			get{return progress;}
		}

		/// <summary>
		/// Is clip metadata avaialble
		/// </summary>
		public uint Metadata
		{
			set{metadata = value;}
			get{return metadata;}
		}

		public ushort ClipLength
		{
			set{clipLength = value;}
			get{return clipLength;}
		}

		public string Path
		{
			set{path = value;}
			get{return path;}
		}

		public string User
		{
			set{user = value;}
			get{return user;}
		}
			
		public string Pass
		{
			set{pass = value;}
			get{return pass;}
		}
		
		/// <summary>
		/// clip id (comment)
		/// </summary>
		public string Desc
		{
			set{desc = value;}
			get{return desc;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for external device event
	/// </summary>
	public class ExtDevEventItem
	{

		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// The mark-in point is an unsigned 32-bit value with no unit or range applied here.
		/// </summary>
		uint	markInPoint;
		string	clipName;
		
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
		
		public uint MarkInPoint
		{
			set{markInPoint = value;}
			get{return markInPoint;}
		}

		public string ClipName
		{
			set{clipName = value;}
			get{return clipName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for copy and swap
	/// </summary>
	public class CopySwapItem
	{
		/// <summary>
		/// Unlike the other item classes, this one has no handle, status or size fields. It only
		/// describes a copy or swap request, and every field starts at zero.
		/// </summary>
		byte	format;
		byte    command;
		/// <summary>
		/// These IDs and actions are signed ints, unlike the unsigned handles in the other item
		/// classes.
		/// </summary>
		int     option;
		int     srcAction;
		int     destAction;
		int     srcDID;
		int     destDID;
		int     srcSourceID;
		int     destSourceID;
		/// <summary>
		/// This delimiter is a single byte and has no default other than zero.
		/// </summary>
		byte    srcMemDelimeter;

		#region Properties


		public byte nFormat
		{
			set{format = value;}
			get{return format;}
		}

		public byte nCommand
		{
			set{command = value;}
			get{return command;}
		}

		public int nOption
		{
			set{option = value;}
			get{return option;}
		}

		public int SrcAction
		{
			set{srcAction = value;}
			get{return srcAction;}
		}

		public int DestAction
		{
			set{destAction = value;}
			get{return destAction;}
		}

		public int lSrcDID
		{
			set{srcDID = value;}
			get{return srcDID;}
		}
	
		public int lDestDID
		{
			set{destDID = value;}
			get{return destDID;}
		}

		public int SrcSourceID
		{
			set{srcSourceID = value;}
			get{return srcSourceID;}
		}
		
		public int DestSourceID
		{
			set{destSourceID = value;}
			get{return destSourceID;}
		}

		public byte SrcMemDelimeter
		{
			set{srcMemDelimeter = value;}
			get{return srcMemDelimeter;}
		}

		#endregion
	}


	/// <summary>
	/// item structure for embedded macro names
	/// </summary>
	public class EMEMNamesItem
	{
		uint	itemHandle;
		/// <summary>
		/// This class carries NextItemHandle where most item classes carry NewDataHandle. Code that
		/// treats the item types alike cannot read a transaction id from here.
		/// </summary>
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		uint	registerID;
		byte    valid;
		string	ememName;
		string	ememComment;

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
		/// NextItemHandle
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
		
		public uint RegisterID
		{
			set{registerID = value;}
			get{return registerID;}
		}

		public byte isValid
		{
			set{valid = value;}
			get{return valid;}
		}

		public string eMEMName
		{
			set{ememName = value;}
			get{return ememName;}
		}
		public string eMEMComment
		{
			set{ememComment = value;}
			get{return ememComment;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for source allocations
	/// </summary>
	public class ResourceAllocateItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	meId;
		ushort	part;
		ushort	allocation;
		/// <summary>
		/// Assigned and IsME50 are bytes rather than bool, so any value from 0 to 255 is kept as
		/// given.
		/// </summary>
		byte	assigned;
		byte	isME50;
		/// <summary>
		/// Each instance starts with its own six-element array with every entry zero.
		/// </summary>
		byte[]	keyerIsAssigned	= new byte[6];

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
		
		public ushort MeId
		{
			set{meId = value;}
			get{return meId;}
		}

		/// <summary>
		/// index count of source resource
		/// </summary>
		public ushort Part
		{
			set{part = value;}
			get{return part;}
		}

		/// <summary>
		/// allocated part of source resource
		/// </summary>
		public ushort Allocation
		{
			set{allocation = value;}
			get{return allocation;}
		}

		public byte Assigned
		{
			set{assigned = value;}
			get{return assigned;}
		}

		public byte IsME50
		{
			set{isME50 = value;}
			get{return isME50;}
		}

		/// <summary>
		/// The setter keeps the caller's array reference as given, so after a set the length is
		/// whatever the caller passed, and null is also accepted. The getter hands out that same
		/// array, so writes through it change this item directly.
		/// </summary>
		public byte[] KeyerIsAssigned
		{
			set{keyerIsAssigned = value;}
			get{return keyerIsAssigned;}
		}

		#endregion
	}


	/// <summary>
	/// item structure for physical resource
	/// </summary>
	public class PhysicalResourceItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// ResourceID and ResourceState default to zero, which is indistinguishable from an
		/// explicit zero.
		/// </summary>
		ushort	resourceID;
		ushort	resourceState;
		uint	deviceID;
		string	resourceName;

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
		
		public ushort ResourceID
		{
			set{resourceID = value;}
			get{return resourceID;}
		}

		public ushort ResourceState
		{
			set{resourceState = value;}
			get{return resourceState;}
		}

		public uint DeviceID
		{
			set{deviceID = value;}
			get{return deviceID;}
		}

		public string ResourceName
		{
			set{resourceName = value;}
			get{return resourceName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure of source rule pattern
	/// </summary>
	public class SourceRulesPatternItem
	{
		uint		itemHandle;
		uint		newDataHandle;
		ushort		itemStatus;
		ushort		itemSize;
		ushort		sourceAliasID;
		/// <summary>
		/// Each instance starts with its own six-element array with every entry zero.
		/// </summary>
		ushort[]	rulesAr = new ushort[6];
		string		patternName;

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
		
		public ushort SourceAliasID
		{
			set{sourceAliasID = value;}
			get{return sourceAliasID;}
		}

		/// <summary>
		/// The array is stored and returned by reference, not copied. A caller that edits the
		/// returned array edits this item. A replacement array may have any length, or be null.
		/// </summary>
		public ushort[] RulesAr
		{
			set{rulesAr = value;}
			get{return rulesAr;}
		}
		
		public string PatternName
		{
			set{patternName = value;}
			get{return patternName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure of bus linking 
	/// </summary>
	public class BusLinkingItem
	{
		uint		itemHandle;
		uint		newDataHandle;
		ushort		itemStatus;
		ushort		itemSize;
		ushort		substitutionTable;
		/// <summary>
		/// Each instance allocates 250 entries up front, all zero, even when the list is never
		/// read.
		/// </summary>
		ushort[]	definedLink	= new ushort[250];
		string		substitutionTableName;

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
		
		public ushort SubstitutionTable
		{
			set{substitutionTable = value;}
			get{return substitutionTable;}
		}

		/// <summary>
		/// The setter replaces the default 250-entry array with the caller's reference, so its
		/// length is no longer fixed once set. The getter exposes the live array.
		/// </summary>
		public ushort[] DefinedLink
		{
			set{definedLink = value;}
			get{return definedLink;}
		}
		
		public string SubstitutionTableName
		{
			set{substitutionTableName = value;}
			get{return substitutionTableName;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for camera source
	/// </summary>
	public class CameraSourceItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	cameraID;
		string	camName;
		string	headType;
		ushort	aspectRatio;
		ushort	videoMode;
		/// <summary>
		/// The camera flags and tally bytes are stored as plain bytes with no range check, so
		/// callers decide how a nonzero value is read.
		/// </summary>
		byte    isConnected;
		byte	colorBarsOn;
		byte	autoIrisOn;
		byte	autoBlackOn;
		ushort	nDfilter;
		ushort	sceneFile;
		byte	tallyRed;
		byte	tallyYellow;
		byte	tallyGreen;
		ushort	suiteID;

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
		
		public ushort CameraID
		{
			set{cameraID = value;}
			get{return cameraID;}
		}

		public string CamName
		{
			set{camName = value;}
			get{return camName;}
		}

		public string HeadType
		{
			set{headType = value;}
			get{return headType;}
		}

		public ushort AspectRatio
		{
			set{aspectRatio = value;}
			get{return aspectRatio;}
		}

		public ushort VideoMode
		{
			set{videoMode = value;}
			get{return videoMode;}
		}

		public byte IsConnected
		{
			set{isConnected = value;}
			get{return isConnected;}
		}

		public byte ColorBarsOn
		{
			set{colorBarsOn = value;}
			get{return colorBarsOn;}
		}
	
		public byte AutoIrisOn
		{
			set{autoIrisOn = value;}
			get{return autoIrisOn;}
		}

		public byte AutoBlackOn
		{
			set{autoBlackOn = value;}
			get{return autoBlackOn;}
		}

		public ushort NDfilter
		{
			set{nDfilter = value;}
			get{return nDfilter;}
		}
		
		public ushort SceneFile
		{
			set{sceneFile = value;}
			get{return sceneFile;}
		}

		public byte TallyRed
		{
			set{tallyRed = value;}
			get{return tallyRed;}
		}
		
		public byte TallyYellow
		{
			set{tallyYellow = value;}
			get{return tallyYellow;}
		}

		public byte TallyGreen
		{
			set{tallyGreen = value;}
			get{return tallyGreen;}
		}
		
		public ushort SuiteID
		{
			set{suiteID = value;}
			get{return suiteID;}
		}

		#endregion
	}


	/// <summary>
	/// item structure for keyer chains
	/// </summary>
	public class KeyChainItem
	{
		uint		itemHandle;
		uint		newDataHandle;
		ushort		itemStatus;
		ushort		itemSize;
		ushort		chainID;
		/// <summary>
		/// Each instance starts with a five-element array with every entry zero.
		/// </summary>
		ushort[]	meKeyerState	= new ushort[5];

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
		
		public ushort ChainID
		{
			set{chainID = value;}
			get{return chainID;}
		}

		/// <summary>
		/// The array is stored and returned by reference. A replacement may differ from the default
		/// five entries or be null.
		/// </summary>
		public ushort[] MEKeyerState
		{
			set{meKeyerState = value;}
			get{return meKeyerState;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for background chains
	/// </summary>
	public class BkdChainItem
	{
		uint		itemHandle;
		uint		newDataHandle;
		ushort		itemStatus;
		ushort		itemSize;
		ushort		chainID;
		/// <summary>
		/// Each instance starts with a five-element array with every entry zero.
		/// </summary>
		ushort[]	meBkdChainState	= new ushort[5];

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
		
		public ushort ChainID
		{
			set{chainID = value;}
			get{return chainID;}
		}

		/// <summary>
		/// The array is stored and returned by reference. A replacement may differ from the default
		/// five entries or be null.
		/// </summary>
		public ushort[] MEBkdChainState
		{
			set{meBkdChainState = value;}
			get{return meBkdChainState;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for macro names
	/// </summary>
	public class MacroNamesItem
	{
		uint	itemHandle;
		/// <summary>
		/// Like EMEMNamesItem, this class holds a next item handle rather than a NewDataHandle
		/// transaction id.
		/// </summary>
		uint	nextItemHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	macroID;
		string	name;
		string	panelName;
		string	comment;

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
		
		public ushort MacroID
		{
			set{macroID = value;}
			get{return macroID;}
		}

		public string macroName
		{
			set{name = value;}
			get{return name;}
		}

		public string macroPanelName
		{
			set{panelName = value;}
			get{return panelName;}
		}

		public string macroComment
		{
			set{comment = value;}
			get{return comment;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for video source
	/// </summary>
	public class EngSourceItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	engSourceID;
		/// <summary>
		/// The flags in this class are held as bytes, not bool, so values other than 0 and 1 are
		/// possible and are stored unchanged.
		/// </summary>
		byte isConfigurable;
		byte	isOnAir;
		ushort	videoXpt;
		ushort	videoXptR;
		ushort	keyXpt;
		ushort	keyXptR;
		ushort	keyType;
		ushort	keyTiming;
		byte	keyShaped;
		/// <summary>
		/// No ordering between KeyClipHi and KeyClipLo is enforced here, so a high value below the
		/// low value is accepted.
		/// </summary>
		float	keyClipHi;
		float	keyClipLo;
		ushort	sourceInputType;
		ushort	deviceType;
		ushort	profileID;
		byte extDeviceConnected;
		byte	cameraStatus;
		ushort	cameraID;
		string	engSourceName;
		string	routerSrcName;
		string	cameraSrcName;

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
		
		public ushort EngSourceID
		{
			set{engSourceID = value;}
			get{return engSourceID;}
		}

		public byte IsConfigurable
		{
			set{isConfigurable = value;}
			get{return isConfigurable;}
		}

		public byte IsOnAir
		{
			set{isOnAir = value;}
			get{return isOnAir;}
		}

		public ushort VideoXpt
		{
			set{videoXpt = value;}
			get{return videoXpt;}
		}

		public ushort VideoXptR
		{
			set{videoXptR = value;}
			get{return videoXptR;}
		}
		
		public ushort KeyXpt
		{
			set{keyXpt = value;}
			get{return keyXpt;}
		}
	
		public ushort KeyXptR
		{
			set{keyXptR = value;}
			get{return keyXptR;}
		}

		public ushort KeyType
		{
			set{keyType = value;}
			get{return keyType;}
		}

		public ushort KeyTiming
		{
			set{keyTiming = value;}
			get{return keyTiming;}
		}
		
		public byte KeyShaped
		{
			set{keyShaped = value;}
			get{return keyShaped;}
		}

		public float KeyClipHi
		{
			set{keyClipHi = value;}
			get{return keyClipHi;}
		}

		public float KeyClipLo
		{
			set{keyClipLo = value;}
			get{return keyClipLo;}
		}

		public ushort SourceInputType
		{
			set{sourceInputType = value;}
			get{return sourceInputType;}
		}
		
		public ushort DeviceType
		{
			set{deviceType = value;}
			get{return deviceType;}
		}

		public ushort ProfileID
		{
			set{profileID = value;}
			get{return profileID;}
		}

		/// <summary>
		/// indicates if a external device is connected (e.g. server). Only valid for D-Series products!
		/// </summary>
		public byte ExtDeviceConnected
		{
			set{extDeviceConnected = value;}
			get{return extDeviceConnected;}
		}

		public byte CameraStatus
		{
			set{cameraStatus = value;}
			get{return cameraStatus;}
		}

		public ushort CameraID
		{
			set{cameraID = value;}
			get{return cameraID;}
		}

		public string EngSourceName
		{
			set{engSourceName = value;}
			get{return engSourceName;}
		}
		
		public string RouterSrcName
		{
			set{routerSrcName = value;}
			get{return routerSrcName;}
		}

		public string CameraSrcName
		{
			set{cameraSrcName = value;}
			get{return cameraSrcName;}
		}
		#endregion
	}

	/// <summary>
	/// item structure for available ME's
	/// </summary>
	public class AcquireMEItem
	{
		uint		itemHandle;
		uint		newDataHandle;
		ushort		itemStatus;
		ushort		itemSize;
		/// <summary>
		/// This ID is signed, unlike most IDs here, so negative values can be stored.
		/// </summary>
		short		logicalMeId;
		short		meAvatar;
		ushort		keyerCount;
		/// <summary>
		/// Each instance starts with a six-element array with every entry zero. KeyerCount is a
		/// separate field and is never checked against this length.
		/// </summary>
		short[]		keyerIncarnations	= new short[6];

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
		
		public short LogicalMeId
		{
			set{logicalMeId = value;}
			get{return logicalMeId;}
		}

		/// <summary>
		/// index avatar of ME
		/// </summary>
		public short MEAvatar
		{
			set{meAvatar = value;}
			get{return meAvatar;}
		}

		/// <summary>
		/// This count is independent of KeyerIncarnations. The two can disagree, for example a
		/// count of 8 with the default 6-slot array.
		/// </summary>
		public ushort KeyerCount
		{
			set{keyerCount = value;}
			get{return keyerCount;}
		}

		/// <summary>
		/// The array is stored and returned by reference. Nothing ties its length to KeyerCount, so
		/// readers should bound loops by both values.
		/// </summary>
		public short[] KeyerIncarnations
		{
			set{keyerIncarnations = value;}
			get{return keyerIncarnations;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for digital picture memories
	/// </summary>
	public class DPMItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// The picture memory ID is a signed int, so negative values are representable.
		/// </summary>
		int     dpmID;
		byte	installed;
		byte	inUse;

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
		
		public int DpmID
		{
			set{dpmID = value;}
			get{return dpmID;}
		}

		public byte Installed
		{
			set{installed = value;}
			get{return installed;}
		}

		public byte InUse
		{
			set{inUse = value;}
			get{return inUse;}
		}

		#endregion
	}

	/// <summary>
	/// item structure for preset names
	/// </summary>
	public class NameIntItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		/// <summary>
		/// The int value is signed and the flag is a byte. Neither is range-checked.
		/// </summary>
		int		intValue;
		byte	flag;
		string	name;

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
		
		public int IntValue
		{
			set{intValue = value;}
			get{return intValue;}
		}

		public byte Flag
		{
			set{flag = value;}
			get{return flag;}
		}

		public string Name
		{
			set{name = value;}
			get{return name;}
		}

		#endregion
	}


	/// <summary>
	/// item structure for source memory learned
	/// </summary>
	public class SrcMemoryLearnedItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	sourceID;
		/// <summary>
		/// Learned is a byte and is stored without any check.
		/// </summary>
		byte	learned;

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
		
		public ushort SourceID
		{
			set{sourceID = value;}
			get{return sourceID;}
		}

		public byte Learned
		{
			set{learned = value;}
			get{return learned;}
		}

		#endregion
	}


	/// <summary>
	/// item structure of mu viewer input
	/// </summary>
	public class MuViewerInputItem
	{
		uint	itemHandle;
		uint	newDataHandle;
		ushort	itemStatus;
		ushort	itemSize;
		ushort	inputID;
		/// <summary>
		/// None of these ushort IDs are validated here, and each defaults to zero.
		/// </summary>
		ushort	origin;
		ushort	srcAliasID;
		ushort	auxBusID;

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
		
		public ushort InputID
		{
			set{inputID = value;}
			get{return inputID;}
		}

		public ushort Origin
		{
			set{origin = value;}
			get{return origin;}
		}

		public ushort SrcAliasID
		{
			set{srcAliasID = value;}
			get{return srcAliasID;}
		}

		public ushort AuxBusID
		{
			set{auxBusID = value;}
			get{return auxBusID;}
		}

		#endregion
	}


	#region event arguments

	/// <summary>
	/// holds the event arguments for a property change event
	/// </summary>
	public class EventNameEventArgs : EventArgs
	{
		/// <summary>
		/// These are public fields rather than properties, so they can be assigned directly and
		/// carry no change logic.
		/// </summary>
		public E_PID	PID;
		public E_DID	DID;
		/// <summary>
		/// The value is typed as object, so value types are boxed. Readers must cast to the type
		/// that matches PID.
		/// </summary>
		public object	Value;
	}

	/// <summary>
	/// holds the event arguments for the image meta manager change event
	/// </summary>
	public class ImageMetaItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value until it is set.
		/// </summary>
		E_ListItemStatusStates	status;
		/// <summary>
		/// The item stays null until it is assigned, so handlers should not assume it is present.
		/// </summary>
		ImageMetaItem			item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		/// <summary>
		/// image meta item
		/// </summary>
		public ImageMetaItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the version manager change event
	/// </summary>
	public class VersionItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		VersionItem				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		/// <summary>
		/// version item
		/// </summary>
		public VersionItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the suite physical manager change event
	/// </summary>
	public class SuitePhysItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SuitePhysItem				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		/// <summary>
		/// suite phys item
		/// </summary>
		public SuitePhysItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source alias manager change event
	/// </summary>
	public class SourceAliasItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SourceAliasItem				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SourceAliasItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source adjust manager change event
	/// </summary>
	public class SourceAdjustItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SourceAdjustItem				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SourceAdjustItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source alias icon change event
	/// </summary>
	public class SourceAliasIconEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SourceAliasIconItem		item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SourceAliasIconItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source alias source color change event
	/// </summary>
	public class SourceAliasSourceColorEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SourceAliasPanelDisplayItem		item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SourceAliasPanelDisplayItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the software option manager change event
	/// </summary>
	public class SoftwareOptItemMisEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SoftwareOptItemMis				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SoftwareOptItemMis Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the kf manager change event
	/// </summary>
	public class KfListItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		KfListItem				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public KfListItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the sub level manager change event
	/// </summary>
	public class SubLevelListItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		SubLevelListItem		item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SubLevelListItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the definable sub levels manager change event
	/// </summary>
	public class DefinableSubLevelItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		DefinableSubLevelItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public DefinableSubLevelItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}
	
	/// <summary>
	/// holds the event arguments for the router source and ext dev manager change event
	/// </summary>
	public class RtrSrcAndExtDevItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value and the item is null until assigned.
		/// </summary>
		E_ListItemStatusStates	status;
		RtrSrcAndExtDevItem		item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public RtrSrcAndExtDevItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}


	/// <summary>
	/// holds the event arguments for the contributor manager change event
	/// </summary>
	public class ListItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value until it is set.
		/// </summary>
		E_ListItemStatusStates	status;
		/// <summary>
		/// The item is null until it is assigned.
		/// </summary>
		ListItem				item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		/// <summary>
		/// contributor item
		/// </summary>
		public ListItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the suite desired labels change event
	/// </summary>
	public class SuiteDesiredDevItemEventArgs : EventArgs
	{
		/// <summary>
		/// The status starts at the enum's zero value until it is set.
		/// </summary>
		E_ListItemStatusStates	status;
		/// <summary>
		/// The item is null until it is assigned.
		/// </summary>
		SuiteDesiredDevItem		item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}
        
		public SuiteDesiredDevItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	#endregion
}
