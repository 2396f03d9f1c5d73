/*
 * Records one device entry with a desired flag, logical id, handles, size and status; all
 * accessors store and return values unchanged.
 */
namespace CplClient
{
	public class SuiteDesiredDevItem
	{
		/// <summary>
		/// IsDesired is 32-bit unsigned, unlike the byte flags elsewhere, so any number is kept as
		/// given.
		/// </summary>
		private uint isDesired;
		private uint itemHandle;
		private ushort itemSize;
		private ushort itemStatus;
		private uint logicalDID;
		private uint newDataHandle;
		public uint IsDesired {
			get { return isDesired; }
			set { isDesired = value; }
		}
		public uint ItemHandle {
			get { return itemHandle; }
			set { itemHandle = value; }
		}
		public ushort ItemSize {
			get { return itemSize; }
			set { itemSize = value; }
		}
		public ushort ItemStatus {
			get { return itemStatus; }
			set { itemStatus = value; }
		}
		public uint LogicalDID {
			get { return logicalDID; }
			set { logicalDID = value; }
		}
		public uint NewDataHandle {
			get { return newDataHandle; }
			set { newDataHandle = value; }
		}
	}
}
