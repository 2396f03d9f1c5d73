/*
 * Plain mutable record for one MuViewer input list item. It holds the handle, size, status and
 * new-data handle fields, plus the input id, origin, source alias id and aux bus id, all unsigned
 * 16- or 32-bit values. Properties read and write their fields directly with no range checks, so
 * any value of the field's type is accepted.
 */
using System;

namespace CplClient
{
	/// <summary>
	/// Summary description for MuViewerInputItem.
	/// </summary>
	public class MuViewerInputItem
	{
		#region Class members
		private UInt32 itemHandle;
		private UInt16 itemSize;
		private UInt16 itemStatus;
		private UInt32 newDataHandle;
		private UInt16 inputId;
		private UInt16 origin;
		private UInt16 srcAliasID;
		private UInt16 auxBusID;
		#endregion

		#region Class properities
		public UInt32 ItemHandle
		{
			get {return itemHandle;}
			set {itemHandle = value;}
		}
		public UInt16 ItemSize
		{
			get {return itemSize;}
			set {itemSize = value;}
		}
		public UInt16 ItemStatus
		{
			get {return itemStatus;}
			set {itemStatus = value;}
		}
		public UInt32 NewDataHandle
		{
			get {return newDataHandle;}
			set {newDataHandle = value;}
		}
		public UInt16 InputID
		{
			get {return inputId;}
			set {inputId = value;}
		}
		public UInt16 Origin
		{
			get {return origin;}
			set {origin = value;}
		}
		public UInt16 SrcAliasID
		{
			get {return srcAliasID;}
			set {srcAliasID = value;}
		}
		public UInt16 AuxBusID
		{
			get {return auxBusID;}
			set {auxBusID = value;}
		}
		#endregion

	}
}
