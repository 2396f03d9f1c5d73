/*
 * Wraps control-protocol devices as typed objects. Each class derives from DeviceBase. Each
 * property getter converts a controller-specific parameter enum value to the shared E_PID type and
 * returns the IProperty that the base class's State holds for that ID. Actions leave in one of two
 * ways: SendEvent calls with an event ID and an optional byte payload, or, in SetDef.ClearAll,
 * direct SetFloat commands through the CPLProvider singleton. The still store input and output
 * classes also subscribe in their constructors to the WhatSuiteAmI property on the Frame
 * singleton's Surface_Global, so that property must be reachable whenever they are constructed.
 */
using System;
using System.Text;

using LogNut;
using CplClient;

namespace Devices
{
    /// <summary>
    /// Exposes the serial port number, parity and baud rate of a remote aux panel device. Like the
    /// other classes here, it keeps no values of its own and reads State on every access.
    /// </summary>
    public class RemoteAuxPanel : Devices.CplParameters.DeviceBase, IPortDevice, IPortNumDevice, IBaudParityDevice
    {
        public RemoteAuxPanel(string Name, E_DID DID)
            : base(Name, DID)
        {}

        public IProperty SerialPortNum
        {
            get { return State[(E_PID)E_MediaServerChannelControllerPIDs.kPID_RemoteAuxSerialPortNum]; }
        }

        public IProperty SerialPortParity
        {
            get { return State[(E_PID)E_MediaServerChannelControllerPIDs.kPID_RemoteAuxSerialPortParity]; }
        }

        public IProperty SerialPortBaudrate
        {
            get { return State[(E_PID)E_MediaServerChannelControllerPIDs.kPID_RemoteAuxSerialPortBaudrate]; }
        }
    }

    public class Router : Devices.CplParameters.DeviceBase
    {
        public Router(string Name, E_DID DID)
            : base(Name, DID)
        { }

        public IProperty Connected
        {
            get { return State[(E_PID)E_MediaServerChannelControllerPIDs.kPID_RouterConnectedStatus]; }
        }
    }

    public class RouterType : Devices.CplParameters.DeviceBase
    {
        public RouterType(string Name, E_DID DID)
            : base(Name, DID)
        { }


        public IProperty IPAddress
        {
            get { return State[(E_PID)E_MediaServerChannelControllerPIDs.kPID_RouterToUse]; }
        }
    }

    /// <summary>
    /// Gives typed access to a media clip resource's enable, format, crop, colour, offset, licence,
    /// source, suite and scaler settings. The constructor is internal, so instances can only be
    /// created inside this assembly.
    /// </summary>
    public class SetDef : Devices.CplParameters.DeviceBase
    {
        internal SetDef(string Name, E_DID DID)
            : base(Name, DID)
        { }

        public IProperty Enable
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Enable]; }
        }

        public IProperty Format
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Format]; }
        }

        public IProperty CropEnable
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_CropEnable]; }
        }

        public IProperty CropRight
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_CropRight]; }
        }

        public IProperty CropLeft
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_CropLeft]; }
        }

        public IProperty CropTop
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_CropTop]; }
        }

        public IProperty CropBottom
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_CropBottom]; }
        }

        public IProperty Hue
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Hue]; }
        }

        public IProperty Saturation
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Saturation]; }
        }

        public IProperty Brightness
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Lightness]; }
        }
	
        public IProperty HorizontalOffset
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_HorizontalOffset]; }
        }

        public IProperty VerticalOffset
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_VerticalOffset]; }
        }
	
        public IProperty Licenses
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Licenses]; }
        }

        public IProperty Source
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_Source]; }
        }

        public IProperty SuiteNumber
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_SetDefSuiteNumber]; }
        }
	
        public IProperty ScalerLineRate
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDs.kPID_ScalerLineRate]; }
        }

        /// <summary>
        /// ID reads and writes the base DID directly. ClearAll sends its commands to this.DID, so
        /// assigning ID changes which device a later ClearAll resets.
        /// </summary>
        public CplClient.E_DID ID
        {
            get { return this.DID; }
            set { this.DID = value; }
        }

        /// <summary>
        /// Writes 0 as a plain value (kCpl2SetVal) to nine parameters: the four crop edges, hue,
        /// saturation, lightness (the parameter behind Brightness), and the horizontal and vertical
        /// offsets. It goes straight through the CPLProvider singleton's command channel instead of
        /// State. It leaves Enable, Format, CropEnable, Source, Licenses, SuiteNumber and
        /// ScalerLineRate as they are. Nothing here catches an exception from the command calls.
        /// </summary>
        public void ClearAll()
        {
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_CropRight, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_CropLeft, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_CropTop, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_CropBottom, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);

            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_Hue, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_Saturation, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_Lightness, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);

            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_HorizontalOffset, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
            CPLProvider.Instance.Command.SetFloat((E_PID)E_MediaClipResourceControllerPIDs.kPID_VerticalOffset, this.DID, E_Cpl2SetType.kCpl2SetVal, 0);
        }
    }

    /// <summary>
    /// Adds the engineering Override parameter on top of every SetDef property and ClearAll.
    /// </summary>
    public class SetDefEng : Devices.SetDef
    {
        internal SetDefEng(string Name, E_DID DID)
            : base(Name, DID)
        { }

        public IProperty Override
        {
            get { return State[(E_PID)E_MediaClipResourceControllerPIDsEngineering.kPID_OverrideAttachedSetDefSource]; }
        }
    }

    /// <summary>
    /// Drives the recording side of a still store channel: record settings are properties, and
    /// record, loop record, stop and keep are sent as events.
    /// </summary>
    public class StillStoreInput : Devices.CplParameters.DeviceBase
    {
        /// <summary>
        /// A plain channel number supplied by the creator, kept separately from the device's DID
        /// and only read through ID.
        /// </summary>
        int myID = 0;

        /// <summary>
        /// Passes true as the base constructor's third argument, as StillStoreOutput also does.
        /// </summary>
        public StillStoreInput(string Name, int ID, E_DID DID)
            : base(Name, DID, true)
        {
            myID = ID;

            // The as cast yields null if WhatSuiteAmI is not a DeviceProperty, and the next line
            // would then throw, so construction requires a DeviceProperty here. The attached
            // handler is the base class's OnWhatSuiteAmIPropertyChanged.
            Devices.CplParameters.DeviceProperty prop = Devices.Frame.Instance.Surface_Global.WhatSuiteAmI as Devices.CplParameters.DeviceProperty;
            prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
        }

        public int ID
        {
            get { return myID; }
        }

        public IProperty RecordImageID
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordImageID]; }
        }

        public IProperty ClipLength
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordClipLength]; }
        }

        public IProperty CaptureMode
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordCaptureMode]; }
        }

        public IProperty RecordStatus
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordStatus]; }
        }

        public IProperty RecordedClipLength
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordedImageClipLength]; }
        }

        public IProperty FenceSize
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordFenceSize]; }
        }

        public IProperty AutoIncrementMode
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordAutoIncrementMode]; }
        }

        public IProperty ContinuousRecord
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordContinuous]; }
        }

        public IProperty MonitorDelay
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_CaptureMonitorDelay]; }
        }

        public IProperty Orientation
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordOrientation]; }
        }

        public IProperty CaptureVideo
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordCaptureVideo]; }
        }

        public IProperty CaptureKey
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordCaptureKey]; }
        }

        public IProperty CaptureAudio
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_RecordCaptureAudio]; }
        }

        /// <summary>
        /// Record, LoopRecord and StopRecord each send one event with no payload.
        /// </summary>
        public void Record()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreRecord);
        }

        public void LoopRecord()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreLoopRecord);
        }

        public void StopRecord()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreNoRecord);
        }

        /// <summary>
        /// Builds the payload for the keep-still-image event: four bytes of image ID, most
        /// significant first on a little-endian host, then the name in ASCII with a closing NUL.
        /// For imageID 258 and name "AB", GetBytes gives 02 01 00 00, the buffer becomes 00 00 01
        /// 02 41 42 00, and bufLength is 7. Exceptions are not caught here.
        /// </summary>
        public void Keep(UInt32 imageID, string imageName)
        {
            byte[] imageIDArray = BitConverter.GetBytes(Convert.ToUInt32(imageID));

            ASCIIEncoding AE = new ASCIIEncoding();

            // The appended '\0' terminates the name and is counted in imageNameLength, so an empty
            // name still sends one byte after the ID.
            string extendedImageName = imageName + '\0';
            // ASCIIEncoding writes one byte per character and turns any non-ASCII character into
            // '?', so the byte count is the name length plus one.
            byte[] imageNameArray = AE.GetBytes(extendedImageName);
            int imageNameLength = AE.GetByteCount(extendedImageName);
            // Convert.ToInt16 throws OverflowException once 4 plus the name bytes exceeds 32767,
            // which means for names longer than 32762 characters.
            Int16 bufLength = Convert.ToInt16(4 + (imageNameLength));

            byte[] Keep = new byte[bufLength];

            // BitConverter returns bytes in machine order; copying them in reverse puts the high
            // byte first when that order is little-endian.
            Keep[0] = imageIDArray[3];
            Keep[1] = imageIDArray[2];
            Keep[2] = imageIDArray[1];
            Keep[3] = imageIDArray[0];//Keep image ID

            int i = 4;
            foreach (byte b in imageNameArray)
            {
                Keep[i] = b;
                i++;
            }

            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreKeepStillImage, Keep, bufLength);
        }

    }

    /// <summary>
    /// Exposes the bus parameters of a still store input: front and back sources, which of them is
    /// selected, and the override and status flags.
    /// </summary>
    public class StillStoreInputBus : Devices.CplParameters.DeviceBase
    {
        public StillStoreInputBus(string Name, E_DID DID)
            :
            base(Name, DID)
        { }

        public IProperty BusSourceFront
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_BusSource]; }
        }

        public IProperty BusSourceBack
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_BackBusSource]; }
        }

        public IProperty BackSourceSelected
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_BackSelected]; }
        }

        public IProperty IsXptOverride
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_IsOverrideSource]; }
        }

        public IProperty IsBusUncalibrated
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_FrontLatentSign]; }
        }

        public IProperty IsBusAsynchronized
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_IsBusAsynchronized]; }
        }
    }

    /// <summary>
    /// Drives the playback side of a still store channel and keeps an Image object whose ImageID
    /// follows the DisplayImageID parameter.
    /// </summary>
    public class StillStoreOutput : Devices.CplParameters.DeviceBase
    {
        int myID = 0;
        Devices.Image image;

        public StillStoreOutput(string Name, int ID, E_DID DID)
            : base(Name, DID, true)
        {
            // Same WhatSuiteAmI subscription and the same DeviceProperty precondition as in
            // StillStoreInput.
            Devices.CplParameters.DeviceProperty prop = Devices.Frame.Instance.Surface_Global.WhatSuiteAmI as Devices.CplParameters.DeviceProperty;
            prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);

            // image is created before the DisplayImageID handler is attached, so the handler never
            // finds image null.
            image = new Devices.Image();

            // DisplayImageID must also be a DeviceProperty, or the subscription on the next line
            // throws.
            Devices.CplParameters.DeviceProperty devDisplayImageID_Prop = this.DisplayImageID as Devices.CplParameters.DeviceProperty;
            devDisplayImageID_Prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnDisplayImageIDChanged);
            myID = ID;
        }

        /// <summary>
        /// Copies the changed DisplayImageID value into image.ImageID. Convert.ToUInt32 gives 0 for
        /// a null value and throws for a negative number or non-numeric text. Those failures, and a
        /// sender that is not an IProperty, are logged and leave ImageID unchanged.
        /// </summary>
        void OnDisplayImageIDChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                IProperty gblProperty = sender as IProperty;
                image.ImageID = Convert.ToUInt32(gblProperty.Property);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public int ID
        {
            get { return myID; }
        }

        public IProperty DisplayImageID
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayImageID]; }
        }

        public IProperty VideoKeyMode
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayMediaStreamMode]; }
        }

        public IProperty CropLeft
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayCropLeft]; }
        }

        public IProperty CropRight
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayCropRight]; }
        }

        public IProperty CropTop
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayCropTop]; }
        }

        public IProperty CropBottom
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayCropBottom]; }
        }

        public IProperty PositionVert
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayPositionVert]; }
        }

        public IProperty PositionHoriz
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayPositionHoriz]; }
        }

        public IProperty Speed
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayMxTransitionDuration]; }
        }

        public IProperty MarksDisabled
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayMarksDisabled]; }
        }

        public IProperty PresetImageID
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_IDFieldDisplayTime]; }
        }

        public IProperty Position
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayPlayPosition]; }
        }

        public IProperty OutputStatus
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayPlayState]; }
        }

        public IProperty Mute
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayMuted]; }
        }

        public IProperty EmemPlay
        {
            get { return State[(E_PID)E_StillStoreResourceControllerPIDs.kPID_DisplayPlayEmemRegionStart]; }
        }

        /// <summary>
        /// Reads a surface control point parameter from this device's State, unlike the still store
        /// parameters around it.
        /// </summary>
        public IProperty SourceOnAir
        {
            get { return State[(E_PID)E_SfcCtlPointResourceControllerPIDs.kPID_SuiteSavedStillStreamOutputOnAir]; }
        }

        /// <summary>
        /// Always returns the same Image instance, so holders of it see each ImageID update made by
        /// OnDisplayImageIDChanged.
        /// </summary>
        public Devices.Image Image
        {
            get { return image; }
        }

        public void Jog(Int16 frame)
        {
            byte[] b_frame = BitConverter.GetBytes(frame);
            Int16 bufLen = 2;
            byte[] buf = new byte[bufLen];

            buf[0] = b_frame[1];
            buf[1] = b_frame[0];
        }

        /// <summary>
        /// Play, Pause, Advance, CleanAperture, ProductionAperture and ResetPosition each send one
        /// event with no payload.
        /// </summary>
        public void Play()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreDisplayPlay);
        }

        public void Pause()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreDisplayPause);
        }

        public void Stop()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreNoRecord);
        }

        public void Advance()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreDisplayPlayFullSpeed);
        }

        public void CleanAperture()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreDisplaySetToCleanAperture);
        }

        public void ProductionAperture()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreDisplaySetToProductionAperture);
        }

        public void ResetPosition()
        {
            SendEvent((E_EID)E_StillStoreResourceControllerEIDs.kEID_StillStoreResetPosition);
        }
    }
}
