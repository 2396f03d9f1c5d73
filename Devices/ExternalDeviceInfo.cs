using System;
using System.Text;
using CplClient;
using System.Windows;
using LogNut;
using Devices.CplParameters;
using System.ComponentModel;
namespace Devices
{
    /// Section 1.1.7, External Device Information, holds important dynamic information for external check-in controls
    public class ExternalDeviceInfo : DeviceBase
    {
        private int id;
        private ListClips clips;
        private ExternalDeviceAcquiredDeviceInfo edAcquiredDeviceInfo;
        private ListFolders folders;
        private ListExtDevEvent events;

        /// <summary>
        /// The DID is 0x3E000000 plus 0x10 per id plus 2, so id 1 gives 0x3E000012.
        /// </summary>
        public ExternalDeviceInfo(string Name, int id)
            : base(Name, (E_DID)(0x3E000000 + (id * 0x10) + 2), true)
        {
            try
            {
                this.id = id;
                ((INotifyPropertyChanged)Frame.Instance.Surface_Global.WhatSuiteAmI).PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
                // The list subscriptions are created after the suite-change handler is attached.
                this.SubscribeToExternalDeviceAcquireList();
                clips = new ListClips(DID, E_SubscribeFlags.GlobalAndLocal);
                folders = new ListFolders(DID, E_SubscribeFlags.GlobalAndLocal);
                events = new ListExtDevEvent(E_LID.kEventListingsList, DID, E_SubscribeFlags.GlobalAndLocal);

                // This is the initial acquired-device info, pointing at this device's own domain
                // slot. OnAcquiredDeviceIDPropertyChanged replaces it when the acquired ID
                // changes.
                E_DID edDID = (E_DID)((int)E_DID.kDIDExtDevDomainMsg + (id * 0x10));
                edAcquiredDeviceInfo = new ExternalDeviceAcquiredDeviceInfo(string.Format("ExternalDeviceVtrIfProtocolInfo {0}", id), edDID);

                ((INotifyPropertyChanged)AcquiredDeviceID).PropertyChanged += new PropertyChangedEventHandler(OnAcquiredDeviceIDPropertyChanged);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void OnAcquiredDeviceIDPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                E_DID temp;
                // Nothing changes unless the property value's text parses as an E_DID name or
                // number. The parse ignores case.
                if (AcquiredDeviceID != null && AcquiredDeviceID.Property != null && Enum.TryParse<E_DID>(AcquiredDeviceID.Property.ToString(), true, out temp))
                {
                    int iTemp = (int)temp;
                    // Bits 4 to 11 of the acquired DID give the slot, so 0x...0230 yields 0x23.
                    // The slot is then rescaled to 0x10 steps in the domain.
                    int clipEventID = ((iTemp & 0xFF0) >> 4);  // get the eventID/clipID
                    E_DID edDID = (E_DID)((int)E_DID.kDIDExtDevDomainMsg + (clipEventID * 0x10));
                    // A new object replaces the previous one and the old one is not disposed.
                    // Anyone holding the old reference keeps the stale one.
                    edAcquiredDeviceInfo = new ExternalDeviceAcquiredDeviceInfo(string.Format("ExternalDeviceVtrIfProtocolInfo {0}", id), edDID);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                // Unlike the constructors, this handler rethrows after logging, so the error
                // propagates to whoever raised PropertyChanged.
                throw;
            }
        }
        /// Flushes all events, implicitly used for external devices.
        public void ClearAllEvents()
        {
            SendEvent(E_EID.kExtDevEventListClearAllEvent);
        }

        #region External Device Check-In Properties/Controls

        public IProperty IsEnabled { get { return isEnabledProperty; } }

        /// Section 1.1.7.1, External Device Information, specifies physical/logical device address
        public IProperty LogicalDeviceName { get { return State[E_PID.kDeviceName]; } }

        /// Enumerated types can be found in CPL under E_ExtDevMachineStatus
        public IProperty Status { get { return State[E_PID.kMachineStatusPID]; } }

        public IProperty Enable { get { return State[E_PID.kEnabledPID]; } }

        public IProperty ExtDevDeviceType { get { return State[E_PID.kExtDevDeviceTypePID]; } }

        public IProperty AudioMuteEnable { get { return State[E_PID.kExtDeviceAudioMuteEnablePID]; } }

        public IProperty Load { get { return State[E_PID.kExtDevLoadPID]; } }

        public IProperty Play { get { return State[E_PID.kExtDevPlayPID]; } }

        public IProperty Stop { get { return State[E_PID.kExtDevStopPID]; } }

        public IProperty WaitForDevice { get { return State[E_PID.kExtDevWaitForDevPID]; } }

        public IProperty Cue { get { return State[E_PID.kExtDevCuePID]; } }

        public IProperty ClipName { get { return State[E_PID.kExtDevClipNamePID]; } }

        public IProperty TimeCode { get { return State[E_PID.kExtDevTimeCodePID]; } }

        public IProperty TimeCodeType { get { return State[E_PID.kExtDevTimeCodeTypePID]; } }

        public IProperty ShuttleRate { get { return State[E_PID.kExtDevShuttleRatePID]; } }

        // Properties - Gang link support - begin
        // Marks this as the primary device
        public IProperty PrimaryDevice { get { return State[E_PID.kPrimaryDevicePID]; } }

        // Controls whether the Gang/Link is enabled for this device and this alone.
        // When links are enabled, the state change of the BUs shall be reflected on
        // all the secondary devices and all BUs cannot be individually controlled.
        public IProperty LinksEnabled { get { return State[E_PID.kLinksEnabledPID]; } }

        // Marks this as the secondary device. Should show the slot id.
        public IProperty PrimaryGangDevice { get { return State[E_PID.kPrimaryGangDevicePID]; } }

        // Marks this as the secondary device. Should show the E_DID of the VS
        public IProperty GangEnabled { get { return State[E_PID.kGangEnabledPID]; } }

        // Controls to link this vtr with the primary. These should be invisible for
        // the primary device and are actually used only by the secondary device.
        public IProperty EGangEnable { get { return State[E_PID.kEGangEnablePID]; } }

        public IProperty EGangDisable { get { return State[E_PID.kEGangDisablePID]; } }

        public IProperty EGangDevice { get { return State[E_PID.kEGangDevicesPID]; } }
        // Properties - Gang link support - end

        // Seamless Loop Support

        public IProperty ELoopEnable { get { return State[E_PID.kVTRELoopEnablePID]; } }

        public IProperty ELoopDisable { get { return State[E_PID.kVTRELoopDisablePID]; } }

        // Properties - Domain support

        public IProperty CurrentFolder { get { return State[E_PID.kCurrentFolderPID]; } }

        /// CPL clip list provider, used for maintaining external device clip collections
        public IItemList GetClipList()
        {
            return clips;
        }

        public IItemList GetFolderList()
        {
            return folders;
        }

        /// ExtDev-Event Listing support
        public IItemList GetEventList()
        {
            return events;
        }

        #endregion

        #region External Device Status/Information Properties

        /// Section 1.1.7.4, VDCP and others will provide this information depending on their protocol
        public IProperty TransportMode { get { return State[E_PID.kTransportModePID]; } }

        /// Section 1.1.7.7, Contains the outcome when the external device tries to load the prequeued clip as soon as possible.
        public IProperty LoadCueStatus { get { return State[E_PID.kM1828_ExternalDevice_LoadCueStatusPID]; } }

        /// Section 1.1.7.6, Contains the outcome when the external device tries set the IN point.
        public IProperty MarkInStatus { get { return State[E_PID.kM1828_ExternalDevice_MarkInStatusPID]; } }

        /// When clip list and event list are meshed together by switching
        public IProperty EventListActive { get { return State[E_PID.kExtDevEvListActivePID]; } }

        /// Mesh index for event list
        public IProperty LoadedClipIndexInEventList { get { return State[E_PID.kExtDevEvListIndexPID]; } }

        /// Loaded clip name
        public IProperty LoadedClipName { get { return State[E_PID.kExtDevLoadedClipNamePID]; } }

        /// Sends the current event
        public void RunEvent()
        {
            SendEvent(E_EID.kExtDevRunOn);
        }

        /// Stops the current event
        public void StopEvent()
        {
            SendEvent(E_EID.kExtDevRunOff);
        }

        /// Cues an event, requires additional information that is picked up at EID-MsgDecode
        public void CueEvent(byte[] eventData)
        {
            // eventData must not be null, because its Length is read. Its length is cast to short,
            // so payloads over 32767 bytes would wrap.
            SendEvent(E_EID.kExtDevCueOn, eventData, (short)eventData.Length);
        }

        public void SetMarkInEvent()
        {
            SendEvent(E_EID.kExtDevInOn);
        }

        public void SetMarkOutEvent()
        {
            SendEvent(E_EID.kExtDevOutOn);
        }

        public void GoToBeginEvent()
        {
            SendEvent(E_EID.kExtDevEMemGoToBegin);
        }

        public void GoToEndEvent()
        {
            SendEvent(E_EID.kExtDevEMemGoToEnd);
        }

        public void PlayEvent()
        {
            SendEvent(E_EID.kExtDevPlayOn);
        }

        public void RecordEvent()
        {
            SendEvent(E_EID.kExtDevRecOn);
        }

        /// Section 1.1.7.7, Current clip timecode, textual representation
        public IProperty CurrTimeCode { get { return State[E_PID.kExtDevCurrTimeCodePID]; } }

        /// Section 1.1.7.7, Current clip timecode, textual representation
        public IProperty CurrTimeCodeField { get { return State[E_PID.kExtDevCurrTimeCodeFieldPID]; } }

        public IProperty OffAirAdvanceStatus { get { return State[E_PID.kExtDevOffAirAdvancedPID]; } }

        public IProperty AutoStartStatus { get { return State[E_PID.KExtDevAutoStartPID]; } }

        public IProperty PresetClipName { get { return State[E_PID.kExtDevPresetClipNamePID]; } }

        public IProperty RecordEnable { get { return State[E_PID.kVTRRecordEnablePID]; } }

        public IProperty MarkInPoint { get { return State[E_PID.kExtDevInPointPID]; } }

        public IProperty MarkOutPoint { get { return State[E_PID.kExtDevOutPointPID]; } }

        public IProperty MarkInPointField { get { return State[E_PID.kExtDevInPointFieldPID]; } }

        public IProperty MarkOutPointField { get { return State[E_PID.kExtDevOutPointFieldPID]; } }

        public IProperty InPoint { get { return State[E_PID.kExtDevClipInPointPID]; } }

        public IProperty OutPoint { get { return State[E_PID.kExtDevClipOutPointPID]; } }

        /// Used in conjunction with Load and others (converted formally to speed index)
        public IProperty VarPlaySpeed { get { return State[E_PID.kExtDevSpeedPID]; } }

        public IProperty VarPlaySpeedStatus { get { return State[E_PID.kPlayShuttleSpeedStatusPID]; } }

        public IProperty ExtDevLoop { get { return State[E_PID.kExtDevLoopPID]; } }

        public IProperty RecordDuration { get { return State[E_PID.kRecDurPID]; } }

        public IProperty TimedRecordEnable { get { return State[E_PID.kTimedRecEnablePID]; } }

        public IProperty RecordCapable { get { return State[E_PID.kVTRRecordCapablePID]; } }

        public IProperty ChannelType { get { return State[E_PID.kExtDevChannelTypePID]; } }

        public void FastForward()
        {
            SendEvent(E_EID.kExtDevFFOn);
        }

        public void Rewind()
        {
            SendEvent(E_EID.kExtDevRevOn);
        }

        public void JogReverse()
        {
            SendEvent(E_EID.kExtDevJogRevOn);
        }

        public void JogForward()
        {
            SendEvent(E_EID.kExtDevJogFwdOn);
        }

        public void Take()
        {
            SendEvent(E_EID.kExtDevTakeOn);
        }

        public void VariablePlay()
        {
            SendEvent(E_EID.kExtDevVarPlayOn);
        }

        public void ReversePlay()
        {
            SendEvent(E_EID.kExtDevRevPlayOn);
        }

        public void DeleteClip(ushort extraData)
        {
            // The ushort is sent as two bytes in the machine's byte order, which is little-endian
            // on the usual .NET Framework platforms.
            byte[] bytes = BitConverter.GetBytes(extraData);
            SendEvent(E_EID.kExtDevDelClip, bytes, (short)(bytes.Length));
        }

        /// Generalized clip and event access through 1.1.8 & 1.1.9
        public ListClips Clips
        {
            get { return clips; }
        }

        /// Temporary measure for remote navigation, required for launching GPI, when basic info is acquired, but bringing in the whole sub-device
        public ExternalDeviceAcquiredDeviceInfo ExternalDeviceAcquiredDeviceInfo
        {
            get { return edAcquiredDeviceInfo; }
        }

        public ListFolders Folders
        {
            get { return folders; }
        }

        public ListExtDevEvent Events
        {
            get { return events; }
        }

        /// Properties (3.0 - Startup)
        public IProperty ExtDevSourceID { get { return State[E_PID.kExtDevSourceID]; } }

        public IProperty EMemGoToBegin { get { return State[E_PID.kEMemGoToBegin]; } }

        public IProperty EMemGoToEnd { get { return State[E_PID.kEMemGoToEnd]; } }

        // Event Management
        public void EjectClipEvent()
        {
            SendEvent(E_EID.kExtDevEject);
        }

        // Single device aux
        public IProperty ExtDevAuxBusID { get { return State[E_PID.kExtDevAuxBusIDPID]; } }

        public IProperty ExtDevCommandResult { get { return State[E_PID.kExtDevCommandResult]; } }
        #endregion

        /// <summary>
        /// The constructor subscribes to changes of this property to rebuild
        /// ExternalDeviceAcquiredDeviceInfo.
        /// </summary>
        public IProperty AcquiredDeviceID { get { return State[E_PID.kAcquiredDeviceID]; } }
    }
}
