/*
 * Stores one sub-level entry as a plain record of handle, size, status, id and type values with
 * get/set accessors and no validation.
 */
namespace CplClient
{
	public class SubLevelListItem
	{
		/// <summary>
		/// EMemLevel is the only signed field, so it alone can hold negative values; everything
		/// else is unsigned.
		/// </summary>
		private short eMemLevel;
		private uint itemHandle;
		private ushort itemSize;
		private ushort itemStatus;
		private uint newDataHandle;
		private ushort subLevelID;
		private ushort subLevelType;
		public short EMemLevel {
			get { return eMemLevel; }
			set { eMemLevel = value; }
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
		public uint NewDataHandle {
			get { return newDataHandle; }
			set { newDataHandle = value; }
		}
		public ushort SubLevelID {
			get { return subLevelID; }
			set { subLevelID = value; }
		}
		public ushort SubLevelType {
			get { return subLevelType; }
			set { subLevelType = value; }
		}
	}
}
