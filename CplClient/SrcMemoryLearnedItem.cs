/*
 * Plain mutable record for one source-memory list item: the handle, size, status and new-data
 * handle fields, plus a source id and a byte flag named Learned. Properties pass values straight
 * to their fields without checks.
 */
using System;

namespace CplClient
{
	/// <summary>
	/// Summary description for SrcMemoryLearned_Item.
	/// </summary>
	public class SrcMemoryLearnedItem
	{
			#region Class members.
			private UInt32 itemHandle;
			private UInt16 itemSize;
			private UInt16 itemStatus;
			private UInt32 newDataHandle;
			private UInt16 sourceID;
			/// <summary>
			/// A byte, so values other than 0 and 1 can be stored.
			/// </summary>
			private byte learned;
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

			public UInt16 SourceID
			{
				get {return this.sourceID;}
				set {this.sourceID = value;}
			}

        public byte Learned
			{
				get {return this.learned;}
				set {this.learned = value;}
			}

			#endregion
	}
}
