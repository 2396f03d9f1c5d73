/*
 * Carries one source adjustment record: enable flags, gain, lift and gamma for each of red, green
 * and blue, and gain and offset for luma, Cb and Cr. Each property only reads or writes its
 * private field, with no range checks or links between values, so setting a channel's enable flag
 * leaves its gain, lift and gamma untouched and the reverse. A new instance starts with every flag
 * and float at zero.
 */
namespace CplClient
{
	public class SourceAdjustItem
	{
		private uint itemHandle;
		private ushort itemSize;
		private ushort itemStatus;
		/// <summary>
		/// Handles are 32-bit unsigned and ItemSize and ItemStatus 16-bit unsigned, so callers
		/// holding wider integers must narrow them before assigning.
		/// </summary>
		private uint nextItemHandle;
		private ushort sourceAliasID;
		/// <summary>
		/// The enable and calibration flags are bytes, so values other than 0 and 1 are kept as
		/// given.
		/// </summary>
		private byte isUncalibrated;
		private byte isEnabled;
		private byte videoProcEnabled;
		private byte redEnabled;
		private byte grnEnabled;
		private byte bluEnabled;
		/// <summary>
		/// Colour values are single-precision floats stored exactly as assigned; negative values,
		/// NaN and infinity all pass through.
		/// </summary>
		private float redGain;
		private float redLift;
		private float redGamma;
		private float grnGain;
		private float grnLift;
		private float grnGamma;
		private float bluGain;
		private float bluLift;
		private float bluGamma;
		/// <summary>
		/// Luma and chroma gains and offsets are separate from the RGB set above; writing one group
		/// does not update the other.
		/// </summary>
		private float lumaGain;
		private float lumaOffset;
		private float cbGain;
		private float cbOffset;
		private float crGain;
		private float crOffset;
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
		public ushort SourceAliasID {
			get { return sourceAliasID; }
			set { sourceAliasID = value; }
		}
		public byte IsUncalibrated {
			get { return isUncalibrated; }
			set { isUncalibrated = value; }
		}
		public byte IsEnabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}
		public byte VideoProcEnabled {
			get { return videoProcEnabled; }
			set { videoProcEnabled = value; }
		}
		public byte RedEnabled {
			get { return redEnabled; }
			set { redEnabled = value; }
		}
		public byte GrnEnabled {
			get { return grnEnabled; }
			set { grnEnabled = value; }
		}
		public byte BluEnabled {
			get { return bluEnabled; }
			set { bluEnabled = value; }
		}
		public float RedGain {
			get { return redGain; }
			set { redGain = value; }
		}
		public float RedLift {
			get { return redLift; }
			set { redLift = value; }
		}
		public float RedGamma {
			get { return redGamma; }
			set { redGamma = value; }
		}
		public float GrnGain {
			get { return grnGain; }
			set { grnGain = value; }
		}
		public float GrnLift {
			get { return grnLift; }
			set { grnLift = value; }
		}
		public float GrnGamma {
			get { return grnGamma; }
			set { grnGamma = value; }
		}
		public float BluGain {
			get { return bluGain; }
			set { bluGain = value; }
		}
		public float BluLift {
			get { return bluLift; }
			set { bluLift = value; }
		}
		public float BluGamma {
			get { return bluGamma; }
			set { bluGamma = value; }
		}
		public float LumaGain {
			get { return lumaGain; }
			set { lumaGain = value; }
		}
		public float LumaOffset {
			get { return lumaOffset; }
			set { lumaOffset = value; }
		}
		public float CbGain {
			get { return cbGain; }
			set { cbGain = value; }
		}
		public float CbOffset {
			get { return cbOffset; }
			set { cbOffset = value; }
		}
		public float CrGain {
			get { return crGain; }
			set { crGain = value; }
		}
		public float CrOffset {
			get { return crOffset; }
			set { crOffset = value; }
		}
	}
}
