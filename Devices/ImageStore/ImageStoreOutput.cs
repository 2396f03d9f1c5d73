using System;
using System.ComponentModel;
using System.Linq;
using Devices.CplParameters;
using CplClient;
using Devices.ResourceAcquisition;

namespace Devices.ImageStore
{
    /// <summary>
    /// This class provides access for a specific output on an Image Store.
    /// </summary>
    public class ImageStoreOutput : DeviceBase
    {
        /// <summary>
        /// Shared transport object passed in by the creator; this output does not build it.
        /// </summary>
        private ImageStoreOperation operation;

        #region Public Properties
        /// <summary>
        /// Index for the output on the Image Store.
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Logical Device ID of the Image Store
        /// </summary>
        public E_DID ImageStoreLogicalDID { get; private set; }

        /// <summary>
        /// Operation object to manage specific transport control for the Image Store.
        /// </summary>
        public ImageStoreOperation Operation
        {
            get { return operation; }
        }
        /// <summary>
        /// Set only from the resource ready handler below, so it reflects whether this suite holds
        /// the store channel.
        /// </summary>
        public IProperty IsEnabled
        {
            get { return isEnabledProperty; }
        }
        /// <summary>
        /// Returns the image ID that is on pending on the output.
        /// </summary>
        public IProperty DisplayImageID
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreConfigOutputBusImage]; }
        }

        /// <summary>
        /// If this output is on air then the KEY or FILL bus it is on will be returned
        /// </summary>
        public IProperty SourceOnAir
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreConfigSourceOClock]; }
        }

        /// <summary>
        /// Returns the Key mode for the specific output.  Will be one of E_VideoKeyMode
        /// </summary>
        public IProperty VideoKeyMode
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreConfigVideoKeyMode]; }
        }

        /// <summary>
        /// Returns the playback speed of the output.  For still stores it will be 0 is play or 1 if stopped.
        /// </summary>
        public IProperty Speed
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusSpeed]; }
        }

        /// <summary>
        /// Returns true if the marks are disabled for the specific output.
        /// </summary>
        public IProperty MarksDisabled
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusMarksDisabled]; }
        }

        /// <summary>
        /// If the output is preset with a specific image, its ID is returned.
        /// </summary>
        public IProperty PresetImageID
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusPresetImage]; }
        }

        /// <summary>
        /// Returns true if the current time code is equal to the in point.
        /// </summary>
        public IProperty Cued
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCueStatus]; }
        }

        /// <summary>
        /// Returns the transport state for the specific output.
        /// </summary>
        public IProperty TransportMode
        {
            get { return State[E_PID.PID_DevCmd_TransportMode]; }
        }

        /// <summary>
        /// Returns global position of the output
        /// </summary>
        public IProperty Position
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusPosition]; }
        }

        /// <summary>
        /// Returns the crop top measured in pixels for the selected output
        /// </summary>
        public IProperty CropTop
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCropTop]; }
        }

        /// <summary>
        /// Returns the crop left measured in pixels for the selected output
        /// </summary>
        public IProperty CropLeft
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCropLeft]; }
        }

        /// <summary>
        /// Returns the crop bottom measured in pixels for the selected output
        /// </summary>
        public IProperty CropBottom
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCropBottom]; }
        }

        /// <summary>
        /// Returns the crop right measured in pixels for the selected output
        /// </summary>
        public IProperty CropRight
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCropRight]; }
        }

        /// <summary>
        /// Returns the horizontal position measured in pixels for the selected output
        /// </summary>
        public IProperty PositionHoriz
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusPositionHoriz]; }
        }

        /// <summary>
        /// Returns the vertical position measured in lines for the selected output
        /// </summary>
        public IProperty PositionVert
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusPositionVert]; }
        }

        /// <summary>
        /// Returns the playback state (D bit not v and x) of the specific output.
        /// </summary>
        public IProperty OutputStatus
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatus]; }
        }

        /// <summary>
        /// Returns the mute state for the selected output.
        /// </summary>
        public IProperty Mute
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusMute]; }
        }

        /// <summary>
        /// If the audio mute is enabled for the selected output.
        /// </summary>
        public IProperty AudioMuteEnable
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusAudioMuteEnable]; }
        }

        /// <summary>
        /// For still stores this returns 0 if not playing or 1 if playing once or 2 if playing continuously.
        /// </summary>
        public IProperty ActiveCycleCount
        {
            get { return State[E_PID.PID_DevCmd_FrameStoreActiveCycleCount]; }
        }

        /// <summary>
        /// The current timecode playing for a particular ouput.
        /// </summary>
        public IProperty CurrentTimeCode
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCurrentTimecode]; }
        }

        /// <summary>
        /// The current timecode play field for a particular ouput.
        /// </summary>
        public IProperty CurrTimeCodeField
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusCurrTimeCodeField]; }
        }

        /// <summary>
        /// The Start Status of the playback
        /// </summary>
        public IProperty AutoStartStatus
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreAutoStartStatus]; }
        }

        /// <summary>
        /// Varience Plyback Speed in Still Store
        /// </summary>
        public IProperty VarPlaySpeed
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreVarPlaySpeed]; }
        }

        /// <summary>
        /// Varience Plyback Speed Status in Still Store
        /// </summary>
        public IProperty VarPlaySpeedStatus
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusVarPlaySpeedStatus]; }
        }

        /// <summary>
        /// Mark in point of the selected output
        /// </summary>
        public IProperty MarkInPoint
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreMarkInPoint]; }
        }

        /// <summary>
        /// Mark in point field of the selected output
        /// </summary>
        public IProperty MarkInPointField
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreMarkInPointField]; }
        }

        /// <summary>
        /// Mark out point of the selected output
        /// </summary>
        public IProperty MarkOutPoint
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreMarkOutPoint]; }
        }

        /// <summary>
        /// Mark out point field of the selected output
        /// </summary>
        public IProperty MarkOutPointField
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreMarkOutPointField]; }
        }

        /// <summary>
        /// Mark in status of the selected output
        /// </summary>
        public IProperty MarkInStatus
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusMarkInStatus]; }
        }

        /// <summary>
        /// Loop the selected output
        /// </summary>
        public IProperty Loop
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreLoop]; }
        }

        /// <summary>
        /// Load the selected image
        /// </summary>
        public IProperty Load
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreLoad]; }
        }

        /// <summary>
        /// Disable loop playabck for the selected output
        /// </summary>
        public IProperty LoopDisable
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreDisableLoopStatus]; }
        }

        /// <summary>
        /// Enable loop playback for the selected output
        /// </summary>
        public IProperty LoopEnable
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreEnableLoopStatus]; }
        }

        /// <summary>
        /// EME play Mode of Selected output
        /// </summary>
        public IProperty EmemPlay
        {
            get { return State[E_PID.PID_DevCmd_ImageStorePlayInEME]; }
        }

        /// <summary>
        /// EME Stop Mode of Selected output
        /// </summary>
        public IProperty EmemStop
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreStopInEME]; }
        }

        /// <summary>
        /// EME Shuttle rate of Selected output
        /// </summary>
        public IProperty EmemShuttleRate
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreShuttleRate]; }
        }

        /// <summary>
        /// EME Go to Beginning  of Selected output
        /// </summary>
        public IProperty EmemGoToBegin
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreEmemGoToBegin]; }
        }

        /// <summary>
        /// EME Go to End  of Selected output
        /// </summary>
        public IProperty EmemGoToEnd
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreEmemGoToEnd]; }
        }

        /// <summary>
        /// EME Go to Cue  of Selected output
        /// </summary>
        public IProperty EmemCue
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreEmemCue]; }
        }

        /// <summary>
        /// EME Go to Bounce  of Selected output
        /// </summary>
        public IProperty BounceMode
        {
            get { return State[E_PID.PID_DevCmd_GetImageStoreOutputStatusBounceMode]; }
        }

        public IProperty EmemBounceMode
        {
            get { return State[E_PID.PID_DevCmd_ImageStoreBounceModeInEME]; }
        }

        public IProperty DevTimeCode
        {
            get { return State[E_PID.PID_DevCmd_GetExternalDevStatusTimecode]; }
        }


        /// External device EME currently selected cue point.
        public IProperty ExtDevEMemCuePoint
        {
            get { return State[E_PID.PID_DevCmd_GetExternalDevStatusEMemCuePoint]; }
        }

        #endregion

        /// <summary>
        /// The third base argument enables the resource acquisition callbacks handled below.
        /// </summary>
        public ImageStoreOutput(string Name, int index, ImageStoreOperation operation, E_DID logicalDID, E_DID DID) : base(Name, DID, true)
        {
            Index = index;
            this.operation = operation;
            ImageStoreLogicalDID = logicalDID;

            (Frame.Instance.Surface_Global.WhatSuiteAmI as INotifyPropertyChanged).PropertyChanged += OnWhatSuiteAmIPropertyChanged;
            // Subscribing last means the ready handler sees Index, operation and logical DID
            // already set.
            SubscribeToImageStoreAcquireList();
        }

        #region Public Methods

        /// <summary>
        /// Starts playback if it is paused for the output it is called on.
        /// </summary>
        public void Play()
        {
            SendEvent(E_EID.EID_ImageStore_Play);
        }

        /// <summary>
        /// Goes to frame zero on the Image for a particuiar Output
        /// </summary>
        public void GoToBegin()
        {
            SendEvent(E_EID.EID_ImageStore_Beginning);
        }

        /// <summary>
        /// Starts reverse playback for a specific output if it is paused.
        /// </summary>
        public void ReversePlay()
        {
            SendEvent(E_EID.EID_ImageStore_ReversePlay);
        }

        /// <summary>
        /// Stops playback if it is playing for a specific output
        /// </summary>
        public void Stop()
        {
            SendEvent(E_EID.EID_ImageStore_Stop);
        }

        /// <summary>
        /// goes to the last frame of the image for the selected output
        /// </summary>
        public void GoToEnd()
        {
            SendEvent(E_EID.EID_ImageStore_End);
        }
        
        /// <summary>
        /// Taking the output one frame at a time forward
        /// </summary>
        public void Advance()
        {
            SendEvent(E_EID.EID_ImageStore_Advance);
        }

        /// <summary>
        /// reset the positional and crop settings on the output image to their defauly values
        /// </summary>
        public void CleanAperture()
        {
            SendEvent(E_EID.EID_ImageStore_CleanApeture);
        }

        /// <summary>
        /// reset the positional and crop settings on the output image to predefined production settings
        /// </summary>
        public void ProductionAperture()
        {
            SendEvent(E_EID.EID_ImageStore_ProductionApeture);
        }

        /// <summary>
        /// Reset the positional setting on the output image
        /// </summary>
        public void ResetPosition()
        {
            SendEvent(E_EID.EID_ImageStore_ResetPosition);
        }

        /// <summary>
        /// Taking the output one jog forward
        /// </summary>
        public void ForwardJog()
        {
            SendEvent(E_EID.EID_DevCmd_AVFrameStoreFastFwdOneFrame);
        }

        /// <summary>
        /// Taking the output one jog in reverse
        /// </summary>
        public void ReverseJog()
        {
            SendEvent(E_EID.EID_DevCmd_AVFrameStoreRevOneFrame);
        }

        /// <summary>
        /// Set the mark in for the selected output
        /// </summary>
        public void SetMarkIn()
        {
            SendEvent(E_EID.EID_ImageStoreMarkIn);
        }

        /// <summary>
        /// Set the mark out if the selected output
        /// </summary>
        public void SetMarkOut()
        {
            SendEvent(E_EID.EID_ImageStoreMarkOut);
        }

        /// <summary>
        /// cue the selected output to the marked in point
        /// </summary>
        public void CueToIn()
        {
            SendEvent(E_EID.EID_ImageStoreCue);
        }
        #endregion

        /// <summary>
        /// Enables the output only when a channel with this logical device ID is held by the
        /// current suite.
        /// </summary>
        protected override void OnImageStoreAcquiredListResourcesReady(object sender, EventArgs e)
        {
            var ssResource = Frame.Instance.ResourceAcquisition.ImageStoreChannels;
            // The channel list is copied under its lock so the search does not see it change.
            using (ssResource.DataLock.AcquireLock())
            {
                var allChannels = ssResource.ItemList.ToList();

                var ssInUse = allChannels.Find(a => (a.LogicalDeviceID == ImageStoreLogicalDID) && (CurrentSuite == a.Suite));

                isEnabledProperty.ModifyProperty(ssInUse == null ? false : true);
            }
        }
    }
}
