/*
 * Exposes the parameters of one wipe device as a tree of group objects. The Wipe constructor takes
 * a name and a device ID and builds ten nested groups, and WipeModulation in turn builds a
 * horizontal and a vertical sub-group. Every group receives the same device ID and the state
 * object that Wipe takes from its base class. Each property getter looks up one fixed parameter ID
 * in that shared state on every read. The ID and state must be set before the groups are built.
 * The groups are assigned only in constructors, so the objects returned by the group getters stay
 * the same for the life of the device.
 */
using System;
using CplClient;

namespace Devices
{
    /// <summary>
    /// Devices.Wipe
    /// </summary>
    public class Wipe : Devices.CplParameters.DeviceBase
    {
        /// <summary>
        /// Kept as a field so that the nested groups built in the constructor all receive the same
        /// device ID.
        /// </summary>
        private E_DID did;
        /// <summary>
        /// Every nested group reads through this one state object, so they all see the same
        /// parameter values for the device.
        /// </summary>
        private Devices.CplParameters.DeviceState state;
        /// <summary>
        /// Each group field below is assigned once in the constructor and read by its matching
        /// getter. Nothing else in the class writes them, so every getter call returns the same
        /// instance.
        /// </summary>
        private WipePosition position;
        private WipeRotation rotation;
        private WipePatternMix patternmix;
        private WipeTexture texture;
        private WipeAspect aspect;
        private WipeBorder border;
        private WipeModulation modulation;
        private WipeSplitOffset splitoffset;
        private WipeRepeats repeats;
        private WipeTransition transition;

        /// <summary>
        /// Gets the position.
        /// </summary>
        public WipePosition Position
        {
            // Returns the stored group rather than building a new one, so two calls give the same
            // object. Any reference a caller keeps stays tied to this device's state.
            get { return this.position; }
        }

        /// <summary>
        /// Gets the rotation.
        /// </summary>
        public WipeRotation Rotation
        {
            get { return this.rotation; }
        }

        /// <summary>
        /// Gets the pattern mix.
        /// </summary>
        public WipePatternMix PatternMix
        {
            get { return this.patternmix; }
        }

        /// <summary>
        /// Gets the texture.
        /// </summary>
        public WipeTexture Texture
        {
            get { return this.texture; }
        }

        /// <summary>
        /// Gets the aspect.
        /// </summary>
        public WipeAspect Aspect
        {
            get { return this.aspect; }
        }

        /// <summary>
        /// Gets the border.
        /// </summary>
        public WipeBorder Border
        {
            get { return this.border; }
        }

        /// <summary>
        /// Gets the modulation.
        /// </summary>
        public WipeModulation Modulation
        {
            get { return this.modulation; }
        }

        /// <summary>
        /// Gets the split offset.
        /// </summary>
        public WipeSplitOffset SplitOffset
        {
            get { return this.splitoffset; }
        }

        /// <summary>
        /// Gets the repeats.
        /// </summary>
        public WipeRepeats Repeats
        {
            get { return this.repeats; }
        }

        /// <summary>
        /// Gets the transition.
        /// </summary>
        public WipeTransition Transition
        {
            get { return this.transition; }
        }

        #region IProperty Members

        /// <summary>
        /// Reads the same parameter as Transition.Pattern. Both give the same IProperty from the
        /// shared state.
        /// </summary>
        public IProperty Pattern
        {
            // The indexer looks up the parameter by its ID in the shared state. Each read goes to
            // the state, so nothing is cached here.
            get { return this.state[E_PID.eSwitcherWipe_Transition_Pattern_PID]; }
        }

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="Name">Component name</param>
        /// <param name="DID">Device ID</param>
        internal Wipe(string Name, E_DID DID)
            : base(Name, DID)
        {
            // The ID and state have to be set before the groups below are built, because each
            // group copies them when it is constructed.
            this.did = DID;
            // State comes from the base class. It is read only after base(Name, DID) has run.
            this.state = this.State;

            // Each group is built once and never replaced, so references handed out by the getters
            // stay valid for the life of the device.
            this.position = new WipePosition(this.did, this.state);
            // The order of these constructions does not matter. Each group takes only the ID and
            // state and never reads another group, so groups can be reordered, added or removed
            // without affecting the rest.
            this.rotation = new WipeRotation(this.did, this.state);
            this.patternmix = new WipePatternMix(this.did, this.state);
            this.texture = new WipeTexture(this.did, this.state);
            this.aspect = new WipeAspect(this.did, this.state);
            this.border = new WipeBorder(this.did, this.state);
            // WipeModulation builds its own Horizontal and Vertical sub-groups from these same two
            // arguments, so the nested sub-groups read the same state object as well.
            this.modulation = new WipeModulation(this.did, this.state);
            this.splitoffset = new WipeSplitOffset(this.did, this.state);
            this.repeats = new WipeRepeats(this.did, this.state);
            // Wipe.Pattern does not depend on this group existing, because that getter indexes the
            // shared state directly with the same parameter ID.
            this.transition = new WipeTransition(this.did, this.state);
        }

        /// <summary>
        /// Position
        /// </summary>
        public class WipePosition
        {
            /// <summary>
            /// The device ID handed down from Wipe, kept next to the state. The getters in this
            /// group look up parameters only through state, using ID constants fixed in code.
            /// </summary>
            private E_DID did;
            /// <summary>
            /// The state object passed in by Wipe. Every getter below indexes it with a Position
            /// parameter ID.
            /// </summary>
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// Every getter here goes back to the state on each call, so callers always see the
            /// current live parameter.
            /// </summary>
            public IProperty Mode
            {
                get { return this.state[E_PID.eSwitcherWipe_Position_Mode_PID]; }
            }

            /// <summary>
            /// Horizontal and Vertical map to two different parameter IDs, so each axis is looked
            /// up on its own. Swapping the constants would swap the axes with no compile error.
            /// </summary>
            public IProperty Horizontal
            {
                get { return this.state[E_PID.eSwitcherWipe_Position_Horizontal_PID]; }
            }

            public IProperty Vertical
            {
                get { return this.state[E_PID.eSwitcherWipe_Position_Vertical_PID]; }
            }

            #endregion

            /// <summary>
            /// Internal, so groups are made only by the owning device and always share its state.
            /// </summary>
            internal WipePosition(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                // Stores the two arguments and does nothing else, so building a group reads no
                // parameter. Lookups happen only when a getter is called.
                this.state = State;
            }
        }

        /// <summary>
        /// Rotation
        /// </summary>
        public class WipeRotation
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// On, Mode, Angle, Magnitude and Speed are five separate rotation parameters, each
            /// fetched by its own ID on each read. None of the getters consults another, so On is
            /// not applied to the values returned by the others.
            /// </summary>
            public IProperty On
            {
                get { return this.state[E_PID.eSwitcherWipe_Rotation_On_PID]; }
            }

            public IProperty Mode
            {
                get { return this.state[E_PID.eSwitcherWipe_Rotation_Mode_PID]; }
            }

            public IProperty Angle
            {
                get { return this.state[E_PID.eSwitcherWipe_Rotation_Angle_PID]; }
            }

            public IProperty Magnitude
            {
                get { return this.state[E_PID.eSwitcherWipe_Rotation_Magnitude_PID]; }
            }

            public IProperty Speed
            {
                get { return this.state[E_PID.eSwitcherWipe_Rotation_Speed_PID]; }
            }

            #endregion

            /// <summary>
            /// Called only from the Wipe constructor with the owner's device ID and state. Access
            /// is internal, so code outside the assembly cannot build a rotation group that reads
            /// another state.
            /// </summary>
            internal WipeRotation(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// PatternMix
        /// </summary>
        public class WipePatternMix
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// The On switch and the Method and Ratio settings are three separate parameters. These
            /// getters return them independently and do not check one against another.
            /// </summary>
            public IProperty On
            {
                get { return this.state[E_PID.eSwitcherWipe_PatternMix_On_PID]; }
            }

            public IProperty Method
            {
                get { return this.state[E_PID.eSwitcherWipe_PatternMix_Method_PID]; }
            }

            public IProperty Ratio
            {
                get { return this.state[E_PID.eSwitcherWipe_PatternMix_Ratio_PID]; }
            }

            #endregion

            internal WipePatternMix(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// Texture
        /// </summary>
        public class WipeTexture
        {
            /// <summary>
            /// The device ID and state copied from Wipe at construction, in the same layout as
            /// every other group.
            /// </summary>
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            public IProperty On
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_On_PID]; }
            }

            public IProperty HStretch
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_HStretch_PID]; }
            }

            public IProperty VMode
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_VMode_PID]; }
            }

            public IProperty FilterMode
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_FilterMode_PID]; }
            }

            /// <summary>
            /// LengthA and LengthB use two distinct parameter IDs. If the constants were swapped,
            /// the two getters would return each other's parameter and the compiler would not
            /// notice.
            /// </summary>
            public IProperty LengthA
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_LengthA_PID]; }
            }

            public IProperty LengthB
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_LengthB_PID]; }
            }

            /// <summary>
            /// Texture, Border and Transition each have a getter named Source, but each uses its
            /// own group's parameter ID, so the three read separate parameters.
            /// </summary>
            public IProperty Source
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_Source_PID]; }
            }

            /// <summary>
            /// MixRatio is a separate ID from PatternMix.Ratio, even though the names are alike.
            /// </summary>
            public IProperty MixRatio
            {
                get { return this.state[E_PID.eSwitcherWipe_Texture_MixRatio_PID]; }
            }

            #endregion

            internal WipeTexture(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// Aspect
        /// </summary>
        public class WipeAspect
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// On and Ratio are read separately. Ratio is returned whatever value On holds, because
            /// this class does not combine the two.
            /// </summary>
            public IProperty On
            {
                get { return this.state[E_PID.eSwitcherWipe_Aspect_On_PID]; }
            }

            public IProperty Ratio
            {
                get { return this.state[E_PID.eSwitcherWipe_Aspect_Ratio_PID]; }
            }

            #endregion

            internal WipeAspect(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// Border
        /// </summary>
        public class WipeBorder
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// The only parameter in this group. The class still keeps the ID and state like the
            /// larger groups, so every group is constructed the same way by Wipe.
            /// </summary>
            public IProperty Source
            {
                get { return this.state[E_PID.eSwitcherWipe_Border_Source_PID]; }
            }

            #endregion

            internal WipeBorder(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// Modulation
        /// </summary>
        public class WipeModulation
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;
            /// <summary>
            /// Sub-group fields set once in the constructor, after did and state are assigned. The
            /// Horizontal and Vertical getters return these same objects each time.
            /// </summary>
            private ModulationHorizontal horizontal;
            private ModulationVertical vertical;

            #region IProperty Members

            /// <summary>
            /// On and Type are read directly from state at this level, while the per-axis settings
            /// are reached through the Horizontal and Vertical sub-groups.
            /// </summary>
            public IProperty On
            {
                get { return this.state[E_PID.eSwitcherWipe_Modulation_On_PID]; }
            }

            public IProperty Type
            {
                get { return this.state[E_PID.eSwitcherWipe_Modulation_Type_PID]; }
            }

            public ModulationHorizontal Horizontal
            {
                get { return this.horizontal; }
            }

            public ModulationVertical Vertical
            {
                get { return this.vertical; }
            }

            #endregion

            internal WipeModulation(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
                // The sub-groups receive the ID and state only after they have been set above.
                // Built any earlier, they would hold nulls.
                this.horizontal = new ModulationHorizontal(this.did, this.state);
                this.vertical = new ModulationVertical(this.did, this.state);
            }

            /// <summary>
            /// Horizontal
            /// </summary>
            public class ModulationHorizontal
            {
                /// <summary>
                /// Receives the device ID and state from WipeModulation rather than from Wipe, but
                /// these are the same values Wipe passed down.
                /// </summary>
                private E_DID did;
                private Devices.CplParameters.DeviceState state;

                #region IProperty Members

                /// <summary>
                /// These four getters match ModulationVertical's by name but use Horizontal
                /// parameter IDs. A getter copied between the two classes needs its constant
                /// changed to the matching axis.
                /// </summary>
                public IProperty LockOn
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Horizontal_LockOn_PID]; }
                }

                public IProperty WaveForm
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Horizontal_WaveForm_PID]; }
                }

                public IProperty Frequency
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Horizontal_Frequency_PID]; }
                }

                public IProperty Amplitude
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Horizontal_Amplitude_PID]; }
                }

                #endregion

                internal ModulationHorizontal(E_DID DID, Devices.CplParameters.DeviceState State)
                {
                    this.did = DID;
                    this.state = State;
                }
            }

            /// <summary>
            /// Vertical
            /// </summary>
            public class ModulationVertical
            {
                /// <summary>
                /// Same layout as ModulationHorizontal. The ID and state again come from the
                /// enclosing WipeModulation.
                /// </summary>
                private E_DID did;
                private Devices.CplParameters.DeviceState state;

                #region IProperty Members

                /// <summary>
                /// Vertical counterparts of the horizontal getters. Each name maps to a Vertical
                /// parameter ID, so the two axes are stored and read separately.
                /// </summary>
                public IProperty LockOn
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Vertical_LockOn_PID]; }
                }

                public IProperty WaveForm
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Vertical_WaveForm_PID]; }
                }

                public IProperty Frequency
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Vertical_Frequency_PID]; }
                }

                public IProperty Amplitude
                {
                    get { return this.state[E_PID.eSwitcherWipe_Modulation_Vertical_Amplitude_PID]; }
                }

                #endregion

                internal ModulationVertical(E_DID DID, Devices.CplParameters.DeviceState State)
                {
                    this.did = DID;
                    this.state = State;
                }
            }
        }

        /// <summary>
        /// SplitOffset
        /// </summary>
        public class WipeSplitOffset
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// On and Value are separate IDs. Value is returned whatever On holds, and this class
            /// does not combine the two.
            /// </summary>
            public IProperty On
            {
                get { return this.state[E_PID.eSwitcherWipe_SplitOffset_On_PID]; }
            }

            public IProperty Value
            {
                get { return this.state[E_PID.eSwitcherWipe_SplitOffset_Value_PID]; }
            }

            #endregion

            internal WipeSplitOffset(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// Repeats
        /// </summary>
        public class WipeRepeats
        {
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// Each axis has an On flag and a Value, four IDs in all. The getters pair them only by
            /// name, and no code here links a flag to its value.
            /// </summary>
            public IProperty VerticalOn
            {
                get { return this.state[E_PID.eSwitcherWipe_Repeats_VerticalOn_PID]; }
            }

            public IProperty VerticalValue
            {
                get { return this.state[E_PID.eSwitcherWipe_Repeats_VerticalValue_PID]; }
            }

            public IProperty HorizontalOn
            {
                get { return this.state[E_PID.eSwitcherWipe_Repeats_HorizontalOn_PID]; }
            }

            /// <summary>
            /// A horizontal value is returned even when HorizontalOn is off. Callers that care must
            /// read both parameters.
            /// </summary>
            public IProperty HorizontalValue
            {
                get { return this.state[E_PID.eSwitcherWipe_Repeats_HorizontalValue_PID]; }
            }

            #endregion

            internal WipeRepeats(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }

        /// <summary>
        /// Transition
        /// </summary>
        public class WipeTransition
        {
            /// <summary>
            /// The device ID and state from Wipe. The Pattern parameter is also read by Wipe
            /// itself, so this group is one of two paths to it.
            /// </summary>
            private E_DID did;
            private Devices.CplParameters.DeviceState state;

            #region IProperty Members

            /// <summary>
            /// Uses the same parameter ID as Wipe.Pattern at the device level.
            /// </summary>
            public IProperty Pattern
            {
                get { return this.state[E_PID.eSwitcherWipe_Transition_Pattern_PID]; }
            }

            /// <summary>
            /// PresetPatternDirection and Direction are two different parameter IDs, so they are
            /// fetched separately even though their names are alike.
            /// </summary>
            public IProperty PresetPatternDirection
            {
                get { return this.state[E_PID.eSwitcherWipe_Transition_PresetPatternDirection_PID]; }
            }

            public IProperty Direction
            {
                get { return this.state[E_PID.eSwitcherWipe_Transition_Direction_PID]; }
            }

            /// <summary>
            /// This Source uses a Transition parameter ID, separate from the Texture and Border
            /// Source parameters.
            /// </summary>
            public IProperty Source
            {
                get { return this.state[E_PID.eSwitcherWipe_Transition_Source_PID]; }
            }

            #endregion

            /// <summary>
            /// Built last by Wipe among the groups. It needs nothing from the other groups, only
            /// the device ID and the shared state.
            /// </summary>
            internal WipeTransition(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                this.did = DID;
                this.state = State;
            }
        }
    }
}
