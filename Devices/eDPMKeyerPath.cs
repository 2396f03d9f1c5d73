/*
 * Models one keyer path of an eDPM mix effect as fifteen child device slots, three of them
 * collections holding two or three objects, each child getting an E_DID computed from this
 * object's DID plus fixed enum offsets and a key name built from this object's Name. The
 * constructor builds every child; the Assign methods then cache each child's Type and Hold
 * properties and subscribe to them, so that any change recomputes this object's own aggregate Type
 * and Hold. How the aggregates are combined depends on the owning eDPM's MEAvatar: the keyer pane
 * combines all fifteen slots, the fill pane only three, and any other value leaves the aggregates
 * as they were. For the collection slots only element 0 takes part in caching and aggregation. All
 * nested child classes share one shape: five State parameters plus a locally kept IsChecked flag
 * with toggle and set methods.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Devices.CplParameters;
using CplClient;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Name and DID come from MixEffectBase and are read by every Create method, so two instances
    /// built with the same DID produce children with the same DIDs, and two built with the same
    /// Name produce children with the same key names.
    /// </summary>
    public class eDPMKeyerPath : MixEffectBase
    {
        #region Attributes
        // DeviceBase
        protected VideoProc _videoProcPath;
        /// <summary>
        /// A second KeyerWipe instance, distinct from _keyerWipePath only by the extra
        /// eKeyerPanePositionOffset added to its DID in CreateKeyerWipe.
        /// </summary>
        protected KeyerWipe _keyerWipePath;
        protected KeyerWipe _keyerWipe2Path;
        protected BoxGen _boxGenPath;
        /// <summary>
        /// The three collection fields (mask setup, chroma, mat fill color) are filled by their
        /// Create methods in a fixed order; index 0 is the only entry the aggregation and event
        /// code ever reads.
        /// </summary>
        protected ObservableCollection<MaskSetup> _maskSetupPath;
        protected Opacity _opacityPath;
        protected Setup _setupPath;
        protected ObservableCollection<Chroma> _chromaPath;
        protected PstPtnSize _pstPtnSizePath;
        protected PstPtnBorder _pstPtnBorderPath;
        protected PstPtnWash _pstPtnWashPath;
        protected ObservableCollection<MatFillColor> _matFillColorPath;
        protected MatFillWash _matFillWashPath;
        protected Shadow _shadowPath;
        protected Glow _glowPath;
        // Types
        private eDPM _edpm;
        // DeviceBase Properties
        private DeviceProperty dpVideoProcPathType;
        /// <summary>
        /// Cached Type properties of each child, filled only by
        /// AssignTypePropertyChangedEventHandler; they stay null until then, and
        /// UnassignTypePropertyChangedEventHandler relies on them to remove the same subscriptions.
        /// </summary>
        private DeviceProperty dpKeyerWipePathType;
        private DeviceProperty dpKeyerWipe2PathType;
        private DeviceProperty dpBoxGenPathType;
        private DeviceProperty dpMaskSetupPathType;
        private DeviceProperty dpOpacityPathType;
        private DeviceProperty dpSetupPathType;
        private DeviceProperty dpChromaPathType;
        private DeviceProperty dpPstPtnSizePathType;
        private DeviceProperty dpPstPtnBorderPathType;
        private DeviceProperty dpPstPtnWashPathType;
        private DeviceProperty dpMatFillColorPathType;
        private DeviceProperty dpMatFillWashPathType;
        private DeviceProperty dpShadowPathType;
        private DeviceProperty dpGlowPathType;
        /// <summary>
        /// Cached Hold properties of each child, filled only by
        /// AssignHoldPropertyChangedEventHandler and used by
        /// UnassignHoldPropertyChangedEventHandler; null before the first Assign call.
        /// </summary>
        private DeviceProperty dpVideoProcPathHold;
        private DeviceProperty dpKeyerWipePathHold;
        private DeviceProperty dpKeyerWipe2PathHold;
        private DeviceProperty dpBoxGenPathHold;
        private DeviceProperty dpMaskSetupPathHold;
        private DeviceProperty dpOpacityPathHold;
        private DeviceProperty dpSetupPathHold;
        private DeviceProperty dpChromaPathHold;
        private DeviceProperty dpPstPtnSizePathHold;
        private DeviceProperty dpPstPtnBorderPathHold;
        private DeviceProperty dpPstPtnWashPathHold;
        private DeviceProperty dpMatFillColorPathHold;
        private DeviceProperty dpMatFillWashPathHold;
        private DeviceProperty dpShadowPathHold;
        private DeviceProperty dpGlowPathHold;

        #endregion

        #region Public Properties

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
        /// Holds two entries after construction: index 0 is the force entry and index 1 the inhibit
        /// entry, and only index 0 feeds the aggregate Type and Hold.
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
        /// Holds three entries after construction, in the order base chroma, CK primary, CK
        /// secondary; only index 0 is watched and aggregated.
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

        public PstPtnWash PstPtnWashPath
        {
            get { return _pstPtnWashPath; }
        }

        /// <summary>
        /// Holds two entries after construction, base then wash; only the base entry at index 0 is
        /// watched and aggregated, in both pane modes.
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
        /// Aggregate path type of this keyer path, written only by UpdateeDPMKeyerPathType from the
        /// children's Type values; it is not read from device State.
        /// </summary>
        public IProperty Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// Aggregate hold flag, written only by UpdateeDPMKeyerPathHold; true only when every child
        /// relevant to the current pane reports Hold true.
        /// </summary>
        public IProperty Hold
        {
            get { return _Hold; }
        }

        /// <summary>
        /// UI selection flag kept locally; set to false in the constructor and changed only through
        /// ChangeIsChecked and SetIsChecked.
        /// </summary>
        public IProperty IsChecked
        {
            get { return _IsChecked; }
        }

        #endregion

        #region Property Wrappers

        /// <summary>
        /// Built with the suite id -1 cast unchecked to E_SuiteIDType, like the other two wrappers
        /// below; none of the three is taken from the base class State table.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", unchecked((E_SuiteIDType)(-1)));        // Private Type Property

        /// <summary>
        /// Overwritten whenever UpdateeDPMKeyerPathHold runs in a recognised pane mode; otherwise
        /// keeps whatever value DeviceProperty starts with.
        /// </summary>
        protected DeviceProperty _Hold = new DeviceProperty("Hold", unchecked((E_SuiteIDType)(-1)));        // Private Hold Property

        /// <summary>
        /// Each nested child class declares its own field of the same name, so these flags are
        /// independent per object.
        /// </summary>
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public eDPMKeyerPath(string Name, E_DID DID)
            : this(Name, DID, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public eDPMKeyerPath(string Name, E_DID DID, eDPM edpm)
            : base(Name, DID)
        {
            // Any exception while building children is logged and swallowed, so a partly built
            // object can be returned; later code that indexes element 0 of a collection or
            // dereferences a child will then fail.
            try
            {
                _maskSetupPath = new ObservableCollection<MaskSetup>();        // This is a collection so we need to instantiate a new object here
                _chromaPath = new ObservableCollection<Chroma>();
                _matFillColorPath = new ObservableCollection<MatFillColor>();

                // Order matters only for the collections: each Create method appends, so the first
                // entry it adds becomes index 0. CreateKeyerWipe fills both keyer wipe fields.
                CreateVideoProc();
                CreateKeyerWipe();
                CreateBoxGen();
                CreateMaskSetup();
                CreateOpacity();
                CreateSetup();
                CreateChroma();
                CreatePstPtnSize();
                CreatePstPtnBorder();
                CreatePstPtnWash();
                CreateMatFillColor();
                CreateMatFillWash();
                CreateShadow();
                CreateGlow();

                // Done after the children exist; if any Create call above throws, this line is
                // skipped and the flag keeps DeviceProperty's initial value.
                _IsChecked.ModifyProperty(false);

                // When no eDPM is passed (the two-argument constructor), _edpm stays null and both
                // Update methods see an avatar of -1, so they leave _Type and _Hold unchanged.
                if (edpm != null)
                {
                    _edpm = edpm;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so callers cannot tell construction failed.
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Must run after construction and before UnassignTypePropertyChangedEventHandler. Calling
        /// it twice subscribes the handler twice, so each change then recomputes twice, and one
        /// Unassign call removes only one of the two subscriptions.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            // The as cast yields null if a child's Type is not a DeviceProperty, which would make
            // the subscription below throw NullReferenceException; this method has no try block,
            // so that exception reaches the caller.
            dpVideoProcPathType = _videoProcPath.Type as DeviceProperty;
            dpKeyerWipePathType = _keyerWipePath.Type as DeviceProperty;
            dpKeyerWipe2PathType = _keyerWipe2Path.Type as DeviceProperty;
            dpBoxGenPathType = _boxGenPath.Type as DeviceProperty;
            // Only the first MaskSetup is cached; changes on the inhibit entry at index 1 never
            // trigger a recompute. The same holds for the chroma and mat fill color collections
            // below.
            dpMaskSetupPathType = _maskSetupPath[0].Type as DeviceProperty;
            dpOpacityPathType = _opacityPath.Type as DeviceProperty;
            dpSetupPathType = _setupPath.Type as DeviceProperty;
            dpChromaPathType = _chromaPath[0].Type as DeviceProperty;
            dpPstPtnSizePathType = _pstPtnSizePath.Type as DeviceProperty;
            dpPstPtnBorderPathType = _pstPtnBorderPath.Type as DeviceProperty;
            dpPstPtnWashPathType = _pstPtnWashPath.Type as DeviceProperty;
            dpMatFillColorPathType = _matFillColorPath[0].Type as DeviceProperty;
            dpMatFillWashPathType = _matFillWashPath.Type as DeviceProperty;
            dpShadowPathType = _shadowPath.Type as DeviceProperty;
            dpGlowPathType = _glowPath.Type as DeviceProperty;

            // Every child's Type change goes to the same handler, which recomputes from all
            // children rather than from the sender, so which child fired is irrelevant.
            dpVideoProcPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpKeyerWipePathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpKeyerWipe2PathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpBoxGenPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpMaskSetupPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpOpacityPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpSetupPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpChromaPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnSizePathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnBorderPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnWashPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillColorPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillWashPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpShadowPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpGlowPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Mirror of AssignTypePropertyChangedEventHandler for the Hold parameter; same
        /// preconditions, and the same double-subscription behaviour if called twice.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            // If a child was replaced by calling its Create method again, these caches still point
            // at the old child's property until this method runs again.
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
            dpPstPtnWashPathHold = _pstPtnWashPath.Hold as DeviceProperty;
            dpMatFillColorPathHold = _matFillColorPath[0].Hold as DeviceProperty;
            dpMatFillWashPathHold = _matFillWashPath.Hold as DeviceProperty;
            dpShadowPathHold = _shadowPath.Hold as DeviceProperty;
            dpGlowPathHold = _glowPath.Hold as DeviceProperty;

            dpVideoProcPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpKeyerWipePathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpKeyerWipe2PathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpBoxGenPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMaskSetupPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpOpacityPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSetupPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpChromaPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnSizePathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnBorderPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnWashPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillColorPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillWashPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpShadowPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpGlowPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
        }

        /// <summary>
        /// Throws NullReferenceException if called before AssignTypePropertyChangedEventHandler,
        /// because the cached fields are still null.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            // Removal works with a new delegate instance because delegates compare equal when they
            // have the same target object and method.
            dpVideoProcPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpKeyerWipePathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpKeyerWipe2PathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpBoxGenPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpMaskSetupPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpOpacityPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpSetupPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpChromaPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnSizePathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnBorderPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpPstPtnWashPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillColorPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpMatFillWashPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpShadowPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpGlowPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Same precondition as UnassignTypePropertyChangedEventHandler:
        /// AssignHoldPropertyChangedEventHandler must have run first.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpVideoProcPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpKeyerWipePathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpKeyerWipe2PathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpBoxGenPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMaskSetupPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpOpacityPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSetupPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpChromaPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnSizePathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnBorderPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPstPtnWashPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillColorPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatFillWashPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpShadowPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpGlowPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
        }

        /// <summary>
        /// Event sink for every cached child Type; the sender and event arguments are ignored.
        /// </summary>
        private void OnTypePathChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Any failure in the recompute (a conversion error, a null child, an empty
                // collection) is logged here instead of propagating into the code that raised
                // PropertyChanged.
                UpdateeDPMKeyerPathType();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Event sink for every cached child Hold; ignores sender and arguments and recomputes the
        /// aggregate from scratch.
        /// </summary>
        private void OnHoldPathChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                UpdateeDPMKeyerPathHold();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Public, so it can also be called directly without any event. Reads all fifteen Type
        /// values every time, even in fill pane mode where only three are used, so a bad value in
        /// any child can throw here.
        /// </summary>
        public void UpdateeDPMKeyerPathType()
        {
            // Convert.ToInt32 turns a null Property into 0 and throws on values it cannot convert;
            // EncodeBinary then maps the Path value to its encoded form, or to 0 if it is none of
            // the four known paths.
            int videoProcPathType = EncodeBinary(Convert.ToInt32(_videoProcPath.Type.Property));
            int keyerWipePathType = EncodeBinary(Convert.ToInt32(_keyerWipePath.Type.Property));
            int keyerWipe2PathType = EncodeBinary(Convert.ToInt32(_keyerWipe2Path.Type.Property));
            int boxGenPathType = EncodeBinary(Convert.ToInt32(_boxGenPath.Type.Property));
            // Index 0 must exist; if CreateMaskSetup never ran, this indexer throws
            // ArgumentOutOfRangeException.
            int maskSetupPathType = EncodeBinary(Convert.ToInt32(_maskSetupPath[0].Type.Property));
            int opacityPathType = EncodeBinary(Convert.ToInt32(_opacityPath.Type.Property));
            int setupPathType = EncodeBinary(Convert.ToInt32(_setupPath.Type.Property));
            int chromaPathType = EncodeBinary(Convert.ToInt32(_chromaPath[0].Type.Property));
            int pstPtnSizePathType = EncodeBinary(Convert.ToInt32(_pstPtnSizePath.Type.Property));
            int pstPtnBorderPathType = EncodeBinary(Convert.ToInt32(_pstPtnBorderPath.Type.Property));
            int pstPtnWashPathType = EncodeBinary(Convert.ToInt32(_pstPtnWashPath.Type.Property));
            int matFillColorPathType = EncodeBinary(Convert.ToInt32(_matFillColorPath[0].Type.Property));
            int matFillWashPathType = EncodeBinary(Convert.ToInt32(_matFillWashPath.Type.Property));
            int shadowPathType = EncodeBinary(Convert.ToInt32(_shadowPath.Type.Property));
            int glowPathType = EncodeBinary(Convert.ToInt32(_glowPath.Type.Property));
            // -1 marks no owning eDPM; it matches neither pane branch below as long as no
            // MixEffectAvatar member has the value -1.
            int iMixEffectAvatar = -1;
            // The pane mode is read fresh on each call, so switching the eDPM's MEAvatar takes
            // effect on the next recompute rather than immediately.
            if (_edpm != null)
            {
                iMixEffectAvatar = Convert.ToInt32(_edpm.MEAvatar.Property);
            }
            // Any avatar other than the keyer or fill pane leaves _Type untouched, keeping its
            // previous value.
            if (iMixEffectAvatar == (int)MixEffectAvatar.eKeyerPane)
            {
                // Bitwise AND of the encoded values. If every child reports Path.eLuma, each
                // encodes to EncodedPath.eLumaEncoded, ANDing identical values gives that same
                // value, and the decode yields Path.eLuma. If any child is outside the four known
                // paths it encodes to 0, so the whole AND is 0.
                int type = videoProcPathType & keyerWipePathType & keyerWipe2PathType & boxGenPathType & maskSetupPathType & opacityPathType & setupPathType & chromaPathType & pstPtnSizePathType & pstPtnBorderPathType & pstPtnWashPathType & matFillColorPathType & matFillWashPathType & shadowPathType & glowPathType;
                // DecodeBinary yields a Path only when the AND lands exactly on one of the four
                // encoded values; any other mixed result becomes 0.
                _Type.ModifyProperty(DecodeBinary(type));
            }
            else if (iMixEffectAvatar == (int)MixEffectAvatar.eFillPane)
            {
                // Fill pane mode combines only opacity, setup and the base mat fill color; the
                // other twelve slots are read above but do not affect the result.
                int type = opacityPathType & setupPathType & matFillColorPathType;
                _Type.ModifyProperty(DecodeBinary(type));
            }
        }

        /// <summary>
        /// Public, so it can be called directly; like the Type update it reads all fifteen children
        /// before choosing which ones to combine.
        /// </summary>
        public void UpdateeDPMKeyerPathHold()
        {
            // Convert.ToBoolean returns false for a null Property, so a child whose Hold was never
            // set counts as not held; non-boolean values that cannot convert throw.
            bool videoProcPathHold = Convert.ToBoolean(_videoProcPath.Hold.Property);
            bool keyerWipePathHold = Convert.ToBoolean(_keyerWipePath.Hold.Property);
            bool keyerWipe2PathHold = Convert.ToBoolean(_keyerWipe2Path.Hold.Property);
            bool boxGenPathHold = Convert.ToBoolean(_boxGenPath.Hold.Property);
            bool maskSetupPathHold = Convert.ToBoolean(_maskSetupPath[0].Hold.Property);
            bool opacityPathHold = Convert.ToBoolean(_opacityPath.Hold.Property);
            bool setupPathHold = Convert.ToBoolean(_setupPath.Hold.Property);
            bool chromaPathHold = Convert.ToBoolean(_chromaPath[0].Hold.Property);
            bool pstPtnSizePathHold = Convert.ToBoolean(_pstPtnSizePath.Hold.Property);
            bool pstPtnBorderPathHold = Convert.ToBoolean(_pstPtnBorderPath.Hold.Property);
            bool pstPtnWashPathHold = Convert.ToBoolean(_pstPtnWashPath.Hold.Property);
            bool matFillColorPathHold = Convert.ToBoolean(_matFillColorPath[0].Hold.Property);
            bool matFillWashPathHold = Convert.ToBoolean(_matFillWashPath.Hold.Property);
            bool shadowPathHold = Convert.ToBoolean(_shadowPath.Hold.Property);
            bool glowPathHold = Convert.ToBoolean(_glowPath.Hold.Property);
            // Same -1 convention as in UpdateeDPMKeyerPathType: no owning eDPM means neither
            // branch runs and _Hold keeps its value.
            int iMixEffectAvatar = -1;
            if (_edpm != null)
            {
                iMixEffectAvatar = Convert.ToInt32(_edpm.MEAvatar.Property);
            }
            // Any other avatar value leaves _Hold unchanged.
            if (iMixEffectAvatar == (int)MixEffectAvatar.eKeyerPane)
            {
                // Plain logical AND over all fifteen slots: a single false, including a child at
                // its default, makes the aggregate false.
                if (videoProcPathHold == true && keyerWipePathHold == true && keyerWipe2PathHold == true && boxGenPathHold == true && maskSetupPathHold == true && opacityPathHold == true && setupPathHold == true && chromaPathHold == true && pstPtnSizePathHold == true && pstPtnBorderPathHold == true && pstPtnWashPathHold == true && matFillColorPathHold == true && matFillWashPathHold == true && shadowPathHold == true && glowPathHold == true)
                {
                    _Hold.ModifyProperty(true);
                }
                else
                {
                    _Hold.ModifyProperty(false);
                }
            }
            else if (iMixEffectAvatar == (int)MixEffectAvatar.eFillPane)
            {
                // In fill pane mode only these three flags decide the aggregate, matching the
                // three slots used for Type in the same mode.
                if (opacityPathHold == true && setupPathHold == true && matFillColorPathHold == true)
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
        /// Maps each Path member to its EncodedPath counterpart so that several Type values can be
        /// combined with bitwise AND in UpdateeDPMKeyerPathType.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                case (int)Path.eLuma:
                    return (int)EncodedPath.eLumaEncoded;
                case (int)Path.eChroma:
                    return (int)EncodedPath.eChromaEncoded;
                case (int)Path.eLinear:
                    return (int)EncodedPath.eLinearEncoded;
                case (int)Path.eAll:
                    return (int)EncodedPath.eAllEncoded;
                // Unknown input maps to 0, which forces the combined AND to 0 and so dominates the
                // whole result.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of EncodeBinary, applied to the ANDed value; only exact matches of the four
        /// encoded members are translated back.
        /// </summary>
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case (int)EncodedPath.eLumaEncoded:
                    return (int)Path.eLuma;
                case (int)EncodedPath.eChromaEncoded:
                    return (int)Path.eChroma;
                case (int)EncodedPath.eLinearEncoded:
                    return (int)Path.eLinear;
                case (int)EncodedPath.eAllEncoded:
                    return (int)Path.eAll;
                // Any combined value that is not exactly one encoded member, such as the AND of
                // two different paths, collapses to 0.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds the VideoProc child. Unlike the other keyer pane children, its DID uses the flat
        /// panel sub-menu offset and a my-mix-effect panel offset.
        /// </summary>
        public void CreateVideoProc()
        {
            string keyName = null;

            // The first term is cast to long, so the sum is computed in long and cannot overflow
            // int here. For instance, an offset of 1000 plus a DID of 5 plus 0 gives 1005.
            long key_l = ((long)E_FlatPanelSubMenuOffset.eVideoProcPaneOffset + (int)this.DID + (int)E_MyMixEffectPanelOffset.eMyMixEffectPanelVideoProcOffset);
            // Enum.Parse on a numeric string returns that value even when E_DID has no member with
            // that name, and throws OverflowException if the value is outside E_DID's underlying
            // range.
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}VideoProc", Name);

            _videoProcPath = new VideoProc(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Builds both keyer wipe children; the second differs from the first only by
        /// eKeyerPanePositionOffset in its DID and by the KeyerWipe2 suffix in its name.
        /// </summary>
        public void CreateKeyerWipe()
        {
            string keyName = null;

            // No panel offset is added here, so the first keyer wipe sits directly at the keyer
            // pane offset plus this object's DID.
            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}KeyerWipe", Name);
            _keyerWipePath = new KeyerWipe(keyName, did_l);
            keyName = null;

            // key_l and did_l are reused for the second child; the position offset is the only
            // change from the first DID.
            key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePositionOffset);
            did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}KeyerWipe2", Name);
            _keyerWipe2Path = new KeyerWipe(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Same pattern as the other keyer pane children: keyer pane offset plus DID plus a
        /// per-child panel offset, parsed into E_DID.
        /// </summary>
        public void CreateBoxGen()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPaneBoxgenOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}BoxGen", Name);

            _boxGenPath = new BoxGen(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Opacity is one of the three children used in fill pane mode by both Update methods.
        /// </summary>
        public void CreateOpacity()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPaneOpacityOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}Opacity", Name);

            _opacityPath = new Opacity(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Setup is one of the three children used in fill pane mode by both Update methods.
        /// </summary>
        public void CreateSetup()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPaneSetupOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}Setup", Name);

            _setupPath = new Setup(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Uses eKeyerPanePtnOffset, the same panel offset that CreatePstPtnWash adds to a
        /// different base.
        /// </summary>
        public void CreatePstPtnSize()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePtnOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}PstPtnSize", Name);

            _pstPtnSizePath = new PstPtnSize(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Uses eKeyerPanePtnBorderOffset, the same panel offset CreateMatFillColor adds when
        /// building its second entry.
        /// </summary>
        public void CreatePstPtnBorder()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePtnBorderOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}PstPtnBorder", Name);

            _pstPtnBorderPath = new PstPtnBorder(keyName, did_l);
            keyName = null;
        }
        
        /// <summary>
        /// Calling this again replaces _shadowPath; the cached Type and Hold properties keep
        /// pointing at the previous object until the Assign methods run again.
        /// </summary>
        public void CreateShadow()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPaneShadowOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}Shadow", Name);

            _shadowPath = new Shadow(keyName, did_l);
            keyName = null;
        }
                        
        /// <summary>
        /// Same DID pattern as the other keyer pane children, with the glow panel offset.
        /// </summary>
        public void CreateGlow()
        {
            string keyName = null;

            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPaneGlowOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}Glow", Name);

            _glowPath = new Glow(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Appends two entries; calling it more than once adds further pairs while index 0 stays
        /// the first force entry.
        /// </summary>
        public void CreateMaskSetup()
        {
            string keyName = null;

            // The force DID uses a video proc matte offset plus DID, with no panel offset.
            long key_l = ((long)E_VideoProcAMFVAMatteOffset.eMaskSetupForceOffset + (int)this.DID);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            // The inhibit DID adds eKeyerPanePositionOffset on top of a separate inhibit base
            // offset.
            long inhibitKey_l = ((long)E_VideoProcAMFVAMatteOffset.eMaskSetupInhibitOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePositionOffset);
            E_DID inhibitDid_l = (E_DID)System.Enum.Parse(typeof(E_DID), inhibitKey_l.ToString());

            // Create Mask Setup Force
            keyName = string.Format("{0}MaskSetupForce", Name);
            // Added first so it becomes index 0, the entry watched and aggregated by this class.
            _maskSetupPath.Add(new MaskSetup(keyName, did_l));
            keyName = null;

            // Create Mask Setup Inhibit
            keyName = string.Format("{0}MaskSetupInhibit", Name);
            _maskSetupPath.Add(new MaskSetup(keyName, inhibitDid_l));
            keyName = null;
        }

        /// <summary>
        /// Appends three Chroma entries in the order base, CK primary, CK secondary, each with its
        /// own DID derived from a different base offset.
        /// </summary>
        public void CreateChroma()
        {
            string keyName = null;

            // Base chroma DID: keyer pane offset plus DID plus the chroma panel offset; this entry
            // ends up at index 0.
            long key_l = ((long)E_FlatPanelColumnOffset.eKeyerPaneOffset + (int)DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPaneChromaOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            // Primary CK DID uses its own base offset plus DID, with no panel offset.
            long chromaCkPrimaryKey_l = ((long)E_FlatPanelKeyerPaneOffset.eChromaCKPrimaryOffset + (int)this.DID);
            E_DID chromaCkPrimaryDid_l = (E_DID)System.Enum.Parse(typeof(E_DID), chromaCkPrimaryKey_l.ToString());
            // Secondary CK DID adds eKeyerPanePositionOffset to its own base offset plus DID.
            long chromaCkSecondaryKey_l = ((long)E_FlatPanelKeyerPaneOffset.eChromaCKSecondaryOffset + (int)DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePositionOffset);
            E_DID chromaCkSecondaryDid_l = (E_DID)System.Enum.Parse(typeof(E_DID), chromaCkSecondaryKey_l.ToString());

            // Create Chroma
            keyName = string.Format("{0}Chroma", Name);
            // Added first so it is the entry at index 0 that the Assign and Update methods read.
            _chromaPath.Add(new Chroma(keyName, did_l));
            keyName = null;

            // Create Chroma CK Primary
            keyName = string.Format("{0}ChromaCKPrimary", Name);
            _chromaPath.Add(new Chroma(keyName, chromaCkPrimaryDid_l));
            keyName = null;

            // Create Chroma CK Secondary
            keyName = string.Format("{0}ChromaCKSecondary", Name);
            _chromaPath.Add(new Chroma(keyName, chromaCkSecondaryDid_l));
            keyName = null;
        }

        /// <summary>
        /// Its base offset comes from a different enum than the other pattern children, with
        /// eKeyerPanePtnOffset added on top.
        /// </summary>
        public void CreatePstPtnWash()
        {
            string keyName = null;

            // The same parse and range rules as in CreateVideoProc apply to this sum.
            long key_l = ((long)E_Lite1RMEFlatPanelKeyerPaneOffset.ePstPtnWashOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePtnOffset);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}PstPtnWash", Name);

            _pstPtnWashPath = new PstPtnWash(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Appends two MatFillColor entries; the base entry at index 0 is the one used in both pane
        /// modes.
        /// </summary>
        public void CreateMatFillColor()
        {
            string keyName = null;

            // Base DID is the fill offset plus DID alone.
            long key_l = ((long)E_MyMixEffectOffset.eMyMixEffectFillOffset + (int)this.DID);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            // The second DID adds eKeyerPanePtnBorderOffset to the same fill offset; it is stored
            // in inhibitDid_l although the entry is named as the wash entry.
            long inhibitKey_l = ((long)E_MyMixEffectOffset.eMyMixEffectFillOffset + (int)this.DID + (int)E_MixEffectKeyerPanelOffset.eKeyerPanePtnBorderOffset);
            E_DID inhibitDid_l = (E_DID)System.Enum.Parse(typeof(E_DID), inhibitKey_l.ToString());

            // Create Mat Fill Color Base
            keyName = string.Format("{0}MatFillColorBase", Name);
            _matFillColorPath.Add(new MatFillColor(keyName, did_l));
            keyName = null;

            // Create Mat Fill Color Wash
            keyName = string.Format("{0}MatFillColorWash", Name);
            // Index 1; never cached or aggregated by this class.
            _matFillColorPath.Add(new MatFillColor(keyName, inhibitDid_l));
            keyName = null;
        }

        /// <summary>
        /// DID is its base offset plus DID with no panel offset.
        /// </summary>
        public void CreateMatFillWash()
        {
            string keyName = null;

            // The same parse and range rules as in CreateVideoProc apply to this sum.
            long key_l = ((long)E_Lite1RMEFlatPanelKeyerPaneOffset.eMatFillWashOffset + (int)this.DID);
            E_DID did_l = (E_DID)System.Enum.Parse(typeof(E_DID), key_l.ToString());
            keyName = string.Format("{0}MatFillWash", Name);

            _matFillWashPath = new MatFillWash(keyName, did_l);
            keyName = null;
        }

        /// <summary>
        /// Toggles the flag and returns the new value; a null Property converts to false, so the
        /// first toggle from an unset flag returns true.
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
        /// Sets the flag directly without reading it first.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }

        /// <summary>
        /// Child device whose State parameters are exposed as Type, Hold, Tension, Continuity and
        /// Bias; the parent reads only Type and Hold. The same layout repeats in every nested class
        /// below.
        /// </summary>
        public class VideoProc : DeviceBase
        {
            #region Property Wrappers

            /// <summary>
            /// Local to this child and separate from the parent's IsChecked; it never reaches the
            /// device State.
            /// </summary>
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            /// <summary>
            /// The base constructor receives the DID computed by the parent's Create method; the
            /// flag starts false.
            /// </summary>
            public VideoProc(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            /// <summary>
            /// Type is parameter 1 and Hold is parameter 2, even though Hold is declared after the
            /// other three.
            /// </summary>
            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            /// <summary>
            /// Tension, Continuity and Bias map to parameters 3, 4 and 5 and are not used by the
            /// parent's aggregation.
            /// </summary>
            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            /// <summary>
            /// Read by UpdateeDPMKeyerPathHold through Convert.ToBoolean, so an unset value counts
            /// as false.
            /// </summary>
            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

            /// <summary>
            /// Toggles and returns the new state, like the parent's ChangeIsChecked.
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
            /// Direct setter; the parent has no code that keeps child flags and its own flag in
            /// step.
            /// </summary>
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
        }

        /// <summary>
        /// Used twice by the parent, for the keyer wipe and the second keyer wipe, with DIDs that
        /// differ only by the position offset.
        /// </summary>
        public class KeyerWipe : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public KeyerWipe(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Box generator child; same parameter layout as VideoProc, and only its Type and Hold feed
        /// the keyer pane aggregate.
        /// </summary>
        public class BoxGen : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public BoxGen(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Used for both mask setup entries; only the force entry at index 0 is watched and
        /// aggregated.
        /// </summary>
        public class MaskSetup : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public MaskSetup(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Opacity child; its Type and Hold count in both keyer pane and fill pane aggregation.
        /// </summary>
        public class Opacity : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public Opacity(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Setup child; like Opacity, it counts in both pane modes.
        /// </summary>
        public class Setup : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public Setup(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Used for all three chroma entries; only the base chroma at index 0 is watched and
        /// aggregated.
        /// </summary>
        public class Chroma : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public Chroma(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Pattern size child; counts only in keyer pane aggregation.
        /// </summary>
        public class PstPtnSize : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public PstPtnSize(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Pattern border child; counts only in keyer pane aggregation.
        /// </summary>
        public class PstPtnBorder : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public PstPtnBorder(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Pattern wash child; counts only in keyer pane aggregation.
        /// </summary>
        public class PstPtnWash : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            /// <summary>
            /// Same constructor behaviour as the other children, written on one line.
            /// </summary>
            public PstPtnWash(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Used for the base and wash mat fill color entries; the base entry counts in both pane
        /// modes, and the wash entry is not aggregated.
        /// </summary>
        public class MatFillColor : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public MatFillColor(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Mat fill wash child; counts only in keyer pane aggregation, unlike the base mat fill
        /// color entry.
        /// </summary>
        public class MatFillWash : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public MatFillWash(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Shadow child; counts only in keyer pane aggregation.
        /// </summary>
        public class Shadow : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public Shadow(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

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
        /// Glow child; counts only in keyer pane aggregation.
        /// </summary>
        public class Glow : DeviceBase
        {
            #region Property Wrappers

            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1))); // Private IsChecked Property

            #endregion

            public Glow(string Name, E_DID DID)
             : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties

            public IProperty Type
            {
                get { return State[E_PID.eParam1]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.eParam3]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.eParam4]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.eParam5]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.eParam2]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            #endregion

            /// <summary>
            /// Same toggle rule as the other children: a null Property counts as false, so the
            /// first call sets true and returns true.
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
