/*
 * Holds identity and build details for one control point: names and version text as strings,
 * network settings and ids as unsigned integers. Every accessor is a direct get/set with no
 * parsing or formatting, so strings stay null until assigned and numbers start at zero.
 */
namespace CplClient
{
	public class VersionItem
	{
		/// <summary>
		/// BuildDate and BuildTimeStamp are kept as raw strings; nothing here parses or checks
		/// their format.
		/// </summary>
		private string buildDate;
		private string buildTimeStamp;
		private ushort controlPointId;
		/// <summary>
		/// The IP address, subnet mask and default gateway are each one 32-bit unsigned value; this
		/// class does not fix their byte order, so convert them consistently wherever they are read
		/// or written.
		/// </summary>
		private uint controlPointIPAddress;
		private string controlPointName;
		private ushort controlPointStatus;
		private ushort controlPointType;
		private uint cpuBoardID;
		private ushort cpuBoardVersion;
		private uint defaultGateway;
		private uint itemHandle;
		private ushort itemSize;
		private ushort itemStatus;
		private uint nextItemHandle;
		private uint subnetMask;
		private string swVersion;
		public string BuildDate {
			get { return buildDate; }
			set { buildDate = value; }
		}
		public string BuildTimeStamp {
			get { return buildTimeStamp; }
			set { buildTimeStamp = value; }
		}
		public ushort ControlPointId {
			get { return controlPointId; }
			set { controlPointId = value; }
		}
		public uint ControlPointIPAddress {
			get { return controlPointIPAddress; }
			set { controlPointIPAddress = value; }
		}
		public string ControlPointName {
			get { return controlPointName; }
			set { controlPointName = value; }
		}
		public ushort ControlPointStatus {
			get { return controlPointStatus; }
			set { controlPointStatus = value; }
		}
		public ushort ControlPointType {
			get { return controlPointType; }
			set { controlPointType = value; }
		}
		public uint CpuBoardID {
			get { return cpuBoardID; }
			set { cpuBoardID = value; }
		}
		public ushort CpuBoardVersion {
			get { return cpuBoardVersion; }
			set { cpuBoardVersion = value; }
		}
		public uint DefaultGateway {
			get { return defaultGateway; }
			set { defaultGateway = value; }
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
		public uint NextItemHandle {
			get { return nextItemHandle; }
			set { nextItemHandle = value; }
		}
		public uint SubnetMask {
			get { return subnetMask; }
			set { subnetMask = value; }
		}
		public string SWVersion {
			get { return swVersion; }
			set { swVersion = value; }
		}
	}
}
