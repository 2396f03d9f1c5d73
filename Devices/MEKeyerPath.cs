/*
 * Models one keyer path of a mix-effect block as a set of parameter path sub-devices, each created
 * from this object's Name and DID by adding a fixed family base and an offset to DID and parsing
 * the sum back into E_DID. The constructor builds every sub-device.
 * AssignTypePropertyChangedEventHandler and AssignHoldPropertyChangedEventHandler then subscribe
 * to their Type and Hold properties, and each change re-runs UpdateMEKeyerPathType or
 * UpdateMEKeyerPathHold. Those two methods fold the sub-device values into the aggregate _Type and
 * _Hold, choosing the contributing sub-devices from the owning MixEffect's MEAvatar value and, for
 * Type, from this keyer's name. The nested classes wrap DeviceBase State entries and add a local
 * IsChecked flag that the aggregate logic never reads.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CplClient;
using LogNut;
using Devices.CplParameters;

namespace Devices
{
    /// <summary>
    /// The Name and DID that every Create method reads come from the MixEffectBase constructor,
    /// which has finished by the time this class's constructor body builds the sub-devices.
    /// </summary>
    public class MEKeyerPath : MixEffectBase
    {
        /// <summary>
        /// The single-device fields below are each assigned once, from the constructor, by the
        /// Create methods; their public getters return them without further checks.
        /// </summary>
        protected VideoProc _videoProcPath;
        protected KeyerWipe _keyerWipePath;
        protected KeyerWipe _keyerWipe2Path;
        protected BoxGen _boxGenPath;
        /// <summary>
        /// Each collection field gets two or three entries in the constructor. Only index 0 is read
        /// by the aggregate type and hold logic and by the Assign methods, so the order of the Add
        /// calls in the Create methods decides which entry that is.
        /// </summary>
        protected ObservableCollection<MaskSetup> _maskSetupPath;
        protected Opacity _opacityPath;
        protected Setup _setupPath;
        protected ObservableCollection<Chroma> _chromaPath;
        protected PstPtnSize _pstPtnSizePath;
        protected PstPtnBorder _pstPtnBorderPath;
        protected ObservableCollection<PstPtnColor> _pstPtnColorPath;
        protected PstPtnWash _pstPtnWashPath;
        protected BLineWash _bLineWashPath;
        protected BLineSetup _bLineSetupPath;
        protected ObservableCollection<BLineColor> _bLineColorPath;
        protected ObservableCollection<MatFillColor> _matFillColorPath;
        protected MatFillWash _matFillWashPath;
        protected Shadow _shadowPath;
        protected Glow _glowPath;

        /// <summary>
        /// Owning mix effect, read only for its MEAvatar value. It stays null when the two-argument
        /// constructor is used, and then neither update method ever changes _Type or _Hold.
        /// </summary>
        private MixEffect _me = null;
        /// <summary>
        /// Type properties cached by AssignTypePropertyChangedEventHandler, so that
        /// UnassignTypePropertyChangedEventHandler detaches from the same objects it attached to.
        /// They stay null until that method runs.
        /// </summary>
        private DeviceProperty dpVideoProcPathType = null;
        private DeviceProperty dpKeyerWipePathType = null;
        private DeviceProperty dpKeyerWipe2PathType = null;
        private DeviceProperty dpBoxGenPathType = null;
        private DeviceProperty dpMaskSetupPathType = null;
        private DeviceProperty dpOpacityPathType = null;
        private DeviceProperty dpSetupPathType = null;
        private DeviceProperty dpChromaPathType = null;
        private DeviceProperty dpPstPtnSizePathType = null;
        private DeviceProperty dpPstPtnBorderPathType = null;
        private DeviceProperty dpPstPtnColorPathType = null;
        private DeviceProperty dpPstPtnWashPathType = null;
        private DeviceProperty dpBLineWashPathType = null;
        private DeviceProperty dpBLineSetupPathType = null;
        private DeviceProperty dpBLineColorPathType = null;
        private DeviceProperty dpMatFillColorPathType = null;
        private DeviceProperty dpMatFillWashPathType = null;
        private DeviceProperty dpShadowPathType = null;
        private DeviceProperty dpGlowPathType = null;

        /// <summary>
        /// Hold properties cached by AssignHoldPropertyChangedEventHandler for the matching
        /// Unassign method. They stay null until that method runs.
        /// </summary>
        private DeviceProperty dpVideoProcPathHold = null;
        private DeviceProperty dpKeyerWipePathHold = null;
        private DeviceProperty dpKeyerWipe2PathHold = null;
        private DeviceProperty dpBoxGenPathHold = null;
        private DeviceProperty dpMaskSetupPathHold = null;
        private DeviceProperty dpOpacityPathHold = null;
        private DeviceProperty dpSetupPathHold = null;
        private DeviceProperty dpChromaPathHold = null;
        private DeviceProperty dpPstPtnSizePathHold = null;
        private DeviceProperty dpPstPtnBorderPathHold = null;
        private DeviceProperty dpPstPtnColorPathHold = null;
        private DeviceProperty dpPstPtnWashPathHold = null;
        private DeviceProperty dpBLineWashPathHold = null;
        private DeviceProperty dpBLineSetupPathHold = null;
        private DeviceProperty dpBLineColorPathHold = null;
        private DeviceProperty dpMatFillColorPathHold = null;
        private DeviceProperty dpMatFillWashPathHold = null;
        private DeviceProperty dpShadowPathHold = null;
        private DeviceProperty dpGlowPathHold = null;

        public VideoProc VideoProcPath
        {
            get { return _videoProcPath; }
        }

        public KeyerWipe KeyerWipePath
        {
            get { return _keyerWipePath; }
        }

        public KeyerWipe KeyerWipe2Path
        {
            get { return _keyerWipe2Path; }
        }

        public BoxGen BoxGenPath
        {
            get { return _boxGenPath; }
        }

        /// <summary>
        /// Holds the Force entry at index 0 and the Inhibit entry at index 1, in the order
        /// CreateMaskSetup adds them.
        /// </summary>
        public ObservableCollection<MaskSetup> MaskSetupPath
        {
            get { return _maskSetupPath; }
        }

        public Opacity OpacityPath
        {
            get { return _opacityPath; }
        }

        public Setup SetupPath
        {
            get { return _setupPath; }
        }

        /// <summary>
        /// Index 0 is the entry in the same id family as most keyer sub-devices; indexes 1 and 2
        /// are the primary and secondary entries from CreateChroma.
        /// </summary>
        public ObservableCollection<Chroma> ChromaPath
        {
            get { return _chromaPath; }
        }

        public PstPtnSize PstPtnSizePath
        {
            get { return _pstPtnSizePath; }
        }

        public PstPtnBorder PstPtnBorderPath
        {
            get { return _pstPtnBorderPath; }
        }

        /// <summary>
        /// Base entry at index 0, wash entry at index 1.
        /// </summary>
        public ObservableCollection<PstPtnColor> PstPtnColorPath
        {
            get { return _pstPtnColorPath; }
        }

        public PstPtnWash PstPtnWashPath
        {
            get { return _pstPtnWashPath; }
        }

        public BLineWash BLineWashPath
        {
            get { return _bLineWashPath; }
        }

        public BLineSetup BLineSetupPath
        {
            get { return _bLineSetupPath; }
        }

        /// <summary>
        /// Base entry at index 0, wash entry at index 1.
        /// </summary>
        public ObservableCollection<BLineColor> BLineColorPath
        {
            get { return _bLineColorPath; }
        }

        /// <summary>
        /// Base entry at index 0, wash entry at index 1. The base entry contributes to the
        /// aggregates for every MEAvatar value that is handled.
        /// </summary>
        public ObservableCollection<MatFillColor> MatFillColorPath
        {
            get { return _matFillColorPath; }
        }

        public MatFillWash MatFillWashPath
        {
            get { return _matFillWashPath; }
        }

        public Shadow ShadowPath
        {
            get { return _shadowPath; }
        }

        public Glow GlowPath
        {
            get { return _glowPath; }
        }

        /// <summary>
        /// Aggregate type code written only by UpdateMEKeyerPathType. Once written it is in the
        /// range 0 to 4, because it always passes through DecodeBinary first.
        /// </summary>
        public IProperty Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// Aggregate hold flag written only by UpdateMEKeyerPathHold, as true only when every
        /// contributing sub-device holds.
        /// </summary>
        public IProperty Hold
        {
            get { return _Hold; }
        }

        /// <summary>
        /// Selection flag kept in this object and not in device state. It starts false and changes
        /// only through ChangeIsChecked or SetIsChecked.
        /// </summary>
        public IProperty IsChecked
        {
            get { return _IsChecked; }
        }

        /// <summary>
        /// Chains with no owning mix effect, so MEAvatar cannot be read and both update methods
        /// leave the aggregates untouched until such an owner exists.
        /// </summary>
        public MEKeyerPath(string Name, E_DID DID)
            : this(Name, DID, null)
        {
        }

        /// <summary>
        /// Instance field initializers run before the base constructor call, so these objects
        /// already exist when the constructor body sets _IsChecked.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", E_SuiteIDType.NONE);
        protected DeviceProperty _Hold = new DeviceProperty("Hold", E_SuiteIDType.NONE);
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

        public MEKeyerPath(string Name, E_DID DID, MixEffect me)
            : base(Name, DID)
        {
            // The collections must exist before the Create calls below, because CreateMaskSetup,
            // CreateChroma, CreatePstPtnColor, CreateBLineColor and CreateMatFillColor add to them
            // instead of assigning new ones.
            _maskSetupPath = new ObservableCollection<MaskSetup>();
            _chromaPath = new ObservableCollection<Chroma>();
            _pstPtnColorPath = new ObservableCollection<PstPtnColor>();
            _bLineColorPath = new ObservableCollection<BLineColor>();
            _matFillColorPath = new ObservableCollection<MatFillColor>();

            // Each Create call derives its ids from the Name and DID already set by the base
            // constructor. CreateKeyerWipe fills both keyer wipe fields. If Enum.Parse throws for
            // an id sum, construction stops part way and the object is never returned.
            CreateVideoProc();
            CreateKeyerWipe();
            CreateBoxGen();
            CreateMaskSetup();
            CreateOpacity();
            CreateSetup();
            CreateChroma();
            CreatePstPtnSize();
            CreatePstPtnBorder();
            CreatePstPtnColor();
            CreatePstPtnWash();
            CreateBLineWash();
            CreateBLineSetup();
            CreateBLineColor();
            CreateMatFillColor();
            CreateMatFillWash();
            CreateShadow();
            CreateGlow();

            _IsChecked.ModifyProperty(false);

            // The owner is stored only after the sub-devices exist. No event subscription happens
            // here, so a caller must invoke the Assign methods afterwards for _Type and _Hold to
            // follow sub-device changes.
            if (me != null)
            {
                _me = me;
            }
        }

        /// <summary>
        /// Caches each contributing Type as a DeviceProperty and attaches OnTypePathChanged to it.
        /// It must run after construction, because it indexes entry 0 of each collection. A second
        /// call attaches the handler again, and each change then runs the update twice. If a Type
        /// is not a DeviceProperty, the as-cast gives null and the matching += line throws
        /// NullReferenceException.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            dpVideoProcPathType = _videoProcPath.Type as DeviceProperty;
            dpKeyerWipePathType = _keyerWipePath.Type as DeviceProperty;
            dpKeyerWipe2PathType = _keyerWipe2Path.Type as DeviceProperty;
            dpBoxGenPathType = _boxGenPath.Type as DeviceProperty;
            // For collections only entry 0 is cached and watched. Changes to later entries, such
            // as the Inhibit mask or the wash colours, do not trigger a recompute.
            dpMaskSetupPathType = _maskSetupPath[0].Type as DeviceProperty;
            dpOpacityPathType = _opacityPath.Type as DeviceProperty;
            dpSetupPathType = _setupPath.Type as DeviceProperty;
            dpChromaPathType = _chromaPath[0].Type as DeviceProperty;
            dpPstPtnSizePathType = _pstPtnSizePath.Type as DeviceProperty;
            dpPstPtnBorderPathType = _pstPtnBorderPath.Type as DeviceProperty;
            dpPstPtnColorPathType = _pstPtnColorPath[0].Type as DeviceProperty;
            dpPstPtnWashPathType = _pstPtnWashPath.Type as DeviceProperty;
            dpBLineWashPathType = _bLineWashPath.Type as DeviceProperty;
            dpBLineSetupPathType = _bLineSetupPath.Type as DeviceProperty;
            dpBLineColorPathType = _bLineColorPath[0].Type as DeviceProperty;
            dpMatFillColorPathType = _matFillColorPath[0].Type as DeviceProperty;
            dpMatFillWashPathType = _matFillWashPath.Type as DeviceProperty;
            dpShadowPathType = _shadowPath.Type as DeviceProperty;
            dpGlowPathType = _glowPath.Type as DeviceProperty;

            // Every subscription uses the same handler. That handler ignores which property fired
            // and recomputes the whole aggregate.
            dpVideoProcPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpKeyerWipePathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBoxGenPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMaskSetupPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpOpacityPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpSetupPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpChromaPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnSizePathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnBorderPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnColorPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnWashPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBLineWashPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBLineSetupPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBLineColorPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillColorPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillWashPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpShadowPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpGlowPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Mirrors the Type subscription for Hold: it caches entry 0 of each collection and
        /// attaches OnHoldPathChanged. A repeated call subscribes twice in the same way.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            dpVideoProcPathHold = _videoProcPath.Hold as DeviceProperty;
            dpKeyerWipePathHold = _keyerWipePath.Hold as DeviceProperty;
            dpKeyerWipe2PathHold = _keyerWipe2Path.Hold as DeviceProperty;
            dpBoxGenPathHold = _boxGenPath.Hold as DeviceProperty;
            dpMaskSetupPathHold = _maskSetupPath[0].Hold as DeviceProperty;
            dpOpacityPathHold = _opacityPath.Hold as DeviceProperty;
            dpSetupPathHold = _setupPath.Hold as DeviceProperty;
            dpChromaPathHold = _chromaPath[0].Hold as DeviceProperty;
            dpPstPtnSizePathHold = _pstPtnSizePath.Hold as DeviceProperty;
            dpPstPtnBorderPathHold = _pstPtnBorderPath.Hold as DeviceProperty;
            dpPstPtnColorPathHold = _pstPtnColorPath[0].Hold as DeviceProperty;
            dpPstPtnWashPathHold = _pstPtnWashPath.Hold as DeviceProperty;
            dpBLineWashPathHold = _bLineWashPath.Hold as DeviceProperty;
            dpBLineSetupPathHold = _bLineSetupPath.Hold as DeviceProperty;
            dpBLineColorPathHold = _bLineColorPath[0].Hold as DeviceProperty;
            dpMatFillColorPathHold = _matFillColorPath[0].Hold as DeviceProperty;
            dpMatFillWashPathHold = _matFillWashPath.Hold as DeviceProperty;
            dpShadowPathHold = _shadowPath.Hold as DeviceProperty;
            dpGlowPathHold = _glowPath.Hold as DeviceProperty;

            // All Hold subscriptions share one handler, which rebuilds _Hold from every source
            // instead of only the one that changed.
            dpVideoProcPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpKeyerWipePathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBoxGenPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMaskSetupPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpOpacityPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpSetupPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpChromaPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnSizePathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnBorderPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnColorPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnWashPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBLineWashPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBLineSetupPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBLineColorPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillColorPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillWashPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpShadowPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpGlowPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
        }

        /// <summary>
        /// Detaches by creating new delegates. This works because two delegates for the same
        /// instance method on the same object compare equal. A prior
        /// AssignTypePropertyChangedEventHandler call is required, since the cached fields start
        /// null and the -= on a null reference throws NullReferenceException.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            dpVideoProcPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpKeyerWipePathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBoxGenPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMaskSetupPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpOpacityPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpSetupPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpChromaPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnSizePathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnBorderPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnColorPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnWashPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBLineWashPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBLineSetupPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpBLineColorPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillColorPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillWashPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpShadowPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpGlowPathType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Needs a prior AssignHoldPropertyChangedEventHandler call for the same reason. Each call
        /// removes one subscription, so after two Assign calls two Unassign calls are needed.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpVideoProcPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpKeyerWipePathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBoxGenPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMaskSetupPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpOpacityPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpSetupPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpChromaPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnSizePathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnBorderPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnColorPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnWashPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBLineWashPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBLineSetupPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpBLineColorPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillColorPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillWashPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpShadowPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpGlowPathHold.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
        }

        /// <summary>
        /// Recomputes from all sources whatever the sender and arguments. Any exception, such as a
        /// conversion failure on an unexpected property value, is logged and swallowed, so it never
        /// reaches the code that raised PropertyChanged, and _Type keeps its previous value.
        /// </summary>
        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMEKeyerPathType();
            }
            catch (Exception x)
            {
                LogManager.LogException(x);
            }
        }

        /// <summary>
        /// Same pattern for Hold. A failure is logged, and _Hold is left as it was because the
        /// update throws before it writes.
        /// </summary>
        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMEKeyerPathHold();
            }
            catch (Exception x)
            {
                LogManager.LogException(x);
            }
        }

        /// <summary>
        /// Recomputes _Type by turning each sub-device code into a one-bit flag with EncodeBinary,
        /// ANDing the flags for the contributing set, and decoding the result. A bit survives only
        /// if every contributing code is the same value from 1 to 4. Example: if all contributing
        /// codes are 3, each flag is 4, the AND is 4, and DecodeBinary gives 3. If one code is 2
        /// instead, 4 &amp; 2 = 0 and _Type becomes 0.
        /// </summary>
        public void UpdateMEKeyerPathType()
        {
            // All codes are converted first, before the branch is chosen. A value that
            // Convert.ToInt32 cannot handle throws here, even for a source that the chosen branch
            // would not use.
            int VideoProcType = EncodeBinary(Convert.ToInt32(_videoProcPath.Type.Property));
            int KeyerWipeType = EncodeBinary(Convert.ToInt32(_keyerWipePath.Type.Property));
            int KeyerWipe2Type = EncodeBinary(Convert.ToInt32(_keyerWipe2Path.Type.Property));
            int BoxGenType = EncodeBinary(Convert.ToInt32(_boxGenPath.Type.Property));
            int MaskSetupType = EncodeBinary(Convert.ToInt32(_maskSetupPath[0].Type.Property));
            int OpacityType = EncodeBinary(Convert.ToInt32(_opacityPath.Type.Property));
            int SetupType = EncodeBinary(Convert.ToInt32(_setupPath.Type.Property));
            int ChromaType = EncodeBinary(Convert.ToInt32(_chromaPath[0].Type.Property));
            int PstPtnSizeType = EncodeBinary(Convert.ToInt32(_pstPtnSizePath.Type.Property));
            int PstPtnBorderType = EncodeBinary(Convert.ToInt32(_pstPtnBorderPath.Type.Property));
            int PstPtnColorType = EncodeBinary(Convert.ToInt32(_pstPtnColorPath[0].Type.Property));
            int PstPtnWashType = EncodeBinary(Convert.ToInt32(_pstPtnWashPath.Type.Property));
            int BLineWashType = EncodeBinary(Convert.ToInt32(_bLineWashPath.Type.Property));
            int BLineSetupType = EncodeBinary(Convert.ToInt32(_bLineSetupPath.Type.Property));
            int BLineColorType = EncodeBinary(Convert.ToInt32(_bLineColorPath[0].Type.Property));
            int MatFillColorType = EncodeBinary(Convert.ToInt32(_matFillColorPath[0].Type.Property));
            int MatFillWashType = EncodeBinary(Convert.ToInt32(_matFillWashPath.Type.Property));
            int ShadowType = EncodeBinary(Convert.ToInt32(_shadowPath.Type.Property));
            int GlowType = EncodeBinary(Convert.ToInt32(_glowPath.Type.Property));
            // -1 marks a missing owner and matches no branch below, so _Type keeps its last value.
            // The same happens for any MEAvatar value other than 0, 1 or 3.
            int MixEffectAvatar = -1;
            if (_me != null)
            {
                MixEffectAvatar = Convert.ToInt32(_me.MEAvatar.Property);
            }

            if (MixEffectAvatar == 0 || MixEffectAvatar == 3)
            {
                int KeyerPathType = 0;
                // This is a substring test, so any name containing KeyerPath4 or KeyerPath5
                // anywhere uses the four-source set: video processing, opacity, setup and mat fill
                // colour entry 0.
                if (Name.Contains("KeyerPath4") || Name.Contains("KeyerPath5"))
                {
                    KeyerPathType = VideoProcType &
                                        OpacityType &
                                        SetupType &
                                        MatFillColorType;
                }
                else
                {
                    // Every other name ANDs the full list below. One source whose code is 0,
                    // negative or above 4 encodes to 0 and forces the result to 0.
                    KeyerPathType = VideoProcType &
                                        KeyerWipeType &
                                        BoxGenType &
                                        MaskSetupType &
                                        OpacityType &
                                        SetupType &
                                        ChromaType &
                                        PstPtnSizeType &
                                        PstPtnBorderType &
                                        PstPtnColorType &
                                        PstPtnWashType &
                                        BLineWashType &
                                        BLineSetupType &
                                        BLineColorType &
                                        MatFillColorType &
                                        MatFillWashType &
                                        ShadowType &
                                        GlowType;
                }
                _Type.ModifyProperty(DecodeBinary(KeyerPathType));
            }
            else if (MixEffectAvatar == 1)
            {
                // MEAvatar 1 uses only opacity, setup and mat fill colour entry 0, whatever the
                // name. Example: codes 2, 2, 2 give 2 & 2 & 2 = 2, decoded to 2. Codes 2, 2, 1
                // give 0.
                int KeyerPathType = OpacityType &
                                    SetupType &
                                    MatFillColorType;

                _Type.ModifyProperty(DecodeBinary(KeyerPathType));
            }
        }

        /// <summary>
        /// Sets _Hold true only when every contributing source holds, and false as soon as any one
        /// does not. For MEAvatar 0 or 3 it checks the full source list whatever the keyer's name.
        /// The KeyerPath4/KeyerPath5 name test used by the type update is not applied here.
        /// </summary>
        public void UpdateMEKeyerPathHold()
        {
            // All values are converted before any decision. If a Convert.ToBoolean call throws,
            // the method ends before writing _Hold.
            bool VideoProcHold = Convert.ToBoolean(_videoProcPath.Hold.Property);
            bool KeyerWipeHold = Convert.ToBoolean(_keyerWipePath.Hold.Property);
            bool KeyerWipe2Hold = Convert.ToBoolean(_keyerWipe2Path.Hold.Property);
            bool BoxGenHold = Convert.ToBoolean(_boxGenPath.Hold.Property);
            bool MaskSetupHold = Convert.ToBoolean(_maskSetupPath[0].Hold.Property);
            bool OpacityHold = Convert.ToBoolean(_opacityPath.Hold.Property);
            bool SetupHold = Convert.ToBoolean(_setupPath.Hold.Property);
            bool ChromaHold = Convert.ToBoolean(_chromaPath[0].Hold.Property);
            bool PstPtnSizeHold = Convert.ToBoolean(_pstPtnSizePath.Hold.Property);
            bool PstPtnBorderHold = Convert.ToBoolean(_pstPtnBorderPath.Hold.Property);
            bool PstPtnColorHold = Convert.ToBoolean(_pstPtnColorPath[0].Hold.Property);
            bool PstPtnWashHold = Convert.ToBoolean(_pstPtnWashPath.Hold.Property);
            bool BLineWashHold = Convert.ToBoolean(_bLineWashPath.Hold.Property);
            bool BLineSetupHold = Convert.ToBoolean(_bLineSetupPath.Hold.Property);
            bool BLineColorHold = Convert.ToBoolean(_bLineColorPath[0].Hold.Property);
            bool MatFillColorHold = Convert.ToBoolean(_matFillColorPath[0].Hold.Property);
            bool MatFillWashHold = Convert.ToBoolean(_matFillWashPath.Hold.Property);
            bool ShadowHold = Convert.ToBoolean(_shadowPath.Hold.Property);
            bool GlowHold = Convert.ToBoolean(_glowPath.Hold.Property);
            // A missing owner, or an MEAvatar outside 0, 1 and 3, leaves _Hold at its previous
            // value.
            int MixEffectAvatar = -1;
            if (_me != null)
            {
                MixEffectAvatar = Convert.ToInt32(_me.MEAvatar.Property);
            }

            if (MixEffectAvatar == 0 || MixEffectAvatar == 3)
            {
                if (VideoProcHold && KeyerWipeHold && BoxGenHold &&
                    MaskSetupHold && OpacityHold && SetupHold && ChromaHold &&
                    PstPtnSizeHold && PstPtnBorderHold && PstPtnColorHold &&
                    PstPtnWashHold && BLineWashHold && BLineSetupHold &&
                    BLineColorHold && MatFillColorHold && MatFillWashHold &&
                    ShadowHold && GlowHold)
                {
                    _Hold.ModifyProperty(true);
                }
                else
                {
                    _Hold.ModifyProperty(false);
                }
            }
            else if (MixEffectAvatar == 1)
            {
                // MEAvatar 1 checks the same three sources that the type update uses for that
                // value.
                if (OpacityHold && SetupHold && MatFillColorHold)
                {
                    _Hold.ModifyProperty(true);
                }
                else
                {
                    _Hold.ModifyProperty(false);
                }
            }
        }

        /// <summary>
        /// Maps codes 1 to 4 onto the distinct single bits 1, 2, 4 and 8, so an AND over several
        /// codes is nonzero only when they all agree. Every other input, including 0 and negative
        /// values, becomes 0 and zeroes any AND it joins.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 4;
                case 4:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of EncodeBinary for single bits. An AND of values drawn from 0, 1, 2, 4 and 8 is
        /// always one of those same values, so the default case is reached here only with 0, which
        /// returns 0.
        /// </summary>
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 4:
                    return 3;
                case 8:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds the only sub-device in the 0x73000000 family, at offset 0x10 above DID. Example
        /// with a DID of 0x300: 0x73000000 + 0x300 + 0x10 = 0x73000310.
        /// </summary>
        public void CreateVideoProc()
        {
            string name;
            Int64 did;
            E_DID e_did;

            // The sum is computed as Int64. Enum.Parse takes its decimal text and returns that
            // value even when E_DID has no member with that number. It throws OverflowException
            // when the number does not fit E_DID's underlying type.
            did = 0x73000000L + (int)DID + 0x10;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            // Sub-device names are the parent Name plus a fixed suffix. For example, a parent
            // named KeyerPath1 gives KeyerPath1VideoProc.
            name = string.Format("{0}VideoProc", Name);
            _videoProcPath = new VideoProc(name, e_did);
            name = null;
        }

        /// <summary>
        /// Builds both keyer wipe devices in the 0x4D000000 family, the first at offset 0 and the
        /// second at offset 0x1500. Example with DID 0x300: 0x4D000300 and 0x4D001800. Within one
        /// DID, the offsets used in this family across the Create methods (0, 0x100, 0x200, 0x600,
        /// 0xa00 through 0xf00 and 0x1500) are all different, so these sub-devices get distinct
        /// ids.
        /// </summary>
        public void CreateKeyerWipe()
        {
            string name;
            Int64 did;
            E_DID e_did;
            
            did = 0x4D000000L + (int)DID;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}KeyerWipe", Name);
            _keyerWipePath = new KeyerWipe(name, e_did);
            name = null;

            did = 0x4D000000L + (int)DID + 0x1500;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}KeyerWipe2", Name);
            _keyerWipe2Path = new KeyerWipe(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0xD00 in the 0x4D000000 family. Example with DID 0x300: 0x300 + 0xD00 = 0x1000,
        /// giving 0x4D001000.
        /// </summary>
        public void CreateBoxGen()
        {
            string name;
            Int64 did;
            E_DID e_did;
            
            did = 0x4D000000L + (int)DID + 0xD00;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}BoxGen", Name);
            _boxGenPath = new BoxGen(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0xb00 in the 0x4D000000 family. Example with DID 0x300: 0x4D000E00. This device
        /// contributes to every aggregate case, including MEAvatar 1 and the KeyerPath4/KeyerPath5
        /// names.
        /// </summary>
        public void CreateOpacity()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0xb00;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}Opacity", Name);
            _opacityPath = new Opacity(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0xa00 in the 0x4D000000 family. Example with DID 0x300: 0x4D000D00. Like opacity,
        /// setup contributes in every aggregate case.
        /// </summary>
        public void CreateSetup()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0xa00;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}Setup", Name);
            _setupPath = new Setup(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0x100 in the 0x4D000000 family. Example with DID 0x300: 0x4D000400.
        /// </summary>
        public void CreatePstPtnSize()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0x100;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}PstPtnSize", Name);
            _pstPtnSizePath = new PstPtnSize(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0x200 in the 0x4D000000 family. Example with DID 0x300: 0x4D000500.
        /// </summary>
        public void CreatePstPtnBorder()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0x200;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}PstPtnBorder", Name);
            _pstPtnBorderPath = new PstPtnBorder(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0xc00 in the 0x4D000000 family. Example with DID 0x300: 0x4D000F00.
        /// </summary>
        public void CreateBLineSetup()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0xc00;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}BLineSetup", Name);
            _bLineSetupPath = new BLineSetup(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0x600 in the 0x4D000000 family. Example with DID 0x300: 0x4D000900.
        /// </summary>
        public void CreateShadow()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0x600;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}Shadow", Name);
            _shadowPath = new Shadow(name, e_did);
            name = null;
        }

        /// <summary>
        /// Offset 0xf00 in the 0x4D000000 family. Example with DID 0x300: 0x300 + 0xF00 = 0x1200,
        /// giving 0x4D001200.
        /// </summary>
        public void CreateGlow()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0xf00;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            name = string.Format("{0}Glow", Name);
            _glowPath = new Glow(name, e_did);
            name = null;
        }

        /// <summary>
        /// Adds two entries in the 0x0A000000 family: Force at offset 0, then Inhibit at 0x100.
        /// Force is added first and so becomes index 0, the entry that the aggregates and the
        /// Assign methods read.
        /// </summary>
        public void CreateMaskSetup()
        {
            string name;
            Int64 did;
            E_DID e_did;

            // Both ids are parsed before either device is created, so a failing second parse
            // throws while the collection is still empty.
            did = 0x0A000000L + (int)DID;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            did = 0x0A000000L + (int)DID + 0x100;
            E_DID e_did2 = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}MaskSetupForce", Name);
            _maskSetupPath.Add(new MaskSetup(name, e_did));
            name = null;

            name = string.Format("{0}MaskSetupInhibit", Name);
            _maskSetupPath.Add(new MaskSetup(name, e_did2));
            name = null;
        }

        /// <summary>
        /// Adds three entries. Index 0 uses offset 0xe00 in the 0x4D000000 family. The primary and
        /// secondary entries use offsets 0 and 0x100 in the 0x0E000000 family. Example with DID
        /// 0x300: 0x4D001100, 0x0E000300 and 0x0E000400.
        /// </summary>
        public void CreateChroma()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4D000000L + (int)DID + 0xe00;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            did = 0x0E000000L + (int)DID;
            E_DID PriCE_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            did = 0x0E000000L + (int)DID + 0x100;
            E_DID SecCE_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            // The Add order fixes the indexes: only this first entry feeds the aggregates.
            name = string.Format("{0}Chroma", Name);
            _chromaPath.Add(new Chroma(name, e_did));
            name = null;

            name = string.Format("{0}ChromaCKPrimary", Name);
            _chromaPath.Add(new Chroma(name, PriCE_did));
            name = null;

            name = string.Format("{0}ChromaCKSecondary", Name);
            _chromaPath.Add(new Chroma(name, SecCE_did));
            name = null;
        }

        /// <summary>
        /// Adds base and wash entries in the 0x0C000000 family at offsets 0x100 and 0x1100. The
        /// wash id is the base id plus 0x1000. Example with DID 0x300: 0x0C000400 and 0x0C001400.
        /// </summary>
        public void CreatePstPtnColor()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x0C000000L + (int)DID + 0x100;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            did = 0x0C000000L + (int)DID + 0x100 + 0x1000;
            E_DID e_did2 = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}PstPtnColorBase", Name);
            _pstPtnColorPath.Add(new PstPtnColor(name, e_did));
            name = null;

            name = string.Format("{0}PstPtnColorWash", Name);
            _pstPtnColorPath.Add(new PstPtnColor(name, e_did2));
            name = null;
        }

        /// <summary>
        /// Offset 0x100 in the 0x4F000000 family, which also holds the mat fill wash at 0 and the
        /// border-line wash at 0x200. Example with DID 0x300: 0x4F000400.
        /// </summary>
        public void CreatePstPtnWash()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4F000000L + (int)DID + 0x100;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}PstPtnWash", Name);
            _pstPtnWashPath = new PstPtnWash(name, e_did);
            name = null;
        }

        /// <summary>
        /// Builds the border-line wash device. Example with DID 0x300: 0x4F000500.
        /// </summary>
        public void CreateBLineWash()
        {
            string name;
            Int64 did;
            E_DID e_did;

            // The offset is 0x200, the same offset the border-line colour uses in its family.
            did = 0x4F000000L + (int)DID + 0x200;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}BLineWash", Name);
            _bLineWashPath = new BLineWash(name, e_did);
            name = null;
        }

        /// <summary>
        /// Adds base and wash entries in the 0x0C000000 family at offsets 0x200 and 0x1200. Example
        /// with DID 0x300: 0x0C000500 and 0x0C001500. The base entry becomes index 0.
        /// </summary>
        public void CreateBLineColor()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x0C000000L + (int)DID + 0x200;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            did = 0x0C000000L + (int)DID + 0x200 + 0x1000;
            E_DID e_did2 = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}BLineColorBase", Name);
            _bLineColorPath.Add(new BLineColor(name, e_did));
            name = null;

            name = string.Format("{0}BLineColorWash", Name);
            _bLineColorPath.Add(new BLineColor(name, e_did2));
            name = null;
        }

        /// <summary>
        /// Adds base and wash entries at offsets 0 and 0x1000 in the 0x0C000000 family. With the
        /// pattern colour at 0x100 and the border-line colour at 0x200, the three colour groups in
        /// that family do not share ids within one DID. Example with DID 0x300: 0x0C000300 and
        /// 0x0C001300.
        /// </summary>
        public void CreateMatFillColor()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x0C000000L + (int)DID;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());
            did = 0x0C000000L + (int)DID + 0x1000;
            E_DID e_did2 = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}MatFillColorBase", Name);
            _matFillColorPath.Add(new MatFillColor(name, e_did));
            name = null;

            name = string.Format("{0}MatFillColorWash", Name);
            _matFillColorPath.Add(new MatFillColor(name, e_did2));
            name = null;
        }

        /// <summary>
        /// Offset 0 in the 0x4F000000 family. Example with DID 0x300: 0x4F000300.
        /// </summary>
        public void CreateMatFillWash()
        {
            string name;
            Int64 did;
            E_DID e_did;

            did = 0x4F000000L + (int)DID;
            e_did = (E_DID)Enum.Parse(typeof(E_DID), did.ToString());

            name = string.Format("{0}MatFillWash", Name);
            _matFillWashPath = new MatFillWash(name, e_did);
            name = null;
        }

        /// <summary>
        /// Toggles the parent's local selection flag and returns the new state. Example: when the
        /// flag is false, this call stores true and returns true.
        /// </summary>
        public bool ChangeIsChecked()
        {
            if (Convert.ToBoolean(_IsChecked.Property))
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

        /// <summary>
        /// Writes the flag directly. ModifyProperty is called even when the value is already the
        /// same.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }

        /// <summary>
        /// Video processing path device. Type, Tension, Continuity, Bias and Hold are looked up in
        /// the DeviceBase State by keyer video processing E_PID keys on each access, while
        /// IsChecked lives in this object. Its Type contributes for MEAvatar 0 and 3 under every
        /// name, and its Hold contributes for MEAvatar 0 and 3.
        /// </summary>
        public class VideoProc : DeviceBase
        {
            /// <summary>
            /// Each sub-device owns its own selection flag, independent of the parent's flag and of
            /// its siblings' flags.
            /// </summary>
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public VideoProc(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            /// <summary>
            /// Looked up on every read instead of cached. The parent's Assign method subscribes to
            /// whatever object this returns at that moment.
            /// </summary>
            public IProperty Type
            {
                get { return State[E_PID.KeyerVideoProcessingPathInfoType]; }
            }

            /// <summary>
            /// Tension, Continuity and Bias are exposed for other callers. The aggregate logic in
            /// the parent reads only Type and Hold.
            /// </summary>
            public IProperty Tension
            {
                get { return State[E_PID.KeyerVideoProcessingPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.KeyerVideoProcessingPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.KeyerVideoProcessingPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.KeyerVideoProcessingPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Toggles this device's own flag and returns the new value. The parent's flag is not
            /// touched.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Keyer wipe path device, used for both KeyerWipePath and KeyerWipe2Path. Its State
        /// entries are looked up by keyer wipe E_PID keys. The instance in KeyerWipePath counts in
        /// the full MEAvatar 0 and 3 sets for Type and Hold.
        /// </summary>
        public class KeyerWipe : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public KeyerWipe(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // The parent encodes this value with EncodeBinary, so only codes 1 to 4 can keep
                // the aggregate Type nonzero.
                get { return State[E_PID.KeyerWipePathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.KeyerWipePathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.KeyerWipePathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.KeyerWipePathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.KeyerWipePathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Flips the selection for this wipe instance alone. The two wipe instances keep
            /// separate flags.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Box generator path device, reading State through keyer box generator E_PID keys. Its
        /// Type and Hold count only in the full MEAvatar 0 and 3 sets, not for the
        /// KeyerPath4/KeyerPath5 names or MEAvatar 1.
        /// </summary>
        public class BoxGen : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public BoxGen(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.KeyerBoxGeneratorPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.KeyerBoxGeneratorPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.KeyerBoxGeneratorPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.KeyerBoxGeneratorPathInfoBias]; }
            }

            public IProperty Hold
            {
                // Converted to bool by the parent. A false here alone is enough to make the
                // parent's Hold false for MEAvatar 0 and 3.
                get { return State[E_PID.KeyerBoxGeneratorPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Returns the flag's state after the flip, so a caller can mirror it without reading
            /// IsChecked again.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Mask path device, created twice as Force and Inhibit entries and reading State by mask
        /// E_PID keys. Only the Force entry at index 0 feeds the parent's full MEAvatar 0 and 3
        /// aggregates.
        /// </summary>
        public class MaskSetup : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public MaskSetup(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // For the Force entry, the parent subscribes to this object and recomputes its
                // aggregate Type on each change.
                get { return State[E_PID.MaskPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.MaskPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.MaskPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.MaskPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.MaskPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Each mask entry toggles only its own flag. Selecting Force does not affect Inhibit.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Opacity path device, reading State by keyer opacity E_PID keys. Its Type and Hold count
        /// in every aggregate case the parent handles: MEAvatar 0 and 3 with any name, and MEAvatar
        /// 1.
        /// </summary>
        public class Opacity : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public Opacity(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // Because opacity is in every contributing set, a code outside 1 to 4 here makes
                // the parent's Type 0 whenever MEAvatar is 0, 1 or 3.
                get { return State[E_PID.KeyerOpacityPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.KeyerOpacityPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.KeyerOpacityPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.KeyerOpacityPathInfoBias]; }
            }

            public IProperty Hold
            {
                // A false value here makes the parent's Hold false for every handled MEAvatar
                // value.
                get { return State[E_PID.KeyerOpacityPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Selection toggle. The new state is both stored and returned.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Setup path device, reading State by keyer setup E_PID keys. Like opacity, it contributes
        /// to the parent's Type and Hold in every handled MEAvatar case and for every name.
        /// </summary>
        public class Setup : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public Setup(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // Part of the three-source MEAvatar 1 set and the four-source
                // KeyerPath4/KeyerPath5 set, as well as the full set.
                get { return State[E_PID.KeyerSetupPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.KeyerSetupPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.KeyerSetupPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.KeyerSetupPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.KeyerSetupPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Toggles only this device's selection. The parent's aggregates ignore it.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Chroma key path device, created three times for the chroma collection and reading State
        /// by chroma key E_PID keys. Only the entry at index 0 contributes, and only in the full
        /// MEAvatar 0 and 3 sets.
        /// </summary>
        public class Chroma : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public Chroma(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // Changes to the primary and secondary entries' Type do not refresh the parent,
                // because only index 0 is subscribed.
                get { return State[E_PID.ChromaKeyPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.ChromaKeyPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.ChromaKeyPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.ChromaKeyPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.ChromaKeyPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Each of the three chroma entries keeps its own toggle state.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Pattern size path device, reading State by pattern size E_PID keys. It counts in the
        /// parent's full MEAvatar 0 and 3 sets only.
        /// </summary>
        public class PstPtnSize : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public PstPtnSize(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // A disagreeing code here zeroes the parent's aggregate Type for MEAvatar 0 or 3
                // under every name except the KeyerPath4/KeyerPath5 ones.
                get { return State[E_PID.PatternSizePathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.PatternSizePathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.PatternSizePathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.PatternSizePathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.PatternSizePathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Returns true after switching the selection on, and false after switching it off.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Pattern border path device, reading State by pattern border E_PID keys. It counts in the
        /// full MEAvatar 0 and 3 sets only.
        /// </summary>
        public class PstPtnBorder : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public PstPtnBorder(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.PatternBorderPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.PatternBorderPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.PatternBorderPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.PatternBorderPathInfoBias]; }
            }

            public IProperty Hold
            {
                // The parent converts this with Convert.ToBoolean before checking it, so a value
                // that cannot be converted aborts the whole hold update.
                get { return State[E_PID.PatternBorderPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Standalone selection state for this border device.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Pattern colour path device, created as base and wash entries and reading State by
        /// pattern colour E_PID keys. Only the base entry at index 0 feeds the full MEAvatar 0 and
        /// 3 aggregates.
        /// </summary>
        public class PstPtnColor : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public PstPtnColor(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // For the wash entry, this value is never read by the parent's aggregation.
                get { return State[E_PID.PatternColorPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.PatternColorPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.PatternColorPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.PatternColorPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.PatternColorPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Base and wash entries toggle independently of each other.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Pattern wash path device, reading State by pattern wash E_PID keys. It counts in the
        /// full MEAvatar 0 and 3 sets only.
        /// </summary>
        public class PstPtnWash : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public PstPtnWash(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // A code of 0 here, or any value EncodeBinary does not map, forces the parent's
                // full-set Type to 0.
                get { return State[E_PID.PatternWashPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.PatternWashPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.PatternWashPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.PatternWashPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.PatternWashPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Selection toggle for the pattern wash device. The stored value after the call is
            /// what it returns.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Border-line wash path device, reading State by border line wash E_PID keys. It counts in
        /// the full MEAvatar 0 and 3 sets only.
        /// </summary>
        public class BLineWash : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public BLineWash(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.BorderLineWashPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.BorderLineWashPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.BorderLineWashPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.BorderLineWashPathInfoBias]; }
            }

            public IProperty Hold
            {
                // One of the eighteen && terms in the parent's MEAvatar 0 and 3 hold check.
                get { return State[E_PID.BorderLineWashPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Flips and returns this device's own flag.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Border-line setup path device, reading State by border line setup E_PID keys. It counts
        /// in the full MEAvatar 0 and 3 sets only.
        /// </summary>
        public class BLineSetup : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public BLineSetup(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // The parent caches this object as a DeviceProperty when subscribing. If the
                // lookup returns another IProperty type, that subscription throws.
                get { return State[E_PID.BorderLineSetupPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.BorderLineSetupPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.BorderLineSetupPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.BorderLineSetupPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.BorderLineSetupPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Selection toggle. The state after the call is returned.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Border-line colour path device, created as base and wash entries and reading State by
        /// border line colour E_PID keys. Only the base entry at index 0 feeds the full MEAvatar 0
        /// and 3 aggregates.
        /// </summary>
        public class BLineColor : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public BLineColor(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.BorderLineColorPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.BorderLineColorPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.BorderLineColorPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.BorderLineColorPathInfoBias]; }
            }

            public IProperty Hold
            {
                // Read from entry 0 only. The wash entry's hold state does not affect the parent's
                // Hold.
                get { return State[E_PID.BorderLineColorPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Each border-line colour entry keeps its own selection.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Mat fill colour path device, created as base and wash entries and reading State by mat
        /// fill colour E_PID keys. The base entry at index 0 contributes in every aggregate case,
        /// including MEAvatar 1 and the KeyerPath4/KeyerPath5 names.
        /// </summary>
        public class MatFillColor : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public MatFillColor(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // Example for MEAvatar 1: with opacity and setup at code 4 and this base entry at
                // 4, the flags are 8 & 8 & 8 = 8 and the parent's Type becomes 4.
                get { return State[E_PID.MatFillColorPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.MatFillColorPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.MatFillColorPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.MatFillColorPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.MatFillColorPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Toggling here changes only this entry's flag, never the parent's IsChecked.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Mat fill wash path device, reading State by mat fill wash E_PID keys. It counts in the
        /// full MEAvatar 0 and 3 sets only.
        /// </summary>
        public class MatFillWash : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public MatFillWash(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // Kept separate from the mat fill colour device. It does not contribute for
                // MEAvatar 1.
                get { return State[E_PID.MatFillWashPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.MatFillWashPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.MatFillWashPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.MatFillWashPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.MatFillWashPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Returns the new state of this device's selection.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Shadow path device, reading State by shadow E_PID keys. It counts in the full MEAvatar 0
        /// and 3 sets only.
        /// </summary>
        public class Shadow : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public Shadow(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                // The parent subscribes to this object and recomputes on any of its
                // PropertyChanged events, whichever property name the event carries.
                get { return State[E_PID.ShadowPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.ShadowPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.ShadowPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.ShadowPathInfoBias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.ShadowPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Selection toggle for the shadow device alone.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }

        /// <summary>
        /// Glow path device, reading State by BvdeviceGlow E_PID keys. It counts in the full
        /// MEAvatar 0 and 3 sets only.
        /// </summary>
        public class Glow : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.NONE);

            public Glow(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.BvdeviceGlowPathInfoType]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.BvdeviceGlowPathInfoTension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.BvdeviceGlowPathInfoContinuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.BvdeviceGlowPathInfoBias]; }
            }

            public IProperty Hold
            {
                // This is the last of the && terms in the parent's full hold check. It is
                // evaluated only when every earlier term is true.
                get { return State[E_PID.BvdeviceGlowPathInfoHold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Flips the glow device's selection and returns the resulting value.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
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
        }
    }
}
