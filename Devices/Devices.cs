/*
 * Builds device-model objects for aux buses and background generators on top of DeviceBase. Each
 * object reads live values from State by E_PID, and some also hold local DeviceProperty values
 * such as IsChecked. RemAuxMapButton builds a fixed tree of 40 panel maps, each with 46 button
 * maps, each with two shift levels, and derives every child DID from its parent's DID by fixed
 * offsets. AuxVVK and BkgdGen build child path devices. Once their Assign handler methods are
 * called, they copy the children's Type and Hold into their own TypeSet and HoldSet, and the
 * matching Unassign methods work only after those Assign calls. Constructors wrapped in try blocks
 * log and swallow exceptions, so a failure there leaves the object partly built instead of
 * throwing.
 */
using System;
using System.Linq;
using CplClient;
using LogNut;
using Devices.CplParameters;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using Devices;
namespace Devices
{
    /// <summary>
    /// Root of the mapping tree. The constructor builds 40 AuxBusPanelMap children, and each of
    /// those builds 46 ButtonMap children, so one instance creates 1840 button maps and 3680 shift
    /// levels.
    /// </summary>
    public class RemAuxMapButton : DeviceBase, IStatefulDevice
    {
        #region Public Properties
        private ObservableCollection<AuxBusPanelMap> auxBusPanelMaps;
        public ObservableCollection<AuxBusPanelMap> AuxBusPanelMaps { get { return auxBusPanelMaps; } }
        #endregion Public Properties


        public RemAuxMapButton(string Name, E_DID DID)
            : base(Name, DID)
        {
            try
            {
                auxBusPanelMaps = new ObservableCollection<AuxBusPanelMap>();
                for (int i = 0; i < 40; i++)
                {
                    string name = string.Format("AuxBusPanelMap{0}", i);
                    // Panel i gets DID + i*16, so panel 0 shares the root's DID and panel 39 gets
                    // DID + 624. If a conversion throws, the catch keeps the panels already added
                    // and skips the rest.
                    AuxBusPanelMap auxBusPanelMap = new AuxBusPanelMap(name, (E_DID)(Convert.ToInt32(DID) + (i * 16)));
                    auxBusPanelMaps.Add(auxBusPanelMap);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// One panel's set of button maps, each addressed by a fixed offset from this panel's DID.
        /// </summary>
        public class AuxBusPanelMap : DeviceBase, IStatefulDevice
        {
            #region Public Properties
            private ObservableCollection<ButtonMap> buttonMaps;
            public ObservableCollection<ButtonMap> ButtonMaps { get { return buttonMaps; } }
            #endregion Public Properties


            public AuxBusPanelMap(string Name, E_DID DID)
            : base(Name, DID)
            {
                try
                {
                    buttonMaps = new ObservableCollection<ButtonMap>();
                    // Numbering starts at 1 because ButtonMap parses this number back out of its
                    // name, treating 1 to 32 as normal and 33 to 46 as joystick entries.
                    for (int i = 1; i <= 46; i++)
                    {
                        string name = string.Format("ButtonMap{0}", i);
                        // Button i gets DID + i*65536, so ButtonMap1 is at DID + 65536 and
                        // ButtonMap46 is at DID + 3014656. No button lands on the panel's own DID.
                        ButtonMap buttonMap = new ButtonMap(name, (E_DID)(Convert.ToInt32(DID) + (i * 65536)));
                        buttonMaps.Add(buttonMap);
                    }
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }

            public class ButtonMap : DeviceBase, IStatefulDevice
            {
                #region Public Properties
                private ObservableCollection<ShiftLevel> shiftLevels;
                public ObservableCollection<ShiftLevel> ShiftLevels { get { return shiftLevels; } }
                #endregion Public Properties


                public ButtonMap(string Name, E_DID DID)
                : base(Name, DID)
                {
                    try
                    {
                        // The branch below needs Name to be exactly ButtonMap followed by an
                        // integer. Any other name makes Convert.ToInt32 throw a FormatException,
                        // which the catch logs, and ShiftLevels stays empty.
                        shiftLevels = new ObservableCollection<ShiftLevel>();
                        // first 32 are normal
                        if (Convert.ToInt32(Name.Replace("ButtonMap", "")) <= 32)
                        {
                            // The loop runs only for i = 0 and i = 2. That gives ShiftLevel0 at
                            // the button's own DID and ShiftLevel2 at DID + 2097152.
                            for (int i = 0; i <= 2; i += 2)
                            {
                                string name = string.Format("ShiftLevel{0}", i);
                                ShiftLevel shiftLevel = new ShiftLevel(name, (E_DID)(Convert.ToInt32(DID) + (i * 1048576)));
                                shiftLevels.Add(shiftLevel);
                            }
                        }
                        // the rest are joystick
                        else
                        {
                            ShiftLevel shiftLevel;
                            // Joystick entries count from 1, so ButtonMap33 becomes JSO1 and
                            // ButtonMap46 becomes JSO14.
                            int joystickOp = Convert.ToInt32(Name.Replace("ButtonMap", "")) - 32;
                            // The only real level here sits at DID - 2097152 + 4096, which is
                            // 2093056 below the button's DID.
                            shiftLevel = new ShiftLevel("JSO" + joystickOp, (E_DID)(Convert.ToInt32(DID) + (-2097152) + 4096));
                            shiftLevels.Add(shiftLevel);
                            // An entry with an empty name and DID 0 is appended, so ShiftLevels
                            // holds two items in both branches.
                            shiftLevels.Add(new ShiftLevel("", (E_DID)0));
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.LogException(ex);
                    }
                }

                /// <summary>
                /// Leaf of the tree. ButtonSourceID looks up State by E_PID.ButtonSourceID on every
                /// call instead of storing a reference.
                /// </summary>
                public class ShiftLevel : DeviceBase, IStatefulDevice
                {
                    #region Public Properties
                    public IProperty ButtonSourceID { get { return State[E_PID.ButtonSourceID]; } }
                    #endregion Public Properties

                    public ShiftLevel(string Name, E_DID DID)
                    : base(Name, DID)
                    {
                    }
                }
            }
        }

    }

    /// <summary>
    /// Pairs an integer ID with the ClipStoreSelect value from State. It can also hold further
    /// channels of the same type as children, which are added only through AddAuxBus.
    /// </summary>
    public class AuxBusClipStoreChannel : DeviceBase
    {
        private ObservableCollection<AuxBusClipStoreChannel> auxbus;
        public ObservableCollection<AuxBusClipStoreChannel> AuxBus { get { return auxbus; } }
        private int myID;

        public AuxBusClipStoreChannel(string Name, int ID, E_DID DID)
            : base(Name, DID)
        {
            try
            {
                auxbus = new ObservableCollection<AuxBusClipStoreChannel>();
                myID = ID;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public int ID { get { return myID; } }
        public IProperty AuxClipStoreSelect { get { return State[E_PID.ClipStoreSelect]; } }

        /// <summary>
        /// Appends without checking for duplicates or null. ObservableCollection raises
        /// CollectionChanged for each add, so anything bound to AuxBus sees the new entry.
        /// </summary>
        public void AddAuxBus(AuxBusClipStoreChannel aux)
        {
            try
            {
                auxbus.Add(aux);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }

    /// <summary>
    /// Same ID and child-list shape as AuxBusClipStoreChannel, plus two locally held values,
    /// AuxVVKDisplayName and IsChecked. These raise this class's own PropertyChanged event instead
    /// of going through State.
    /// </summary>
    public class AuxBusMappingPerSuite : DeviceBase, INotifyPropertyChanged
    {
        private ObservableCollection<AuxBusMappingPerSuite> auxbus;
        public ObservableCollection<AuxBusMappingPerSuite> AuxBus { get { return auxbus; } }
        private string auxVVKDisplayName = "";
        private int myID;
        private bool isChecked;
        public AuxBusMappingPerSuite(string Name, int ID, E_DID DID)
            : base(Name, DID)
        {
            try
            {
                auxbus = new ObservableCollection<AuxBusMappingPerSuite>();
                myID = ID;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public int ID { get { return myID; } }
        public IProperty AuxVVKName { get { return State[E_PID.AuxVVKName]; } }
        public IProperty AuxBusIsPair { get { return State[E_PID.AuxBusIsPair]; } }
        public IProperty AuxBusIsVideoKey { get { return State[E_PID.AuxBusIsVideoKey]; } }
        public IProperty AuxBusIsRouterCtrl { get { return State[E_PID.AuxBusIsRouterCtrl]; } }

        public void AddAuxBus(AuxBusMappingPerSuite aux)
        {
            try
            {
                auxbus.Add(aux);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        public string AuxVVKDisplayName
        {
            get { return auxVVKDisplayName; }
            set
            {
                // The event fires only when the new text differs under string.Equals, so assigning
                // the same text again is silent.
                if (!auxVVKDisplayName.Equals(value))
                {
                    auxVVKDisplayName = value;
                    OnPropertyChanged("AuxVVKDisplayName");
                }
            }
        }
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // As with the display name, reassigning the current value raises no event.
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached; with none, the null
        /// check skips the call.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Owns one VideoProc child. TypeSet and HoldSet are local properties that follow that child's
    /// Type and Hold once the Assign methods hook the child's change events.
    /// </summary>
    public class AuxVVK : DeviceBase
    {
        #region Private/Protected Properties and Attributes

        protected VideoProc _videoProcPath;

        private DeviceProperty dpVideoProcPathType;
        private DeviceProperty dpVideoProcPathHold;
        #endregion Private/Protected Properties and Attributes

        #region Public Properties
        public VideoProc VideoProcPath { get { return _videoProcPath; } }
        #endregion Public Properties

        #region Protected Clip/Animation Methods
        /// <summary>
        /// _Type and _Hold are local DeviceProperty objects, not State entries. Within this class
        /// they are written only by UpdatePathType and UpdatePathHold.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", E_SuiteIDType.Any);
        protected DeviceProperty _Hold = new DeviceProperty("Hold", E_SuiteIDType.Any);
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.Any);
        #endregion

        #region Constructors

        public AuxVVK(string Name, E_DID DID)
        : base(Name, DID)
        {
            try
            {
                // CreateVideoProc must run before any Assign method, since those read
                // _videoProcPath. If it throws, the catch logs the exception and _videoProcPath
                // stays null.
                CreateVideoProc();
                _IsChecked.ModifyProperty(false);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion Constructors

        #region Public Methods
        public IProperty AuxOutputType { get { return State[E_PID.AuxOutputType]; } }
        public IProperty SourceHold { get { return State[E_PID.ButtonPresetHeld]; } }
        public IProperty Near { get { return State[E_PID.Near]; } }
        public IProperty IsBusHeld { get { return State[E_PID.IsBusHeld]; } }
        public IProperty TypeSet { get { return _Type; } }
        public IProperty HoldSet { get { return _Hold; } }
        public IProperty IsChecked { get { return _IsChecked; } }
        public IProperty BusRecordElements { get { return State[E_PID.BusRecordElements]; } }
        public void AssignTypePropertyChangedEventHandler()
        {
            // Call this after construction and before UnassignTypePropertyChangedEventHandler,
            // which uses the stored dpVideoProcPathType. If Type is not a DeviceProperty, the as
            // cast yields null and the subscription throws. Calling this twice subscribes twice,
            // so each change then runs UpdatePathType twice.
            dpVideoProcPathType = _videoProcPath.Type as DeviceProperty;
            dpVideoProcPathType.PropertyChanged += OnTypePathChanged;
        }
        public void AssignHoldPropertyChangedEventHandler()
        {
            // Same rules as the Type version: call once, after construction, and before the
            // matching Unassign method.
            dpVideoProcPathHold = _videoProcPath.Hold as DeviceProperty;
            dpVideoProcPathHold.PropertyChanged += OnHoldPathChanged;
        }
        public void UnassignTypePropertyChangedEventHandler()
        {
            // Throws NullReferenceException if the matching Assign method has not run, because the
            // stored field is still null.
            dpVideoProcPathType.PropertyChanged -= OnTypePathChanged;
        }
        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpVideoProcPathHold.PropertyChanged -= OnHoldPathChanged;
        }
        /// <summary>
        /// Any exception from the update is logged here, so it does not propagate back into the
        /// child property's change notification.
        /// </summary>
        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdatePathType();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdatePathHold();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        public void UpdatePathType()
        {
            // Convert.ToInt32 turns a null Property into 0 and throws for non-numeric text. The
            // value is copied into _Type without encoding.
            int typeInt = Convert.ToInt32(_videoProcPath.Type.Property);
            _Type.ModifyProperty(typeInt);
        }
        public void UpdatePathHold()
        {
            // Convert.ToBoolean maps a null Property to false.
            bool holdBool = Convert.ToBoolean(_videoProcPath.Hold.Property);
            _Hold.ModifyProperty(holdBool);
        }
        /// <summary>
        /// Maps type codes 1 to 4 onto single bits 1, 2, 4 and 8, so that two codes can be compared
        /// with a bitwise AND. Any other code maps to 0.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                case 1: return 1; /* Cut    */
                case 2: return 2; /* Mix    */
                case 3: return 4; /* Dip    */
                case 4: return 8; /* Wipe   */
                default: return 0x00000000;
            }
        }
        /// <summary>
        /// Inverse of EncodeBinary. Any value that is not exactly one of the bits 1, 2, 4 or 8,
        /// including 0, decodes to 0.
        /// </summary>
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case 1: return 1; /* Cut    */
                case 2: return 2; /* Mix    */
                case 4: return 3; /* Dip    */
                case 8: return 4; /* Wipe   */
                default: return 0;
            }
        }
        public void CreateVideoProc()
        {
            // The child takes this device's Name with VideoProc appended and the same DID as its
            // parent.
            string s = string.Format("{0}VideoProc", Name);
            _videoProcPath = new VideoProc(s, DID);
            s = null;
        }
        public bool ChangeIsChecked()
        {
            // Toggles the local IsChecked value and returns the new value. A null Property
            // converts to false, so the first toggle on an unset value yields true.
            if (Convert.ToBoolean(_IsChecked.Property) == true)
            {
                _IsChecked.ModifyProperty(false);
                return false;
            }
            else
            {
                _IsChecked.ModifyProperty(true);
                return true;
            }
        }
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
        public void SetAuxTransition(byte[] eventData)
        {
            // The event goes to DID + 256, not to this device's own DID. The length passed is
            // eventData.Length cast to short, and a null array throws here.
            E_DID tempDID = DID + 256;
            SendEvent(E_EID.BusAuxRecordTransMsg, tempDID, eventData, (short)eventData.Length);
        }
        #endregion Public Methods

        #region VideoProc
        /// <summary>
        /// Transition path child whose Type and Hold come from State; these are the two values
        /// AuxVVK watches. Its IsChecked is a separate local value, starting false and independent
        /// of the parent's.
        /// </summary>
        public class VideoProc : DeviceBase

        {
            protected DeviceProperty _IsChecked=new DeviceProperty("IsChecked",E_SuiteIDType.Any);
            public VideoProc(string Name, E_DID DID)
               : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Methods
            public IProperty Type { get { return State[E_PID.Type]; } }
            public IProperty Tension { get { return State[E_PID.Tension]; } }
            public IProperty Continuity { get { return State[E_PID.Continuity]; } }
            public IProperty Bias { get { return State[E_PID.Bias]; } }
            public IProperty Hold { get { return State[E_PID.Hold]; } }
            public IProperty IsChecked { get { return _IsChecked; } }
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property) == true)
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion Public Methods
        }
        #endregion VideoProc
    }

    /// <summary>
    /// Exposes only two State values, MEBkdChain and MEPartitionSync, and holds no local state.
    /// </summary>
    public class BkdChain : DeviceBase
    {
        public BkdChain(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        public IProperty MEBkdChain { get { return State[E_PID.MEBkdChain]; } }
        public IProperty MEPartitionSync { get { return State[E_PID.MEPartitionSync]; } }
    }

    /// <summary>
    /// Builds two matte collections and two path collections from this generator's DID. It combines
    /// the Type and Hold of the first color path and the first wash path into TypeSet and HoldSet.
    /// </summary>
    public class BkgdGen : DeviceBase, IStatefulDevice
    {
        #region Private/Protected Properties and Attributes

        protected ObservableCollection<BkgdColor> _bkgdColorPath;
        protected ObservableCollection<BkgdWash> _bkgdWashPath;
        private Matte _mattes;
        private ObservableCollection<Matte> _mattesGen;
        private ObservableCollection<Matte> _mattescolor;
        private DeviceProperty dpBkgdColorPathType;
        private DeviceProperty dpBkgdWashPathType;
        private DeviceProperty dpBkgdColorPathHold;
        private DeviceProperty dpBkgdWashPathHold;

        #endregion Private/Protected Properties and Attributes

        #region Public Properties


        public IProperty IsEnabled { get { return isEnabledProperty; } }
        public Matte Mattes { get { return _mattes; } }
        public ObservableCollection<Matte> MattesGen { get { return _mattesGen; } }
        public ObservableCollection<Matte> MattesColor { get { return _mattescolor; } }
        public ObservableCollection<BkgdColor> BkgdColorPath { get { return _bkgdColorPath; } }
        public ObservableCollection<BkgdWash> BkgdWashPath { get { return _bkgdWashPath; } }
        #endregion Public Properties

        #region Protected Clip/Animation Methods
        protected DeviceProperty _Type = new DeviceProperty("Type", E_SuiteIDType.Any);
        protected DeviceProperty _Hold = new DeviceProperty("Hold", E_SuiteIDType.Any);
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.Any);
        #endregion

        #region Constructors

        public BkgdGen(string Name, E_DID DID)
        : base(Name, DID, true)
        {
            try
            {
                // The suite subscription comes first. If WhatSuiteAmI is not a DeviceProperty, the
                // as cast gives null and the += throws. The catch then skips every later step,
                // leaving all collections null.
                DeviceProperty suite = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                suite.PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
                SubscribeToBackgroundGenAcquireList();
                _mattes = new Matte(Name, DID);
                // Both matte lists must exist before CreatePartitions, which adds to them. Both
                // path lists must exist before CreateBkgdColor and CreateBkgdWash.
                _mattesGen = new ObservableCollection<Matte>();
                _mattescolor = new ObservableCollection<Matte>();
                CreatePartitions();
                _bkgdColorPath = new ObservableCollection<BkgdColor>();
                _bkgdWashPath = new ObservableCollection<BkgdWash>();
                CreateBkgdColor();
                CreateBkgdWash();
                _IsChecked.ModifyProperty(false);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion Constructors

        #region Public Methods
        public IProperty RotationOn { get { return State[E_PID.RotationOn]; } }
        public IProperty RotationAngle { get { return State[E_PID.RotationAngle]; } }
        public IProperty Type { get { return State[E_PID.Type]; } }
        public IProperty Hold { get { return State[E_PID.Hold]; } }
        public IProperty TypeSet { get { return _Type; } }
        public IProperty HoldSet { get { return _Hold; } }
        public IProperty IsChecked { get { return _IsChecked; } }
        public void CreatePartitions()
        {
            // The generator number is the DID's low four bits plus one, so a DID ending in hex 2
            // gives id 3 and the member name kDIDBkgdGen3Matte1. Enum.Parse throws
            // ArgumentException when no E_DID member has that name, which ends construction in
            // BkgdGen's catch.
            int id = ((int)DID & 0xF) + 1;
            E_DID DID1 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDBkgdGen{0}Matte1", id));
            E_DID DID2 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDBkgdGen{0}Matte2", id));
            string name1 = string.Format("Background Generator {0} Matte 1", id);
            string name2 = string.Format("Background Generator {0} Matte 2", id);
            Matte newMatte1 = new Matte(name1, DID1);
            Matte newMatte2 = new Matte(name2, DID2);
            _mattesGen.Add(newMatte1);
            _mattesGen.Add(newMatte2);
            name1 = null;
            name2 = null;


            // The same id picks two MatteColor members, which are added to MattesColor in order 1
            // then 2.
            E_DID matteColorDID1 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDBkgdGen{0}MatteColor1", id));
            E_DID matteColorDID2 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDBkgdGen{0}MatteColor2", id));
            string matteColorName1 = string.Format("Background Generator {0} MatteColor 1", id);
            string matteColorName2 = string.Format("Background Generator {0} MatteColor 2", id);
            Matte newMatteColor1 = new Matte(matteColorName1, matteColorDID1);
            Matte newMatteColor2 = new Matte(matteColorName2, matteColorDID2);
            _mattescolor.Add(newMatteColor1);
            _mattescolor.Add(newMatteColor2);
            matteColorName1 = null;
            matteColorName2 = null;
        }
        public void AssignTypePropertyChangedEventHandler()
        {
            // Only index 0 of each path list is watched: the BkgdColorBase entry and the
            // BkgdWashGen entry. Both go to the same handler, so a change to either recomputes
            // TypeSet from both. CreateBkgdColor and CreateBkgdWash must have run first, or the
            // indexing fails.
            dpBkgdColorPathType = _bkgdColorPath[0].Type as DeviceProperty;
            dpBkgdWashPathType = _bkgdWashPath[0].Type as DeviceProperty;
            dpBkgdColorPathType.PropertyChanged += OnTypePathChanged;
            dpBkgdWashPathType.PropertyChanged += OnTypePathChanged;
        }
        public void AssignHoldPropertyChangedEventHandler()
        {
            // Same index-0 entries and same ordering requirement as the Type version. A change to
            // either path's Hold recomputes HoldSet.
            dpBkgdColorPathHold = _bkgdColorPath[0].Hold as DeviceProperty;
            dpBkgdWashPathHold = _bkgdWashPath[0].Hold as DeviceProperty;
            dpBkgdColorPathHold.PropertyChanged += OnHoldPathChanged;
            dpBkgdWashPathHold.PropertyChanged += OnHoldPathChanged;
        }
        public void UnassignTypePropertyChangedEventHandler()
        {
            // Needs the matching Assign method first; otherwise both stored fields are null and
            // this throws.
            dpBkgdColorPathType.PropertyChanged -= OnTypePathChanged;
            dpBkgdWashPathType.PropertyChanged -= OnTypePathChanged;
        }
        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpBkgdColorPathHold.PropertyChanged -= OnHoldPathChanged;
            dpBkgdWashPathHold.PropertyChanged -= OnHoldPathChanged;
        }
        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdatePathType();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdatePathHold();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        public void UpdatePathType()
        {
            int colorEncoded=EncodeBinary(Convert.ToInt32(_bkgdColorPath[0].Type.Property));
            int washEncoded = EncodeBinary(Convert.ToInt32(_bkgdWashPath[0].Type.Property));
            // TypeSet shows a type only when both paths agree. If both are Mix, each encodes to 2,
            // 2 & 2 = 2, and that decodes back to 2. If color is Mix and wash is Dip, they encode
            // to 2 and 4, 2 & 4 = 0, and that decodes to 0. A code outside 1 to 4 on either path
            // also gives 0.
            int typeEncoded= colorEncoded& washEncoded;
            _Type.ModifyProperty(DecodeBinary(typeEncoded));
        }
        public void UpdatePathHold()
        {
            // HoldSet is true only when both paths hold, and a null Property counts as false.
            bool colorHold= Convert.ToBoolean(_bkgdColorPath[0].Hold.Property);
            bool washHold = Convert.ToBoolean(_bkgdWashPath[0].Hold.Property);
            if (colorHold && washHold )
                _Hold.ModifyProperty(true);
            else
                _Hold.ModifyProperty(false);
        }
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                case 1: return 1; /* Cut    */
                case 2: return 2; /* Mix    */
                case 3: return 4; /* Dip    */
                case 4: return 8; /* Wipe   */
                default: return 0x00000000;
            }
        }
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case 1: return 1; /* Cut    */
                case 2: return 2; /* Mix    */
                case 4: return 3; /* Dip    */
                case 8: return 4; /* Wipe   */
                default: return 0;
            }
        }
        public void CreateBkgdColor()
        {
            string s;
            E_DID colorPathDID,colorWashPathDID;
            // Both entries go into BkgdColorPath. Index 0 is at the first fixed base plus the
            // DID's low four bits, and index 1 is at that value plus 256. Enum.Parse accepts a
            // numeric string and returns that value even when no E_DID member is defined for it.
            long maskDID = ((int)DID & 0xF);
            long colorPathDIDPrefix = 956301312;
            long colorWashPathDIDPrefix = 956301312+256;
            Int64 colorPathDID32 = colorPathDIDPrefix + maskDID;
            Int64 colorWashPathDID32 = colorWashPathDIDPrefix + maskDID;
            colorPathDID = (E_DID)(Enum.Parse(typeof(E_DID), colorPathDID32.ToString()));
            colorWashPathDID = (E_DID)(Enum.Parse(typeof(E_DID), colorWashPathDID32.ToString()));
            s = string.Format("{0}BkgdColorBase", Name);
            _bkgdColorPath.Add(new BkgdColor(s, colorPathDID));
            s = null;
            s = string.Format("{0}BkgdColorWash", Name);
            _bkgdColorPath.Add(new BkgdColor(s, colorWashPathDID));
            s = null;
        }
        public void CreateBkgdWash()
        {
            string s;
            E_DID washPathDID,washWipeRotationDID;
            long maskDID = ((int)DID & 0xF);
            long washPathDIDPrefix = 1342177280;
            long washWipeRotationDIDPrefix = 1358954496;
            // Index 0 of BkgdWashPath, the entry watched for Type and Hold, is at its base plus 16
            // plus the DID's low four bits. So low bits of 3 give base + 19. Index 1 uses a second
            // base plus the low bits, with no 16 added.
            Int64 washPathDID32 = washPathDIDPrefix + 16 + maskDID;
            Int64 washWipeRotationDID32 = washWipeRotationDIDPrefix + maskDID;
            washPathDID = (E_DID)(Enum.Parse(typeof(E_DID), washPathDID32.ToString()));
            washWipeRotationDID = (E_DID)(Enum.Parse(typeof(E_DID), washWipeRotationDID32.ToString()));
            s = string.Format("{0}BkgdWashGen", Name);
            _bkgdWashPath.Add(new BkgdWash(s, washPathDID));
            s = null;
            s=string.Format("{0}BkgdWashWipeRotation", Name);
            _bkgdWashPath.Add(new BkgdWash(s, washWipeRotationDID));
            s = null;
        }
        public bool ChangeIsChecked()
        {
            // Toggles this generator's local IsChecked and returns the new value. It does not
            // touch the IsChecked of any child path.
            if (Convert.ToBoolean(_IsChecked.Property)==true)
            {
                _IsChecked.ModifyProperty(false);
                return false;
            }
            else
            {
                _IsChecked.ModifyProperty(true);
                return true;
            }
        }
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
        #endregion Public Methods

        #region BkgdColor
        /// <summary>
        /// Same shape as VideoProc: path values come from State, plus a local IsChecked that starts
        /// false.
        /// </summary>
        public class BkgdColor : DeviceBase

        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.Any);
            public BkgdColor(string Name, E_DID DID)
               : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Methods
            public IProperty Type { get { return State[E_PID.Type]; } }
            public IProperty Tension { get { return State[E_PID.Tension]; } }
            public IProperty Continuity { get { return State[E_PID.Continuity]; } }
            public IProperty Bias { get { return State[E_PID.Bias]; } }
            public IProperty Hold { get { return State[E_PID.Hold]; } }
            public IProperty IsChecked { get { return _IsChecked; } }
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property) == true)
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion Public Methods
        }
        #endregion BkgdColor

        #region BkgdWash
        /// <summary>
        /// Same shape as BkgdColor. Index 0 of BkgdWashPath is one of the two paths that feed
        /// TypeSet and HoldSet.
        /// </summary>
        public class BkgdWash : DeviceBase

        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.Any);
            public BkgdWash(string Name, E_DID DID)
               : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Methods
            public IProperty Type { get { return State[E_PID.Type]; } }
            public IProperty Tension { get { return State[E_PID.Tension]; } }
            public IProperty Continuity { get { return State[E_PID.Continuity]; } }
            public IProperty Bias { get { return State[E_PID.Bias]; } }
            public IProperty Hold { get { return State[E_PID.Hold]; } }
            public IProperty IsChecked { get { return _IsChecked; } }
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property) == true)
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion Public Methods
        }
        #endregion BkgdWash
    }


}
