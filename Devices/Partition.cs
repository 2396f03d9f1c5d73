/*
 * Models one switcher partition as a device and, in its constructor, assembles helper objects that
 * all read from this partition's own DeviceState: an METransition view, source and target
 * transform groups, perspective, aspect and post-locate paths, a MaskWipe and a Resizer. Child PGM
 * outputs, user transitions and transition wipes are held in observable collections that start
 * empty and are filled by the Add methods. Command methods send events through the inherited
 * SendEvent and log any exception instead of passing it on. Property getters index the state by
 * parameter id at the time they are read, so several members of this class and its helpers read
 * the same entries.
 */
using System;
using Devices.CplParameters;

namespace Devices
{
    public class Partition : DeviceBase
    {
        /// <summary>
        /// Created empty by the constructor before any other step; filled through AddPGMOutput or
        /// by callers adding to the collection that PGMOutputs returns.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<PGMOutput> _pgmoutputs;
        private System.Collections.ObjectModel.ObservableCollection<UserTransition> _usertransitions;
        private System.Collections.ObjectModel.ObservableCollection<PartitionTransitionWipe> _partitiontransitionwipes;
        /// <summary>
        /// Holds no data of its own; it indexes the same DeviceState as this partition, so it reads
        /// the same entries as the partition's properties with matching parameter ids.
        /// </summary>
        private METransition _transition;
        /// <summary>
        /// Built last in the constructor, from this partition's DID and a path id derived from
        /// pathDID.
        /// </summary>
        private Resizer _resizer;
        private DPMGlobalSource _globalsource;
        private DPMGlobalTarget _globaltarget;
        private DPMGlobalPerspective _globalperspective;
        private DPMGlobalAspect _globalaspect;
        private DPMGlobalPostLocate _globalpostlocate;
        /// <summary>
        /// Created with a DID derived arithmetically from this partition's DID, but reads its
        /// values from this partition's State.
        /// </summary>
        private MaskWipe _maskwipe;

        /// <summary>
        /// Returns the live collection, not a copy, so adding to it here has the same effect as
        /// AddPGMOutput and raises CollectionChanged for bound views.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PGMOutput> PGMOutputs
        {
            get { return _pgmoutputs; }
        }

        public System.Collections.ObjectModel.ObservableCollection<UserTransition> UserTransitions
        {
            get { return _usertransitions; }
        }

        public System.Collections.ObjectModel.ObservableCollection<PartitionTransitionWipe> PartitionTransitionWipes
        {
            get { return _partitiontransitionwipes; }
        }

        /// <summary>
        /// Returns a view whose Rate, Type, lever arm, preset black and preview transition
        /// properties read the same state entries as this class's own properties for those
        /// settings.
        /// </summary>
        public METransition Transition
        {
            get { return _transition; }
        }

        /// <summary>
        /// The source and target groups each contain locate, rotate, spin and axis objects; their
        /// nested types share names but are distinct types, for example DPMGlobalSource.DPMLocate
        /// and DPMGlobalTarget.DPMLocate.
        /// </summary>
        public DPMGlobalSource GlobalSource
        {
            get { return _globalsource; }
        }

        public DPMGlobalTarget GlobalTarget
        {
            get { return _globaltarget; }
        }

        /// <summary>
        /// Null if any constructor step up to and including the Resizer's creation threw, because
        /// the exception is caught and logged.
        /// </summary>
        public Resizer Resizer
        {
            get { return _resizer; }
        }

        public DPMGlobalPerspective GlobalPerspective
        {
            get { return _globalperspective; }
        }

        public DPMGlobalAspect GlobalAspect
        {
            get { return _globalaspect; }
        }

        public DPMGlobalPostLocate GlobalPostLocate
        {
            get { return _globalpostlocate; }
        }

        /// <summary>
        /// Returns the MaskWipe, which is null if the constructor threw before it was built.
        /// </summary>
        public MaskWipe Wipe
        {
            get { return _maskwipe; }
        }

        /// <summary>
        /// pathDID is used only to derive the Resizer's path event id; DID goes to the base
        /// constructor and is reused for every helper.
        /// </summary>
        public Partition(string Name, CplClient.E_DID DID, CplClient.E_DID pathDID)
            : base(Name, DID)
        {
            // Any exception thrown by a step is logged and swallowed, so the object is still
            // constructed, and every field the failing step and later ones would have set stays
            // null.
            try
            {
                // The collections come first, so the Add methods keep working even if a later step
                // throws.
                _pgmoutputs = new System.Collections.ObjectModel.ObservableCollection<PGMOutput>();
                _usertransitions = new System.Collections.ObjectModel.ObservableCollection<UserTransition>();
                _partitiontransitionwipes = new System.Collections.ObjectModel.ObservableCollection<PartitionTransitionWipe>();

                // The base constructor has already run by this point, so State and DID are
                // available to pass to the helpers.
                _transition = new METransition(this.State);

                // Each DPM group stores the partition DID and State and builds one or more Path
                // objects with the base value 0x55000000 and a per-path index.
                _globalsource = new DPMGlobalSource(this.DID, this.State);
                _globaltarget = new DPMGlobalTarget(this.DID, this.State);
                _globalperspective = new DPMGlobalPerspective(this.DID, this.State);
                _globalaspect = new DPMGlobalAspect(this.DID, this.State);
                _globalpostlocate = new DPMGlobalPostLocate(this.DID, this.State);

                // Worked example of the next three steps: a DID of 0x3000012 gives resizerDID
                // 0x12, resizerNum 0x12 % 0x10 = 2, low byte 0x12, and a new DID of 0xF000000 + 2
                // + 0x12 = 0xF000014.
                int did = (int)DID;
                // For a DID below 0x3000000 the difference is negative; the C# remainder then
                // takes the dividend's sign, so resizerNum falls in -15..0, while & 0xff still
                // yields 0..255.
                int resizerDID = did - 0x3000000 /*CBARE_NODE_PARTITION*/;
                // For a non-negative resizerDID the remainder is in 0..15, the low four bits,
                // which are also part of the low byte added on the next line.
                int resizerNum = resizerDID % 0x10 /*ME_MAX_PARTS*/;
                int newResizerDID = 0xf000000 /*CPL_RESIZER_ID_START*/ + (resizerNum) + (resizerDID & 0xff);

                // The derived DID is stored inside the MaskWipe, but its properties still index
                // this partition's State.
                _maskwipe = new MaskWipe((CplClient.E_DID)newResizerDID, this.State);

                int mixEffect;
                int partition;
                CPLHelper.GetPartitionID(DID, out mixEffect, out partition);

                // The literals and the cast are int, so the sum is computed in int and only then
                // widened to long; for example pathDID 0x5 gives 0x5410C005, and a pathDID above
                // 0x2BEF3FFF wraps negative in the default unchecked context.
                long pathEID = 0x54000000 + 0x100000 /*CBARE_NODE_GLBL_PRI */ + 0xC000 /* CXPATH_RUNTIME_TYPE */ + (int)pathDID;

                // The Resizer gets the partition DID itself, not the derived DID used for
                // MaskWipe, plus the path event id computed above.
                _resizer = new Resizer(DID, this.State, pathEID);
            }
            catch (Exception ex)
            {
                // Logged only; callers receive no exception and must be ready for null helper
                // fields.
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Appends without checking for null or duplicates; ObservableCollection raises
        /// CollectionChanged on each call.
        /// </summary>
        public void AddPGMOutput(PGMOutput pgmoutput)
        {
            _pgmoutputs.Add(pgmoutput);
        }

        /// <summary>
        /// Same behavior as AddPGMOutput, for the user transition collection.
        /// </summary>
        public void AddUserTransition(UserTransition usertransition)
        {
            _usertransitions.Add(usertransition);
        }

        /// <summary>
        /// Same as the other Add methods, for the transition wipe collection; the wipes' own DIDs
        /// are not checked against this partition.
        /// </summary>
        public void AddPartitionTransitionWipe(PartitionTransitionWipe partitiontransitionwipe)
        {
            _partitiontransitionwipes.Add(partitiontransitionwipe);
        }

        /// <summary>
        /// Sends a parameterless cut command event for this partition; a failure is logged and the
        /// call returns normally, so callers cannot tell whether it was sent.
        /// </summary>
        public void PerformCut()
        {
            try
            {
                this.SendEvent(CplClient.E_EID.CXEVT_CMD_TRANS_CUT);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as PerformCut, with the auto-transition command; it returns once SendEvent
        /// returns and does not wait for AutoTransitionInProcess to change.
        /// </summary>
        public void PerformAutoTrans()
        {
            try
            {
                this.SendEvent(CplClient.E_EID.CXEVT_CMD_TRANS_AUTO);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Sends the preset black command event the same way as PerformCut; exceptions are logged,
        /// not rethrown.
        /// </summary>
        public void PresetBlack()
        {
            try
            {
                this.SendEvent(CplClient.E_EID.CXEVT_CMD_PRESET_BLACK);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Every IProperty getter here indexes State again on each read, by the parameter id shown,
        /// rather than caching a reference.
        /// </summary>
        public IProperty IsLayered
        {
            get { return State[CplClient.E_PID.CXPID_ME_IS_LAYERED]; }
        }

        public IProperty TransitionElements
        {
            get { return State[CplClient.E_PID.CXPID_ME_TRANSITION_ELEMENTS]; }
        }

        /// <summary>
        /// Reads the same parameter as Transition.PreviewTransitionEnable.
        /// </summary>
        public IProperty PvwTransOn
        {
            get { return State[CplClient.E_PID.CXPID_ME_PVW_TRANS_ON]; }
        }

        /// <summary>
        /// Same entry as Transition.LeverArmPosition; LeverArmEnable below matches
        /// Transition.LeverArmEnable.
        /// </summary>
        public IProperty LeverArm
        {
            get { return State[CplClient.E_PID.CXPID_ME_LEVER_ARM_POSITION]; }
        }

        public IProperty LeverArmEnable
        {
            get { return State[CplClient.E_PID.CXPID_ME_LEVER_ARM_ENABLE]; }
        }

        /// <summary>
        /// MainRamp and MainRampStatus read two separate entries, the hold-on parameter and the
        /// status parameter.
        /// </summary>
        public IProperty MainRamp
        {
            get { return State[CplClient.E_PID.CXPID_ME_MAIN_RAMP_HOLD_ON]; }
        }

        public IProperty MainRampStatus
        {
            get { return State[CplClient.E_PID.CXPID_ME_MAIN_RAMP_STATUS]; }
        }

        /// <summary>
        /// Same entries as Transition.Type and, below, Transition.Rate.
        /// </summary>
        public IProperty TransitionType
        {
            get { return State[CplClient.E_PID.CXPID_ME_TRANSITION_TYPE]; }
        }

        public IProperty AutoTransitionRate
        {
            get { return State[CplClient.E_PID.CXPID_ME_AUTO_TRANSITION_RATE]; }
        }

        public IProperty Size
        {
            get { return State[CplClient.E_PID.CXPID_SYS_ERROR_MEMORY]; }
        }

        /// <summary>
        /// Same entry as Transition.PresetBlackState.
        /// </summary>
        public IProperty PresetBlackState
        {
            get { return State[CplClient.E_PID.CXPID_ME_PRESET_BLACK_STATE]; }
        }

        /// <summary>
        /// A separate entry from AutoTransitionRate; PerformAutoTrans reads neither.
        /// </summary>
        public IProperty AutoTransitionInProcess
        {
            get { return State[CplClient.E_PID.CXPID_ME_AUTO_TRANSITION_IN_PROCESS]; }
        }

        public IProperty MEBkdChain
        {
            get { return State[CplClient.E_PID.CXPID_FILE_FORMAT]; }
        }

        public IProperty SourceRulesHold
        { 
            get { return State[CplClient.E_PID.CXPID_ME_SOURCE_RULES_HOLD]; }
        }

        /// <summary>
        /// Sends the clear-work-buffer event with a one-byte payload naming what to clear;
        /// Convert.ToByte throws OverflowException if the selector's value is outside 0..255, and
        /// that exception is logged like any other.
        /// </summary>
        public void ClearWBTransformEngineAllParameters()
        {
            try
            {
                byte[] data = { Convert.ToByte(CplClient.E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_AllParameters) };
                // data.Length is always 1 here, cast to Int16 for the length argument.
                SendEvent(CplClient.E_EID.CXEID_CLEAR_WORK_BUFFER, data, (Int16)data.Length);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Identical to ClearWBTransformEngineAllParameters except for the selector byte, which
        /// asks for transforms only.
        /// </summary>
        public void ClearWBTransformEngineTransformsOnly()
        {
            try
            {
                byte[] data = { Convert.ToByte(CplClient.E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_TransformsOnly) };
                SendEvent(CplClient.E_EID.CXEID_CLEAR_WORK_BUFFER, data, (Int16)data.Length);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same clear-work-buffer event, with the resizer transform engine all-parameters selector.
        /// </summary>
        public void ClearWBResizerTransformEngineAllParameters()
        {
            try
            {
                byte[] data = { Convert.ToByte(CplClient.E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_AllParameters) };
                SendEvent(CplClient.E_EID.CXEID_CLEAR_WORK_BUFFER, data, (Int16)data.Length);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Same clear-work-buffer event, with the resizer transform engine transforms-only
        /// selector.
        /// </summary>
        public void ClearWBResizerTransformEngineTransformsOnly()
        {
            try
            {
                byte[] data = { Convert.ToByte(CplClient.E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_TransformsOnly) };
                SendEvent(CplClient.E_EID.CXEID_CLEAR_WORK_BUFFER, data, (Int16)data.Length);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// A thin view over a DeviceState handed in by Partition; it caches nothing, and each
        /// property indexes that state by parameter id on every read.
        /// </summary>
        public class METransition
        {
            /// <summary>
            /// Public and writable, so assigning it redirects every property of this view to
            /// another state.
            /// </summary>
            public DeviceState _state;

            public IProperty Rate
            {
                get { return _state[CplClient.E_PID.CXPID_ME_AUTO_TRANSITION_RATE]; }
            }

            public IProperty Type
            {
                get { return _state[CplClient.E_PID.CXPID_ME_TRANSITION_TYPE]; }
            }

            public IProperty SwitchMode
            {
                get { return _state[CplClient.E_PID.CXPID_ME_SWITCH_MODE]; }
            }

            public IProperty LeverArmEnable
            {
                get { return _state[CplClient.E_PID.CXPID_ME_LEVER_ARM_ENABLE]; }
            }

            public IProperty LeverArmPosition
            {
                get { return _state[CplClient.E_PID.CXPID_ME_LEVER_ARM_POSITION]; }
            }

            public IProperty CurrentKeyPriority
            {
                get { return _state[CplClient.E_PID.CXPID_ME_NORMAL_BKGD_AIR_KEY_PRIORITY]; }
            }

            public IProperty NextKeyPriority
            {
                get { return _state[CplClient.E_PID.CXPID_ME_KEY_PRIORITY_PENDING_ALIAS]; }
            }

            public IProperty PresetBlackEnable
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PRESET_BLACK_ENABLE]; }
            }

            public IProperty PresetBlackState
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PRESET_BLACK_STATE]; }
            }

            public IProperty PreviewTransitionEnable
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PVW_TRANS_ON]; }
            }

            public IProperty PreviewTransitionState
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PVW_TRANS_STATE]; }
            }

            public IProperty KeyAirState
            {
                get { return _state[CplClient.E_PID.CXPID_ME_KEY_AIR]; }
            }

            public IProperty KeyCutState
            {
                get { return _state[CplClient.E_PID.CXPID_ME_KEY_CUT]; }
            }

            public IProperty KeyActiveState
            {
                get { return _state[CplClient.E_PID.CXPID_ME_KEY_ACTIVE]; }
            }

            /// <summary>
            /// Internal, so outside this assembly METransition objects come only from a Partition.
            /// </summary>
            internal METransition(DeviceState State)
            {
                _state = State;
            }


        }

        /// <summary>
        /// Holds X, Y and Ratio properties from the shared state and one Path built with index 0x9;
        /// the stored DID is used to build that Path.
        /// </summary>
        public class DPMGlobalPerspective
        {
            private CplClient.E_DID _did;
            private DeviceState _state;
            private Path _path;

            public IProperty X
            {
                get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PGM_ASPECT_X]; }
            }
            public IProperty Y
            {
                get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PGM_ASPECT_Y]; }
            }
            public IProperty Ratio
            {
                get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PGM_ASPECT_RATIO]; }
            }

            /// <summary>
            /// Returns the Path built in the constructor; the private field is never reassigned
            /// afterwards.
            /// </summary>
            public Path Path { get { return _path; } }

            internal DPMGlobalPerspective(CplClient.E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
                // Path receives a display name, this partition's DID, the base 0x55000000 and an
                // index; the other DPM classes make the same call with their own names and
                // indexes.
                _path = new Path("Perspective", _did, 0x55000000, 0x9);

            }
        }

        /// <summary>
        /// Groups four transform helpers, each built from the same DID and state; this class itself
        /// only stores the state and hands out the helpers.
        /// </summary>
        public class DPMGlobalSource
        {
            private DeviceState _state;
            private DPMLocate _locate;
            private DPMRotate _rotate;
            private DPMSpin _spin;
            private DPMAxis _axis;

            public DPMLocate Locate
            {
                get { return _locate; }
            }

            public DPMRotate Rotate
            {
                get { return _rotate; }
            }

            public DPMSpin Spin
            {
                get { return _spin; }
            }

            public DPMAxis Axis
            {
                get { return _axis; }
            }

            /// <summary>
            /// Creates the helpers in the order locate, rotate, spin, axis; no helper's constructor
            /// reads another, so the order carries no dependency.
            /// </summary>
            internal DPMGlobalSource(CplClient.E_DID DID, DeviceState State)
            {
                _state = State;

                _locate = new DPMLocate(DID, _state);
                _rotate = new DPMRotate(DID, _state);
                _spin = new DPMSpin(DID, _state);
                _axis = new DPMAxis(DID, _state);
                
            }

            /// <summary>
            /// Source locate: X, Y and Z read separate parameter ids from the shared state, and
            /// Path uses index 0x0.
            /// </summary>
            public class DPMLocate
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _path;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_LOCATE_X]; }
                }

                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_LOCATE_Y]; }
                }

                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_LOCATE_Z]; }
                }

                public Path Path { get { return _path; } }

                internal DPMLocate(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _path = new Path(" GlobalPri Source Locate", _did, 0x55000000, 0x0 /*CXPARM_INST_PGM_1_SRC_LOCATE */);
                }
            }

            /// <summary>
            /// Source rotate: same shape as DPMLocate, with rotate parameter ids and Path index
            /// 0x1.
            /// </summary>
            public class DPMRotate
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _path;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_ROTATE_X]; }
                }
                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_ROTATE_Y]; }
                }
                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_ROTATE_Z]; }
                }

                public Path Path { get { return _path; } }

                internal DPMRotate(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _path = new Path(" GlobalPri Source Rotate", _did, 0x55000000, 0x1 /*CXPARM_INST_PGM_1_SRC_ROTATE */);
                }
            }

            /// <summary>
            /// Unlike the other helpers, spin keeps one Path per axis, indexes 0x2, 0x3 and 0x4,
            /// exposed as PathSX, PathSY and PathSZ.
            /// </summary>
            public class DPMSpin
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _pathSX;
                private Path _pathSY;
                private Path _pathSZ;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_SPIN_X]; }
                }

                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_SPIN_Y]; }
                }

                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_SOURCE_SPIN_Z]; }
                }

                /// <summary>
                /// Each getter returns the Path created in the constructor; none is reassigned
                /// later.
                /// </summary>
                public Path PathSX { get { return _pathSX; } }
                public Path PathSY { get { return _pathSY; } }
                public Path PathSZ { get { return _pathSZ; } }

                internal DPMSpin(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _pathSX = new Path(" GlobalPri Spin Source X", _did, 0x55000000, 0x2 /*CXPARM_INST_PGM_1_SRC_SPIN_X */);
                    _pathSY = new Path("GlobalPri Spin Source Y", _did, 0x55000000, 0x3 /*CXPARM_INST_PGM_1_SRC_SPIN_Y */);
                    _pathSZ = new Path("GlobalPri Spin Source Z", _did, 0x55000000, 0x4 /*CXPARM_INST_PGM_1_SRC_SPIN_Z */);

                }
            }

            /// <summary>
            /// Source axis: X, Y and Z read the source-axis parameter ids; its Path is built with
            /// index 0x0.
            /// </summary>
            public class DPMAxis
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _path;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_SOURCE_AXIS_X]; }
                }

                public IProperty Y
                {
                    get {return _state[CplClient.E_PID.CXPID_DPM_GLBL_SOURCE_AXIS_Y]; }
                }

                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_SOURCE_AXIS_Z]; }
                }

                public Path Path { get { return _path; } }

                internal DPMAxis(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _path = new Path("Global Source Axis", _did, 0x55000000, 0x0 );
                }
            }
        }

        /// <summary>
        /// Mirrors DPMGlobalSource with target parameter ids; its nested classes reuse the source
        /// class names but are separate types, so code written for one group cannot take an object
        /// of the other.
        /// </summary>
        public class DPMGlobalTarget
        {
            private DeviceState _state;
            private DPMLocate _locate;
            private DPMRotate _rotate;
            private DPMSpin _spin;
            private DPMAxis _axis;

            public DPMLocate Locate
            {
                get { return _locate; }
            }

            public DPMRotate Rotate
            {
                get { return _rotate; }
            }

            public DPMSpin Spin
            {
                get { return _spin; }
            }

            public DPMAxis Axis
            {
                get { return _axis; }
            }

            internal DPMGlobalTarget(CplClient.E_DID DID, DeviceState State)
            {
                _state = State;
                _locate = new DPMLocate(DID, _state);
                _rotate = new DPMRotate(DID, _state);
                _spin = new DPMSpin(DID, _state);
                _axis = new DPMAxis(DID, _state);

            }

            /// <summary>
            /// Target locate: X, Y and Z from the target-locate parameter ids, Path with index 0x0.
            /// </summary>
            public class DPMLocate
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _path;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_LOCATE_X]; }
                }

                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_LOCATE_Y]; }
                }

                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_LOCATE_Z]; }
                }

                public Path Path { get { return _path; } }

                internal DPMLocate(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _path = new Path(" GlobalPri Target Locate", _did, 0x55000000, 0x0 /*CXPARM_INST_PGM_1_TARGET_LOCATE */);
                }
            }

            /// <summary>
            /// Target rotate, with Path index 0x1.
            /// </summary>
            public class DPMRotate
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _path;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_ROTATE_X]; }
                }
                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_ROTATE_Y]; }
                }
                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_ROTATE_Z]; }
                }

                public Path Path { get { return _path; } }

                internal DPMRotate(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _path = new Path(" GlobalPri Target Rotate", _did, 0x55000000, 0x1 /*CXPARM_INST_PGM_1_TARGET_ROTATE */);
                }
            }

            /// <summary>
            /// Target spin keeps one Path per axis with indexes 0x5, 0x6 and 0x7, exposed as
            /// PathTX, PathTY and PathTZ.
            /// </summary>
            public class DPMSpin
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _pathTX;
                private Path _pathTY;
                private Path _pathTZ;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_SPIN_X]; }
                }

                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_SPIN_Y]; }
                }

                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_PRI_TARGET_SPIN_Z]; }
                }

                public Path PathTX { get { return _pathTX; } }
                public Path PathTY { get { return _pathTY; } }
                public Path PathTZ { get { return _pathTZ; } }

                internal DPMSpin(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _pathTX = new Path(" GlobalPri Spin Target X", _did, 0x55000000, 0x5/*CXPARM_INST_PGM_1_TARGET_SPIN_X*/);
                    _pathTY = new Path("GlobalPri Spin Target Y", _did, 0x55000000, 0x6 /*CXPARM_INST_PGM_1_TARGET_SPIN_Y*/);
                    _pathTZ = new Path("GlobalPri Spin Target Z", _did, 0x55000000, 0x7 /*CXPARM_INST_PGM_1_TARGET_SPIN_Z*/);
                }
            }

            /// <summary>
            /// Target axis: X, Y and Z from the target-axis parameter ids, Path with index 0x0.
            /// </summary>
            public class DPMAxis
            {
                private CplClient.E_DID _did;
                private DeviceState _state;
                private Path _path;

                public IProperty X
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_TARGET_AXIS_X]; }
                }

                public IProperty Y
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_TARGET_AXIS_Y]; }
                }

                public IProperty Z
                {
                    get { return _state[CplClient.E_PID.CXPID_DPM_GLBL_TARGET_AXIS_Z]; }
                }

                public Path Path { get { return _path; } }

                internal DPMAxis(CplClient.E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;

                    _path = new Path("Global Target Axis", _did, 0x55000000, 0x0 );
                }
            }
        }

        /// <summary>
        /// Exposes only a Path, built from the partition DID with index 0x8.
        /// </summary>
        public class DPMGlobalAspect
        {
            private CplClient.E_DID _did;
            private DeviceState _state;
            private Path _path;

            public Path Path { get { return _path; } }

            internal DPMGlobalAspect(CplClient.E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;

                _path = new Path("Aspect", _did, 0x55000000, 0x8 /*CXPARM_INST_AUX_GLBL_ENUM_PGM_1_ASP*/);
            }
        }

        /// <summary>
        /// Same shape as DPMGlobalAspect, with index 0xa.
        /// </summary>
        public class DPMGlobalPostLocate
        {
            private CplClient.E_DID _did;
            private DeviceState _state;
            private Path _path;

            public Path Path { get { return _path; } }

            internal DPMGlobalPostLocate(CplClient.E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;

                _path = new Path("Post Locate", _did, 0x55000000, 0xa /*CXPARM_INST_AUX_GLBL_ENUM_PGM_1_POST_LOC*/);
            }
        }

        /// <summary>
        /// Pattern, positioner, rotation, repeat, pattern-mix and modulation settings read from the
        /// state passed in, which Partition supplies as its own State rather than a state for the
        /// derived DID.
        /// </summary>
        public class MaskWipe
        {
            private CplClient.E_DID _did;
            /// <summary>
            /// Public and writable like METransition._state; reassigning it changes what every
            /// property reads.
            /// </summary>
            public DeviceState _state;

            public IProperty Pattern
            {
                get { return _state[CplClient.E_PID.CXPID_DSK_KEY_PATTERN]; }
            }

            public IProperty PositionerMode
            {
                get { return _state[CplClient.E_PID.CXPID_BKGD_PATTERN_POSITIONER_MODE]; }
            }

            public IProperty RotationMode
            {
                get { return _state[CplClient.E_PID.CXPID_CRPATTERN_ROTATION_MODE]; }
            }

            public IProperty RepeatsHorzOn
            {
                get { return _state[CplClient.E_PID.CXPID_MODULATION_REPEATS_HORZ_ON]; }
            }

            public IProperty RepeatsVertOn
            {
                get { return _state[CplClient.E_PID.CXPID_MODULATION_REPEATS_VERT_ON]; }
            }

            public IProperty RotationOn
            {
                get { return _state[CplClient.E_PID.CXPID_DPM_PATTERN_ROTATION_ON]; }
            }

            public IProperty AspectOn
            {
                get { return _state[CplClient.E_PID.CXPID_RIP_OVR_CELL_MTR_MODE]; }
            }

            public IProperty PatternMixOn
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PATT_MIX_ON]; }
            }

            public IProperty PatternMixMethod
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PATT_MIX_METHOD]; }
            }

            public IProperty PatternMixRatio
            {
                get { return _state[CplClient.E_PID.CXPID_ME_PATT_MIX_RATIO]; }
            }

            public IProperty RotationSpeed
            {
                get { return _state[CplClient.E_PID.CXPID_BKGD_PATTERN_ROTATION_SPEED]; }
            }

            public IProperty RotationAngle
            {
                get { return _state[CplClient.E_PID.CXPID_BKGD_PATTERN_ROTATION_ANGLE]; }
            }

            public IProperty RotationMagnitude
            {
                get { return _state[CplClient.E_PID.CXPID_BKGD_PATTERN_ROTATION_SPEED]; }
            }

            public IProperty RepeatsVertical
            {
                get { return _state[CplClient.E_PID.CXPID_MODULATION_REPEATS_VERTICAL]; }
            }

            public IProperty RepeatsHorizontal
            {
                get { return _state[CplClient.E_PID.CXPID_MODULATION_REPEATS_HORIZONTAL]; }
            }

            public IProperty ModulationType
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MATTE_SELECT]; }
            }

            public IProperty ModulationVertLockOn
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_VERT_LOCK_ON]; }
            }

            public IProperty ModulationVertWaveform
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_VERT_WAVEFORM]; }
            }

            public IProperty ModulationVertAmplitude
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_VERT_AMPLITUDE]; }
            }

            public IProperty ModulationVertFrequency
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_VERT_FREQUENCY]; }
            }

            public IProperty ModulationHorzLockOn
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_HORIZ_LOCK_ON]; }
            }

            public IProperty ModulationHorzWaveform
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_HORIZ_WAVEFORM]; }
            }

            public IProperty ModulationHorzAmplitude
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_HORIZ_AMPLITUDE]; }
            }

            public IProperty ModulationHorzFrequency
            {
                get { return _state[CplClient.E_PID.CXPID_CR_MOD_HORIZ_FREQUENCY]; }
            }

            /// <summary>
            /// Internal, so only code in this assembly creates it; Partition passes the derived DID
            /// and its own State.
            /// </summary>
            internal MaskWipe(CplClient.E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }
    }
}
