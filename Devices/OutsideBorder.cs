/*
 * Models an outside-border device: a Mode property, colour and edge groups that read from the
 * border's own DeviceState, and a PathControl on a separate device id. The constructor copies the
 * base State and DID into fields before it builds the groups, so both inner objects index the same
 * state. An exception during construction is logged and swallowed, which leaves the remaining
 * group fields null.
 */
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    public class OutsideBorder : DeviceBase
    {
        #region DPMBorderColor Inner Class

        /// <summary>
        /// Colour view over the owning border's state; each property indexes that shared
        /// DeviceState by a border property id.
        /// </summary>
        public class DPMBorderColor
        {
            private E_DID did;
            private DeviceState state;

            internal DPMBorderColor(E_DID DID,
                                    DeviceState State)
            {
                did = DID;
                state = State;
            }

            #region Properties

            public IProperty Hue
            {
                get { return state[E_PID.kOBorderHueSid]; }
            }

            public IProperty Saturation
            {
                get { return state[E_PID.kOBorderSaturationSid]; }
            }

            public IProperty Brightness
            {
                get { return state[E_PID.kOBorderBrightnessSid]; }
            }

            #endregion
        }

        #endregion

        #region DPMBorderEdge Inner Class

        /// <summary>
        /// Edge view over the same shared state, giving per-side width and softness plus overall
        /// opacity.
        /// </summary>
        public class DPMBorderEdge
        {
            private E_DID did;
            private DeviceState state;

            internal DPMBorderEdge(E_DID DID, DeviceState State)
            {
                did = DID;
                state = State;
            }

            #region Properties

            public IProperty WidthTop
            {
                get { return state[E_PID.kOBorderWidthTopSid]; }
            }

            public IProperty WidthRight
            {
                get { return state[E_PID.kOBorderWidthRightSid]; }
            }

            public IProperty WidthLeft
            {
                get { return state[E_PID.kOBorderWidthLeftSid]; }
            }

            public IProperty WidthBottom
            {
                get { return state[E_PID.kOBorderWithBottomSid]; }
            }

            public IProperty SoftnessTop
            {
                get { return state[E_PID.kOBorderSoftnessTopSid]; }
            }

            public IProperty SoftnessRight
            {
                get { return state[E_PID.kOBorderSoftnessRightSid]; }
            }

            public IProperty SoftnessLeft
            {
                get { return state[E_PID.kOBorderSoftnessLeftSid]; }
            }

            public IProperty SoftnessBottom
            {
                get { return state[E_PID.kOBorderSoftnessBottomSid]; }
            }
            
            public IProperty Opacity
            {
                get { return state[E_PID.kOBorderOpacitySid]; }
            }
            
            #endregion
        }

        #endregion

        private E_DID did;
        private DeviceState state;

        #region Constructor

        public OutsideBorder(string Name, E_DID DID, E_DID pathDID)
            : base(Name, DID)
        {
            try
            {
                // Assigned before the groups are built because each group keeps the reference it
                // is given at construction.
                state = State;
                did = DID;
                
                borderColor = new DPMBorderColor(did, state);
                borderEdge = new DPMBorderEdge(did, state);
                // The path control uses pathDID, a device separate from the border's own DID.
                borderPath = new PathControl("Border", pathDID);
            }
            catch (System.Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        #endregion

        #region Border Properties

        public IProperty Mode
        {
            get { return state[E_PID.kOBorderModeSid]; }
        }

        private DPMBorderColor borderColor;
        private DPMBorderEdge borderEdge;
        private PathControl borderPath;

        public DPMBorderColor BorderColor
        {
            get { return borderColor; }
        }

        public DPMBorderEdge BorderEdge
        {
            get { return borderEdge; }
        }

        public PathControl BorderPath
        {
            get { return borderPath; }
        }

        #endregion
    }
}
