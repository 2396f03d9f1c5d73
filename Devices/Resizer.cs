/*
 * Groups the screen resizer's parameters into nested views that all read from the one DeviceState
 * handed to the constructor, so two views asking for the same parameter ID see the same value. The
 * constructor derives child device IDs from the resizer's path ID by fixed offsets. It creates
 * PathControl objects for the resizer itself and for aspect, crop and background colour, and hands
 * a derived ID to the outside border. The screen unit, edge and crop sub-views take no path and
 * hold only the device ID and state.
 */
using System;
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// 2.1.14 Screen Resizer
    /// </summary>
    public class Resizer
    {
        private E_DID did;
        private PathControl path;
        private DeviceState state;
        private ResizerEdge edge;
        private ResizerCrop crop;
        private OutsideBorder border;
        private ResizerBkgdColor bkgdColor;
        private ResizerScreenUnit screenUnit;
        private ResizerAspect resizerAspect;

        public ResizerScreenUnit ScreenUnit { get { return screenUnit; } }
        public ResizerAspect Aspect { get { return resizerAspect; } }
        public ResizerBkgdColor BkgdColor { get { return bkgdColor; } }
        public OutsideBorder OutsideBorder { get { return border; } }
        public ResizerCrop Crop { get { return crop; } }
        public ResizerEdge Edge { get { return edge; } }
        /// <summary>
        /// Both read the shared state by parameter ID on each access.
        /// </summary>
        public IProperty ResizerOn { get { return state[E_PID.PID_ResizerOn]; } }
        public IProperty GlobalEnable { get { return state[E_PID.PID_ResizerEnable]; } }
        public PathControl PathControl { get { return path; } }

        /// <summary>
        /// Child device IDs are pathDID plus a fixed offset: 0x100 aspect, 0x200 crop, 0x400
        /// outside border, 0x500 background colour, and none for the resizer's own path. With
        /// pathDID 0x1000 the crop path is 0x1200 and the border 0x1400.
        /// </summary>
        internal Resizer(E_DID DID, DeviceState State, long pathDID)
        {
            did = DID;
            state = State;

            //DeviceID 2.1.14.12
            long temp = pathDID + (long)0x400;
            // The sum is turned back into E_DID by parsing its decimal string; Enum.Parse accepts
            // a numeric string even when no named member has that value.
            E_DID tempDID = (E_DID)Enum.Parse(typeof(E_DID), temp.ToString());
            border = new OutsideBorder("ResizerOutsideBorder", did, tempDID);

            // Edge and screen unit take no path ID; they only read the shared state.
            edge = new ResizerEdge(did, state);

            //DeviceID 2.1.14.9
            temp = pathDID + (long)0x200;
            tempDID = (E_DID)Enum.Parse(typeof(E_DID), temp.ToString());
            crop = new ResizerCrop(did, state, tempDID);

            //DeviceID 2.1.14.15
            temp = pathDID + (long)0x500;
            tempDID = (E_DID)Enum.Parse(typeof(E_DID), temp.ToString());
            bkgdColor = new ResizerBkgdColor(did, state, tempDID);

            screenUnit = new ResizerScreenUnit(did, state);

            //DeviceID 2.1.14.2
            temp = pathDID + (long)0x100;
            tempDID = (E_DID)Enum.Parse(typeof(E_DID), temp.ToString());
            resizerAspect = new ResizerAspect(did, state, tempDID);
            
            //DeviceID 2.1.14
            temp = pathDID;
            tempDID = (E_DID)Enum.Parse(typeof(E_DID), temp.ToString());
            // Created last, from pathDID unchanged, and exposed as PathControl.
            path = new PathControl("Resizer", tempDID);
        }

        /// <summary>
        /// Position and size view; X and Y use the same parameter IDs as ResizerAspect.X and Y.
        /// </summary>
        public class ResizerScreenUnit
        {
            private E_DID did;
            private DeviceState state;

            public  IProperty X { get { return state[E_PID.PID_ResizerX]; } }
            public IProperty Y { get { return state[E_PID.PID_ResizerY]; } }
            public IProperty Z { get { return state[E_PID.PID_ResizerZ]; } }
            public IProperty Size { get { return state[E_PID.PID_ResizerSize]; } }

            internal ResizerScreenUnit(E_DID DID, DeviceState State)
            {
                did = DID;
                state = State;
            }
        }

        /// <summary>
        /// Built with the same state as ResizerScreenUnit, so its X and Y read the same parameters
        /// and return the same values; only Ratio and the path are its own.
        /// </summary>
        public class ResizerAspect
        {
            private E_DID did;
            private DeviceState state;
            private PathControl _pathControl;

            public IProperty X { get { return state[E_PID.PID_ResizerX]; } }
            public IProperty Y { get { return state[E_PID.PID_ResizerY]; } }
            public IProperty Ratio { get { return state[E_PID.PID_ResizerAR]; } }
            public PathControl PathControl {get { return _pathControl; } }

            internal ResizerAspect(E_DID DID, DeviceState State, E_DID pathDID)
            {
                did = DID;
                state = State;
                // The path ID arrives already offset by 0x100 from the resizer's path ID, worked
                // out in the Resizer constructor.
                _pathControl = new PathControl("ResizerAspectPath", pathDID);
            }
        }

        /// <summary>
        /// Background colour as hue, saturation and brightness, plus fill source and an on switch,
        /// with its own path at pathDID plus 0x500.
        /// </summary>
        public class ResizerBkgdColor
        {
            private E_DID did;
            private DeviceState state;
            private PathControl _pathControl;

            public IProperty Hue { get { return state[E_PID.PID_ResizerHue]; } }
            public IProperty Saturation { get { return state[E_PID.PID_ResizerSat]; } }
            public IProperty Brightness { get { return state[E_PID.PID_ResizerBrt]; } }
            public IProperty FillSource { get { return state[E_PID.PID_ResizerBkgdFillsrc]; } }
            public IProperty ResizerBkgdOn { get { return state[E_PID.PID_ResizerBkgdOn]; } }
            public PathControl PathControl { get { return _pathControl; } }

            internal ResizerBkgdColor(E_DID DID, DeviceState State, E_DID pathDID)
            {
                did = DID;
                state = State;
                _pathControl = new PathControl("ResizerBkgdColorPath", pathDID);
            }
            
            
        }

        /// <summary>
        /// Crop view whose edge and softness sub-views share its device ID and state; only the crop
        /// itself owns a path, at pathDID plus 0x200.
        /// </summary>
        public class ResizerCrop
        {
            private E_DID did;
            private DeviceState state;
            private PathControl _pathControl;

            public IProperty ResizerCropOn { get { return state[E_PID.PID_ResizerCropOn]; } }
            public PathControl PathControl { get { return _pathControl; } }

            private CropEdge edge;
            private CropSoftness softness;
            public CropEdge Edge { get { return edge; } }
            public CropSoftness Softness { get { return softness; } }

            internal ResizerCrop(E_DID DID, DeviceState State, E_DID pathDID)
            {
                did = DID;
                state = State;
                edge = new CropEdge(did, state);
                softness = new CropSoftness(did, state);
                _pathControl = new PathControl("ResizerCropPath", pathDID);
            }

            /// <summary>
            /// TopBottom and LeftRight are parameters of their own, read separately from the four
            /// single-edge values.
            /// </summary>
            public class CropEdge
            {
                private E_DID did;
                private DeviceState state;

                public IProperty Top { get { return state[E_PID.PID_ResizerCropT]; } }
                public IProperty Bottom { get { return state[E_PID.PID_ResizerCropB]; } }
                public IProperty Left { get { return state[E_PID.PID_ResizerCropL]; } }
                public IProperty Right { get { return state[E_PID.PID_ResizerCropR]; } }
                public IProperty TopBottom { get { return state[E_PID.PID_ResizerCropTB]; } }
                public IProperty LeftRight { get { return state[E_PID.PID_ResizerCropLR]; } }

                internal CropEdge(E_DID DID, DeviceState State)
                {
                    did = DID;
                    state = State;
                }
            }

            /// <summary>
            /// Softness per edge, with no combined pairs as CropEdge has.
            /// </summary>
            public class CropSoftness
            {
                private E_DID did;
                private DeviceState state;

                public IProperty SoftnessTop { get { return state[E_PID.PID_ResizerCropSftT]; } }
                public IProperty SoftnessBottom { get { return state[E_PID.PID_ResizerCropSftB]; } }
                public IProperty SoftnessLeft { get { return state[E_PID.PID_ResizerCropSftL]; } }
                public IProperty SoftnessRight { get { return state[E_PID.PID_ResizerCropSftR]; } }

                internal CropSoftness(E_DID DID, DeviceState State)
                {
                    did = DID;
                    state = State;
                }
            }

        }

        /// <summary>
        /// Edge pin values per side, plus opacity and a see-through mode switch, all read from the
        /// shared state.
        /// </summary>
        public class ResizerEdge
        {
            private E_DID did;
            private DeviceState state;

            public IProperty EdgePinOn { get { return state[E_PID.PID_ResizerEdgePinOn]; } } 
            public IProperty Left { get { return state[E_PID.PID_ResizerEdgePinL]; } }
            public IProperty Right { get { return state[E_PID.PID_ResizerEdgePinR]; } }
            public IProperty Top { get { return state[E_PID.PID_ResizerEdgePinT]; } }
            public IProperty Bottom { get { return state[E_PID.PID_ResizerEdgePinB]; } }
            public IProperty Opacity { get { return state[E_PID.PID_ResizerOpacity]; } }
            public IProperty SeeThruModeEnable { get { return state[E_PID.PID_ResizerSeeThruModeEnable]; } }

            internal ResizerEdge(E_DID DID, DeviceState State)
            {
                did = DID;
                state = State;
            }

        }
    }
}
