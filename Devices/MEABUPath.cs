/*
 * Models a path device whose seven sub-path devices are each built at a DID offset from the path's
 * own DID or from a background DID, and derives the path's own Type and Hold from them. The
 * constructor creates the sub-devices and clears the checked flag. The caller then attaches change
 * handlers with the Assign methods, and can later detach them with the matching Unassign methods.
 * After that, any Type or Hold change on a sub-device recomputes the aggregate: Type is kept only
 * when six sub-devices agree, and Hold is true only when all six hold. Each class also keeps a
 * local IsChecked flag that is toggled or set directly.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;

using CplClient;

using Devices.CplParameters;

namespace Devices
{
    /// <summary>
    /// Media Server ALPHA key BUS path device.
    ///     Device ID: 0xB000YXX0
    /// </summary>
    public class MEABUPath : CplParameters.DeviceBase
    {
        #region Member Variables
        /// <summary>
        /// Background DID given to the constructor; the Create methods for the 2DPM sub-devices
        /// read it to compute their DIDs, so it must be stored before any of them runs.
        /// </summary>
        private E_DID bkgdDID;

        /// <summary>
        /// Sub-path devices, each assigned once by its Create method in the constructor. Calling a
        /// public Create method again replaces the instance, but handlers already attached stay on
        /// the old instance's properties.
        /// </summary>
        protected VideoProc _videoProcPath;
        protected Aspect2DPM _aspectPath2DPM;
        protected PostXform2DPM _postXformPath2DPM;
        protected Crop2DPM _cropPath2DPM;
        protected Border2DPM _borderPath2DPM;
        protected EdgePin2DPM _edgePinPath2DPM;
        protected MatteFill2DPM _matteFillPath2DPM;

        // Event Handler variables
        // Type
        private DeviceProperty dpVideoProcPathType;
        /// <summary>
        /// Cached references to the sub-devices' Type properties, filled by
        /// AssignTypePropertyChangedEventHandler. UnassignTypePropertyChangedEventHandler detaches
        /// from these same objects, so it stays null-dependent on Assign having run first.
        /// </summary>
        private DeviceProperty dpAspectPath2DPMType;
        private DeviceProperty dpPostXformPath2DPMType;
        private DeviceProperty dpCropPath2DPMType;
        private DeviceProperty dpBorderPath2DPMType;
        private DeviceProperty dpEdgePinPath2DPMType;
        private DeviceProperty dpMatteFillPath2DPMType;

        // Hold
        private DeviceProperty dpVideoProcPathHold;
        /// <summary>
        /// Cached references to the sub-devices' Hold properties, filled by
        /// AssignHoldPropertyChangedEventHandler and read by
        /// UnassignHoldPropertyChangedEventHandler; they stay null until the Assign call.
        /// </summary>
        private DeviceProperty dpAspectPath2DPMHold;
        private DeviceProperty dpPostXformPath2DPMHold;
        private DeviceProperty dpCropPath2DPMHold;
        private DeviceProperty dpBorderPath2DPMHold;
        private DeviceProperty dpEdgePinPath2DPMHold;
        private DeviceProperty dpMatteFillPath2DPMHold;
        #endregion

        #region Public Properties
        /// <summary>
        /// The sub-device getters return the instances built in the constructor, so they are
        /// non-null once construction completes.
        /// </summary>
        public VideoProc VideoProcPath
        {
            get
            {
                return _videoProcPath;
            }
        }

        public Aspect2DPM AspectPath2DPM
        {
            get
            {
                return _aspectPath2DPM;
            }
        }

        public PostXform2DPM PostXformPath2DPM
        {
            get
            {
                return _postXformPath2DPM;
            }
        }

        public Crop2DPM CropPath2DPM
        {
            get
            {
                return _cropPath2DPM;
            }
        }

        public Border2DPM BorderPath2DPM
        {
            get
            {
                return _borderPath2DPM;
            }
        }

        public EdgePin2DPM EdgePinPath2DPM
        {
            get
            {
                return _edgePinPath2DPM;
            }
        }

        public MatteFill2DPM MatteFillPath2DPM
        {
            get
            {
                return _matteFillPath2DPM;
            }
        }

        /// <summary>
        /// Aggregate path type, written only by UpdateMEABUPathType: one of the decoded values 0 to
        /// 4, where 0 means the sub-devices did not all agree.
        /// </summary>
        public IProperty Type
        {
            get
            {
                return _Type;
            }
        }

        /// <summary>
        /// Aggregate hold flag, written only by UpdateMEABUPathHold: true only when every combined
        /// sub-device reports hold.
        /// </summary>
        public IProperty Hold
        {
            get
            {
                return _Hold;
            }
        }

        /// <summary>
        /// Checked flag kept locally by this class; it starts false and changes only through
        /// ChangeIsChecked and SetIsChecked.
        /// </summary>
        public IProperty IsChecked
        {
            get
            {
                return _IsChecked;
            }
        }
        #endregion

        #region Member Properties
        /// <summary>
        /// Type and Hold are computed here rather than read from a device state table, so they are
        /// standalone DeviceProperty objects, built the same way as IsChecked.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", (E_SuiteIDType)(-1));
        protected DeviceProperty _Hold = new DeviceProperty("Hold", (E_SuiteIDType)(-1));
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
        #endregion

        #region Constructor
        // Constructor
        public MEABUPath(string Name, E_DID DID, E_DID bkgdDID) : base(Name, DID)
        {
            // Must come before the Create calls, because all of them except CreateVideoProc add
            // this value into their DID.
            this.bkgdDID = bkgdDID;

            // Each Create call depends only on Name, DID and bkgdDID, so their relative order does
            // not matter. No change handlers are attached here, so the aggregates stay unset until
            // a caller runs the Assign methods or the Update methods directly.
            CreateVideoProc();
            CreateAspect2DPM();
            CreatePostXform2DPM();
            CreateCrop2DPM();
            CreateBorder2DPM();
            CreateEdgePin2DPM();
            CreateMatteFill2DPM();

            // Every path starts unchecked, as each nested sub-device does in its own constructor.
            _IsChecked.ModifyProperty(false);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// There is no type path device
        /// Bkgd type has to be computed from the synbtesis of all available type path devices from this Bkgd
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            // The as-casts yield null if a sub-device's Type is not a DeviceProperty, so the
            // subscription below would throw NullReferenceException. Each sub-device Type must
            // therefore be a DeviceProperty.
            dpVideoProcPathType = _videoProcPath.Type as DeviceProperty;
            dpAspectPath2DPMType = _aspectPath2DPM.Type as DeviceProperty;
            dpPostXformPath2DPMType = _postXformPath2DPM.Type as DeviceProperty;
            dpCropPath2DPMType = _cropPath2DPM.Type as DeviceProperty;
            dpBorderPath2DPMType = _borderPath2DPM.Type as DeviceProperty;
            dpEdgePinPath2DPMType = _edgePinPath2DPM.Type as DeviceProperty;
            dpMatteFillPath2DPMType = _matteFillPath2DPM.Type as DeviceProperty;

            // All seven properties share one handler, so a change on any of them triggers a full
            // recompute over six sub-devices. The matte-fill Type is observed, but its value is
            // not read by UpdateMEABUPathType. Calling this method twice subscribes twice, and
            // each change then recomputes twice.
            dpVideoProcPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpAspectPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpPostXformPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpCropPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpBorderPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpEdgePinPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpMatteFillPath2DPMType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Hold Device Properties Associated with this MEABUPath.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            // Same caching as for Type, but for the Hold properties. Each sub-device's Hold must
            // be a DeviceProperty, or the subscription below throws.
            dpVideoProcPathHold = _videoProcPath.Hold as DeviceProperty;
            dpAspectPath2DPMHold = _aspectPath2DPM.Hold as DeviceProperty;
            dpPostXformPath2DPMHold = _postXformPath2DPM.Hold as DeviceProperty;
            dpCropPath2DPMHold = _cropPath2DPM.Hold as DeviceProperty;
            dpBorderPath2DPMHold = _borderPath2DPM.Hold as DeviceProperty;
            dpEdgePinPath2DPMHold = _edgePinPath2DPM.Hold as DeviceProperty;
            dpMatteFillPath2DPMHold = _matteFillPath2DPM.Hold as DeviceProperty;

            // All seven Hold properties feed OnHoldPathChanged. As with Type, a matte-fill Hold
            // change triggers a recompute that does not read the matte-fill Hold.
            dpVideoProcPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpAspectPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPostXformPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCropPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpBorderPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpEdgePinPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatteFillPath2DPMHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
        }

        public void UnassignTypePropertyChangedEventHandler()
        {
            // A fresh delegate built for the same method on the same instance compares equal, so
            // -= removes one matching subscription from each property. The cached fields must have
            // been set by AssignTypePropertyChangedEventHandler, or this throws
            // NullReferenceException.
            dpVideoProcPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpAspectPath2DPMType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpPostXformPath2DPMType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpCropPath2DPMType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpBorderPath2DPMType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpEdgePinPath2DPMType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            dpMatteFillPath2DPMType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
        }

        /// <summary>
        /// Hold Device Properties Associated with this MEABUPath.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            // Removes the OnHoldPathChanged subscriptions through the cached Hold references. It
            // depends on AssignHoldPropertyChangedEventHandler having run, or the fields are null.
            dpVideoProcPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpAspectPath2DPMHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPostXformPath2DPMHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpCropPath2DPMHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpBorderPath2DPMHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpEdgePinPath2DPMHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatteFillPath2DPMHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
        }


        /// <summary>
        /// Ignores sender and e and always recomputes from current values. Exceptions, such as a
        /// Type value that Convert.ToInt32 cannot convert, are logged instead of propagating back
        /// into the sub-device property that raised the event.
        /// </summary>
        private void OnTypePathChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMEABUPathType();
            }
            catch (Exception x)
            {
                LogNut.LogManager.LogException(x);
            }
        }

        /// <summary>
        /// Same pattern for Hold: any exception from the recompute is logged and does not reach
        /// whoever changed the sub-device's Hold.
        /// </summary>
        private void OnHoldPathChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMEABUPathHold();
            }
            catch (Exception x)
            {
                LogNut.LogManager.LogException(x);
            }
        }
        #endregion

        #region Updaters
        public void UpdateMEABUPathType()
        {
            // Each sub-device type is mapped to a one-hot bit first. A null Property converts to 0
            // and encodes to 0, so a single unset sub-device makes the whole result 0.
            int videoProc = EncodeBinary(Convert.ToInt32(_videoProcPath.Type.Property));
            int aspect = EncodeBinary(Convert.ToInt32(_aspectPath2DPM.Type.Property));
            int postXForm = EncodeBinary(Convert.ToInt32(_postXformPath2DPM.Type.Property));
            int crop = EncodeBinary(Convert.ToInt32(_cropPath2DPM.Type.Property));
            int border = EncodeBinary(Convert.ToInt32(_borderPath2DPM.Type.Property));
            int edgePin = EncodeBinary(Convert.ToInt32(_edgePinPath2DPM.Type.Property));
            
            // ANDing one-hot values keeps a bit only if every operand has it. For example, six
            // types of 2 give 2 & 2 & ... = 2, which decodes back to 2. Five of 2 and one of 1
            // give 2 & 1 = 0, which decodes to 0. The result is therefore either the common bit or
            // 0.
            int i = videoProc & aspect & postXForm & crop & border & edgePin;
            // The decoded value is written even when unchanged; whether that raises a change
            // notification depends on ModifyProperty.
            _Type.ModifyProperty(DecodeBinary(i));
        }

        public void UpdateMEABUPathHold()
        {
            // Convert.ToBoolean maps a null Property to false, so an unset Hold on any of the six
            // sub-devices makes the aggregate false.
            bool videoProcHold = Convert.ToBoolean(_videoProcPath.Hold.Property);
            bool aspectHold = Convert.ToBoolean(_aspectPath2DPM.Hold.Property);
            bool postXFormHold = Convert.ToBoolean(_postXformPath2DPM.Hold.Property);
            bool cropHold = Convert.ToBoolean(_cropPath2DPM.Hold.Property);
            bool borderHold = Convert.ToBoolean(_borderPath2DPM.Hold.Property);
            bool edgePinHold = Convert.ToBoolean(_edgePinPath2DPM.Hold.Property);

            // All six must hold for the path to hold. The matte-fill Hold is not part of this
            // condition.
            if (videoProcHold && aspectHold && postXFormHold && cropHold && borderHold && edgePinHold)
            {
                _Hold.ModifyProperty(true);
            }
            else
            {
                _Hold.ModifyProperty(false);
            }
        }       
        #endregion

        #region Type Encoder/Decoder
        /// <summary>
        /// Maps a path type code to a distinct single bit so that UpdateMEABUPathType can test
        /// agreement with a bitwise AND. Codes outside 1 to 4 become 0, which forces any AND that
        /// includes them to 0.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                case 1: //PATH TYPE USER
                    return 1;
                case 2: //PATH TYPE AUTO
                    return 2;
                case 3: //PATH TYPE USER + AUTO -> OLD TECH SUPPORT
                    return 4;
                case 4: //PATH TYPE USERPNP
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of EncodeBinary on its four bits. Because the AND of one-hot values is either
        /// one of those bits or 0, the default branch is reached only for 0, meaning the
        /// sub-devices disagreed or one was unknown.
        /// </summary>
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case 1: // 001
                    return 1; //PATH TYPE USER
                case 2: // 010
                    return 2; //PATH TYPE AUTO
                case 4: // 100
                    return 3; //PATH TYPE OLD_TECH_SUPPORT
                case 8: // 1000
                    return 4; //PATH TYPE USERPNP
                default:
                    return 0; //NOT FOUND
            }
        }
        #endregion

        #region ID Association and Relative Offset
        public void CreateVideoProc()
        {
            // The sub-device name is the path name with a suffix, for example a Name of "ME1"
            // gives "ME1VideoProc". Unlike the other sub-devices, this one uses the path's own DID
            // rather than one derived from bkgdDID.
            string deviceName = string.Format("{0}VideoProc", Name);
            _videoProcPath = new VideoProc(deviceName, DID); 
        }


        public void CreateAspect2DPM()
        {
            string deviceName;

            // The DID is the full-screen base plus bkgdDID plus 8 steps of E_PID__Inc. The sum is
            // cast back to E_DID, and C# allows that even if no named member has that value.
            E_DID bkgd2DPM = (E_DID)((int)E_DID.E_DID_FllScrnIn1_A + ((int)bkgdDID + 8 * (int)E_PID.E_PID__Inc));
            deviceName = string.Format("{0}Aspect2DPM", Name);
            _aspectPath2DPM = new Aspect2DPM(deviceName, bkgd2DPM);
        }

        public void CreatePostXform2DPM()
        {
            string deviceName;

            // Offset zero: the post-transform device sits at the transform base plus bkgdDID, with
            // no E_PID__Inc steps.
            E_DID bkgd2DPM = (E_DID)((int)E_DID.E_DID_XfrmIn1_A + ((int)bkgdDID + 0));
            deviceName = string.Format("{0}PostXform2DPM", Name);
            _postXformPath2DPM = new PostXform2DPM(deviceName, bkgd2DPM);
        }

        public void CreateCrop2DPM()
        {
            string deviceName;

            // Same full-screen base as the aspect device, but 16 steps of E_PID__Inc instead of 8,
            // so the two DIDs differ by 8 steps for any bkgdDID.
            E_DID bkgd2DPM = (E_DID)((int)E_DID.E_DID_FllScrnIn1_A + ((int)bkgdDID + 16 * (int)E_PID.E_PID__Inc));
            deviceName = string.Format("{0}Crop2DPM", Name);
            _cropPath2DPM = new Crop2DPM(deviceName, bkgd2DPM);
        }

        public void CreateBorder2DPM()
        {
            string deviceName;

            // Full-screen base plus bkgdDID plus 32 steps of E_PID__Inc.
            E_DID bkgd2DPM = (E_DID)((int)E_DID.E_DID_FllScrnIn1_A + ((int)bkgdDID + 32 * (int)E_PID.E_PID__Inc));
            deviceName = string.Format("{0}Border2DPM", Name);
            _borderPath2DPM = new Border2DPM(deviceName, bkgd2DPM);
        }

        public void CreateEdgePin2DPM()
        {
            string deviceName;

            // Transform base like the post-transform device, but shifted by 24 steps of
            // E_PID__Inc.
            E_DID bkgd2DPM = (E_DID)((int)E_DID.E_DID_XfrmIn1_A + ((int)bkgdDID + 24 * (int)E_PID.E_PID__Inc));
            deviceName = string.Format("{0}EdgePin2DPM", Name);
            _edgePinPath2DPM = new EdgePin2DPM(deviceName, bkgd2DPM);
        }

        public void CreateMatteFill2DPM()
        {
            string deviceName;

            // Full-screen base plus bkgdDID plus 40 steps of E_PID__Inc, the largest offset used
            // here.
            E_DID bkgd2DPM = (E_DID)((int)E_DID.E_DID_FllScrnIn1_A + ((int)bkgdDID + 40 * (int)E_PID.E_PID__Inc));
            deviceName = string.Format("{0}MatteFill2DPM", Name);
            _matteFillPath2DPM = new MatteFill2DPM(deviceName, bkgd2DPM);
        }
        #endregion

        #region Is Checked Flags
        /// <summary>
        /// Toggles the flag and returns the new value. A null Property converts to false, so an
        /// unset flag becomes true on the first call.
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
        /// Sets the flag directly, with no toggle; ChangeIsChecked will then flip from this value.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
        #endregion


        #region Nested Classes
        /// <summary>
        /// Sub-device addressed at the path's own DID. It reads Type, Tension, Continuity, Bias and
        /// Hold from its State under the MEABUPath parameter IDs, and keeps a local IsChecked flag.
        /// Its Type and Hold feed the parent's aggregates.
        /// </summary>
        public class VideoProc : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public VideoProc(string Name, E_DID DID) : base(Name, DID) 
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    // The object returned here is the one the parent casts to DeviceProperty and
                    // subscribes to, so it must be a DeviceProperty for the parent's Assign
                    // methods to work.
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
            /// <summary>
            /// Flips the local flag and returns the new value, in the same way as the parent's
            /// ChangeIsChecked.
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
            #endregion
        }

        /// <summary>
        /// Same member set as VideoProc, but constructed at the aspect DID computed by the parent.
        /// Its Type and Hold are part of both aggregates.
        /// </summary>
        public class Aspect2DPM : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public Aspect2DPM(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    // Read through Convert.ToInt32 by the parent, so the value must be convertible
                    // to an int path type code.
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    // Read through Convert.ToBoolean by the parent; null counts as not held.
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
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
            #endregion
        }
       
        /// <summary>
        /// Same member set, addressed at the transform base plus bkgdDID. It contributes to both
        /// the Type and the Hold aggregates.
        /// </summary>
        public class PostXform2DPM : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public PostXform2DPM(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    // One of the six Type values the parent ANDs together after encoding.
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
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
            #endregion
        }

        /// <summary>
        /// Same member set, built at the crop DID, which is 16 E_PID__Inc steps from the
        /// full-screen base plus bkgdDID.
        /// </summary>
        public class Crop2DPM : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public Crop2DPM(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    // Contributes to the parent's Type agreement check in the same way as the
                    // other combined sub-devices.
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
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
            #endregion
        }

        /// <summary>
        /// Same member set, built at the border DID, which is 32 E_PID__Inc steps from the
        /// full-screen base plus bkgdDID.
        /// </summary>
        public class Border2DPM : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public Border2DPM(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    // One of the six Hold values that must all be true for the parent to hold.
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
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
            #endregion                 
        }

        /// <summary>
        /// Same member set, built at the edge-pin DID on the transform base. It is the last
        /// sub-device included in the parent's aggregates.
        /// </summary>
        public class EdgePin2DPM : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public EdgePin2DPM(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    // Included in the parent's Type AND, so a differing or unknown code here sets
                    // the parent Type to 0.
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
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
            #endregion
        }

        /// <summary>
        /// Same member set, built at the matte-fill DID. The parent subscribes to its Type and
        /// Hold, but their values do not enter either aggregate.
        /// </summary>
        public class MatteFill2DPM : DeviceBase
        {
            #region Member Variables
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1));
            #endregion

            // Constructor
            public MatteFill2DPM(string Name, E_DID DID) : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            #region Public Properties
            public IProperty Type
            {
                get
                {
                    // Changes here trigger the parent's OnTypePathChanged, but UpdateMEABUPathType
                    // reads only the other six Type values.
                    return State[E_PID.E_PID_MEABUPath_Type];
                }
            }

            public IProperty Tension
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Tension];
                }
            }

            public IProperty Continuity
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Continuity];
                }
            }

            public IProperty Bias
            {
                get
                {
                    return State[E_PID.E_PID_MEABUPath_Bias];
                }
            }

            public IProperty Hold
            {
                get
                {
                    // Changes here trigger the parent's OnHoldPathChanged, but UpdateMEABUPathHold
                    // does not read this value.
                    return State[E_PID.E_PID_MEABUPath_Hold];
                }
            }

            public IProperty IsChecked
            {
                get
                {
                    return _IsChecked;
                }
            }
            #endregion

            #region Is Checked Flags
            /// <summary>
            /// Toggles and returns the new flag; it is independent of the parent's IsChecked and of
            /// the other sub-devices' flags.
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
            #endregion
        }  
        #endregion
    }
}
