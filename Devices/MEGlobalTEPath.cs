/*
 * Groups twelve keyframe path child devices, each a DeviceBase with its own derived device ID, and
 * folds their per-path Type and Hold values into two aggregate properties on the parent. The
 * constructor builds every child through its CreateX method and clears IsChecked. Callers then use
 * the Assign methods to subscribe to each child's Type and Hold property, and the Unassign methods
 * to detach. When any child's Type changes, the parent Type becomes the shared type code 1 to 4 if
 * all twelve agree, else 0; when any Hold changes, the parent Hold becomes true only if all twelve
 * hold. Each parent and child also keeps a local IsChecked flag that lives outside State.
 */
using System;
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    /// <summary>
    /// This class contains the keyframe path devices of the global transform effect. 
    /// </summary>
    public class MEGlobalTEPath : DeviceBase
    {
        #region Fields
        /// <summary>
        /// Child path devices, one per keyframed parameter; each is set only by its matching
        /// CreateX method, which the constructor calls, so all twelve are non-null once
        /// construction finishes.
        /// </summary>
        protected PostXform2DPM _postXformPath2DPM;
        protected Locate _locatePath;
        protected Rotate _rotatePath;
        protected SourceSpinX _sourceSpinXPath;
        protected SourceSpinY _sourceSpinYPath;
        protected SourceSpinZ _sourceSpinZPath;
        protected TargetSpinX _targetSpinXPath;
        protected TargetSpinY _targetSpinYPath;
        protected TargetSpinZ _targetSpinZPath;
        protected Aspect _aspectPath;
        protected Persp _perspPath;
        protected PostXform _postXformPath;
        /// <summary>
        /// Cached Type properties of the children, captured by
        /// AssignTypePropertyChangedEventHandler; they stay null until that method runs, and the
        /// Unassign method detaches from these cached objects rather than re-reading the children.
        /// </summary>
        private DeviceProperty dpLocatePathType;
        private DeviceProperty dpRotatePathType;
        private DeviceProperty dpSourceSpinXPathType;
        private DeviceProperty dpSourceSpinYPathType;
        private DeviceProperty dpSourceSpinZPathType;
        private DeviceProperty dpTargetSpinXPathType;
        private DeviceProperty dpTargetSpinYPathType;
        private DeviceProperty dpTargetSpinZPathType;
        private DeviceProperty dpAspectPathType;
        private DeviceProperty dpPerspPathType;
        private DeviceProperty dpPostXformPathType;
        private DeviceProperty dpPostXformPath2DPMType;
        /// <summary>
        /// Cached Hold properties of the children, filled by AssignHoldPropertyChangedEventHandler
        /// and used by UnassignHoldPropertyChangedEventHandler to remove the same handler from the
        /// same objects it was added to.
        /// </summary>
        private DeviceProperty dpLocatePathHold;
        private DeviceProperty dpRotatePathHold;
        private DeviceProperty dpSourceSpinXPathHold;
        private DeviceProperty dpSourceSpinYPathHold;
        private DeviceProperty dpSourceSpinZPathHold;
        private DeviceProperty dpTargetSpinXPathHold;
        private DeviceProperty dpTargetSpinYPathHold;
        private DeviceProperty dpTargetSpinZPathHold;
        private DeviceProperty dpAspectPathHold;
        private DeviceProperty dpPerspPathHold;
        private DeviceProperty dpPostXformPathHold;
        private DeviceProperty dpPostXformPath2DPMHold;
        #endregion

        #region Properties

        /// <summary>
        /// Exposes the twelfth child, whose device ID is built from a different base than the other
        /// eleven and which takes part in both the Type and Hold aggregates like the rest.
        /// </summary>
        public PostXform2DPM PostXformPath2DPM
        {
            get
            {
                return _postXformPath2DPM;
            }
        }

        /// <summary>Gets Locate.</summary>
        public Locate LocatePath
        {
            get
            {
                return _locatePath;
            }
        }

        /// <summary>Gets Rotate.</summary>
        public Rotate RotatePath
        {
            get
            {
                return _rotatePath;
            }
        }

        /// <summary>Gets SourceSpinX.</summary>
        public SourceSpinX SourceSpinXPath
        {
            get
            {
                return _sourceSpinXPath;
            }
        }

        /// <summary>Gets SourceSpinY.</summary>
        public SourceSpinY SourceSpinYPath
        {
            get
            {
                return _sourceSpinYPath;
            }
        }

        /// <summary>Gets SourceSpinZ.</summary>
        public SourceSpinZ SourceSpinZPath
        {
            get
            {
                return _sourceSpinZPath;
            }
        }

        /// <summary>Gets TargetSpinX.</summary>
        public TargetSpinX TargetSpinXPath
        {
            get
            {
                return _targetSpinXPath;
            }
        }

        /// <summary>Gets TargetSpinY.</summary>
        public TargetSpinY TargetSpinYPath
        {
            get
            {
                return _targetSpinYPath;
            }
        }

        /// <summary>Gets TargetSpinZ.</summary>
        public TargetSpinZ TargetSpinZPath
        {
            get
            {
                return _targetSpinZPath;
            }
        }

        /// <summary>Gets Aspect.</summary>
        public Aspect AspectPath
        {
            get
            {
                return _aspectPath;
            }
        }

        /// <summary>Gets Persp.</summary>
        public Persp PerspPath
        {
            get
            {
                return _perspPath;
            }
        }

        /// <summary>Gets PostXform.</summary>
        public PostXform PostXformPath
        {
            get
            {
                return _postXformPath;
            }
        }

        /// <summary>Gets Type.</summary>
        public IProperty Type
        {
            // Returns the aggregate keyframe type computed by UpdateMEGlobalTEPathType, not a
            // value read from State; it only reflects the children after an update has run, either
            // directly or through a Type change event.
            get
            {
                return _Type;
            }
        }

        /// <summary>Gets Hold.</summary>
        public IProperty Hold
        {
            // Returns the aggregate hold flag written by UpdateMEGlobalTEPathHold; like Type it is
            // stale until an update runs.
            get
            {
                return _Hold;
            }
        }

        /// <summary>Gets IsChecked.</summary>
        public IProperty IsChecked
        {
            // Local selection flag of the parent, independent of the children's own IsChecked
            // flags; nothing shown copies one into the other.
            get
            {
                return _IsChecked;
            }
        }
        #endregion
        #region Class Members

        /// <summary>
        /// Standalone property that holds the combined type; UpdateMEGlobalTEPathType is its only
        /// writer in this class.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", (E_SuiteIDType)(-1));
        /// <summary>
        /// Standalone property that holds the combined hold flag; UpdateMEGlobalTEPathHold is its
        /// only writer in this class.
        /// </summary>
        protected DeviceProperty _Hold = new DeviceProperty("Hold", (E_SuiteIDType)(-1));
        /// <summary>
        /// Standalone flag toggled by ChangeIsChecked and set by SetIsChecked; field initializers
        /// run before the constructor body, so it already exists when the constructor clears it.
        /// </summary>
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
        

        #endregion

        #region Constructor code

        /// <summary>
        /// The base constructor runs first, so Name and DID are available to every CreateX call
        /// that derives the child names and device IDs from them.
        /// </summary>
        public MEGlobalTEPath(string Name, E_DID DID)
            : base(Name, DID)
        {
            // Each CreateX call replaces one child field; all twelve must run before any Assign or
            // Update method, because those read every child without null checks.
            CreateLocate();
            CreateRotate();
            CreateSourceSpinX();
            CreateSourceSpinY();
            CreateSourceSpinZ();
            CreateTargetSpinX();
            CreateTargetSpinY();
            CreateTargetSpinZ();
            CreateAspect();
            CreatePersp();
            CreatePostXform();
            CreatePostXform2DPM();
            // Starts the parent unselected; the aggregate Type and Hold are not computed here, so
            // they keep their initial contents until the first update.
            _IsChecked.ModifyProperty(false);
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Subscribes OnTypePathChanged to the Type property of every child, so a change on any one
        /// path recomputes the aggregate type over all twelve.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            // The as cast yields null when a child's Type is not a DeviceProperty, and the later
            // += on that null field would throw NullReferenceException.
            dpLocatePathType = _locatePath.Type as DeviceProperty;
            dpRotatePathType = _rotatePath.Type as DeviceProperty;
            dpSourceSpinXPathType = _sourceSpinXPath.Type as DeviceProperty;
            dpSourceSpinYPathType = _sourceSpinYPath.Type as DeviceProperty;
            dpSourceSpinZPathType = _sourceSpinZPath.Type as DeviceProperty;
            dpTargetSpinXPathType = _targetSpinXPath.Type as DeviceProperty;
            dpTargetSpinYPathType = _targetSpinYPath.Type as DeviceProperty;
            dpTargetSpinZPathType = _targetSpinZPath.Type as DeviceProperty;
            dpAspectPathType = _aspectPath.Type as DeviceProperty;
            dpPerspPathType = _perspPath.Type as DeviceProperty;
            dpPostXformPathType = _postXformPath.Type as DeviceProperty;
            dpPostXformPath2DPMType = _postXformPath2DPM.Type as DeviceProperty;
            // Event subscriptions stack: calling this method twice adds the handler twice, so each
            // change then recomputes twice, and one Unassign call removes only one of the two.
            dpLocatePathType.PropertyChanged += OnTypePathChanged;
            dpRotatePathType.PropertyChanged += OnTypePathChanged;
            dpSourceSpinXPathType.PropertyChanged += OnTypePathChanged;
            dpSourceSpinYPathType.PropertyChanged += OnTypePathChanged;
            dpSourceSpinZPathType.PropertyChanged += OnTypePathChanged;
            dpTargetSpinXPathType.PropertyChanged += OnTypePathChanged;
            dpTargetSpinYPathType.PropertyChanged += OnTypePathChanged;
            dpTargetSpinZPathType.PropertyChanged += OnTypePathChanged;
            dpAspectPathType.PropertyChanged += OnTypePathChanged;
            dpPerspPathType.PropertyChanged += OnTypePathChanged;
            dpPostXformPathType.PropertyChanged += OnTypePathChanged;
            dpPostXformPath2DPMType.PropertyChanged += OnTypePathChanged;
        }

        /// <summary>
        /// Subscribes OnHoldPathChanged to the Hold property of every child; it captures the
        /// properties present now, so a child replaced later by a CreateX call keeps no handler.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            // Same cast rule as for Type: a Hold that is not a DeviceProperty leaves a null field
            // and the subscription step below throws.
            dpLocatePathHold = _locatePath.Hold as DeviceProperty;
            dpRotatePathHold = _rotatePath.Hold as DeviceProperty;
            dpSourceSpinXPathHold = _sourceSpinXPath.Hold as DeviceProperty;
            dpSourceSpinYPathHold = _sourceSpinYPath.Hold as DeviceProperty;
            dpSourceSpinZPathHold = _sourceSpinZPath.Hold as DeviceProperty;
            dpTargetSpinXPathHold = _targetSpinXPath.Hold as DeviceProperty;
            dpTargetSpinYPathHold = _targetSpinYPath.Hold as DeviceProperty;
            dpTargetSpinZPathHold = _targetSpinZPath.Hold as DeviceProperty;
            dpAspectPathHold = _aspectPath.Hold as DeviceProperty;
            dpPerspPathHold = _perspPath.Hold as DeviceProperty;
            dpPostXformPathHold = _postXformPath.Hold as DeviceProperty;
            dpPostXformPath2DPMHold = _postXformPath2DPM.Hold as DeviceProperty;
            // From here each captured Hold property raises OnHoldPathChanged, which recomputes the
            // aggregate hold from all twelve current values.
            dpLocatePathHold.PropertyChanged += OnHoldPathChanged;
            dpRotatePathHold.PropertyChanged += OnHoldPathChanged;
            dpSourceSpinXPathHold.PropertyChanged += OnHoldPathChanged;
            dpSourceSpinYPathHold.PropertyChanged += OnHoldPathChanged;
            dpSourceSpinZPathHold.PropertyChanged += OnHoldPathChanged;
            dpTargetSpinXPathHold.PropertyChanged += OnHoldPathChanged;
            dpTargetSpinYPathHold.PropertyChanged += OnHoldPathChanged;
            dpTargetSpinZPathHold.PropertyChanged += OnHoldPathChanged;
            dpAspectPathHold.PropertyChanged += OnHoldPathChanged;
            dpPerspPathHold.PropertyChanged += OnHoldPathChanged;
            dpPostXformPathHold.PropertyChanged += OnHoldPathChanged;
            dpPostXformPath2DPMHold.PropertyChanged += OnHoldPathChanged;
        }
        
        /// <summary>
        /// Requires AssignTypePropertyChangedEventHandler to have run first; otherwise the cached
        /// fields are null and the first -= throws NullReferenceException.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            dpLocatePathType.PropertyChanged -= OnTypePathChanged;
            dpRotatePathType.PropertyChanged -= OnTypePathChanged;
            dpSourceSpinXPathType.PropertyChanged -= OnTypePathChanged;
            dpSourceSpinYPathType.PropertyChanged -= OnTypePathChanged;
            dpSourceSpinZPathType.PropertyChanged -= OnTypePathChanged;
            dpTargetSpinXPathType.PropertyChanged -= OnTypePathChanged;
            dpTargetSpinYPathType.PropertyChanged -= OnTypePathChanged;
            dpTargetSpinZPathType.PropertyChanged -= OnTypePathChanged;
            dpAspectPathType.PropertyChanged -= OnTypePathChanged;
            dpPerspPathType.PropertyChanged -= OnTypePathChanged;
            dpPostXformPathType.PropertyChanged -= OnTypePathChanged;
            dpPostXformPath2DPMType.PropertyChanged -= OnTypePathChanged;
        }

        /// <summary>
        /// Requires AssignHoldPropertyChangedEventHandler to have run first, for the same reason;
        /// removing a handler that is not attached has no effect on a non-null field.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpLocatePathHold.PropertyChanged -= OnHoldPathChanged;
            dpRotatePathHold.PropertyChanged -= OnHoldPathChanged;
            dpSourceSpinXPathHold.PropertyChanged -= OnHoldPathChanged;
            dpSourceSpinYPathHold.PropertyChanged -= OnHoldPathChanged;
            dpSourceSpinZPathHold.PropertyChanged -= OnHoldPathChanged;
            dpTargetSpinXPathHold.PropertyChanged -= OnHoldPathChanged;
            dpTargetSpinYPathHold.PropertyChanged -= OnHoldPathChanged;
            dpTargetSpinZPathHold.PropertyChanged -= OnHoldPathChanged;
            dpAspectPathHold.PropertyChanged -= OnHoldPathChanged;
            dpPerspPathHold.PropertyChanged -= OnHoldPathChanged;
            dpPostXformPathHold.PropertyChanged -= OnHoldPathChanged;
            dpPostXformPath2DPMHold.PropertyChanged -= OnHoldPathChanged;
        }

        /// <summary>
        /// Toggles the parent's IsChecked and returns the new value, for example false becomes true
        /// and true is returned.
        /// </summary>
        public bool ChangeIsChecked()
        {
            // Convert.ToBoolean turns a null Property into false, so an unset flag toggles to
            // true; a value that cannot convert throws here.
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
        /// Overwrites the parent flag directly without reading its previous value.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
        
        #endregion

        #region Private Methods
        
        /// <summary>
        /// Ignores which child raised the event and what changed; it always recomputes the
        /// aggregate from all twelve children.
        /// </summary>
        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Exceptions from the update, such as a Type value that Convert.ToInt32 cannot
            // convert, are logged and not rethrown, so the change that raised the event still
            // completes and the aggregate keeps its previous value.
            try
            {
                UpdateMEGlobalTEPathType();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as the type handler, but recomputes the aggregate hold flag.
        /// </summary>
        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Any failure here, for example a Hold value Convert.ToBoolean cannot handle, is
                // caught below and logged, leaving the aggregate Hold unchanged.
                UpdateMEGlobalTEPathHold();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        
        /// <summary>
        /// Public so callers can refresh the aggregate without an event; called directly it is not
        /// wrapped in the try/catch the handlers use, so conversion errors reach the caller.
        /// </summary>
        public void UpdateMEGlobalTEPathType()
        {
            // This method will update the final type of keyframing
            int locatePath = EncodeBinary(Convert.ToInt32(_locatePath.Type.Property));
            // Each child Type is converted to int and mapped to a single bit by EncodeBinary;
            // Convert.ToInt32 of a null Property gives 0, which maps to 0.
            int rotatePath = EncodeBinary(Convert.ToInt32(_rotatePath.Type.Property));
            int sourceSpinXPath = EncodeBinary(Convert.ToInt32(_sourceSpinXPath.Type.Property));
            int sourceSpinYPath = EncodeBinary(Convert.ToInt32(_sourceSpinYPath.Type.Property));
            int sourceSpinZPath = EncodeBinary(Convert.ToInt32(_sourceSpinZPath.Type.Property));
            int targetSpinXPath = EncodeBinary(Convert.ToInt32(_targetSpinXPath.Type.Property));
            int targetSpinYPath = EncodeBinary(Convert.ToInt32(_targetSpinYPath.Type.Property));
            int targetSpinZPath = EncodeBinary(Convert.ToInt32(_targetSpinZPath.Type.Property));
            int aspectPath = EncodeBinary(Convert.ToInt32(_aspectPath.Type.Property));
            int perspPath = EncodeBinary(Convert.ToInt32(_perspPath.Type.Property));
            int postXformPath = EncodeBinary(Convert.ToInt32(_postXformPath.Type.Property));
            int postXformPath2DPM = EncodeBinary(Convert.ToInt32(_postXformPath2DPM.Type.Property));
            
            // ANDing single-bit values keeps a bit only when every operand carries the same bit.
            // Example: all twelve types are 3, each encodes to 4, the AND is 4; Locate 2 and the
            // rest 3 gives 2 & 4 = 0; any type outside 1 to 4 encodes to 0 and forces 0.
            int typeValue = locatePath & rotatePath & sourceSpinXPath & sourceSpinYPath & sourceSpinZPath & targetSpinXPath & targetSpinYPath & targetSpinZPath & aspectPath & perspPath & postXformPath & postXformPath2DPM;
            
            // DecodeBinary turns the surviving bit back into its type code, so 4 becomes 3, and 0
            // (disagreement or an unknown type) stays 0.
            _Type.ModifyProperty(DecodeBinary(typeValue));
        }
        
        /// <summary>
        /// Public like the type update, and likewise unprotected when called outside the event
        /// handler.
        /// </summary>
        public void UpdateMEGlobalTEPathHold()
        {
            // This method will update the final hold state of keyframing
            bool locatePath = Convert.ToBoolean(_locatePath.Hold.Property);
            // Convert.ToBoolean maps a null Hold value to false, so a child without a Hold value
            // makes the aggregate false.
            bool rotatePath = Convert.ToBoolean(_rotatePath.Hold.Property);
            bool sourceSpinXPath = Convert.ToBoolean(_sourceSpinXPath.Hold.Property);
            bool sourceSpinYPath = Convert.ToBoolean(_sourceSpinYPath.Hold.Property);
            bool sourceSpinZPath = Convert.ToBoolean(_sourceSpinZPath.Hold.Property);
            bool targetSpinXPath = Convert.ToBoolean(_targetSpinXPath.Hold.Property);
            bool targetSpinYPath = Convert.ToBoolean(_targetSpinYPath.Hold.Property);
            bool targetSpinZPath = Convert.ToBoolean(_targetSpinZPath.Hold.Property);
            bool aspectPath = Convert.ToBoolean(_aspectPath.Hold.Property);
            bool perspPath = Convert.ToBoolean(_perspPath.Hold.Property);
            bool postXformPath = Convert.ToBoolean(_postXformPath.Hold.Property);
            bool postXformPath2DPM = Convert.ToBoolean(_postXformPath2DPM.Hold.Property);

            // The nested checks amount to a logical AND of all twelve flags: only when every one
            // is true does the method set true and return early; any single false falls through to
            // the false assignment below.
            if(locatePath==true)
            {
                if(rotatePath==true)
                {
                    if(sourceSpinXPath==true)
                    {
                        if(sourceSpinYPath==true)
                        {
                            if(sourceSpinZPath==true)
                            {
                                if(targetSpinXPath==true)
                                {
                                    if(targetSpinYPath==true)
                                    {
                                        if(targetSpinZPath==true)
                                        {
                                            if(aspectPath==true)
                                            {
                                                if(perspPath==true)
                                                {
                                                    if (postXformPath == true)
                                                    {
                                                        if (postXformPath2DPM == true)
                                                        {
                                                            // The early return keeps the fall-through false
                                                            // assignment from overwriting this result.
                                                            _Hold.ModifyProperty(true);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Failure returns false
            _Hold.ModifyProperty(false);
        }

        /// <summary>
        /// Maps type codes 1, 2, 3 and 4 to the distinct bits 1, 2, 4 and 8, so that a bitwise AND
        /// of several codes is non-zero only when all of them are equal.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                // Codes 1 and 2 already are single bits and map to themselves.
                case 1:
                    return 1; 
                case 2:
                    return 2;
                case 3:
                    return 4;
                case 4:
                    return 8;
                // Zero, negative and any code above 4 map to 0, which makes the whole AND in
                // UpdateMEGlobalTEPathType become 0.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of EncodeBinary for the four single-bit values; combinations of bits, such as 6,
        /// never reach it from an AND of single bits, and any such value or 0 decodes to 0.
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
                // 0 is the result whenever the children disagree or any child has an unmapped
                // type.
                default:
                    return 0;
            }
        }

        #endregion

        #region Sub Class Locate

        /// <summary>
        /// Builds the Locate child named after the parent with a Locate suffix; its device ID is
        /// the base 0x55010000 plus the parent DID with no extra offset. Example: a parent DID of
        /// 0x20 gives 0x55010020.
        /// </summary>
        public void CreateLocate()
        {
            string LocateName;
            // The sum is formed in long; the other path children add a further 0x100 per path on
            // top of this same base.
            long iLocateDID = (long)0x55010000 + (int)DID;
            // Enum.Parse accepts the decimal string and returns the matching E_DID value; a string
            // outside the range of the enum's underlying type throws OverflowException.
            E_DID LocateDID = (E_DID)System.Enum.Parse(typeof(E_DID), iLocateDID.ToString()); 
            LocateName = String.Format("{0}Locate", Name);
            // Replaces any previous Locate child; handlers attached by the Assign methods stay on
            // the old child's properties.
            _locatePath = new Locate(LocateName, LocateDID);
            LocateName = null;
        }

        /// <summary>
        /// Path device for Locate. Type, Tension, Continuity, Bias and Hold are looked up in State
        /// by E_PID key on every access, so they always reflect the current State entries;
        /// IsChecked is kept locally.
        /// </summary>
        public class Locate : DeviceBase
        {
            #region Fields
            /// <summary>
            /// Local flag created with the same name and arguments as the parent's; it is not
            /// stored in State and is independent of the parent's IsChecked.
            /// </summary>
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                // Key 4006 is the entry the parent casts to DeviceProperty and subscribes to, so
                // this entry must be a DeviceProperty for AssignTypePropertyChangedEventHandler to
                // succeed.
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                // Key 4007 is the entry the parent reads for the hold aggregate and subscribes to
                // in AssignHoldPropertyChangedEventHandler.
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    // Returns the local flag rather than a State entry.
                    return _IsChecked;
                }
            }

            #endregion

            /// <summary>
            /// The base constructor receives the derived name and DID; the body only clears the
            /// local flag.
            /// </summary>
            public Locate(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            /// <summary>
            /// Flips the child's flag and returns the value it was set to; it has no effect on the
            /// parent's Type or Hold aggregates.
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
            /// Sets the child's flag directly; like ChangeIsChecked it raises no aggregate
            /// recomputation in this class.
            /// </summary>
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
        }

        #endregion
        #region Sub Class Rotate 

        
        /// <summary>
        /// Builds the Rotate child with device ID 0x55010000 + DID + 0x100. Example: a parent DID
        /// of 0x20 gives 0x55010120.
        /// </summary>
        public void CreateRotate()
        {
            string RotateName;
            // The 0x100 step between paths keeps each child's ID apart from its siblings as long
            // as the parent DID stays below 0x100.
            long iRotateDID = (long)0x55010000 + (int)DID + (long)0x00000100;
            E_DID RotateDID = (E_DID)System.Enum.Parse(typeof(E_DID), iRotateDID.ToString()); 
            RotateName = String.Format("{0}Rotate", Name);
            _rotatePath = new Rotate(RotateName, RotateDID);
            RotateName = null;
        }

        /// <summary>
        /// Same shape as Locate: five State-backed properties read by key on each access, and one
        /// local IsChecked flag.
        /// </summary>
        public class Rotate : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public Rotate(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Sub Class SourceSpinX 

        /// <summary>
        /// Builds the SourceSpinX child with device ID 0x55010000 + DID + 0x200; the name is the
        /// parent name followed by SourceSpinX.
        /// </summary>
        public void CreateSourceSpinX()
        {
            string SourceSpinXName;
            // Example: a parent DID of 0x05 gives 0x55010205.
            long iSourceSpinXDID = (long)0x55010000 + (int)DID + (long)0x00000200;
            E_DID SourceSpinXDID = (E_DID)System.Enum.Parse(typeof(E_DID), iSourceSpinXDID.ToString()); 
            SourceSpinXName = String.Format("{0}SourceSpinX", Name);
            _sourceSpinXPath = new SourceSpinX(SourceSpinXName, SourceSpinXDID);
            SourceSpinXName = null;
        }


        /// <summary>
        /// State-backed path device for SourceSpinX; its Type and Hold feed the parent aggregates
        /// once the Assign methods have run.
        /// </summary>
        public class SourceSpinX : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public SourceSpinX(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Sub Class SourceSpinY 

        /// <summary>
        /// Builds the SourceSpinY child with device ID 0x55010000 + DID + 0x300.
        /// </summary>
        public void CreateSourceSpinY()
        {
            string SourceSpinYName;
            // Example: a parent DID of 0x05 gives 0x55010305.
            long iSourceSpinYDID = (long)0x55010000 + (int)DID + (long)0x00000300;
            E_DID SourceSpinYDID = (E_DID)System.Enum.Parse(typeof(E_DID), iSourceSpinYDID.ToString()); 
            SourceSpinYName = String.Format("{0}SourceSpinY", Name);
            _sourceSpinYPath = new SourceSpinY(SourceSpinYName, SourceSpinYDID);
            SourceSpinYName = null;
        }

        /// <summary>
        /// Path device for SourceSpinY; Tension, Continuity and Bias are exposed for callers but do
        /// not enter either parent aggregate.
        /// </summary>
        public class SourceSpinY : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public SourceSpinY(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class SourceSpinZ

        /// <summary>
        /// Builds the SourceSpinZ child with device ID 0x55010000 + DID + 0x400.
        /// </summary>
        public void CreateSourceSpinZ()
        {
            string SourceSpinZName;
            // Example: a parent DID of 0x05 gives 0x55010405.
            long iSourceSpinZDID = (long)0x55010000 + (int)DID + (long)0x00000400;
            E_DID SourceSpinZDID = (E_DID)System.Enum.Parse(typeof(E_DID), iSourceSpinZDID.ToString()); 
            SourceSpinZName = String.Format("{0}SourceSpinZ", Name);
            _sourceSpinZPath = new SourceSpinZ(SourceSpinZName, SourceSpinZDID);
            SourceSpinZName = null;
        }

        /// <summary>
        /// Path device for SourceSpinZ; State is indexed on every getter call, so no value is
        /// cached in this class.
        /// </summary>
        public class SourceSpinZ : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public SourceSpinZ(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class TargetSpinX 

        /// <summary>
        /// Builds the TargetSpinX child with device ID 0x55010000 + DID + 0x500.
        /// </summary>
        public void CreateTargetSpinX()
        {
            string TargetSpinXName;
            // Example: a parent DID of 0x05 gives 0x55010505.
            long iTargetSpinXDID = (long)0x55010000 + (int)DID + (long)0x00000500;
            E_DID TargetSpinXDID = (E_DID)System.Enum.Parse(typeof(E_DID), iTargetSpinXDID.ToString()); 
            TargetSpinXName = String.Format("{0}TargetSpinX", Name);
            _targetSpinXPath = new TargetSpinX(TargetSpinXName, TargetSpinXDID);
            TargetSpinXName = null;
        }

        /// <summary>
        /// Path device for TargetSpinX; its Type entry must hold a value Convert.ToInt32 accepts,
        /// or the parent's type update fails and, inside the handler, is only logged.
        /// </summary>
        public class TargetSpinX : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public TargetSpinX(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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


        #endregion
        #region Class TargetSpinY

        /// <summary>
        /// Builds the TargetSpinY child with device ID 0x55010000 + DID + 0x600.
        /// </summary>
        public void CreateTargetSpinY()
        {
            string TargetSpinYName;
            // Example: a parent DID of 0x05 gives 0x55010605.
            long iTargetSpinYDID = (long)0x55010000 + (int)DID + (long)0x00000600;
            E_DID TargetSpinYDID = (E_DID)System.Enum.Parse(typeof(E_DID), iTargetSpinYDID.ToString()); 
            TargetSpinYName = String.Format("{0}TargetSpinY", Name);
            _targetSpinYPath = new TargetSpinY(TargetSpinYName, TargetSpinYDID);
            TargetSpinYName = null;
        }

        /// <summary>
        /// Path device for TargetSpinY; its Hold entry must hold a value Convert.ToBoolean accepts
        /// for the parent's hold update to succeed.
        /// </summary>
        public class TargetSpinY : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public TargetSpinY(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class TargetSpinZ 

        /// <summary>
        /// Builds the TargetSpinZ child with device ID 0x55010000 + DID + 0x700.
        /// </summary>
        public void CreateTargetSpinZ()
        {
            string TargetSpinZName;
            // Example: a parent DID of 0x05 gives 0x55010705.
            long iTargetSpinZDID = (long)0x55010000 + (int)DID + (long)0x00000700;
            E_DID TargetSpinZDID = (E_DID)System.Enum.Parse(typeof(E_DID), iTargetSpinZDID.ToString()); 
            TargetSpinZName = String.Format("{0}TargetSpinZ", Name);
            _targetSpinZPath = new TargetSpinZ(TargetSpinZName, TargetSpinZDID);
            TargetSpinZName = null;
        }

        /// <summary>
        /// Path device for TargetSpinZ, with the same five State keys as every other path child.
        /// </summary>
        public class TargetSpinZ : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public TargetSpinZ(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class Aspect

        /// <summary>
        /// Builds the Aspect child with device ID 0x55010000 + DID + 0x800.
        /// </summary>
        public void CreateAspect()
        {
            string AspectName;
            // Example: a parent DID of 0x05 gives 0x55010805.
            long Aspect = (long)0x55010000 + (int)DID + (long)0x00000800;
            E_DID AspectDID = (E_DID)System.Enum.Parse(typeof(E_DID), Aspect.ToString()); 
            AspectName = String.Format("{0}Aspect", Name);
            _aspectPath = new Aspect(AspectName, AspectDID);
            AspectName = null;
        }

        /// <summary>
        /// Path device for Aspect; like the others, toggling its IsChecked leaves the parent's flag
        /// untouched.
        /// </summary>
        public class Aspect : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public Aspect(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class Persp

        /// <summary>
        /// Builds the Persp child with device ID 0x55010000 + DID + 0x900.
        /// </summary>
        public void CreatePersp()
        {
            string PerspName;
            // Example: a parent DID of 0x05 gives 0x55010905.
            long Persp = (long)0x55010000 + (int)DID + (long)0x00000900;
            E_DID PerspDID = (E_DID)System.Enum.Parse(typeof(E_DID), Persp.ToString()); 
            PerspName = String.Format("{0}Persp", Name);
            _perspPath = new Persp(PerspName, PerspDID);
            PerspName = null;
        }

        /// <summary>
        /// Path device for Persp; it takes part in both aggregates with the same weight as every
        /// other child.
        /// </summary>
        public class Persp : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public Persp(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class PostXform

        /// <summary>
        /// Builds the PostXform child with device ID 0x55010000 + DID + 0xA00, the last of the
        /// evenly spaced offsets.
        /// </summary>
        public void CreatePostXform()
        {
            string PostXformName;
            // Example: a parent DID of 0x05 gives 0x55010A05.
            long PostXform = (long)0x55010000 + (int)DID + (long)0x00000A00;
            E_DID PostXformDID = (E_DID)System.Enum.Parse(typeof(E_DID), PostXform.ToString()); 
            PostXformName = String.Format("{0}PostXform", Name);
            _postXformPath = new PostXform(PostXformName, PostXformDID);
            PostXformName = null;
        }

        /// <summary>
        /// Path device for PostXform, kept separate from PostXform2DPM; both are required to agree
        /// in the Type aggregate and both must hold for the Hold aggregate.
        /// </summary>
        public class PostXform : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            public PostXform(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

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

        #endregion
        #region Class PostXform2DPM

        /// <summary>
        /// This method will create PostXform2DPM object. 
        /// </summary>
        public void CreatePostXform2DPM()
        {
            // Unlike the other eleven, this ID uses a negative long base and no per-path offset,
            // only the parent DID added to it.
            string PostXform2DPMName;
            // Example: a parent DID of 5 gives -1325400059 as a long before parsing.
            long PostXform2DPM = (long)-1325400064 + (int)DID;
            // Enum.Parse reads the leading minus sign, so the negative sum parses as long as the
            // enum's underlying type is signed and large enough; otherwise it throws
            // OverflowException.
            E_DID PostXform2DPMDID = (E_DID)System.Enum.Parse(typeof(E_DID), PostXform2DPM.ToString()); 
            PostXform2DPMName = String.Format("{0}PostXform2DPM", Name);
            _postXformPath2DPM = new PostXform2DPM(PostXform2DPMName, PostXform2DPMDID);
            PostXform2DPMName = null;
        }

        /// <summary>
        /// Path device for PostXform2DPM with the same State keys and local flag as the other
        /// children, so the parent treats it identically in both aggregates.
        /// </summary>
        public class PostXform2DPM : DeviceBase
        {
            #region Fields
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion
            #region Properties

            /// <summary>Type description.</summary>
            public IProperty Type
            {
                // Type entry read by the parent; values 1 to 4 keep the aggregate possible,
                // anything else forces the parent Type to 0.
                get
                {
                    return State[(E_PID)4006];
                }
            }

            /// <summary>Tension description.</summary>
            public IProperty Tension
            {
                get
                {
                    return State[(E_PID)4008];
                }
            }

            /// <summary>Continuity description.</summary>
            public IProperty Continuity
            {
                get
                {
                    return State[(E_PID)4009];
                }
            }

            /// <summary>Bias description.</summary>
            public IProperty Bias
            {
                get
                {
                    return State[(E_PID)4010];
                }
            }

            /// <summary>Hold description.</summary>
            public IProperty Hold
            {
                get
                {
                    // Hold entry read by the parent; a false or null value here alone makes the
                    // parent Hold false.
                    return State[(E_PID)4007];
                }
            }

            /// <summary>Gets IsChecked.</summary>
            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }

            #endregion

            /// <summary>
            /// Clears the local flag after the base constructor has registered the name and DID.
            /// </summary>
            public PostXform2DPM(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            /// <summary>
            /// Returns true when the flag was previously false or null, and false when it was true.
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
            /// Direct setter for the local flag, the counterpart to ChangeIsChecked when the caller
            /// already knows the target value.
            /// </summary>
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
        }

        #endregion
    }
}
