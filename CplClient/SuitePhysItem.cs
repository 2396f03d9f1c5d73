/*
 * Holds one device entry that carries both a logical and a physical id, an acquire state and the
 * usual handle, size and status fields, each a plain get/set.
 */
namespace CplClient
{
	public class SuitePhysItem
	{
		/// <summary>
		/// AcquireState is an unsigned integer, not an enum, so no set of allowed values is
		/// enforced here.
		/// </summary>
		private uint acquireState;
		private uint itemHandle;
		private ushort itemSize;
		private ushort itemStatus;
		private uint logicalDID;
		private uint nextItemHandle;
		private uint physicalDID;
		public uint AcquireState {
			get { return acquireState; }
			set { acquireState = value; }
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
		public uint NextItemHandle {
			get { return nextItemHandle; }
			set { nextItemHandle = value; }
		}
		public uint PhysicalDID {
			get { return physicalDID; }
			set { physicalDID = value; }
		}
	}
}
