/*
 * Wraps a cue-control device at a fixed device ID: its status, transport, clip, timecode, gang,
 * loop and record parameters are IProperty objects read through the State indexer, and commands go
 * out as events through the base class's SendEvent. Reading any getter subscribes that parameter
 * on first use, so the set of subscribed parameters grows with what callers touch. The list
 * methods build a new list object on every call, each with the GO_AVAIL and IMMEDIATE flags that
 * DeviceState also uses by default.
 */
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    public class Cues : DeviceBase
    {
		/// <summary>
		/// Every Cues instance uses this one device ID whatever name is passed in; the unchecked
		/// cast lets a negative int constant become an E_DID.
		/// </summary>
		private const E_DID base_did = unchecked((E_DID)(-1912602624));

        public Cues(string Name)
            : base(Name, base_did, true)
        {
            try
            {
                // As in CueDevice, a null cast result makes the next line throw, and the catch
                // only logs it, leaving the handler unattached.
                var suite = Frame.Instance.Surface_Global.WhatSuiteAmI as Devices.CplParameters.DeviceProperty;
                suite.PropertyChanged += OnWhatSuiteAmIPropertyChanged;
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
		}

		/// <summary>
		/// Sends an event with no payload; ClearAllEvents, RunEvent, StopEvent, FastForward, Rewind
		/// and VariablePlay all use this one-argument SendEvent form.
		/// </summary>
		public void ClearAllEvents()
		{
			SendEvent(E_EID.EID_Cpl_Clear_All_Events);
		}

		#region Properties
	    public IProperty Status
		{
			get{return State[E_PID.PIDCpl2_CD_Status];}
		}
	    public IProperty Enable
		{
			get{return State[E_PID.PIDCpl2_CD_Enable];}
		}
	    public IProperty CurrentEMemCueRegNum
		{
			get{return State[E_PID.PIDCpl2_CD_CurrentEMemCueRegNum];}
		}
	    public IProperty CueRegEMemEnable
		{
			get{return State[E_PID.PIDCpl2_CD_CueRegEMemEnable];}
		}
	    public IProperty DeviceName
		{
			get{return State[E_PID.PIDCpl2_CD_DeviceName];}
		}
	    public IProperty VtrIfProtocol
		{
			get{return State[E_PID.PIDCpl2_CD_Vtr_If_Protocol];}
		}
		public IProperty CurrentSourceMachine
		{
            get { return State[E_PID.PIDCpl2_CD_CurrentSourceMachine]; }
		}
	    public IProperty Load
		{
			get{return State[E_PID.PIDCpl2_CD_Load];}
		}
        public IProperty Play
		{
			get{return State[E_PID.PIDCpl2_CD_Play];}
		}
	    public IProperty Stop
		{
			get{return State[E_PID.PIDCpl2_CD_Stop];}
		}
	    public IProperty WaitForDevice
		{
			get{return State[E_PID.PIDCpl2_CD_WaitForDevice];}
		}
	    public IProperty Cue
		{
			get{return State[E_PID.PIDCpl2_CD_Cue];}
		}
	    public IProperty ClipName
		{
			get{return State[E_PID.PIDCpl2_CD_ClipName];}
		}
	    public IProperty TimeCode
		{
			get{return State[E_PID.PIDCpl2_CD_TimeCode];}
		}
    public IProperty TimeCodeType
    {
      get { return State[E_PID.PIDCpl2_CD_TimeCodeType]; }
    }
    public IProperty ShuttleRate
		{
			get{return State[E_PID.PIDCpl2_CD_ShuttleRate];}
		}
    public IProperty PrimaryDevice
		{
			get{return State[E_PID.PIDCpl2_CD_PrimaryDevice];}
		}
    public IProperty LinksEnabled
		{
			get{return State[E_PID.PIDCpl2_CD_LinksEnabled];}
		}
    public IProperty PrimaryGangDevice
		{
			get{return State[E_PID.PIDCpl2_CD_PrimaryGangDevice];}
		}
    public IProperty GangEnabled
		{
			get{return State[E_PID.PIDCpl2_CD_GangEnabled];}
		}

        /* these are supplied as a "security" layer to isolate direct commands to the gang list field */
    public IProperty EGangEnable
		{
			// EGangEnable, EGangDisable and EGangDevice map to their own PIDs, separate from
			// GangEnabled and PrimaryGangDevice above.
			get{return State[E_PID.PIDCpl2_CD_EGangEnable];}
		}
    public IProperty EGangDisable
		{
			get{return State[E_PID.PIDCpl2_CD_EGangDisable];}
		}
    public IProperty EGangDevice
		{
			get{return State[E_PID.PIDCpl2_CD_EGangDevice];}
		}

    public IProperty ELoopEnable
		{
			// ELoopEnable and ELoopDisable read the ExtDevLoopEnable and ExtDevLoopDisable PIDs,
			// separate from ExtDevLoop further down.
			get{return State[E_PID.PIDCpl2_CD_ExtDevLoopEnable];}
		}
    public IProperty ELoopDisable
		{
			get{return State[E_PID.PIDCpl2_CD_ExtDevLoopDisable];}
		}

    public IProperty CurrentFolder
		{
			// CurrentFolder reads the FolderID parameter.
			get{return State[E_PID.PIDCpl2_CD_FolderID];}
		}

		public IItemList GetClipList()
		{
			// Each call constructs a new ListClips for this DID, so repeated calls give separate
			// list objects rather than a shared one.
			return new ListClips(DID, E_SubscribeFlags.E_SUBFLG_GO_AVAIL | E_SubscribeFlags.E_SUBFLG_IMMEDIATE);
		}

        public IItemList GetFolderList()
        {
            return new ListFolders(DID, E_SubscribeFlags.E_SUBFLG_GO_AVAIL | E_SubscribeFlags.E_SUBFLG_IMMEDIATE);
        }

		public IItemList GetEventList()
		{
			// Unlike the clip and folder lists, the event list is given an explicit list ID,
			// LID_Ext_Dev_Event_List.
			return new ListExtDevEvent(E_LID.LID_Ext_Dev_Event_List, DID, E_SubscribeFlags.E_SUBFLG_GO_AVAIL | E_SubscribeFlags.E_SUBFLG_IMMEDIATE);
		}

	    public IProperty TransportMode
		{
			get{return State[E_PID.PIDCpl2_CD_TransportMode];}
		}
	    public IProperty LoadCueStatus
		{
			get{return State[E_PID.PIDCpl2_CD_LoadCueStatus];}
		}
	    public IProperty MarkInStatus
		{
			get{return State[E_PID.PIDCpl2_CD_MarkInStatus];}
		}
	    public IProperty EventListActive
		{
			get{return State[E_PID.PIDCpl2_CD_EventListActive];}
		}
	    public IProperty LoadedClipIndexInEventList
		{
			get{return State[E_PID.PIDCpl2_CD_LoadedClipIndexInEventList];}
		}
	    public IProperty LoadedClipName
		{
			get{return State[E_PID.PIDCpl2_CD_LoadedClipName];}
		}

		public void RunEvent()
		{
			SendEvent(E_EID.EID_Cpl_Run_Event);
		}

		public void StopEvent()
		{
			SendEvent(E_EID.EID_Cpl_Stop_Event);
		}

		public void CueEvent(byte[] eventData)
		{
			// eventData must be non-null, and its length is cast to short, so the count sent
			// matches only up to 32767 bytes; a 40000-byte array would send a count of -25536.
			SendEvent(E_EID.EID_Cpl_Cue_Event, eventData, (short)eventData.Length);
		}

	    public IProperty OffAirAdvanceStatus
		{
			get{return State[E_PID.PIDCpl2_CD_OffAir_Advance_Status];}
		}
	    public IProperty AutoStartStatus
		{
			get{return State[E_PID.PIDCpl2_CD_AutoStart_Status];}
		}

	    public IProperty PresetClipName
		{
			get{return State[E_PID.PIDCpl2_CD_PresetClipName];}
		}

        public IProperty RecordEnable
		{
			get{return State[E_PID.PIDCpl2_CD_RecordEnable];}
		}

        #region VTR properties

	    public IProperty InPoint
		{
			get{return State[E_PID.PIDCpl2_CD_InPoint];}
		}

        public IProperty OutPoint
		{
			get{return State[E_PID.PIDCpl2_CD_OutPoint];}
		}

	    public IProperty VarPlaySpeed
		{
			get{return State[E_PID.PIDCpl2_CD_VarPlaySpeed];}
		}

	    public IProperty VarPlaySpeedStatus
		{
			get{return State[E_PID.PIDCpl2_CD_VarPlaySpeedStatus];}
		}

	    public IProperty ExtDevLoop
		{
			get{return State[E_PID.PIDCpl2_CD_ExtDevLoop];}
		}

        public IProperty RecordDuration
        {
            get { return State[E_PID.PIDCpl2_CD_RecordDuration]; }
        }

        public IProperty TimedRecordEnable
        {
            get { return State[E_PID.PIDCpl2_CD_TimedRecordEnable]; }
        }

        public void FastForward()
        {
            SendEvent(E_EID.EID_Cpl_FF);
        }

        public void Rewind()
        {
            SendEvent(E_EID.EID_Cpl_RW);
        }

        public void VariablePlay()
        {
            SendEvent(E_EID.EID_Cpl_VarPlay);
        }

        #endregion VTR properties

        #endregion
	}
}
