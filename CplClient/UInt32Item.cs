/*
 * Wraps a single 32-bit unsigned value together with handle, size and status fields.
 */
namespace CplClient
{
	public class UInt32Item
	{
		private uint itemHandle;
		private ushort itemSize;
		private ushort itemStatus;
		private uint newDataHandle;
		private uint value;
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
		public uint NewDataHandle {
			get { return newDataHandle; }
			set { newDataHandle = value; }
		}
		/// <summary>
		/// The this. prefix is needed because the field is named value, which the setter's implicit
		/// parameter would otherwise shadow.
		/// </summary>
		public uint Value {
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
