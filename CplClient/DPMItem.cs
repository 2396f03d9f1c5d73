/*
 * Plain mutable record for one DPM list item: the handle, size, status and new-data handle fields
 * used by list items, plus an integer id and two byte-valued flags. Each property reads or writes
 * its field directly, with no checks.
 */
using System;

namespace CplClient
{
	/// <summary>
	/// Summary description for DPMItem.
	/// </summary>
	public class DPMItem
	{
		#region Class members.
		private UInt32 itemHandle;
		private UInt16 itemSize;
		private UInt16 itemStatus;
		private UInt32 newDataHandle;
		private Int32 id;
		/// <summary>
		/// Byte rather than bool, so any value from 0 to 255 can be stored.
		/// </summary>
		private Byte isInstalled;
		private Byte isInUsed;
		#endregion

		#region Class properties.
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

		public Int32 DpmID
		{
			get {return this.id;}
			set {this.id = value;}
		}

		public Byte IsInstalled
		{
			get {return this.isInstalled;}
			set {this.isInstalled = value;}
		}

		public Byte IsInUsed
		{
			get {return this.isInUsed;}
			set {this.isInUsed = value;}
		}

		#endregion
	}
}
