/*
 * Models an abstract keyer device whose settings are exposed as IProperty values looked up by
 * E_PID in the DeviceState inherited from DeviceBase, and whose commands are sent through
 * SendEvent. Related settings (auto setup, shadow, mask, key store, borderline, EFX send, near and
 * far fill/cut sources) are grouped in nested classes that are handed a DeviceState and index it
 * on every property get, so none of them caches a value. The module, partition and collection
 * fields are protected and nothing in KeyerBase assigns them, so a derived keyer must build them
 * and until then their getters return null. Each command method wraps one SendEvent call and logs
 * any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CplClient;
using Devices.CplParameters;
using Devices.UcppDotNet;
using LogNut;
using MediaServerChannelControllerGlobals;
using Devices;

namespace Devices
{
    /// <summary>
    /// Joins DeviceBase's state lookup and event sending with the IKeyer and IStatefulDevice
    /// contracts; being abstract, it is only instantiated through a subclass that creates the
    /// modules, partitions and nested groups declared below.
    /// </summary>
    public abstract class KeyerBase : DeviceBase,IKeyer,IStatefulDevice
    {
        /// <summary>
        /// Forwards the name and DID to DeviceBase and sets nothing else, so every protected field
        /// of this class starts out null until the derived constructor assigns it.
        /// </summary>
        public KeyerBase(string Name, E_DID DID)
            : base(Name, DID)
        {

        }
        /// <summary>
        /// Returns the protected listSourceMemoryLearned field declared at the end of the class;
        /// KeyerBase never sets it, so its value depends entirely on the subclass.
        /// </summary>
        public ListSourceMemory ListSourceMemoryLearned
        {
            get
            {
                return this.listSourceMemoryLearned;
            }
        }

        #region Keyer Modules

        /// <summary>
        /// The module fields in this region are exposed through get-only properties, except
        /// ColorCorrector and VideoProcessor, whose public setters let outside code swap those two
        /// modules after construction.
        /// </summary>
        protected DPM _dpm;
        public DPM DPM { get { return this._dpm; } }

        protected Resizer _resizer;
        protected Wipe _wipe;
        public Wipe Wipe { get { return this._wipe; } }
        protected DeviceSources _videosources;
        public DeviceSources Sources { get { return _videosources; } }
        public Resizer Resizer { get { return this._resizer; } }
        protected IColorCorrector _colorcorrector;
        public IColorCorrector ColorCorrector { get { return this._colorcorrector; } set { this._colorcorrector = value; } }
        protected VideoProcessor _videoprocessor;
        public VideoProcessor VideoProcessor { get { return this._videoprocessor; } set { this._videoprocessor = value; } }
        #endregion
        #region Partitions
        /// <summary>
        /// The getter hands out the list object itself, so callers that add or remove entries
        /// change the keyer's own partition list.
        /// </summary>
        protected List<KeyerPartition> _partitions;
        public List<KeyerPartition> Partition { get { return this._partitions; } }
        protected List<WipesPartition> _wipepartitions;
        public List<WipesPartition> WipePartition { get { return this._wipepartitions; } }
        /// <summary>
        /// Has no public accessor in this class; only derived code can reach this single wipe
        /// partition.
        /// </summary>
        protected WipesPartition _wipepartition;

        /// <summary>
        /// ObservableCollection raises CollectionChanged on add and remove, so bound views see
        /// partitions appear or disappear without extra notification code.
        /// </summary>
        protected ObservableCollection<MaskPartition> _mpartition;
        public ObservableCollection<MaskPartition> MPartition { get{ return this._mpartition;}}
      
        /// <summary>
        /// Is a DeviceBase with its own DID, so WipePattern reads the partition's own State rather
        /// than the outer keyer's State.
        /// </summary>
        public class WipesPartition : DeviceBase
        {
            
            public IProperty WipePattern
            {
                get
                {
                    return State[E_PID.PID_VIDEO_KEYER_AUTOSETUP_CURSOR_PATTERN];
                }
            }
            /// <summary>
            /// Internal, so only code in this assembly can create a wipe partition; the name passed
            /// to DeviceBase is fixed here rather than supplied by the caller.
            /// </summary>
            internal WipesPartition(E_DID DID)
                : base("", DID)
            {
            }
        }
        /// <summary>
        /// A named sub-device whose State is wrapped once in MaskData, so mask settings are read
        /// per partition instead of from the keyer.
        /// </summary>
        public class MaskPartition : DeviceBase
        {
            /// <summary>
            /// Gives grouped access to one partition's mask-related PIDs; several of them use the
            /// same PIDs as keyer-level properties but resolve against whichever DeviceState is
            /// stored in _state.
            /// </summary>
            public class MaskData
            {
                /// <summary>
                /// Public and writable, so replacing it redirects every property of this MaskData
                /// to a different DeviceState on the next get.
                /// </summary>
                public DeviceState _state;
                /// <summary>
                /// Uses the same PID as the keyer's own ClipSize property, but against the
                /// partition's state, so the two can hold different values.
                /// </summary>
                public IProperty ClipSize { get { return _state[E_PID.PID_VIDEO_KEYER_CLIP_NORM]; } }
                /// <summary>
                /// Same PID as the keyer-level Softness property; here it resolves in the mask
                /// partition's state.
                /// </summary>
                public IProperty GainSoftness { get { return _state[E_PID.PID_VIDEO_KEYER_GAIN_SOFT]; } }
                public IProperty GenOpacity { get { return _state[E_PID.PID_VIDEO_KEYER_GENERIC_OPACITY]; } }
                public IProperty GenInvertOn { get { return _state[E_PID.PID_VIDEO_KEYER_GENERIC_INVERT_ON]; } }
                public IProperty GenSource { get { return _state[E_PID.PID_VIDEO_KEYER_GENERIC_SOURCE]; } }
                public IProperty GenSourceOn { get { return _state[E_PID.PID_VIDEO_KEYER_GENERIC_SOURCE_ON]; } }
                /// <summary>
                /// Same PID as the keyer-level POUBorderOffset, read from the partition state
                /// instead.
                /// </summary>
                public IProperty POUBorderOffset { get { return _state[E_PID.PID_VIDEO_KEYER_POU_BORDER_OFFSET]; } }
            
                internal MaskData(DeviceState State)
                {
                    _state = State;
                }
            }
            private MaskData _data;
            public MaskData Data { get { return _data; } }
            public MaskPartition(string Name, E_DID DID)
                : base(Name,DID)
            {
                // The base constructor has already run at this point, so State is available;
                // MaskData is created once and Data keeps returning that same wrapper.
                _data = new MaskData(State);
            }
        }
        protected MaskPartition _maskpartition;
        /// <summary>
        /// Groups the suppress settings of one keyer partition, each read from the partition's own
        /// State on every get.
        /// </summary>
        public class KeyerPartition : DeviceBase
        {
            public IProperty VideoEnable { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_VIDEO_ENABLE]; } }
            /// <summary>
            /// Shares its PID with the keyer-level SuppressEnable property but reads the
            /// partition's state, not the keyer's.
            /// </summary>
            public IProperty SuppressEnable { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_ENABLE]; } }
            public IProperty SuppressHue { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_HUE]; } }
            public IProperty SuppressSelectivity { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_SELECTIVITY]; } }
            public IProperty SuppressLuma { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_LUMA]; } }
            public IProperty SuppressChroma { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_CHROMA]; } }
            public IProperty SuppressAuxHue { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_AUXHUE]; } }
            /// <summary>
            /// Internal like WipesPartition, so partitions are only created inside this assembly,
            /// normally by the derived keyer.
            /// </summary>
            internal KeyerPartition(E_DID DID)
                : base("",DID)
            {
            }
        }
        protected KeyerPartition _keyerpartition;
        /// <summary>
        /// Returns the single _keyerpartition field, not the _partitions list exposed through
        /// Partition.
        /// </summary>
        public KeyerPartition KeyerPartitions { get { return this._keyerpartition; } }

        /// <summary>
        /// The three Keyer_Partition collections are independent; filling one does not populate the
        /// others.
        /// </summary>
        protected ObservableCollection<Keyer_Partition> _mattepartition;
        public ObservableCollection<Keyer_Partition> MattePartition { get { return this._mattepartition; } }
        protected ObservableCollection<Keyer_Partition> _washgenpartition;
        public ObservableCollection<Keyer_Partition> WashGenPartition { get { return this._washgenpartition; } }
        protected ObservableCollection<Keyer_Partition> _mattecolorpartition;
        public ObservableCollection<Keyer_Partition> MatteColorPartition { get { return this._mattecolorpartition; } }
        #endregion
        #region Nested Classes
        /// <summary>
        /// A thin view over a DeviceState for cursor, LAP and colour picker settings; it does not
        /// own or copy the values, it indexes the state on each access.
        /// </summary>
        public class KeyerAutoSetup
        {
            private DeviceState _state;
            public IProperty X { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_X]; } }
            public IProperty Y { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_Y]; } }
            public IProperty CursorEnable { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_CURSOR_ENABLE]; } }

            /// <summary>
            /// A.509 
            /// DEPRECATED - USE "SelectLAPEnable" INSTEAD;  IT HAS THE SAME FUNCTIONALITY AS THE SINGLE AND DUAL VERSIONS OF THIS PROPERTY
            /// CAN SET OR GET SINGLE LAP ENABLE,GET DUAL 
            /// </summary>
            public IProperty SelectLAP { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_SELECT_LAP]; } }
            /// <summary>
            /// A.323 PID 4424 (KeyerBase)
            /// CAN SET OR GET SINGLE LAP ENABLE,GET DUAL LAP ENABLE
            /// NOTE: THIS IS THE SAME AS PID_VIDEO_KEYER_AUTOSETUP_SELECT_LAP, JUST THE CORRECT NAME LIKE THE OTHER TWO
            /// </summary>
            public IProperty SelectLAPEnable { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_SELECT_LAP]; } }

            /// <summary>
            /// The picker enable, algorithm and cursor size properties are separate PIDs, so
            /// enabling the picker does not change which algorithm or cursor size is set.
            /// </summary>
            public IProperty ColorPickerEnable { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_PICK_ENABLE]; } }
            /// <summary>
            /// A.443 PID 4426 (KeyerBase)
            /// </summary>
            public IProperty SelectCursor { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_SELECT_CURSOR]; } }
            /// <summary>
            /// The two LAP text-over enables use distinct PIDs, so each LAP is switched on or off
            /// on its own.
            /// </summary>
            public IProperty TextOverLAP1Enable { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_TOV_LAP1_ENABLE]; } }
            public IProperty TextOverLAP2Enable { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_TOV_LAP2_ENABLE]; } }

            /// <summary>
            /// A.324  PID 4429 (KeyerBase)
            /// </summary>
            public IProperty ColorPickerAlgorithm { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_PICKER_ALGORITHM]; } }

            /// <summary>
            /// A.247  PID 4430 (KeyerBase)
            /// </summary>
            public IProperty CursorWidth { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_CURSOR_WIDTH]; } }
            /// <summary>
            /// A.250  PID 4431 (KeyerBase)
            /// </summary>
            public IProperty CursorHeight { get { return _state[E_PID.PID_VIDEO_KEYER_AUTOSETUP_CURSOR_HEIGHT]; } }

            /// <summary>
            /// Keeps only the given state reference; every property above indexes it when read.
            /// </summary>
            internal KeyerAutoSetup(E_DID DID, DeviceState State)
            {
                _state = State;
            }
        }
        protected KeyerAutoSetup _autosetup;
        public KeyerAutoSetup AutoSetup { get { return this._autosetup; } }
        /// <summary>
        /// Wraps the shadow enable, clip, gain and opacity PIDs of the state passed in.
        /// </summary>
        public class KeyerShadow
        {
            private DeviceState _state;
            public IProperty Enable { get { return _state[E_PID.PID_VIDEO_KEYER_SHADOW_ENABLE]; } }
            public IProperty Clip { get { return _state[E_PID.PID_VIDEO_KEYER_SHADOW_CLIP]; } }
            public IProperty Gain { get { return _state[E_PID.PID_VIDEO_KEYER_SHADOW_GAIN]; } }
            public IProperty Opacity { get { return _state[E_PID.PID_VIDEO_KEYER_SHADOW_OFFSET]; } }
            internal KeyerShadow(E_DID DID, DeviceState State)
            {
                _state = State;
            }
        }
        protected KeyerShadow _shadow;
        public KeyerShadow Shadow { get { return this._shadow; } }
        /// <summary>
        /// Groups box mask edges, overall size and horizontal/vertical positioners, all read live
        /// from the stored state.
        /// </summary>
        public class KeyerMask
        {
            private DeviceState _state;
            public IProperty BoxSize { get { return _state[E_PID.PID_VIDEO_KEYER_MASK_SIZE]; } }
            public IProperty BoxMaskTop { get { return _state[E_PID.PID_VIDEO_KEYER_MASK_TOP]; } }
            public IProperty BoxMaskBottom { get { return _state[E_PID.PID_VIDEO_KEYER_MASK_BOTTOM]; } }
            public IProperty BoxMaskLeft { get { return _state[E_PID.PID_VIDEO_KEYER_MASK_LEFT]; } }
            public IProperty BoxMaskRight { get { return _state[E_PID.PID_VIDEO_KEYER_MASK_RIGHT]; } }
            public IProperty HorzPositioner { get { return _state[E_PID.PID_VIDEO_KEYER_HPOS]; } }
            public IProperty VertPositioner { get { return _state[E_PID.PID_VIDEO_KEYER_VPOS]; } }
            /// <summary>
            /// Reads the same PID as BoxSize, so both properties return the property for one
            /// setting.
            /// </summary>
            public IProperty MaskBoxSize { get { return _state[E_PID.PID_VIDEO_KEYER_MASK_SIZE]; } }
            internal KeyerMask(E_DID DID, DeviceState State)
            {
                _state = State;
            }

        }
        protected KeyerMask _mask;
        public KeyerMask Mask { get { return this._mask; } }
        /// <summary>
        /// Exposes fill and cut selection, grab commands and per-page validity flags; the page
        /// flags are separate PIDs for cut and fill on each of the two pages.
        /// </summary>
        public class KeyerKeyStore : INotifyPropertyChanged
        {
            private DeviceState _state;
            public IProperty FillSelection { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_FILL_SELECTION]; } }
            public IProperty CutSelection { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_CUT_SELECTION]; } }
            public IProperty GrabFill { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_GRAB_FILL]; } }
            public IProperty GrabCut { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_GRAB_CUT]; } }
            public IProperty Page1CutValid { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_PAGE1_CUT_VALID]; } }
            public IProperty Page1FillValid { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_PAGE1_FILL_VALID]; } }
            public IProperty Page2CutValid { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_PAGE2_CUT_VALID]; } }
            public IProperty Page2FillValid { get { return _state[E_PID.PID_VIDEO_KEYER_STORE_PAGE2_FILL_VALID]; } }
            internal KeyerKeyStore(E_DID DID, DeviceState State)
            {
                _state = State;
            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged for the given name when at least one handler is subscribed;
            /// it does nothing when there are none.
            /// </summary>
            protected void OnPropertyChanged(String name)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot cause a NullReferenceException.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }
        protected KeyerKeyStore _keystore;
        public KeyerKeyStore KeyStore { get { return this._keystore; } }
        /// <summary>
        /// Groups border type, width, opacity and angle, each indexed from the stored state on
        /// every get.
        /// </summary>
        public class KeyerBorderline
        {
            private DeviceState _state;
            public IProperty Type { get { return _state[E_PID.PID_VIDEO_KEYER_BORDER_TYPE]; } }
            public IProperty Size { get { return _state[E_PID.PID_VIDEO_KEYER_BORDER_WIDTH]; } }
            public IProperty Opacity { get { return _state[E_PID.PID_VIDEO_KEYER_BORDER_OPACITY]; } }
            public IProperty Angle { get { return _state[E_PID.PID_VIDEO_KEYER_BORDER_ANGLE]; } }
            internal KeyerBorderline(E_DID DID, DeviceState State)
            {
                _state = State;
            }
        }
        protected KeyerBorderline _borderline;
        public KeyerBorderline Borderline { get { return this._borderline; } }
        /// <summary>
        /// Gathers the EFX send settings: on/lock switches, internal and external routing, bus and
        /// DPM selections, delay, usage mode and the front/back fill/cut usage flags, all from the
        /// same state.
        /// </summary>
        public class MEEFXSend
        {
            private DeviceState _state;
            public IProperty On { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_ON]; } }
            public IProperty LockOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_LOCK_ON]; } }
            public IProperty InternalOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_INTERNAL_ON]; } }
            public IProperty ExternalOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_EXTERNAL_ON]; } }
            public IProperty Delay { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_DELAY]; } }
            public IProperty UsageMode { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_USAGE_MODE]; } }
            public IProperty FrontFill { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_FRONT_FILL_USE]; } }
            public IProperty FrontCut { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_FRONT_CUT_USE]; } }
            public IProperty BackFill { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_BACK_FILL_USE]; } }
            public IProperty BackCut { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_BACK_CUT_USE]; } }
            public IProperty ExternalShapingOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_EXTERNAL_SHAPING_ON]; } }
            public IProperty ExternalVideoVideoModeOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_EXTERNAL_VK_ON]; } }
            public IProperty VVorVK { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_VV_VK]; } }
            public IProperty InternalBus { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_INTERNAL_BUS]; } }
            public IProperty ExternalBus { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_EXTERNAL_BUS]; } }
            public IProperty ExternalDPM { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_EXTERNAL_DPM]; } }
            public IProperty ExternalDPMChannel { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_EXTERNAL_DPM_CHANNEL]; } }
            public IProperty ExternalLoopOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_LOOP_ON]; } }
            public IProperty InternalDPMLockOn { get { return _state[E_PID.PID_VIDEO_KEYER_EFX_SEND_INTERNAL_DPM_LOCK_ON]; } }

            internal MEEFXSend(E_DID DID, DeviceState State)
            {
                _state = State;
            }
        }
        protected MEEFXSend _efxsend;
        public MEEFXSend EFXSend { get { return this._efxsend; } }
        /// <summary>
        /// Builds a small tree: Near and Far, each holding a Fill and a Cut source, plus
        /// BackSourceSelected; all of these share the DID and DeviceState passed to this
        /// constructor.
        /// </summary>
        public class DeviceSources
        {
            private E_DID _did;
            private DeviceState _state;
            public class NearSource
            {
                /// <summary>
                /// Implements ILogicalSource and IVideoSource over the near fill PID; ID returns
                /// the raw property and VideoSourceID returns its value as a number.
                /// </summary>
                public class FillSource : ILogicalSource,IVideoSource
                {
                    private E_DID _did;
                    private DeviceState _state;
                    public IProperty ID { get { return _state[E_PID.PID_VIDEO_KEYER_FILL_SOURCE_NEAR]; } }
                    public int VideoSourceID { 
                        get 
                        {
                            // Convert.ToInt16 on the property's value returns 0 for a null value,
                            // converts a numeric value such as 12 to 12, and throws
                            // OverflowException for anything outside -32768 to 32767 before the
                            // short is widened to int.
                            int vsource = Convert.ToInt16(_state[E_PID.PID_VIDEO_KEYER_FILL_SOURCE_NEAR].Property);

                            return vsource;
                        } 
                        set 
                        {

                        } 
                    }
                    public IProperty Name { get { return null; } }
                    /// <summary>
                    /// Returns the DID handed in by NearSource, which is the DID of the owning
                    /// DeviceSources.
                    /// </summary>
                    public E_DID DID { get { return _did; } }
                    internal FillSource(E_DID DID, DeviceState State)
                    {
                        _did = DID;
                        _state = State;
                    }
                }
                /// <summary>
                /// Mirrors FillSource but reads the near cut PID.
                /// </summary>
                public class CutSource : ILogicalSource,IVideoSource
                {
                    private E_DID _did;
                    private DeviceState _state;
                    public IProperty ID { get { return _state[E_PID.PID_VIDEO_KEYER_CUT_SOURCE_NEAR]; } }
                    public int VideoSourceID
                    {
                        get
                        {
                            // Converted the same way as the fill source: a null value gives 0 and
                            // values outside the short range throw.
                            int source = Convert.ToInt16(_state[E_PID.PID_VIDEO_KEYER_CUT_SOURCE_NEAR].Property);
                            return source;
                        }
                        set
                        {

                        }
                    }
                    public IProperty Name { get { return null; } }
                    public E_DID DID { get { return _did; } }
                    internal CutSource(E_DID DID, DeviceState State)
                    {
                        _did = DID;
                        _state = State;
                    }
                }
                private E_DID _did;
                private DeviceState _state;
                private FillSource _fill;
                private CutSource _cut;
                public FillSource Fill { get { return _fill; } }
                public CutSource Cut { get { return _cut; } }
                /// <summary>
                /// Both child sources are created here once, so Fill and Cut are never null after a
                /// NearSource is built and always share this DID and state.
                /// </summary>
                internal NearSource(E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;
                    _fill = new FillSource(_did, _state);
                    _cut = new CutSource(_did, _state);
                }
            }
            /// <summary>
            /// Same layout as NearSource, but every PID used below is the far variant, so Near and
            /// Far read separate fill and cut selections from one state.
            /// </summary>
            public class FarSource
            {
                public class FillSource : ILogicalSource,IVideoSource
                {
                    private E_DID _did;
                    private DeviceState _state;
                    public IProperty ID { get { return _state[E_PID.PID_VIDEO_KEYER_FILL_SOURCE_FAR]; } }
                    public int VideoSourceID
                    {
                        get
                        {
                            // Same short conversion as the near sources, applied to the far fill
                            // PID.
                            int source = Convert.ToInt16(_state[E_PID.PID_VIDEO_KEYER_FILL_SOURCE_FAR].Property);
                            return source;
                        }
                        set
                        {

                        }
                    }
                    public IProperty Name { get { return null; } }
                    public E_DID DID { get { return _did; } }
                    internal FillSource(E_DID DID, DeviceState State)
                    {
                        _did = DID;
                        _state = State;
                    }
                }
                public class CutSource : ILogicalSource,IVideoSource
                {
                    private E_DID _did;
                    private DeviceState _state;
                    public IProperty ID { get { return _state[E_PID.PID_VIDEO_KEYER_CUT_SOURCE_FAR]; } }
                    public int VideoSourceID
                    {
                        get
                        {
                            // Same conversion again, on the far cut PID.
                            int source = Convert.ToInt16(_state[E_PID.PID_VIDEO_KEYER_CUT_SOURCE_FAR].Property);
                            return source;
                        }
                        set
                        {

                        }
                    }
                    public E_DID DID { get { return _did; } }
                    public IProperty Name { get { return null; } }
                    internal CutSource(E_DID DID, DeviceState State)
                    {
                        _did = DID;
                        _state = State;
                    }
                }
                private E_DID _did;
                private DeviceState _state;
                private FillSource _fill;
                private CutSource _cut;
                public FillSource Fill { get { return _fill; } }
                public CutSource Cut { get { return _cut; } }
                /// <summary>
                /// Creates both far children up front with the same DID and state, matching
                /// NearSource.
                /// </summary>
                internal FarSource(E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;
                    _fill = new FillSource(_did, _state);
                    _cut = new CutSource(_did, _state);
                }
            }
            private NearSource _near;
            private FarSource _far;
            public NearSource Near { get { return _near; } }
            public FarSource Far { get { return _far; } }
            /// <summary>
            /// Read directly on DeviceSources, not on Near or Far, because the back source
            /// selection is one PID for the whole source group.
            /// </summary>
            public IProperty BackSourceSelected { get { return _state[E_PID.PID_VIDEO_KEYER_BACK_SOURCE_SELECT]; } }
            internal DeviceSources(E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
                // Near and Far are built in the constructor, so callers can walk Sources.Near.Fill
                // and similar paths without null checks once DeviceSources exists.
                _near = new NearSource(_did, _state);
                _far = new FarSource(_did, _state);
            }
        }

        #endregion
        #region Additional Keyer Members
        /// <summary>
        /// A second Wipe module beside _wipe; like the other module fields it stays null unless a
        /// subclass sets it.
        /// </summary>
        public Wipe Wipe2 { get { return this._wipe2; } }
        protected Wipe _wipe2;
        public PointOfUse POU { get { return this._pou; } }
        protected PointOfUse _pou;
        /// <summary>
        /// Both wipe collections are separate ObservableCollections; KeyerWipe holds KeyerWipe
        /// items while EnchiladaKeyerWipe holds Wipe items.
        /// </summary>
        protected ObservableCollection<KeyerWipe> _keyerWipe;
        public ObservableCollection<KeyerWipe> KeyerWipe { get { return this._keyerWipe; } }
        protected ObservableCollection<Wipe> _enchiladaKeyerWipe;
        public ObservableCollection<Wipe> EnchiladaKeyerWipe { get { return this._enchiladaKeyerWipe; } }
        #endregion
        #region Properties
        /// <summary>
        /// Uses a switcher (SWR) PID rather than a keyer PID; it is the flag that goes with the
        /// learn and delete source memory commands below.
        /// </summary>
        public IProperty SrcMemoryEnabled { get { return State[E_PID.PID_VIDEO_SWR_SM_ENABLE]; } }
        public IProperty KeyerAvatar { get { return State[E_PID.PID_VIDEO_KEYER_AVATAR]; } } 
        /// <summary>
        /// Each property in this region indexes State on every get, so it always returns whatever
        /// IProperty the device state currently holds for that PID.
        /// </summary>
        public IProperty Mode { get{ return State[E_PID.PID_VIDEO_KEYER_MODE];} }
        public IProperty Output { get { return State[E_PID.PID_VIDEO_OUTPUT]; } }
        public IProperty ForceShaping { get { return State[E_PID.PID_VIDEO_KEYER_FORCE_SHAPING]; } }
        public IProperty SuperAdd { get { return State[E_PID.PID_VIDEO_KEYER_SUPER_ADD]; } }
        public IProperty SourceIsShaped { get { return State[E_PID.PID_VIDEO_KEYER_SOURCE_IS_SHAPED]; } }
        public IProperty Invert { get { return State[E_PID.PID_VIDEO_KEYER_INVERT]; } }
        public IProperty MatteFillEnable { get { return State[E_PID.PID_VIDEO_KEYER_MATTE_FILL_ENABLE]; } }
        public IProperty BorderEnable { get { return State[E_PID.PID_VIDEO_KEYER_BORDER_ENABLE]; } }
        public IProperty Opacity { get { return State[E_PID.PID_VIDEO_KEYER_OPACITY]; } }
        /// <summary>
        /// Same PID as MaskData.ClipSize, but read from the keyer's own State.
        /// </summary>
        public IProperty ClipSize { get { return State[E_PID.PID_VIDEO_KEYER_CLIP_NORM]; } }
        public IProperty VideoKeyEnable { get { return State[E_PID.PID_VIDEO_KEYER_DET_ENABLE]; } }
        public IProperty ReshapeEnable { get { return State[E_PID.PID_VIDEO_KEYER_RESHAPE_ENABLE]; } }
        public IProperty KeySize { get { return State[E_PID.PID_VIDEO_KEYER_DET_SIZE]; } }
        /// <summary>
        /// ClipLo and ClipHi are separate PIDs from the normalised ClipSize above.
        /// </summary>
        public IProperty ClipLo { get { return State[E_PID.PID_VIDEO_KEYER_CLIP_LO]; } }
        public IProperty ClipHi { get { return State[E_PID.PID_VIDEO_KEYER_CLIP_HI]; } }
        public IProperty Gain { get { return State[E_PID.PID_VIDEO_KEYER_GAIN]; } }
        public IProperty Offset { get { return State[E_PID.PID_VIDEO_KEYER_OFFSET]; } }
        public IProperty KeyHorizontalPosition { get { return State[E_PID.PID_VIDEO_KEYER_HORIZONTAL_CONTROL]; } }
        public IProperty NonKeyframableStateShowKeyEnable { get { return State[E_PID.PID_VIDEO_KEYER_SHOW_KEY_ENABLE]; } }
        public IProperty PreviewHoldToPrevieEnable { get { return State[E_PID.PID_VIDEO_KEYER_PREVIEW_HOLD_KEY_ENABLE]; } }
        public IProperty FlareSupressEnable { get { return State[E_PID.PID_VIDEO_KEYER_FLARE_SUPRESS_ENABLE]; } }
        public IProperty FlareSupress { get { return State[E_PID.PID_VIDEO_KEYER_FLARE_SUPPRESS]; } }
        public IProperty CoringEnable { get { return State[E_PID.PID_VIDEO_KEYER_CORING_ENABLE]; } }
        public IProperty CoringLevel { get { return State[E_PID.PID_VIDEO_KEYER_CORING_LEVEL]; } }
        public IProperty FringeEnable { get { return State[E_PID.PID_VIDEO_KEYER_FRINGE_ENABLE]; } }
        public IProperty FringeLevel { get { return State[E_PID.PID_VIDEO_KEYER_FRINGE_LEVEL]; } }
        public IProperty AutoTransitionRate { get { return State[E_PID.PID_VIDEO_KEYER_AUTOTRANSITION_RATE]; } }
        public IProperty AirState { get { return State[E_PID.PID_VIDEO_KEYER_AIR_STATE]; } }
        /// <summary>
        /// Shares its PID with MaskData.POUBorderOffset; this one resolves in the keyer's state.
        /// </summary>
        public IProperty POUBorderOffset { get { return State[E_PID.PID_VIDEO_KEYER_POU_BORDER_OFFSET]; } }
        public IProperty SuppressEnable { get { return State[E_PID.PID_VIDEO_KEYER_SUPPRESS_ENABLE]; } }
        public IProperty PresetPatternSource { get { return State[E_PID.PID_VIDEO_KEYER_PRESET_PATTERN_SOURCE]; } }
        public IProperty InternalTransform { get { return State[E_PID.PID_VIDEO_KEYER_INTERNAL_TRANSFORM]; } }
        #region Keyframable Properties
        /// <summary>
        /// The properties in this region are read the same way as the ones above; they differ only
        /// in the PIDs they index.
        /// </summary>
        public IProperty TransitionInProcess { get { return State[E_PID.PID_VIDEO_KEYER_TRANSITION_IN_PROCESS]; } }
        public IProperty LevelAssign { get { return State[E_PID.PID_VIDEO_KEYER_LEVEL_ASSIGN]; } }
        public IProperty SplitAssign { get { return State[E_PID.PID_VIDEO_KEYER_SPLIT_ASSIGN]; } }
        public IProperty BusOnAir { get { return State[E_PID.PID_VIDEO_KEYER_BUS_ON_AIR]; } }
        public IProperty SourceHold { get { return State[E_PID.PID_VIDEO_KEYER_SOURCE_HOLD]; } }
        /// <summary>
        /// Same PID as MaskData.GainSoftness; SoftnessOn on the next line is its separate on/off
        /// PID.
        /// </summary>
        public IProperty Softness { get { return State[E_PID.PID_VIDEO_KEYER_GAIN_SOFT]; } }
        public IProperty SoftnessOn { get { return State[E_PID.PID_VIDEO_KEYER_GAIN_SOFT_ON]; } }
        public IProperty MEKeyChain { get { return State[E_PID.PID_VIDEO_KEYER_MEKEY_CHAIN]; } }
        public IProperty IsBusHeld { get { return State[E_PID.PID_VIDEO_KEYER_IS_BUS_HELD]; } }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Sends the keyer cut event; an exception from SendEvent is logged and swallowed, so the
        /// caller gets no sign that the cut failed.
        /// </summary>
        public void PerformCut()
        {
            try
            {
                SendEvent(E_EID.EID_VIDEO_KEYER_L_CUT);
            }
            catch (Exception e)
            {
                LogNut.LogManager.LogException(e);
            }
        }
        /// <summary>
        /// Sends the auto transition event with the same log-and-continue handling as PerformCut.
        /// </summary>
        public void PerformAutoTrans()
        {
            try
            {
                SendEvent(E_EID.EID_VIDEO_KEYER_L_AUTOTRANS);
            }
            catch (Exception e)
            {
                LogNut.LogManager.LogException(e);
            }
        }
        /// <summary>
        /// Sends the switcher source memory learn event; failures are only logged.
        /// </summary>
        public void LearnSrcMemory()
        {
            try
            {
                SendEvent(E_EID.EID_VIDEO_SWR_SM_LEARN_CONTINUOUS_LRN);
            }
            catch (Exception e)
            {
                LogNut.LogManager.LogException(e);
            }
        }
        /// <summary>
        /// Sends the clear work buffer event with a one-byte payload naming the current-buffer
        /// delete option.
        /// </summary>
        public void DeleteSrcMemory()
        {
            try
            {
                // The payload is a single byte made from the enum member; Convert.ToByte throws
                // OverflowException for a value above 255, and that exception is caught and logged
                // below.
                byte[] WORK_FB_UPDATE_CLEAR_SWITCHER = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.EID_ClearWorkBuffer_DelCurFB) };
                // The length argument comes from the array, so it is always 1 and matches the
                // payload passed with it.
                SendEvent(E_EID.EID_VIDEO_CLEAR_WORK_BUFFER, WORK_FB_UPDATE_CLEAR_SWITCHER, (short)WORK_FB_UPDATE_CLEAR_SWITCHER.Length);
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }
        /// <summary>
        /// Identical to DeleteSrcMemory except for the enum member placed in the one-byte payload,
        /// so both send the same event with different options.
        /// </summary>
        public void DeleteSrcMemoryforAllForThisKeyer()
        {
            try
            {
                byte[] WORK_FB_UPDATE_CLEAR_SWITCHER = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.EID_ClearWorkBuffer_DelFB11) };
                SendEvent(E_EID.EID_VIDEO_CLEAR_WORK_BUFFER, WORK_FB_UPDATE_CLEAR_SWITCHER, (short)WORK_FB_UPDATE_CLEAR_SWITCHER.Length);
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }
        /// <summary>
        /// Backing field for ListSourceMemoryLearned; protected so that a derived keyer can assign
        /// the learned source memory list.
        /// </summary>
        protected ListSourceMemory listSourceMemoryLearned;
        #endregion
    }
}
