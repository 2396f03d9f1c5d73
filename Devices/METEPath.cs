/*
 * Groups 23 child parameter devices under one parent device and keeps three parent-level values:
 * an aggregate Type, an aggregate Hold and a local IsChecked flag. Each child is a DeviceBase
 * whose device id is worked out from the parent's id. The constructor builds every child through
 * its Create method. The caller then wires change notification with
 * AssignTypePropertyChangedEventHandler and AssignHoldPropertyChangedEventHandler, which cache
 * each child's Type and Hold property objects and subscribe handlers to them. A change to any
 * child's Type recomputes the parent Type as the type all children share, or 0 when they differ. A
 * change to any child's Hold recomputes the parent Hold as true only when every child is held. The
 * Unassign methods remove those subscriptions through the same cached objects, so they need the
 * Assign methods to have run first.
 */
using System;
using System.ComponentModel;
using LogNut;
using CplClient;
namespace Devices
{
	/// <summary>
	/// Name and DID come from the base class and are set before this constructor body runs. Every
	/// Create method uses them, Name for the child label and DID for the child id.
	/// </summary>
	public class METEPath : CplParameters.DeviceBase
	{
		#region Properties

		/// <summary>
		/// Each child field is filled once by its Create method from the constructor and then
		/// exposed read-only. The Assign methods cache properties of whatever object a field holds
		/// when they run, so replacing a child afterwards leaves the handlers on the old child.
		/// </summary>
		protected Locate _locatePath;
		public Locate LocatePath { get { return _locatePath; } }

		protected Rotate _rotatePath;
		public Rotate RotatePath { get { return _rotatePath; } }

		protected SourceSpinX _sourceSpinXPath;
		public SourceSpinX SourceSpinXPath { get { return _sourceSpinXPath; } }

		protected SourceSpinY _sourceSpinYPath;
		public SourceSpinY SourceSpinYPath { get { return _sourceSpinYPath; } }

		protected SourceSpinZ _sourceSpinZPath;
		public SourceSpinZ SourceSpinZPath { get { return _sourceSpinZPath; } }

		protected TargetSpinX _targetSpinXPath;
		public TargetSpinX TargetSpinXPath { get { return _targetSpinXPath; } }

		protected TargetSpinY _targetSpinYPath;
		public TargetSpinY TargetSpinYPath { get { return _targetSpinYPath; } }

		protected TargetSpinZ _targetSpinZPath;
		public TargetSpinZ TargetSpinZPath { get { return _targetSpinZPath; } }

		protected Skew _skewPath;
		public Skew SkewPath { get { return _skewPath; } }

		protected Aspect _aspectPath;
		public Aspect AspectPath { get { return _aspectPath; } }

        /// <summary>
        /// The 2DPM children take their ids from the 0xAF000000 address family, not the 0x54000000
        /// or 0x4D000000 families used by the others.
        /// </summary>
        protected Aspect2DPM _aspectPath2DPM;
        public Aspect2DPM AspectPath2DPM { get { return _aspectPath2DPM; } }

        protected Persp _perspPath;
		public Persp PerspPath { get { return _perspPath; } } 

		protected PostXform _postXformPath;
		public PostXform PostXformPath { get { return _postXformPath; } }

        protected Crop _cropPath;
        public Crop CropPath { get { return _cropPath; } } 

		protected PostXform2DPM _postXformPath2DPM;
		public PostXform2DPM PostXformPath2DPM { get { return _postXformPath2DPM; } }

        protected Crop2DPM _cropPath2DPM;
        public Crop2DPM CropPath2DPM { get { return _cropPath2DPM; } }

        /// <summary>
        /// The field is named _cornerPath but holds a CornerPin, built by CreateCornerPin.
        /// </summary>
        protected CornerPin _cornerPath;
        public CornerPin CornerPath { get { return _cornerPath; } }

        protected Interp _interpPath;
        public Interp InterpPath { get { return _interpPath; } }

        protected Shadow _shadowPath;
        public Shadow ShadowPath { get { return _shadowPath; } }

        protected Kurl _kurlPath;
        public Kurl KurlPath { get { return _kurlPath; } }

        protected SplitMirrors _splitMirrorsPath;
        public SplitMirrors SplitMirrorsPath { get { return _splitMirrorsPath; } }

		protected Border2DPM _borderPath2DPM;
		public Border2DPM BorderPath2DPM { get { return _borderPath2DPM; } }

		protected EdgePin2DPM _edgePinPath2DPM;
		public EdgePin2DPM EdgePinPath2DPM { get { return _edgePinPath2DPM; } }
		#endregion
		#region CPL Parameters

		/// <summary>
		/// Parent-level Type. Unlike a child's Type, which is fetched from State, this is a
		/// standalone DeviceProperty. In this class only UpdateMETEPathType writes it, with a value
		/// from 0 to 4, and nothing sets it before that method first runs.
		/// </summary>
		protected CplParameters.DeviceProperty _Type = new CplParameters.DeviceProperty("Type", (E_SuiteIDType)E_OptPID.ALL);

		/// <summary>
		/// Cached references to each child's Type property, filled by
		/// AssignTypePropertyChangedEventHandler and null until then.
		/// UnassignTypePropertyChangedEventHandler unsubscribes from exactly these cached objects,
		/// so they must still be the ones that were subscribed.
		/// </summary>
		private CplParameters.DeviceProperty dpLocatePathType;
		private CplParameters.DeviceProperty dpRotatePathType;
		private CplParameters.DeviceProperty dpSourceSpinXPathType;
		private CplParameters.DeviceProperty dpSourceSpinYPathType;
		private CplParameters.DeviceProperty dpSourceSpinZPathType;
		private CplParameters.DeviceProperty dpTargetSpinXPathType;
		private CplParameters.DeviceProperty dpTargetSpinYPathType;
		private CplParameters.DeviceProperty dpTargetSpinZPathType;
		private CplParameters.DeviceProperty dpAspectPathType;
		private CplParameters.DeviceProperty dpPerspPathType;
		private CplParameters.DeviceProperty dpPostXformPathType;
		private CplParameters.DeviceProperty dpSkewPathType;
		private CplParameters.DeviceProperty dpCropPathType;
		private CplParameters.DeviceProperty dpCornerPathType;
		private CplParameters.DeviceProperty dpInterpPathType;
		private CplParameters.DeviceProperty dpShadowPathType;
		private CplParameters.DeviceProperty dpKurlPathType;
		private CplParameters.DeviceProperty dpSplitMirrorsPathType;
		private CplParameters.DeviceProperty dpAspectPath2DPMType;
		private CplParameters.DeviceProperty dpPostXformPath2DPMType;
		private CplParameters.DeviceProperty dpCropPath2DPMType;
		private CplParameters.DeviceProperty dpBorderPath2DPMType;
		private CplParameters.DeviceProperty dpEdgePinPath2DPMType;

		/// <summary>
		/// Cached references to each child's Hold property, filled by
		/// AssignHoldPropertyChangedEventHandler. They are null until then, and
		/// UnassignHoldPropertyChangedEventHandler relies on them.
		/// </summary>
		private CplParameters.DeviceProperty dpLocatePathHold;
		private CplParameters.DeviceProperty dpRotatePathHold;
		private CplParameters.DeviceProperty dpSourceSpinXPathHold;
		private CplParameters.DeviceProperty dpSourceSpinYPathHold;
		private CplParameters.DeviceProperty dpSourceSpinZPathHold;
		private CplParameters.DeviceProperty dpTargetSpinXPathHold;
		private CplParameters.DeviceProperty dpTargetSpinYPathHold;
		private CplParameters.DeviceProperty dpTargetSpinZPathHold;
		private CplParameters.DeviceProperty dpAspectPathHold;
		private CplParameters.DeviceProperty dpPerspPathHold;
		private CplParameters.DeviceProperty dpPostXformPathHold;
		private CplParameters.DeviceProperty dpSkewPathHold;
		private CplParameters.DeviceProperty dpCropPathHold;
		private CplParameters.DeviceProperty dpCornerPathHold;
		private CplParameters.DeviceProperty dpInterpPathHold;
		private CplParameters.DeviceProperty dpShadowPathHold;
		private CplParameters.DeviceProperty dpKurlPathHold;
		private CplParameters.DeviceProperty dpSplitMirrorsPathHold;
		private CplParameters.DeviceProperty dpAspectPath2DPMHold;
		private CplParameters.DeviceProperty dpPostXformPath2DPMHold;
		private CplParameters.DeviceProperty dpCropPath2DPMHold;
		private CplParameters.DeviceProperty dpBorderPath2DPMHold;
		private CplParameters.DeviceProperty dpEdgePinPath2DPMHold;

		/// <summary>
		/// Parent-level Hold, written only by UpdateMETEPathHold in this class. It is true only
		/// when every one of the 23 children reports Hold as true.
		/// </summary>
		protected CplParameters.DeviceProperty _Hold = new CplParameters.DeviceProperty("Hold", (E_SuiteIDType)E_OptPID.ALL);

		/// <summary>
		/// Set to false by the constructor and changed only by ChangeIsChecked and SetIsChecked. No
		/// code in this class links it to the children's own IsChecked flags.
		/// </summary>
		protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);

		/// <summary>
		/// The getters hand out the DeviceProperty objects typed as IProperty. Callers reading Type
		/// or Hold see the aggregates last written by the Update methods.
		/// </summary>
		public IProperty Type				{ get { return _Type; } }
		public IProperty Hold				{ get { return _Hold; } }
		public IProperty IsChecked			{ get{ return _IsChecked;}}
		#endregion

		#region Constructors
		public METEPath(string Name, E_DID DID) : base(Name, DID)
		{
			// The order of these calls does not affect the result, because each Create method
			// reads only Name and DID and writes only its own field. Event handlers are not
			// attached here; callers attach them afterwards with the Assign methods.
			CreateLocate();
			CreateRotate();
			CreateSourceSpinX();
			CreateSourceSpinY();
			CreateSourceSpinZ();
			CreateTargetSpinX();
			CreateTargetSpinY();
			CreateTargetSpinZ();
			CreateSkew();
			CreateAspect();
			CreatePersp();
			CreatePostXform();
			CreateCrop();
			CreateCornerPin();
			CreateInterp();
			CreateShadow();
			CreateKurl();
			CreateSplitMirrors();
			CreateAspect2DPM();
			CreatePostXform2DPM();
			CreateCrop2DPM();
			CreateBorder2DPM();
			CreateEdgePin2DPM();
			// Starts unchecked. The children also start unchecked, in their own constructors.
			_IsChecked.ModifyProperty(false);
        }

        /// <summary>
        /// Must run after every child exists, since it dereferences each child field. The as cast
        /// yields null when a child's Type is some other IProperty implementation; the matching
        /// subscription line then throws NullReferenceException, and the children subscribed before
        /// it stay subscribed. Calling this twice subscribes twice, so OnTypePathChanged runs twice
        /// per change until Unassign is also called twice.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler() {                    
            dpLocatePathType = _locatePath.Type as CplParameters.DeviceProperty;
            dpRotatePathType = _rotatePath.Type as CplParameters.DeviceProperty;
            dpSourceSpinXPathType = _sourceSpinXPath.Type as CplParameters.DeviceProperty;
            dpSourceSpinYPathType = _sourceSpinYPath.Type as CplParameters.DeviceProperty;
            dpSourceSpinZPathType = _sourceSpinZPath.Type as CplParameters.DeviceProperty;
            dpTargetSpinXPathType = _targetSpinXPath.Type as CplParameters.DeviceProperty;
            dpTargetSpinYPathType = _targetSpinYPath.Type as CplParameters.DeviceProperty;
            dpTargetSpinZPathType = _targetSpinZPath.Type as CplParameters.DeviceProperty;
            dpAspectPathType = _aspectPath.Type as CplParameters.DeviceProperty;
            dpPerspPathType = _perspPath.Type as CplParameters.DeviceProperty;
            dpPostXformPathType = _postXformPath.Type as CplParameters.DeviceProperty;
            dpSkewPathType = _skewPath.Type as CplParameters.DeviceProperty;
            dpCropPathType = _cropPath.Type as CplParameters.DeviceProperty;
            dpCornerPathType = _cornerPath.Type as CplParameters.DeviceProperty;
            dpInterpPathType = _interpPath.Type as CplParameters.DeviceProperty;
            dpShadowPathType = _shadowPath.Type as CplParameters.DeviceProperty;
            dpKurlPathType = _kurlPath.Type as CplParameters.DeviceProperty;
            dpSplitMirrorsPathType = _splitMirrorsPath.Type as CplParameters.DeviceProperty;
            dpAspectPath2DPMType = _aspectPath2DPM.Type as CplParameters.DeviceProperty;
            dpPostXformPath2DPMType = _postXformPath2DPM.Type as CplParameters.DeviceProperty;
            dpCropPath2DPMType = _cropPath2DPM.Type as CplParameters.DeviceProperty;
            dpBorderPath2DPMType = _borderPath2DPM.Type as CplParameters.DeviceProperty;
            dpEdgePinPath2DPMType = _edgePinPath2DPM.Type as CplParameters.DeviceProperty;
           

            // All 23 subscriptions share one handler. It ignores which child raised the event and
            // recomputes the aggregate from every child.
            dpLocatePathType.PropertyChanged +=new PropertyChangedEventHandler(OnTypePathChanged);
            dpRotatePathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpSourceSpinXPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpSourceSpinYPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpSourceSpinZPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpTargetSpinXPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpTargetSpinYPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpTargetSpinZPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpAspectPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpPerspPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpPostXformPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpSkewPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpCropPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpCornerPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpInterpPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpShadowPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpKurlPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpSplitMirrorsPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpAspectPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged );
            dpPostXformPath2DPMType.PropertyChanged +=new PropertyChangedEventHandler(OnTypePathChanged);
            dpCropPath2DPMType.PropertyChanged +=new PropertyChangedEventHandler(OnTypePathChanged);            
            dpBorderPath2DPMType.PropertyChanged +=new PropertyChangedEventHandler(OnTypePathChanged);
            dpEdgePinPath2DPMType.PropertyChanged +=new PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Mirrors AssignTypePropertyChangedEventHandler for Hold, with the same order rule, the
        /// same null-cast failure and the same double-subscription behaviour if called twice.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler() {            
            dpLocatePathHold = _locatePath.Hold as CplParameters.DeviceProperty;
            dpRotatePathHold = _rotatePath.Hold as CplParameters.DeviceProperty;
            dpSourceSpinXPathHold = _sourceSpinXPath.Hold as CplParameters.DeviceProperty;
            dpSourceSpinYPathHold = _sourceSpinYPath.Hold as CplParameters.DeviceProperty;
            dpSourceSpinZPathHold = _sourceSpinZPath.Hold as CplParameters.DeviceProperty;
            dpTargetSpinXPathHold = _targetSpinXPath.Hold as CplParameters.DeviceProperty;
            dpTargetSpinYPathHold = _targetSpinYPath.Hold as CplParameters.DeviceProperty;
            dpTargetSpinZPathHold = _targetSpinZPath.Hold as CplParameters.DeviceProperty;
            dpAspectPathHold = _aspectPath.Hold as CplParameters.DeviceProperty;
            dpPerspPathHold = _perspPath.Hold as CplParameters.DeviceProperty;
            dpPostXformPathHold = _postXformPath.Hold as CplParameters.DeviceProperty;
            dpSkewPathHold = _skewPath.Hold as CplParameters.DeviceProperty;
            dpCropPathHold = _cropPath.Hold as CplParameters.DeviceProperty;
            dpCornerPathHold = _cornerPath.Hold as CplParameters.DeviceProperty;
            dpInterpPathHold = _interpPath.Hold as CplParameters.DeviceProperty;
            dpShadowPathHold = _shadowPath.Hold as CplParameters.DeviceProperty;
            dpKurlPathHold = _kurlPath.Hold as CplParameters.DeviceProperty;
            dpSplitMirrorsPathHold = _splitMirrorsPath.Hold as CplParameters.DeviceProperty;
            dpAspectPath2DPMHold = _aspectPath2DPM.Hold as CplParameters.DeviceProperty;
            dpPostXformPath2DPMHold = _postXformPath2DPM.Hold as CplParameters.DeviceProperty;
            dpCropPath2DPMHold = _cropPath2DPM.Hold as CplParameters.DeviceProperty;
            dpBorderPath2DPMHold = _borderPath2DPM.Hold as CplParameters.DeviceProperty;
            dpEdgePinPath2DPMHold = _edgePinPath2DPM.Hold as CplParameters.DeviceProperty;

            // Every child's Hold change routes to OnHoldPathChanged, which rereads all 23 Hold
            // values rather than just the one that changed.
            dpLocatePathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpRotatePathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSourceSpinXPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSourceSpinYPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSourceSpinZPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpTargetSpinXPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpTargetSpinYPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpTargetSpinZPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpAspectPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPerspPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPostXformPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSkewPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCropPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCornerPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpInterpPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpShadowPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpKurlPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSplitMirrorsPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpAspectPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPostXformPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCropPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpBorderPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpEdgePinPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);     
        }

        /// <summary>
        /// Removal works because a new delegate built from the same target and method compares
        /// equal to the one added earlier. If AssignTypePropertyChangedEventHandler never ran, the
        /// cached fields are null and the first line throws. If no handler is attached, -= leaves
        /// the event unchanged.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {            
            dpLocatePathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpRotatePathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpSourceSpinXPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpSourceSpinYPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpSourceSpinZPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpTargetSpinXPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpTargetSpinYPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpTargetSpinZPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpAspectPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpPerspPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpPostXformPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpSkewPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpCropPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpCornerPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpInterpPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpShadowPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpKurlPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpSplitMirrorsPathType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpAspectPath2DPMType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpPostXformPath2DPMType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpCropPath2DPMType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);            
            dpBorderPath2DPMType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged);
            dpEdgePinPath2DPMType.PropertyChanged -=new PropertyChangedEventHandler(OnTypePathChanged); 
        }

        public void UnassignHoldPropertyChangedEventHandler() {            
            // Same rules as the Type version: it needs AssignHoldPropertyChangedEventHandler to
            // have filled the cached fields, and each call removes one subscription per child.
            dpLocatePathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpRotatePathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged); 
            dpSourceSpinXPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged); 
            dpSourceSpinYPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSourceSpinZPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpTargetSpinXPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpTargetSpinYPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpTargetSpinZPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpAspectPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPerspPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPostXformPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSkewPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCropPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCornerPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpInterpPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpShadowPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpKurlPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSplitMirrorsPathHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpAspectPath2DPMHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPostXformPath2DPMHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCropPath2DPMHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpBorderPath2DPMHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged);
            dpEdgePinPath2DPMHold.PropertyChanged -=  new PropertyChangedEventHandler(OnHoldPathChanged); 
        }
        #endregion

        #region Methods
        private void OnTypePathChanged(object sender, PropertyChangedEventArgs e) {
            // Exceptions from reading or converting any child's Type are logged and swallowed, so
            // the code raising PropertyChanged never sees them and _Type keeps its previous value.
            try {
                UpdateMETEPathType();
            }
            catch (Exception ex) {
                LogManager.LogException(ex);
            }
        }
        private void OnHoldPathChanged(object sender, PropertyChangedEventArgs e) {
            // Same guard for Hold: a conversion failure is logged and _Hold is left unchanged.
            try {
                UpdateMETEPathHold();
            }
            catch (Exception ex) {
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Update Type Path of Advanced Mode
        /// </summary>
        public void UpdateMETEPathType() {
            // Each child's raw Type goes through Convert.ToInt32, which returns 0 for null, and is
            // then one-hot encoded. All 23 reads happen before _Type is touched, so a value that
            // cannot convert throws here and leaves _Type as it was.
            int _locatePathType = EncodeBinary(Convert.ToInt32(_locatePath.Type.Property));
            int _rotatePathType = EncodeBinary(Convert.ToInt32(_rotatePath.Type.Property));
            int _sourceSpinXPathType = EncodeBinary(Convert.ToInt32(_sourceSpinXPath.Type.Property));
            int _sourceSpinYPathType = EncodeBinary(Convert.ToInt32(_sourceSpinYPath.Type.Property));
            int _sourceSpinZPathType = EncodeBinary(Convert.ToInt32(_sourceSpinZPath.Type.Property));
            int _targetSpinXPathType = EncodeBinary(Convert.ToInt32(_targetSpinXPath.Type.Property));
            int _targetSpinYPathType = EncodeBinary(Convert.ToInt32(_targetSpinYPath.Type.Property));
            int _targetSpinZPathType = EncodeBinary(Convert.ToInt32(_targetSpinZPath.Type.Property));
            int _aspectPathType = EncodeBinary(Convert.ToInt32(_aspectPath.Type.Property));
            int _perspPathType = EncodeBinary(Convert.ToInt32(_perspPath.Type.Property));
            int _postXformPathType = EncodeBinary(Convert.ToInt32(_postXformPath.Type.Property));
            int _skewPathType = EncodeBinary(Convert.ToInt32(_skewPath.Type.Property));
            int _cropPathType = EncodeBinary(Convert.ToInt32(_cropPath.Type.Property));
            int _cornerPathType = EncodeBinary(Convert.ToInt32(_cornerPath.Type.Property));
            int _interpPathType = EncodeBinary(Convert.ToInt32(_interpPath.Type.Property));
            int _shadowPathType = EncodeBinary(Convert.ToInt32(_shadowPath.Type.Property));
            int _kurlPathType = EncodeBinary(Convert.ToInt32(_kurlPath.Type.Property));
            int _splitMirrorsPathType = EncodeBinary(Convert.ToInt32(_splitMirrorsPath.Type.Property));
            int _aspectPath2DPMType = EncodeBinary(Convert.ToInt32(_aspectPath2DPM.Type.Property));
            int _postXformPath2DPMType = EncodeBinary(Convert.ToInt32(_postXformPath2DPM.Type.Property));
            int _cropPath2DPMType = EncodeBinary(Convert.ToInt32(_cropPath2DPM.Type.Property));
            int _borderPath2DPMType = EncodeBinary(Convert.ToInt32(_borderPath2DPM.Type.Property));
            int _edgePinPath2DPMType = EncodeBinary(Convert.ToInt32(_edgePinPath2DPM.Type.Property));

            // The AND of one-hot values is nonzero only when all 23 children carry the same bit.
            // Example: every Type is 3, so each encodes to 4 and the mask is 4. If one child is 2
            // and the rest are 3, 2 & 4 = 0. A single child holding 0 or 5 encodes to 0 and forces
            // the mask to 0.
            int mask = (_locatePathType & _rotatePathType & _sourceSpinXPathType &
                _sourceSpinYPathType & _sourceSpinZPathType & _targetSpinXPathType &
                _targetSpinYPathType & _targetSpinZPathType & _aspectPathType &
                _perspPathType & _postXformPathType & _skewPathType & _cropPathType &
                _cornerPathType & _interpPathType & _shadowPathType & _kurlPathType &
                _splitMirrorsPathType & _aspectPath2DPMType & _postXformPath2DPMType &
                _cropPath2DPMType & _borderPath2DPMType & _edgePinPath2DPMType);

            // DecodeBinary turns the one surviving bit back into its type number. _Type ends as 1
            // to 4 when every child agrees and 0 otherwise, so with all children at 3 it becomes
            // 3.
            _Type.ModifyProperty(DecodeBinary(mask));
        }
        /// <summary>
        /// Update Hold Path of Advanced Mode
        /// </summary>
        public void UpdateMETEPathHold() {
            // Convert.ToBoolean returns false for null. All 23 values are converted before any
            // test, so one value that cannot convert throws even when an earlier child already
            // decides the result.
            bool _locatePathHold = Convert.ToBoolean(_locatePath.Hold.Property);
            bool _rotatePathHold = Convert.ToBoolean(_rotatePath.Hold.Property);
            bool _sourceSpinXPathHold = Convert.ToBoolean(_sourceSpinXPath.Hold.Property);
            bool _sourceSpinYPathHold = Convert.ToBoolean(_sourceSpinYPath.Hold.Property);
            bool _sourceSpinZPathHold = Convert.ToBoolean(_sourceSpinZPath.Hold.Property);
            bool _targetSpinXPathHold = Convert.ToBoolean(_targetSpinXPath.Hold.Property);
            bool _targetSpinYPathHold = Convert.ToBoolean(_targetSpinYPath.Hold.Property);
            bool _targetSpinZPathHold = Convert.ToBoolean(_targetSpinZPath.Hold.Property);
            bool _aspectPathHold = Convert.ToBoolean(_aspectPath.Hold.Property);
            bool _perspPathHold = Convert.ToBoolean(_perspPath.Hold.Property);
            bool _postXformPathHold = Convert.ToBoolean(_postXformPath.Hold.Property);
            bool _skewPathHold = Convert.ToBoolean(_skewPath.Hold.Property);
            bool _cropPathHold = Convert.ToBoolean(_cropPath.Hold.Property);
            bool _cornerPathHold = Convert.ToBoolean(_cornerPath.Hold.Property);
            bool _interpPathHold = Convert.ToBoolean(_interpPath.Hold.Property);
            bool _shadowPathHold = Convert.ToBoolean(_shadowPath.Hold.Property);
            bool _kurlPathHold = Convert.ToBoolean(_kurlPath.Hold.Property);
            bool _splitMirrorsPathHold = Convert.ToBoolean(_splitMirrorsPath.Hold.Property);
            bool _aspectPath2DPMHold = Convert.ToBoolean(_aspectPath2DPM.Hold.Property);
            bool _postXformPath2DPMHold = Convert.ToBoolean(_postXformPath2DPM.Hold.Property);
            bool _cropPath2DPMHold = Convert.ToBoolean(_cropPath2DPM.Hold.Property);
            bool _borderPath2DPMHold = Convert.ToBoolean(_borderPath2DPM.Hold.Property);
            bool _edgePinPath2DPMHold = Convert.ToBoolean(_edgePinPath2DPM.Hold.Property);
            // The nested checks amount to an AND over all 23 flags. Only when every flag is true
            // does the innermost branch set true and return; any false drops through to the final
            // assignment. Example: 22 children held and Shadow not held gives _Hold false.
            if (_locatePathHold){
                if (_rotatePathHold){
                    if (_sourceSpinXPathHold){
                        if (_sourceSpinYPathHold){
                            if (_sourceSpinZPathHold){
                                if (_targetSpinXPathHold){
                                    if (_targetSpinYPathHold){
                                        if (_targetSpinZPathHold){
                                            if (_aspectPathHold){
                                                if (_perspPathHold){
                                                    if (_postXformPathHold){
                                                        if (_skewPathHold){
                                                            if (_cropPathHold){
                                                                if (_cornerPathHold){
                                                                    if (_interpPathHold){
                                                                        if (_shadowPathHold){
                                                                            if (_kurlPathHold){
                                                                                if (_splitMirrorsPathHold){
                                                                                    if (_aspectPath2DPMHold){
                                                                                        if (_postXformPath2DPMHold){
                                                                                            if (_cropPath2DPMHold){
                                                                                                if (_borderPath2DPMHold){
                                                                                                    if (_edgePinPath2DPMHold) {
                                                                                                        _Hold.ModifyProperty(true);
                                                                                                        // Returning here skips the false assignment below;
                                                                                                        // without it, _Hold would always end up false.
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
            // Reached whenever at least one child is not held.
            _Hold.ModifyProperty(false);
        }
        /// <summary>
        /// Encode a 1 digits integer
        /// </summary>
        /// <param name="type">
        /// Type of Path
        /// </param>
        /// <returns>
        /// Integer after encoding
        /// </returns>
        private int EncodeBinary(int type) {
            // Maps the four known types to distinct single bits, 1→1, 2→2, 3→4 and 4→8, so
            // UpdateMETEPathType can test agreement with one bitwise AND. Zero, negatives and
            // anything above 4 return 0, which clears the mask.
            switch (type) {
                case 1: return 1;
                case 2: return 2;
                case 3: return 4;
                case 4: return 8;
                default: return 0;
            }
        }
        /// <summary>
        /// Decode a 8 digits integer type
        /// </summary>
        /// <param name="type">
        /// Encoded type of Path
        /// </param>
        /// <returns>
        /// Integer after decoding
        /// </returns>
        private int DecodeBinary(int type) {
            // Inverse of EncodeBinary for the four single-bit values. The mask it receives is an
            // AND of one-hot values, so it can only be 0, 1, 2, 4 or 8, and the default branch
            // handles the disagreement case by returning 0. A mixed value such as 6 would also
            // give 0.
            switch (type) {
                case 1: return 1;
                case 2: return 2;
                case 4: return 3;
                case 8: return 4;
                default: return 0;
            }
        }
		/// <summary>
		/// Create Locate Path
		/// </summary>
		public void CreateLocate()
		{
			// Address family 0x54000000 holds eleven children at steps of 0x100, from offset 0 for
			// Locate to 0xA00 for PostXform. Example: a parent DID of 0x12 gives Locate the id
			// 0x54000012.
			int StartAddress = 0x54000000;
			string Label;

			// The parent DID is added directly, so child ids from two parents overlap when their
			// DIDs differ by the step. Example: parents 0x12 and 0x112 yield 0x54000112 for the
			// first parent's Rotate and for the second parent's Locate.
			int PathAddress = StartAddress + (int)DID;
			// The sum is written as decimal text and parsed back into an E_DID; Enum.Parse accepts
			// numeric strings. In this family the text is positive, for example "1409286162" for
			// 0x54000012.
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			// Label is the parent Name with the child kind appended, so a parent named P1 yields
			// "P1Locate".
			Label = string.Format("{0}Locate", Name);

			// Replaces any earlier Locate child. Handlers that the Assign methods attached to the
			// old child's properties stay on the old object.
			_locatePath = new Locate(Label, PathDID);
		}
		/// <summary>
		/// Create Rotate Path
		/// </summary>
		public void CreateRotate()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x100 in the 0x54000000 family; parent DID 0x12 gives 0x54000112.
			int PathAddress = StartAddress + (int)DID + 0x100;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}Rotate", Name);

			_rotatePath = new Rotate(Label, PathDID);
		}
		/// <summary>
		/// Create SourceSpinX Path
		/// </summary>
		public void CreateSourceSpinX()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x200; parent DID 0x12 gives 0x54000212.
			int PathAddress = StartAddress + (int)DID + 0x200;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}SourceSpinX", Name);

			_sourceSpinXPath = new SourceSpinX(Label, PathDID);
		}
		/// <summary>
		/// Create SourceSpinY Path
		/// </summary>
		public void CreateSourceSpinY()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x300. Skew also uses 0x300, but it sits in the 0x4D000000 family, so the two
			// ids differ.
			int PathAddress = StartAddress + (int)DID + 0x300;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}SourceSpinY", Name);

			_sourceSpinYPath = new SourceSpinY(Label, PathDID);
		}
		/// <summary>
		/// Create SourceSpinZ Path
		/// </summary>
		public void CreateSourceSpinZ()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x400; parent DID 0x12 gives 0x54000412. Crop uses the same offset in the
			// other family.
			int PathAddress = StartAddress + (int)DID + 0x400;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}SourceSpinZ", Name);

			_sourceSpinZPath = new SourceSpinZ(Label, PathDID);
		}
		/// <summary>
		/// Create TargetSpinX Path
		/// </summary>
		public void CreateTargetSpinX()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x500, the first of the three TargetSpin slots that follow the three
			// SourceSpin slots.
			int PathAddress = StartAddress + (int)DID + 0x500;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}TargetSpinX", Name);

			_targetSpinXPath = new TargetSpinX(Label, PathDID);
		}
		/// <summary>
		/// Create TargetSpinY Path
		/// </summary>
		public void CreateTargetSpinY()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x600; parent DID 0x12 gives 0x54000612.
			int PathAddress = StartAddress + (int)DID + 0x600;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}TargetSpinY", Name);

			_targetSpinYPath = new TargetSpinY(Label, PathDID);
		}
		/// <summary>
		/// Create TargetSpinZ Path
		/// </summary>
		public void CreateTargetSpinZ()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x700, the last spin slot in this family.
			int PathAddress = StartAddress + (int)DID + 0x700;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}TargetSpinZ", Name);

			_targetSpinZPath = new TargetSpinZ(Label, PathDID);
		}
		/// <summary>
		/// Create Aspect Path
		/// </summary>
		public void CreateAspect()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x800. Aspect2DPM is a separate child whose id comes from the 0xAF000000
			// family.
			int PathAddress = StartAddress + (int)DID + 0x800;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}Aspect", Name);

			_aspectPath = new Aspect(Label, PathDID);
		}

        /// <summary>
        /// Create Aspect2DPM Path
        /// </summary>
        public void CreateAspect2DPM() {
            // 0xAF000000 exceeds int.MaxValue, so the unchecked cast keeps the bit pattern and
            // gives -1358954496.
            int StartAddress = unchecked((int)0xAF000000);
            string Label;

            // Offset 0x100 in the 0xAF000000 family. With parent DID 0x12 the sum is -1358954222
            // (bit pattern 0xAF000112), and that negative decimal text is what Enum.Parse
            // receives.
            int PathAddress = StartAddress + (int)DID + 0x100;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}Aspect2DPM", Name);

            _aspectPath2DPM = new Aspect2DPM(Label, PathDID);
        }

		/// <summary>
		/// Create Persp Path
		/// </summary>
		public void CreatePersp()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0x900; parent DID 0x12 gives 0x54000912.
			int PathAddress = StartAddress + (int)DID + 0x900;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}Persp", Name);

			_perspPath = new Persp(Label, PathDID);
		}
		/// <summary>
		/// Create PostXform Path
		/// </summary>
		public void CreatePostXform()
		{
			int StartAddress = 0x54000000;
			string Label;

			// Offset 0xA00, the highest slot this class uses in the 0x54000000 family; parent DID
			// 0x12 gives 0x54000A12.
			int PathAddress = StartAddress + (int)DID + 0xA00;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}PostXform", Name);

			_postXformPath = new PostXform(Label, PathDID);
		}
        /// <summary>
		/// Create PostXform2DPM Path
		/// </summary>
		public void CreatePostXform2DPM() {
			int StartAddress = unchecked((int)0xAF000000);
			string Label;

			// Offset 0, so the id is the family base plus the parent DID. For DID 0x12 that is bit
			// pattern 0xAF000012, or -1358954478 as an int.
			int PathAddress = StartAddress + (int)DID ;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}PostXform2DPM", Name);

			_postXformPath2DPM = new PostXform2DPM(Label, PathDID);
		}
		/// <summary>
		/// Create Skew Path
		/// </summary>
		public void CreateSkew()
		{
			// 0x4D000000 is below int.MaxValue, so this cast yields the same positive value. The
			// 0x4D000000 family holds seven children, at offsets from 0x300 to 0x1200.
			int StartAddress = unchecked((int)0x4D000000);
			string Label;

			// Offset 0x300 in the 0x4D000000 family; parent DID 0x12 gives 0x4D000312.
			int PathAddress = StartAddress + (int)DID + 0x300;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}Skew", Name);

			_skewPath = new Skew(Label, PathDID);
		}
		/// <summary>
		/// Create Crop Path
		/// </summary>
		public void CreateCrop()
		{
            int StartAddress = unchecked((int)0x4D000000);
			string Label;

			// Offset 0x400 in the 0x4D000000 family; Crop2DPM takes its id from the 0xAF000000
			// family instead.
			int PathAddress = StartAddress + (int)DID + 0x400;
			E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

			Label = string.Format("{0}Crop", Name);

			_cropPath = new Crop(Label, PathDID);
		}
        /// <summary>
        /// Create Crop2DPM Path
        /// </summary>
        public void CreateCrop2DPM() {
            int StartAddress = unchecked((int)0xAF000000);
            string Label;

            // Offset 0x200 in the 0xAF000000 family. Parent DID 0x12 gives bit pattern 0xAF000212,
            // which is -1358953966 as an int.
            int PathAddress = StartAddress + (int)DID + 0x200;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}Crop2DPM", Name);

            _cropPath2DPM = new Crop2DPM(Label, PathDID);
        }
        /// <summary>
        /// Create Corner Pin Path
        /// </summary>
        public void CreateCornerPin() {
            int StartAddress = unchecked((int)0x4D000000);
            string Label;

            // Offset 0x1200 is the largest used by this class; parent DID 0x12 gives 0x4D001212.
            // Offsets 0x700 and 0xA00 to 0x1100 in this family are not used by any child here.
            int PathAddress = StartAddress + (int)DID + 0x1200;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}CornerPin", Name);

            _cornerPath = new CornerPin(Label, PathDID);
        }
        /// <summary>
        /// Create Interp Path
        /// </summary>
        public void CreateInterp() {
            int StartAddress = unchecked((int)0x4D000000);
            string Label;

            // Offset 0x500 in the 0x4D000000 family; parent DID 0x12 gives 0x4D000512.
            int PathAddress = StartAddress + (int)DID + 0x500;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}Interp", Name);

            _interpPath = new Interp(Label, PathDID);
        }
        /// <summary>
        /// Create Shadow Path
        /// </summary>
        public void CreateShadow() {
            int StartAddress = unchecked((int)0x4D000000);
            string Label;

            // Offset 0x600 in the 0x4D000000 family.
            int PathAddress = StartAddress + (int)DID + 0x600;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}Shadow", Name);

            _shadowPath = new Shadow(Label, PathDID);
        }
        /// <summary>
        /// Create Kurl Path
        /// </summary>
        public void CreateKurl() {
            int StartAddress = unchecked((int)0x4D000000);
            string Label;

            // Offset 0x800 in the 0x4D000000 family; this class does not use 0x700.
            int PathAddress = StartAddress + (int)DID + 0x800;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}Kurl", Name);

            _kurlPath = new Kurl(Label, PathDID);
        }
        /// <summary>
        /// Create Split Mirrors Path
        /// </summary>
        public void CreateSplitMirrors() {
            int StartAddress = unchecked((int)0x4D000000);
            string Label;

            // Offset 0x900 in the 0x4D000000 family; parent DID 0x12 gives 0x4D000912.
            int PathAddress = StartAddress + (int)DID + 0x900;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}SplitMirrors", Name);

            _splitMirrorsPath = new SplitMirrors(Label, PathDID);
        }

        /// <summary>
        /// Create Border2DPM Path
        /// </summary>
        public void CreateBorder2DPM() {
            int StartAddress = unchecked((int)0xAF000000);
            string Label;

            // Offset 0x400, the highest slot this class uses in the 0xAF000000 family. Parent DID
            // 0x12 gives bit pattern 0xAF000412.
            int PathAddress = StartAddress + (int)DID + 0x400;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}Border2DPM", Name);

            _borderPath2DPM = new Border2DPM(Label, PathDID);
        }

        /// <summary>
        /// Create EdgePin2DPM Path
        /// </summary>
        public void CreateEdgePin2DPM() {
            int StartAddress = unchecked((int)0xAF000000);
            string Label;

            // Offset 0x300 in the 0xAF000000 family, between Crop2DPM at 0x200 and Border2DPM at
            // 0x400.
            int PathAddress = StartAddress + (int)DID + 0x300;
            E_DID PathDID = (E_DID)Enum.Parse(typeof(E_DID), PathAddress.ToString());

            Label = string.Format("{0}EdgePin2DPM", Name);

            _edgePinPath2DPM = new EdgePin2DPM(Label, PathDID);
        }

		/// <summary>
		/// Method to change check box status
		/// </summary>
		public bool ChangeIsChecked()
		{
			// A null Property counts as false under Convert.ToBoolean, so an unset flag flips to
			// true.
			if (Convert.ToBoolean(_IsChecked.Property))
			{
				_IsChecked.ModifyProperty(false);
			}
			else
			{
				_IsChecked.ModifyProperty(true);
			}

			// Returns the value read back from the property rather than the branch taken, so the
			// caller sees whatever ModifyProperty stored.
			return Convert.ToBoolean(_IsChecked.Property);
		}
		/// <summary>
		/// Method to set check box status
		/// </summary>
		/// <param name="isChecked">
		/// Value to set check box status
		/// </param>
		public void SetIsChecked(bool isChecked)
		{
			// Sets only the parent flag; the children keep their own IsChecked values.
			_IsChecked.ModifyProperty(isChecked);
		}
		#endregion
		/// <summary>
		/// Class of Locate Path
		/// </summary>
		public class Locate : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// These five properties are looked up in the base State by fixed parameter ids on
			/// every access. The parent's UpdateMETEPathType reads Type here, and its
			/// UpdateMETEPathHold reads Hold.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			/// <summary>
			/// IsChecked is a local DeviceProperty, not stored in State. The parent does not
			/// subscribe to it, so changing it never triggers an aggregate update.
			/// </summary>
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Locate(string Name, E_DID DID) : base(Name, DID)
			{
				// Name and DID arrive from CreateLocate as the parent-prefixed label and the
				// computed child id.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				// Toggles the child's own flag; a null value is treated as false and becomes true.
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				// Returns the value read back after the change, not a cached local.
				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				// Sets this child's flag directly, without affecting the parent or its siblings.
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of Rotate Path
		/// </summary>
		public class Rotate : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// Same State layout as Locate. The parent's aggregation expects every child to expose
			/// Type at id 4006 and Hold at 4007, so changing an id in one class alone would make
			/// that child report a different parameter.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Rotate(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateRotate with the id 0x54000000 + parent DID + 0x100.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				// Same toggle as the other children: the value read as true becomes false, and
				// anything else, null included, becomes true.
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of SourceSpinX Path
		/// </summary>
		public class SourceSpinX : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// Type's raw value must convert to an int for UpdateMETEPathType. Any result outside 1
			/// to 4 makes the parent Type 0.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			/// <summary>
			/// Hold must convert to bool for UpdateMETEPathHold; a null value counts as false and
			/// makes the parent Hold false.
			/// </summary>
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public SourceSpinX(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateSourceSpinX with the id 0x54000000 + parent DID + 0x200.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				// Reports the stored value after the toggle.
				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of SourceSpinY Path
		/// </summary>
		public class SourceSpinY : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// Tension, Continuity and Bias are exposed for callers; the parent reads only Type and
			/// Hold from this child.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public SourceSpinY(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateSourceSpinY with the id 0x54000000 + parent DID + 0x300.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				// Toggling IsChecked here does not touch the cached Type or Hold subscriptions the
				// parent holds.
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of SourceSpinZ Path
		/// </summary>
		public class SourceSpinZ : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// The Type getter returns whatever State holds for id 4006 when it is called. The
			/// parent caches that object in AssignTypePropertyChangedEventHandler.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public SourceSpinZ(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateSourceSpinZ with the id 0x54000000 + parent DID + 0x400.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				// Returns the flag as read back after ModifyProperty.
				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of TargetSpinX Path
		/// </summary>
		public class TargetSpinX : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// Each Hold access returns the State entry for id 4007; the parent converts it to bool
			/// when aggregating.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public TargetSpinX(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateTargetSpinX with the id 0x54000000 + parent DID + 0x500.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				// Value after toggling, read back from the property.
				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of TargetSpinY Path
		/// </summary>
		public class TargetSpinY : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// A Type change on this child fires OnTypePathChanged in the parent once the Assign
			/// method has subscribed it.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public TargetSpinY(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateTargetSpinY with the id 0x54000000 + parent DID + 0x600.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of TargetSpinZ Path
		/// </summary>
		public class TargetSpinZ : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// The last of the six spin children; the same Type and Hold ids feed the parent's
			/// aggregation.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public TargetSpinZ(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateTargetSpinZ with the id 0x54000000 + parent DID + 0x700.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of Skew Path
		/// </summary>
		public class Skew : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// First child in the 0x4D000000 family; its properties use the same ids as the
			/// 0x54000000 children.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Skew(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateSkew with the id 0x4D000000 + parent DID + 0x300.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of Aspect Path
		/// </summary>
		public class Aspect : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// Type and Hold here count toward the aggregates just as they do for every other
			/// child; Aspect2DPM is aggregated separately alongside it.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Aspect(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateAspect with the id 0x54000000 + parent DID + 0x800.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of Persp Path
		/// </summary>
		public class Persp : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// Same five State-backed properties; a Type outside 1 to 4 here makes the parent Type
			/// 0 for every child.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Persp(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreatePersp with the id 0x54000000 + parent DID + 0x900.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
		/// <summary>
		/// Class of PostXform Path
		/// </summary>
		public class PostXform : CplParameters.DeviceBase
		{
			#region CPL Parameters
			/// <summary>
			/// If Hold is false here, the parent Hold is false regardless of the other 22 children.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public PostXform(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreatePostXform with the id 0x54000000 + parent DID + 0xA00.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
        /// <summary>
        /// Class of Crop Path
        /// </summary>
        public class Crop : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// Same State ids as the other children; the parent caches Type and Hold from this
            /// instance.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Crop(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateCrop with the id 0x4D000000 + parent DID + 0x400.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }
        /// <summary>
        /// Class of Corner Pin Path
        /// </summary>
        public class CornerPin : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// Held in the parent field _cornerPath. Its Type and Hold feed the aggregates like
            /// every other child.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public CornerPin(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateCornerPin with the id 0x4D000000 + parent DID + 0x1200.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }
        /// <summary>
        /// Class of Interp Path
        /// </summary>
        public class Interp : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// Tension, Continuity and Bias are not read by the parent's aggregation.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Interp(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateInterp with the id 0x4D000000 + parent DID + 0x500.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }
        /// <summary>
        /// Class of Shadow Path
        /// </summary>
        public class Shadow : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// Type and Hold come from State ids 4006 and 4007, like every sibling.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Shadow(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateShadow with the id 0x4D000000 + parent DID + 0x600.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }
        /// <summary>
        /// Class of Kurl Path
        /// </summary>
        public class Kurl : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// A Hold value that cannot convert to bool makes UpdateMETEPathHold throw. The
            /// parent's handler logs the exception and leaves _Hold unchanged.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Kurl(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateKurl with the id 0x4D000000 + parent DID + 0x800.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }
        /// <summary>
        /// Class of Split Mirrors Path
        /// </summary>
        public class SplitMirrors : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// The last child in the 0x4D000000 family, with the same property layout.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public SplitMirrors(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateSplitMirrors with the id 0x4D000000 + parent DID + 0x900.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }

        /// <summary>
        /// Class of Aspect2DPM Path
        /// </summary>
        public class Aspect2DPM : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// First of the 0xAF000000-family children; it exposes the same five State ids as the
            /// others.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Aspect2DPM(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateAspect2DPM. Its id is the unchecked 0xAF000000 base + parent DID
                // + 0x100, which is negative as an int.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }

        /// <summary>
        /// Class of PostXform2DPM Path
        /// </summary>
        public class PostXform2DPM : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// Same layout; its Type and Hold also feed the parent aggregates.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public PostXform2DPM(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreatePostXform2DPM with the id 0xAF000000 base + parent DID, using no
                // offset.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }
        /// <summary>
        /// Class of Crop2DPM Path
        /// </summary>
        public class Crop2DPM : CplParameters.DeviceBase {
            #region CPL Parameters
            /// <summary>
            /// Same State ids as Crop, though its device id lies in a different address family.
            /// </summary>
            public IProperty Type { get { return this.State[(E_PID)4006]; } }
            public IProperty Tension { get { return this.State[(E_PID)4008]; } }
            public IProperty Continuity { get { return this.State[(E_PID)4009]; } }
            public IProperty Bias { get { return this.State[(E_PID)4010]; } }
            public IProperty Hold { get { return this.State[(E_PID)4007]; } }
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);
            public IProperty IsChecked { get { return _IsChecked; } }
            #endregion
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Crop2DPM(string Name, E_DID DID)
                : base(Name, DID) {
                // Built by CreateCrop2DPM with the id 0xAF000000 base + parent DID + 0x200.
                _IsChecked.ModifyProperty(false);
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method to change check box status
            /// </summary>
            public bool ChangeIsChecked() {
                if (Convert.ToBoolean(_IsChecked.Property)) {
                    _IsChecked.ModifyProperty(false);
                }
                else {
                    _IsChecked.ModifyProperty(true);
                }

                return Convert.ToBoolean(_IsChecked.Property);
            }
            /// <summary>
            /// Method to set check box status
            /// </summary>
            /// <param name="isChecked">
            /// Value to set check box status
            /// </param>
            public void SetIsChecked(bool isChecked) {
                _IsChecked.ModifyProperty(isChecked);
            }
            #endregion
        }

        /// <summary>
		/// Class of Border2DPM Path
		/// </summary>
		public class Border2DPM : CplParameters.DeviceBase {
            #region CPL Parameters
			/// <summary>
			/// Same five State-backed properties; the parent reads Type and Hold.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Border2DPM(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateBorder2DPM with the id 0xAF000000 base + parent DID + 0x400.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked)
			{
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}

		/// <summary>
		/// Class of EdgePin2DPM Path
		/// </summary>
		public class EdgePin2DPM : CplParameters.DeviceBase {
			#region CPL Parameters
			/// <summary>
			/// The last child the parent aggregates over; it uses the same Type and Hold ids.
			/// </summary>
			public IProperty Type				{ get { return this.State[(E_PID)4006]; } }
			public IProperty Tension			{ get { return this.State[(E_PID)4008]; } }
			public IProperty Continuity			{ get { return this.State[(E_PID)4009]; } }
			public IProperty Bias				{ get { return this.State[(E_PID)4010]; } }
			public IProperty Hold				{ get { return this.State[(E_PID)4007]; } }
			protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", (E_SuiteIDType)E_OptPID.ALL);			
			public IProperty IsChecked			{ get{ return _IsChecked;}}
			#endregion
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public EdgePin2DPM(string Name, E_DID DID) : base(Name, DID)
			{
				// Built by CreateEdgePin2DPM with the id 0xAF000000 base + parent DID + 0x300.
				_IsChecked.ModifyProperty(false);
			}
			#endregion
			#region Methods
			/// <summary>
			/// Method to change check box status
			/// </summary>
			public bool ChangeIsChecked()
			{
				if (Convert.ToBoolean(_IsChecked.Property))
				{
					_IsChecked.ModifyProperty(false);
				}
				else
				{
					_IsChecked.ModifyProperty(true);
				}

				// Returns the stored flag after the toggle.
				return Convert.ToBoolean(_IsChecked.Property);
			}
			/// <summary>
			/// Method to set check box status
			/// </summary>
			/// <param name="isChecked">
			/// Value to set check box status
			/// </param>
			public void SetIsChecked(bool isChecked) {
				// Overwrites this child's flag only; the parent's IsChecked is separate.
				_IsChecked.ModifyProperty(isChecked);
			}
			#endregion
		}
	}
}
