using System;
using CplClient;
using System.Windows;
using LogNut;
using Devices.CplParameters;
using Devices.Shared;
using SwitcherMenuShared;

namespace Devices
{
    /// ==============================================================================================================
    /// 
    /// classEMemLevel
    /// 	
    /// Description:
    ///     This class represents a Bank device in CPL
    ///     
    /// ==============================================================================================================

    public class EMemLevel : DeviceBase
    {

        /// <summary>
        /// This is an effects-memory level. It holds the keyframe timeline and sublevel lists for
        /// one level, and it reads level state from its device State.
        /// </summary>
        public ListKFTimeline ProjectedKfList { get; private set; }

        public ListSubLevel SubLevelList { get; private set; }

        public ListDefinableSubLevel DefinableSubLevelList { get; private set; }
        /// <summary>
        /// This is added for eDPM level enable
        /// </summary>
        public LevelEnable LevelEnable { get; private set; }

        public int EMemLevelID { get; private set; }

        /// <summary>
        /// Summary          : Constructor of the EMemLevel class.
        /// Pre-condition    : The passed string contains the device's name and the E_DID is valid
        /// Post-condition   : A new instance of the EMemLevel class has been created.
        /// </summary>
        /// <param name="Name">A string containing the device's name</param>
        /// <param name="DID">The DID of the device</param>  
        internal EMemLevel(string Name, E_DID DID, int EMemLevelID)
            :
            base(Name, DID)
        {
            // If any list constructor throws, the exception is logged and the remaining list
            // properties stay null.
            try
            {
                this.EMemLevelID = EMemLevelID;

                // All three lists subscribe with GlobalAndLocal scope against this level's DID.
                // The sublevel lists are also filtered by EMemLevelID.
                ProjectedKfList = new ListKFTimeline(E_LID.kProjKFsTimelineCoordList, DID, E_SubscribeFlags.GlobalAndLocal);

                SubLevelList = new ListSubLevel(E_LID.kMSEGOverlaySublevelList, DID, E_SubscribeFlags.GlobalAndLocal, EMemLevelID);

                DefinableSubLevelList = new ListDefinableSubLevel(E_LID.kMSEGDefinableSublevelList, DID, E_SubscribeFlags.GlobalAndLocal, EMemLevelID);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);

            }
        }

        /// <summary>
        /// This is the Constructor used for eDPM  Level enable controls.
        /// </summary>
        /// <param name="Name">A string containing the device's name</param>
        /// <param name="DID">The DID of the device</param>  
        /// <param name="eDPMLevel">eDPMLevel Number</param>
        /// <param name="EMemLevelID">EMem Level ID</param>
        internal EMemLevel(string Name, E_DID DID, int eDPMLevel, int EMemLevelID)
            : base(Name, DID)
        {
            // This overload differs from the one above only in that it also creates LevelEnable.
            // With the other constructor, LevelEnable stays null.
            try
            {
                this.EMemLevelID = EMemLevelID;

                // Each eDPM level adds 0x100 to the base, so level 0 maps to 0x0200100A and level
                // 2 maps to 0x0200120A. The displayed name is 1-based.
                this.LevelEnable = new LevelEnable(string.Format("eDPMLevel {0}", eDPMLevel + 1), (E_DID)(0x0200100A + (0x100 * eDPMLevel)));

                ProjectedKfList = new ListKFTimeline(E_LID.kProjKFsTimelineCoordList, DID, E_SubscribeFlags.GlobalAndLocal);

                SubLevelList = new ListSubLevel(E_LID.kMSEGOverlaySublevelList, DID, E_SubscribeFlags.GlobalAndLocal, EMemLevelID);

                DefinableSubLevelList = new ListDefinableSubLevel(E_LID.kMSEGDefinableSublevelList, DID, E_SubscribeFlags.GlobalAndLocal, EMemLevelID);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);

            }
        }

        #region EMem Properties

        /// <summary>
        /// Each property looks up its value in the device State by PID on every access. No value is
        /// cached here.
        /// </summary>
        public IProperty MemLevelName { get { return State[E_PID.kLocalPanelNamePID]; } }

        public IProperty Mnemonic { get { return State[E_PID.kFrameMnemonicPID]; } }

        public IProperty EmemEnableGroup { get { return State[E_PID.kEmemEnableGroupPID]; } }

        public IProperty TimelineDelegateGroup { get { return State[E_PID.kTimelineDelegateGroupPID]; } }

        public IProperty CurRegValid { get { return State[E_PID.kKFRegisterValidPID]; } }

        public IProperty TimeCursorTime { get { return State[E_PID.kKeyframeTimeCode]; } }

        public IProperty CurRegNum { get { return State[E_PID.kKFRegisterNumberPID]; } }

        public IProperty ForcedDurationOn { get { return State[E_PID.kLevelForceDurationPID]; } }

        public IProperty AutoRun { get { return State[E_PID.kDisplayAutoRunStatusPID]; } }
        #endregion
    }

    /// ==============================================================================================================
    /// 
    /// classLevelEnable
    /// 	
    /// Description:
    ///     This class represents a eDPM Level Enable in CPL
    ///     
    /// ==============================================================================================================

    public class LevelEnable : DeviceBase
    {

        /// <summary>
        /// Summary          : Constructor of the LevelEnable class.
        /// Pre-condition    : The passed string contains the device's name and the E_DID is valid
        /// Post-condition   : A new instance of the LevelEnable class has been created.
        /// </summary>
        /// <param name="Name">A string containing the device's name</param>
        /// <param name="DID">The DID of the device</param>  
        internal LevelEnable(string Name, E_DID DID)
            :
            base(Name, DID)
        {

        }


        /// <summary>
        /// This exposes only the enable group for one eDPM level. Its DID comes from the level's
        /// own constructor.
        /// </summary>
        public IProperty EmemEnableGroup { get { return State[E_PID.kEmemEnableGroupPID]; } }

    }

    /// ==============================================================================================================
    /// 
    /// classSubLevel
    /// 	
    /// Description:
    ///     This class represents a camera overlay device in CPL
    ///     
    /// ==============================================================================================================

    public class SubLevel : DeviceBase
    {
        /// <summary>
        /// Summary          : Constructor of the SubLevel class.
        /// Pre-condition    : The passed string contains the device's name and the E_DID is valid
        /// Post-condition   : A new instance of the SubLevel class has been created.
        /// </summary>
        /// <param name="Name">A string containing the device's name</param>
        /// <param name="DID">The DID of the device</param>  
        internal SubLevel(string Name, E_DID DID)
            :
            base(Name, DID)
        {

        }


        /// <summary>
        /// These are sublevel counterparts of the level's keyframe register and timing properties,
        /// read from this sublevel's State.
        /// </summary>
        public IProperty TimelineDelegate { get { return State[E_PID.kSublevelTimelineDelegatePID]; } }

        public IProperty CurRegValid { get { return State[E_PID.kKFRegisterValidPID]; } }

        public IProperty TimeCursorTime { get { return State[E_PID.kKeyframeTimeCode]; } }

        public IProperty CurRegNum { get { return State[E_PID.kKFRegisterNumberPID]; } }

        public IProperty ForcedDurationOn { get { return State[E_PID.kLevelForceDurationPID]; } }

    }

    /// ==============================================================================================================
    /// 
    /// classSubLevelEnable
    /// 	
    /// Description:
    ///     This class represents a Sublevel in Key in CPL
    ///     
    /// ==============================================================================================================

    public class SubLevelEnable : DeviceBase
    {
        /// <summary>
        /// Summary          : Constructor of the SubLevelEnable class.
        /// Pre-condition    : The passed string contains the device's name and the E_DID is valid
        /// Post-condition   : A new instance of the SubLevelEnable class has been created.
        /// </summary>
        /// <param name="Name">A string containing the device's name</param>
        /// <param name="DID">The DID of the device</param>  
        internal SubLevelEnable(string Name, E_DID DID)
            :
            base(Name, DID)
        {

        }

        /// <summary>
        /// SubLevelEnable wraps one enable-group property. eDPMChannel creates one for each of key,
        /// keyer wipe and transform engine.
        /// </summary>
        public IProperty EmemEnableGroup { get { return State[E_PID.kEmemEnableGroupPID]; } }

    }


    /// ==============================================================================================================
    /// 
    /// classEngSetup
    /// 	
    /// Description:
    ///     	This class represents a EngSetup device
    /// 	
    /// ==============================================================================================================

    public class EngSetup : DeviceBase, IStatefulDevice
    {
        private E_DID did;
        private DeviceState state;
        private Eng_EngLogon engLogon;
        public Eng_EngLogon EngLogon
        {
            get { return engLogon; }
        }

        public EngSetup(string Name, E_DID DID)
                :
                base(Name, DID)
        {

            try
            {
                // The DID and State are copied here so that Eng_EngLogon reads its properties from
                // this device's State.
                did = DID;
                state = State;

                engLogon = new Eng_EngLogon(did, state);


            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);

            }
        }

        /// <summary>
        /// The caller supplies both the password bytes and the length to send. Size is passed
        /// through unchanged and is not checked against the array length.
        /// </summary>
        public void SendEICLoginRequest(byte[] password, short size)
        {
            try
            {
                SendEvent(E_EID.kEngSetupEICLongOn, password, size);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);

            }
        }

        /// <summary>
        /// This is a view onto the owning EngSetup's State, with no state of its own. The did field
        /// is stored but never read in the code shown.
        /// </summary>
        public class Eng_EngLogon
        {
            DeviceState state;
            E_DID did;

            public IProperty EICLoginOn { get { return state[E_PID.kEngSetupEICLoginOnPID]; } }

            public IProperty EICLoginMode { get { return state[E_PID.kEngSetupEICLoginModePID]; } }

            public IProperty EICLoginFailed { get { return state[E_PID.kEngSetupEICLoginFailed]; } }

            public IProperty EICTimeLeft { get { return state[E_PID.kEngSetupEICTimeLeftPID]; } }

            public IProperty EICTimePerSession { get { return state[E_PID.kEngSetupEICTimePerSession]; } }

            public IProperty EICPassword { get { return state[E_PID.kEngSetupEICPasswordPID]; } }

            internal Eng_EngLogon(E_DID DID, DeviceState State)
            {
                did = DID;
                state = State;
            }


        }

    }

    #region Touch screen controller information attached as a sub-device
    /// ==============================================================================================================
    /// 
    /// classEngSetup_Global
    /// 	
    /// Description:
    ///     	This class represents a EngSetup device that isn't attached to any famebuffer
    /// 	
    /// ==============================================================================================================
    public class EngSetup_Global : DeviceBase
    {
        #region CPL predefined properties.

        public IProperty EICLoginOn { get { return State[E_PID.kEngSetupEICLoginOnPID]; } }

        ///Defines whether the attached touch panel is in “Multiple User” mode or in “Single User” mode.
        public IProperty EICLoginMode { get { return State[E_PID.kEngSetupEICLoginModePID]; } }

        /// <summary>
        ///Password which unlocks the touch panel for access when running in “Single User” mode.
        /// </summary>
        public IProperty EICPassword { get { return State[E_PID.kEngSetupEICPasswordPID]; } }

        #endregion

        /// <summary>
        /// This device is bound to the suite's global ID rather than to any frame buffer device.
        /// </summary>
        public EngSetup_Global()
            :
            base("EngSetup_Global",
            Shared.Support.GetSystemDID(E_SystemComponents.kSuite, E_SuiteIDType.kGlobalID))
        {
        }

        #region Abstract method override
        /// <summary>
        /// override is needed because we neeed a special State for this device.
        /// </summary>
        /// <returns></returns>
        protected override DeviceState CreateDeviceState()
        {
            // The global state factory supplies the State instead of a per-device one. On failure
            // the exception is logged and null is returned, which leaves State null.
            try
            {
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }
        #endregion
    }
    #endregion
}
