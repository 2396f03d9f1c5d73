/*
 * Represents one image-store input channel as a DeviceBase. Each property getter returns the entry
 * held in the device's State under a fixed ImageStoreInput PID, and the methods send CPL events
 * for the channel. Keep is the only event with a payload: it packs an image ID and a name into a
 * byte array.
 */
using System;
using System.Text;
using CplClient;
using Devices.CplParameters;

namespace Devices.ImageStore
{
    public class ImageStoreInput:DeviceBase
	{
        public int Index
        {
            // Zero-based position set at construction; ImageStore passes the channel number minus
            // one.
            get;
            private set;
        }

        public IProperty FenceSize
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_FenceSize];
            }
        }

        public IProperty CaptureKey
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_CaptureKeyL];
            }
        }

        public IProperty CaptureVideo
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_CaptureVideoF];
            }
        }

        public IProperty ClipLength
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_ClipLength];
            }
        }

        public IProperty RecordStatus
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_RecordStatus];
            }
        }

        public IProperty RecordEnable
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_RecordEnabledL];
            }
        }

        public IProperty Orientation
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_Orientation];
            }
        }

        public IProperty RecordedClipLength
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_RecordedClipLength];
            }
        }

        public IProperty MonitorDelay
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_MonitorDelay];
            }
        }

        public IProperty RecordTimeEnable
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_RecordTimeEnable];
            }
        }
        public IProperty RecordDuration
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_RecordDuration];
            }
        }
        public IProperty RecordDurationField
        {
            get
            {
                return this.State[E_PID.ImageStoreInput_RecordedClipLengthField];
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImageStoreInput(string Name, int index, E_DID DID)
		: base(Name, DID, true)
        {
            this.Index = index;
        }

        #region Cpl Messages

        /// <summary>
        /// Record and ClipRecord send their events with no payload.
        /// </summary>
        public void Record()
        {
            this.SendEvent(E_EID.ImageStoreInput_StartRecordOperation);
        }

        public void ClipRecord()
        {
            this.SendEvent(E_EID.ImageStoreInput_StartClipRecord);
        }

        public void Keep(UInt32 imageID, string imageName)
        {
            // Payload layout: bytes 0 to 3 hold the image ID in the reverse of BitConverter's
            // order, which is big-endian on a little-endian host. The ASCII name and a terminating
            // zero byte follow.
            byte[] imageIDData = BitConverter.GetBytes(Convert.ToUInt32(imageID));

            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            string temp_imageName = imageName + "\0";
            // ASCIIEncoding turns characters outside ASCII into '?', so byteCount equals the
            // character count including the added terminator.
            byte[] name = asciiEncoding.GetBytes(temp_imageName);
            int byteCount = asciiEncoding.GetByteCount(temp_imageName);

            // For the name "ab", the encoded "ab\0" is 3 bytes, so length is 7; a name longer than
            // 32762 characters makes Convert.ToInt16 throw OverflowException.
            short length = Convert.ToInt16(4 + byteCount);

            byte[] data = new byte[length];

            // Writing bytes 3 down to 0 reverses the array BitConverter produced; for ID 1 on a
            // little-endian host, the first four bytes are 0, 0, 0, 1.
            data[0] = imageIDData[3];
            data[1] = imageIDData[2];
            data[2] = imageIDData[1];
            data[3] = imageIDData[0];

            int i = 4;
            foreach (byte letter in name)
            {
                data[i] = letter;
                i++;
            }

            temp_imageName = null;

            this.SendEvent(
                E_EID.ImageStoreInput_RequestKeep,
                data,
                length);			
        }
        #endregion
	}
}
