/*
 * Holds the state of one source entry as a mutable record: numeric fields for handles, ids, video
 * and key settings, device and camera values, plus three name strings. Every property is a plain
 * get/set over its own private field with no checks, conversion or change notification, so
 * whatever a caller writes is read back unchanged. A new instance has every number at zero and
 * every string null until assigned.
 */
namespace CplClient
{
	public class EngSourceItem
	{
		/// <summary>
		/// Handles are 32-bit unsigned and status and size 16-bit unsigned, so a caller holding
		/// wider integers must narrow them before assigning.
		/// </summary>
		private uint itemHandle;
		private uint newDataHandle;
		private ushort itemStatus;
		private ushort itemSize;
		private ushort engSourceID;
		/// <summary>
		/// Flags such as this one are bytes, not bools, so any value from 0 to 255 is stored as
		/// given and readers decide how non-zero values are treated.
		/// </summary>
		private byte isConfigurable;
		private byte isOnAir;
		private ushort videoXpt;
		private ushort videoXptR;
		private ushort keyXpt;
		private ushort keyXptR;
		private ushort keyType;
		private ushort keyTiming;
		private byte keyShaped;
		/// <summary>
		/// The two clip levels are independent floats; nothing keeps KeyClipLo at or below
		/// KeyClipHi, and NaN or infinity are accepted.
		/// </summary>
		private float keyClipHi;
		private float keyClipLo;
		private ushort sourceInputType;
		private ushort deviceType;
		private ushort profileID;
		private byte extDeviceConnected;
		private byte cameraStatus;
		private ushort cameraID;
		/// <summary>
		/// The three names stay null, not empty, until set, so readers should test for null before
		/// using them.
		/// </summary>
		private string engSourceName;
		private string routerSrcName;
		private string cameraSrcName;
		public uint ItemHandle {
			get { return itemHandle; }
			set { itemHandle = value; }
		}
		public uint NewDataHandle {
			get { return newDataHandle; }
			set { newDataHandle = value; }
		}
		public ushort ItemStatus {
			get { return itemStatus; }
			set { itemStatus = value; }
		}
		public ushort ItemSize {
			get { return itemSize; }
			set { itemSize = value; }
		}
		public ushort EngSourceID {
			get { return engSourceID; }
			set { engSourceID = value; }
		}
		public byte IsConfigurable {
			get { return isConfigurable; }
			set { isConfigurable = value; }
		}
		public byte IsOnAir {
			get { return isOnAir; }
			set { isOnAir = value; }
		}
		public ushort VideoXpt {
			get { return videoXpt; }
			set { videoXpt = value; }
		}
		public ushort VideoXptR {
			get { return videoXptR; }
			set { videoXptR = value; }
		}
		public ushort KeyXpt {
			get { return keyXpt; }
			set { keyXpt = value; }
		}
		public ushort KeyXptR {
			get { return keyXptR; }
			set { keyXptR = value; }
		}
		public ushort KeyType {
			get { return keyType; }
			set { keyType = value; }
		}
		public ushort KeyTiming {
			get { return keyTiming; }
			set { keyTiming = value; }
		}
		public byte KeyShaped {
			get { return keyShaped; }
			set { keyShaped = value; }
		}
		public float KeyClipHi {
			get { return keyClipHi; }
			set { keyClipHi = value; }
		}
		public float KeyClipLo {
			get { return keyClipLo; }
			set { keyClipLo = value; }
		}
		public ushort SourceInputType {
			get { return sourceInputType; }
			set { sourceInputType = value; }
		}
		public ushort DeviceType {
			get { return deviceType; }
			set { deviceType = value; }
		}
		public ushort ProfileID {
			get { return profileID; }
			set { profileID = value; }
		}
		public byte ExtDeviceConnected {
			get { return extDeviceConnected; }
			set { extDeviceConnected = value; }
		}
		public byte CameraStatus {
			get { return cameraStatus; }
			set { cameraStatus = value; }
		}
		public ushort CameraID {
			get { return cameraID; }
			set { cameraID = value; }
		}
		public string EngSourceName {
			get { return engSourceName; }
			set { engSourceName = value; }
		}
		public string RouterSrcName {
			get { return routerSrcName; }
			set { routerSrcName = value; }
		}
		public string CameraSrcName {
			get { return cameraSrcName; }
			set { cameraSrcName = value; }
		}
	}
}
