/*
 * Groups the video processor controls of one device into four sections: procamp, pseudo-color,
 * quantizer and pixelator. The outer object receives a DID and a DeviceState and passes both to
 * each section, and the pseudo-color section passes them on to its three mode objects. No section
 * keeps values of its own. Every property indexes the shared state by an E_PID on each read, so
 * all sections read the same state object.
 */
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class VideoProcessor
    {
        /// <summary>
        /// Supplied by the creator. This class does not build the state itself, and it exposes the
        /// DID through the DID property.
        /// </summary>
        E_DID _did;
        DeviceState _state;

        private VPProcAmp _procAmp;
        private VPPseudoColor _pseudoColor;
        private VPQuantizer _quantizer;
        private VPPixelator _pixelator;

        public VPProcAmp ProcAmp
        {
            get { return _procAmp; }
        }

        public VPPseudoColor PseudoColor
        {
            get { return _pseudoColor; }
        }

        public VPQuantizer Quantizer
        {
            get { return _quantizer; }
        }

        public VPPixelator Pixelator
        {
            get { return _pixelator; }
        }

        public CplClient.E_DID DID
        {
            get { return _did; }
        }

        /// <summary>
        /// The four sections are built here, and the getters return these same instances for the
        /// object's lifetime.
        /// </summary>
        internal VideoProcessor(E_DID DID, DeviceState State)
        {
            _did = DID;
            _state = State;
            _procAmp = new VPProcAmp(_did, _state);
            _pseudoColor = new VPPseudoColor(_did, _state);
            _quantizer = new VPQuantizer(_did, _state);
            _pixelator = new VPPixelator(_did, _state);
        }
        /// <summary>
        /// Gets the processor's procamp which behaves the same as the global procamp in the switcher.
        /// <para>LumaGain - The luminance or lightness amplification factor</para>
		/// <para>LumaOffset - The offset added to the entire signal</para>
		/// <para>ChromaGain - The chrominance or color intensity amplification factor</para>
		/// <para>HueRotateAngle - The angle of rotation to apply to the hue</para>
		/// <para>CbGain - The Chroma Blue (Amount of blue) amplification factor</para>
		/// <para>CbOffset - Serves as a hue control for chroma blue signals (numbers typically are very small</para>
		/// <para>CrGain - The Chroma Red (amount of red) amplification factor</para>
		/// <para>CrOffset - Serves as a hue control for chroma red signals (numbers typically are very small)</para>
		/// <para>On - Determines if procamp is on or off</para>
        /// </summary>
        public class VPProcAmp
        {
            /// <summary>
            /// Same DID and state as the owning VideoProcessor; the getters below read only the
            /// state.
            /// </summary>
            E_DID _did;
            DeviceState _state;

            public IProperty LumaGain
            {
                get { return _state[E_PID.VpLumaGain]; }
            }

            public IProperty LumaOffset
            {
                get { return _state[E_PID.VpLumaOffset]; }
            }

            public IProperty ChromaGain
            {
                get { return _state[E_PID.VpChromaGain]; }
            }

            public IProperty HueRotateAngle
            {
                // Reads E_PID.VpHueRotateAngle, the same entry HueRotationMode.HueRotation
                // returns, so both views show one value.
                get { return _state[E_PID.VpHueRotateAngle]; }
            }

            public IProperty CbGain
            {
                get { return _state[E_PID.VpCbGain]; }
            }

            public IProperty CbOffset
            {
                get { return _state[E_PID.VpCbOffset]; }
            }

            public IProperty CrGain
            {
                get { return _state[E_PID.VpCrGain]; }
            }

            public IProperty CrOffset
            {
                get { return _state[E_PID.VpCrOffset]; }
            }

            public IProperty On
            {
                get { return _state[E_PID.VpProcampOn]; }
            }

            internal VPProcAmp(E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }

        public class VPPseudoColor
        {
            /// <summary>
            /// The three mode objects created in the constructor receive this same state reference.
            /// </summary>
            E_DID _did;
            DeviceState _state;

            /// <summary>
            /// Created in the constructor and not replaced afterwards; the getters return these
            /// fields.
            /// </summary>
            private ColorModulationMode _colorModulation;
            private HueModulationMode _hueModulation;
            private HueRotationMode _hueRotation;

            /// <summary>
            /// Mode and On are plain state entries. The mode objects below exist whatever value
            /// Mode holds.
            /// </summary>
            public IProperty Mode
            {
                get { return _state[E_PID.VpPseudoColorMode]; }
            }

            public IProperty On
            {
                get { return _state[E_PID.VpPseudoColorOn]; }
            }

            public ColorModulationMode ColorModulation
            {
                get { return _colorModulation; }
            }

            public HueModulationMode HueModulation
            {
                get { return _hueModulation; }
            }

            public HueRotationMode HueRotation
            {
                get { return _hueRotation; }
            }

            /// <summary>
            /// Each mode object is created once here with this DID and state, so ColorModulation,
            /// HueModulation and HueRotation return the same instances on every read.
            /// </summary>
            internal VPPseudoColor(E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
                _colorModulation = new ColorModulationMode(_did, _state);
                _hueModulation = new HueModulationMode(_did, _state);
                _hueRotation = new HueRotationMode(_did, _state);
            }

            /// <summary>
            /// These settings update the luma value to the selected color, when the ModulationGain and Modulation clip are set to zero
            /// </summary>
            public class ColorModulationMode
            {
                E_DID _did;
                DeviceState _state;

                /// <summary>
                /// White and black each have hue, saturation and luma entries, read from separate
                /// E_PIDs.
                /// </summary>
                public IProperty WhiteHue
                {
                    get { return _state[E_PID.VpPseudoColorClWhiteHue]; }
                }

                public IProperty WhiteSaturation
                {
                    get { return _state[E_PID.VpPseudoColorClWhiteSaturation]; }
                }

                public IProperty WhiteLuma
                {
                    get { return _state[E_PID.VpPseudoColorClWhiteLuma]; }
                }

                /// <summary>
                /// HueModulationMode exposes these same two Cl-prefixed E_PIDs as its own
                /// ModulationGain and ModulationClip.
                /// </summary>
                public IProperty ModulationGain
                {
                    get { return _state[E_PID.VpPseudoColorClGainModulation]; }
                }

                public IProperty ModulationClip
                {
                    get { return _state[E_PID.VpPseudoColorClClip]; }
                }

                public IProperty BlackHue
                {
                    get { return _state[E_PID.VpPseudoColorClBlackHue]; }
                }

                public IProperty BlackSaturation
                {
                    get { return _state[E_PID.VpPseudoColorClBlackSaturation]; }
                }

                public IProperty BlackLuma
                {
                    get { return _state[E_PID.VpPseudoColorClBlackLuma]; }
                }

                /// <summary>
                /// Called by the pseudo-color constructor with its DID and state.
                /// </summary>
                internal ColorModulationMode(E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;
                }
            }

            /// <summary>
            /// These setting are used to lighten and darken regions based on the value ranges
            /// specified in the Color Modulation Mode
            /// </summary>
            public class HueModulationMode
            {
                E_DID _did;
                DeviceState _state;

                /// <summary>
                /// Hm-prefixed entries are read only by this mode.
                /// </summary>
                public IProperty Invert
                {
                    get { return _state[E_PID.VpPseudoColorHmInvert]; }
                }

                public IProperty HueOffset
                {
                    get { return _state[E_PID.VpPseudoColorHmHueOffset]; }
                }

                public IProperty Saturation
                {
                    get { return _state[E_PID.VpPseudoColorHmSaturation]; }
                }

                /// <summary>
                /// Reads VpPseudoColorClGainModulation, the color-modulation entry, so this and
                /// ColorModulation.ModulationGain return the same value.
                /// </summary>
                public IProperty ModulationGain
                {
                    get { return _state[E_PID.VpPseudoColorClGainModulation]; }
                }

                /// <summary>
                /// Also shares VpPseudoColorClClip with ColorModulation.ModulationClip.
                /// </summary>
                public IProperty ModulationClip
                {
                    get { return _state[E_PID.VpPseudoColorClClip]; }
                }

                internal HueModulationMode(E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;
                }
            }

            /// <summary>
            /// This settings control the rotation of the hue, changing the color of regions per the specified
            /// value ranges for the Color Modulation Mode
            /// </summary>
            public class HueRotationMode
            {
                E_DID _did;
                DeviceState _state;

                /// <summary>
                /// Reads VpHueRotateAngle, which VPProcAmp.HueRotateAngle also returns, not a
                /// pseudo-color entry.
                /// </summary>
                public IProperty HueRotation
                {
                    get { return _state[E_PID.VpHueRotateAngle]; }
                }

                internal HueRotationMode(E_DID DID, DeviceState State)
                {
                    _did = DID;
                    _state = State;
                }
            }
        }

        /// <summary>
        /// Posterize and solarize each have an enable entry and a level-count entry. These are read
        /// independently, and the getters do not tie levels to the enable flags.
        /// </summary>
        public class VPQuantizer
        {
            E_DID _did;
            DeviceState _state;

            public IProperty PosterizeEnable
            {
                get { return _state[E_PID.VpQuantizerPosterizeOn]; }
            }

            public IProperty SolarizeEnable
            {
                get { return _state[E_PID.VpQuantizerSolarizeOn]; }
            }

            /// <summary>
            /// Level counts are returned as stored, with no range applied in these getters.
            /// </summary>
            public IProperty PosterizeLevels
            {
                get { return _state[E_PID.VpQuantizerPosterizeLevels]; }
            }

            public IProperty SolarizeLevels
            {
                get { return _state[E_PID.VpQuantizerSolarizeLevels]; }
            }

            internal VPQuantizer(E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }

        /// <summary>
        /// Exposes the pixelator's tile size, aspect and on flag as entries of the shared device
        /// state.
        /// </summary>
        public class VPPixelator
        {
            E_DID _did;
            DeviceState _state;

            public IProperty TileSize
            {
                get { return _state[E_PID.VpPixelatorTileSize]; }
            }

            public IProperty Aspect
            {
                get { return _state[E_PID.VpPixelatorAspect]; }
            }

            public IProperty On
            {
                get { return _state[E_PID.VpPixelatorOn]; }
            }

            internal VPPixelator(E_DID DID, DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }
    }
}
