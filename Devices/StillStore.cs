/*
 * Sends still-store commands as raw byte payloads and reads still-store state by parameter id.
 * StillStore exposes memory and cache figures from the inherited State. Its commands write each
 * 32-bit value in reversed BitConverter byte order and each string as ASCII with a trailing zero
 * byte, then pass the buffer and its length to SendEvent. StillStoreInputPair exposes one
 * stream-format property. StillStoreServer is one shared instance that, once Initialize gives it a
 * host, builds thumbnail URLs with zero-padded query values.
 */
using System;
using System.Text;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class StillStore : DeviceBase
    {
        public StillStore(String Name, E_DID DID)
            : base(Name, DID)
        { }

        
        /// <summary>
        /// Each property reads the inherited State entry for its PID on every access; nothing is
        /// cached here.
        /// </summary>
        public IProperty MaxCache
        {
            get { return base.State[E_PID.StillStore_Last_Memory_Block_Count_Max]; }
        }

        public IProperty MaxReserveCache
        {
            get { return base.State[E_PID.StillStore_Last_Memory_Reserved_Block_Count]; }
        }

        public IProperty CachedFields
        {
            get { return base.State[E_PID.StillStore_Last_Memory_Actual_Cached_Field_Count]; }
        }

        public IProperty ReservedFields
        {
            get { return base.State[E_PID.StillStore_Last_Memory_Actual_Reserved_Field_Count]; }
        }

        public IProperty Period
        {
            get { return base.State[E_PID.StillStore_Field_Memory_Field_Period]; }
        }

        public IProperty MemoryBlocks
        {
            get { return base.State[E_PID.StillStore_Memory_Blocks_Allocated]; }
        }

        /// <summary>
        /// marry the given video and key device
        /// </summary>
        public  void Marry(uint video, uint key)
        {
            // BitConverter yields host byte order, and copying bytes 3 down to 0 reverses it. On a
            // little-endian host each value therefore goes out most significant byte first, so
            // video 1 and key 2 give 00 00 00 01 00 00 00 02.
            byte[] bvideo = BitConverter.GetBytes(Convert.ToUInt32(video));
            byte[] bkey = BitConverter.GetBytes(Convert.ToUInt32(key));
            short size = 4 + 4;
            byte[] eventData = new byte[size];
            eventData[0] = bvideo[3];
            eventData[1] = bvideo[2];
            eventData[2] = bvideo[1];
            eventData[3] = bvideo[0];

            eventData[4] = bkey[3];
            eventData[5] = bkey[2];
            eventData[6] = bkey[1];
            eventData[7] = bkey[0];
            
            base.SendEvent(E_EID.StillStore_Marry_Video_And_Key, eventData, size); 
        }

        /// <summary>
        /// Move the source images to take place of target images
        /// </summary>
        public  void Move(string sourceRange, string targetRange)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            // The appended '\0' ends the string inside the buffer, and a null range becomes just
            // that terminator. ASCIIEncoding replaces characters outside 0-127 with '?', one byte
            // each.
            string sourceString = sourceRange + '\0';
            byte[] sourceBytes = encoding.GetBytes(sourceString);
            int sourceCount = encoding.GetByteCount(sourceString);

            string targetString = targetRange + '\0';
            byte[] targetBytes = encoding.GetBytes(targetString);
            int targetCount = encoding.GetByteCount(targetString);

            // Size is the sum of both terminated strings: source "1-3" (4 bytes) and target "5" (2
            // bytes) give 6. Convert.ToInt16 throws OverflowException once the total passes 32767.
            short size = Convert.ToInt16(sourceCount + targetCount);
            byte[] eventData = new byte[size];
            int index = 0;
            // Source bytes fill the front of the buffer and target bytes follow directly, so the
            // first zero byte marks the boundary between them.
            foreach (byte bSource in sourceBytes)
            {
                eventData[index] = bSource;
                index++;
            }
            foreach (byte bTarget in targetBytes)
            {
                eventData[index] = bTarget;
                index++;
            }

            base.SendEvent(E_EID.StillStore_Move_Images, eventData, size);

        }

        /// <summary>
        /// Swap the source images with the target images
        /// </summary>
        public void Swap(string sourceRange, string targetRange)
        {
            // Same payload layout as Move, two zero-terminated ASCII strings back to back; only
            // the event id differs.
            ASCIIEncoding encoding = new ASCIIEncoding();
            string sourceString = sourceRange + '\0';
            byte[] sourceBytes = encoding.GetBytes(sourceString);
            int sourceCount = encoding.GetByteCount(sourceString);

            string targetString = targetRange + '\0';
            byte[] targetBytes = encoding.GetBytes(targetString);
            int targetCount = encoding.GetByteCount(targetString);

            short size = Convert.ToInt16(sourceCount + targetCount);
            byte[] eventData = new byte[size];
            int index = 0;
            foreach (byte bSource in sourceBytes)
            {
                eventData[index] = bSource;
                index++;
            }
            foreach (byte bTarget in targetBytes)
            {
                eventData[index] = bTarget;
                index++;
            }
            base.SendEvent(E_EID.StillStore_Swap_Images, eventData, size);
        }

        public  void Reserve(uint imageID, uint fields, uint lineRate, string imageName)
        {
            byte[] bimageID = BitConverter.GetBytes(Convert.ToUInt32(imageID));
            byte[] bfields = BitConverter.GetBytes(Convert.ToUInt32(fields));
            byte[] blineRate = BitConverter.GetBytes(Convert.ToUInt32(lineRate));

            ASCIIEncoding encoding = new ASCIIEncoding();
            string str = imageName + '\0';
            byte[] strBytes = encoding.GetBytes(str);
            int strCount = encoding.GetByteCount(str);
            // Three 4-byte fields followed by the terminated name, so the name "A" gives 4 + 4 + 4
            // + 2 = 14 bytes.
            short size = Convert.ToInt16(4 + 4 + 4 + strCount);
            byte[] eventData = new byte[size];
            eventData[0] = bimageID[3];
            eventData[1] = bimageID[2];
            eventData[2] = bimageID[1];
            eventData[3] = bimageID[0];

            eventData[4] = bfields[3];
            eventData[5] = bfields[2];
            eventData[6] = bfields[1];
            eventData[7] = bfields[0];

            eventData[8] = blineRate[3];
            eventData[9] = blineRate[2];
            eventData[10] = blineRate[1];
            eventData[11] = blineRate[0];
            // The name starts right after the three numeric fields, at offset 12.
            int index = 4 + 4 + 4;
            foreach (byte bName in strBytes)
            {
                eventData[index] = bName;
                index++;
            }

            base.SendEvent(E_EID.StillStore_Reserve_Image, eventData, size);
        }

        /// <summary>
        /// Eight bytes: image id, then time code, each in the reversed byte order used in Marry.
        /// </summary>
        public  void MarkThumbnail(uint imageID, uint timeCode)
        {
            byte[] bimageID = BitConverter.GetBytes(Convert.ToUInt32(imageID));
            byte[] bTimeCode = BitConverter.GetBytes(Convert.ToUInt32(timeCode));

            short size = Convert.ToInt16(4 + 4);
            byte[] eventData = new byte[size];
            eventData[0] = bimageID[3];
            eventData[1] = bimageID[2];
            eventData[2] = bimageID[1];
            eventData[3] = bimageID[0];

            eventData[4] = bTimeCode[3];
            eventData[5] = bTimeCode[2];
            eventData[6] = bTimeCode[1];
            eventData[7] = bTimeCode[0];

            base.SendEvent(E_EID.StillStore_Mark_Thumb_For_Image, eventData, size);
        }

        /// <summary>
        /// trims a clip to the in-out marks specified
        /// </summary>
        public  void TrimClip(uint imageID, uint markIn, uint markOut)
        {
            byte[] bimageID = BitConverter.GetBytes(Convert.ToUInt32(imageID));
            byte[] bmarkIn = BitConverter.GetBytes(Convert.ToUInt32(markIn));
            byte[] bmarkOut = BitConverter.GetBytes(Convert.ToUInt32(markOut));

            // Twelve bytes: image id, mark in and mark out, each byte-reversed as in Marry.
            short size = Convert.ToInt16( 4 + 4 + 4);
            byte[] eventData = new byte[size];
            eventData[0] = bimageID[3];
            eventData[1] = bimageID[2];
            eventData[2] = bimageID[1];
            eventData[3] = bimageID[0];

            eventData[4] = bmarkIn[3];
            eventData[5] = bmarkIn[2];
            eventData[6] = bmarkIn[1];
            eventData[7] = bmarkIn[0];

            eventData[8] = bmarkOut[3];
            eventData[9] = bmarkOut[2];
            eventData[10] = bmarkOut[1];
            eventData[11] = bmarkOut[0];

            base.SendEvent(E_EID.StillStore_Trim_Clip, eventData, size);
            
        }
    }

    /// <summary>
    /// Stills are avilable as key only, key and fill or dual key.
    /// The device is named independently for each style and subscribed acccordingly.
    /// The UI adjusts the displayed information to the style.
    /// </summary>
    public class StillStoreInputPair : DeviceBase
    {

        public StillStoreInputPair(String Name, E_DID DID)
            : base(Name, DID)
        {}
        
        public IProperty IsVideoKey
        {
            get { return base.State[E_PID.StillStore_Stream_Format_Is_Video_Key]; }
        }
    }

    /// <summary>
    /// One shared instance, created on the first read of Instance. The protected constructor stops
    /// other code from creating more, while subclasses can still call it.
    /// </summary>
    public class StillStoreServer
    {
        private static StillStoreServer instance;
        private String stillStoreIP;

        public static StillStoreServer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StillStoreServer();
                }
                return instance;
            }
        }

        /// <summary>
        /// Must be called before GetThumbnailUrl. Until then stillStoreIP is null, and string
        /// concatenation leaves the host part of the URL empty.
        /// </summary>
        public void Initialize(String ip)
        {
            stillStoreIP = ip; 
        }   

        protected StillStoreServer()
        {
        }

        /// <summary>
        /// Gets the Url of a thumbnail for the given image.
        /// </summary>
        /// <param name="imageID">The ID of the image to get the thumbnail for.</param>
        public String GetThumbnailUrl(uint imageID, E_SuiteIDType suite, uint field)
        {
            // Hammer maps to 2, while Archer and every other suite map to 1. For example, Hammer
            // with image 7 and field 12 produces suite=0002&id=0007&field=0012.
            uint imagetype = 1;
            if (suite == E_SuiteIDType.Archer)
            {
                imagetype = 1;
            }
            else if (suite == E_SuiteIDType.Hammer)
            {
                imagetype = 2;
            }
            String path =  "http://" + stillStoreIP + "/cgi-bin/thumbnail.cgi?suite=" + ToFourDigits(imagetype) + "&id=" + ToFourDigits(imageID) + "&field=" + ToFourDigits(field);
            return path;
        }

        /// <summary>
        /// Left-pads with zeros to four digits: 5 becomes "0005", 42 becomes "0042" and 999 becomes
        /// "0999". Values of 1000 or more come back unpadded, so 12345 stays "12345".
        /// </summary>
        private String ToFourDigits(uint id )
        {
            string digits = string.Empty;
            if(id < 10 )
            {
                digits = "000";
            }
            else if( id < 100)
            {
                digits = "00";
            }
            else if (id < 1000)
            {
                digits = "0";
            }
            String digitstoReturn = digits + id.ToString();
            return digitstoReturn;
        }
    }
}
