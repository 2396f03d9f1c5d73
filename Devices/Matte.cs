/*
 * Exposes one matte device's settings as IProperty values looked up by parameter id in the State
 * object it inherits from CplParameters.DeviceBase. A nested WipeTexture gets the State value read
 * in the constructor and serves the texture parameters from it, so those reads go through the same
 * lookup as the matte's own properties. The Matte also holds two lists of other Matte instances,
 * filled only through AddMatteTrans and AddColors.
 */
using CplClient;
using System.Collections.ObjectModel;

namespace Devices
{
    public class Matte : CplParameters.DeviceBase
    {
        /// <summary>
        /// Holds Mattes appended by AddMatteTrans; the class has no removal path, and
        /// ObservableCollection accepts duplicates and null.
        /// </summary>
        private ObservableCollection<Matte> wipegen;
        public ObservableCollection<Matte> WipeGen { get { return wipegen; } }
        private ObservableCollection<Matte> colorpartition;
        public ObservableCollection<Matte> ColorPartition { get { return colorpartition; } }

        /// <summary>
        /// Groups the texture parameter ids 4292 to 4299 behind one object reached through
        /// Matte.Texture.
        /// </summary>
        public class WipeTexture
        {
            private Devices.CplParameters.DeviceState _state;
            internal WipeTexture(E_DID DID, Devices.CplParameters.DeviceState State) { _state = State; }
            public IProperty Enable { get { return _state[E_PID._4292_TEX_ENB]; } }
            public IProperty HStretch { get { return _state[E_PID._4293_TEX_HSTRCH]; } }
            public IProperty VMode { get { return _state[E_PID._4294_TEX_VMODE]; } }
            public IProperty FilterMode { get { return _state[E_PID._4295_TEX_FLTSEL]; } }
            public IProperty LengthA { get { return _state[E_PID._4296_TEX_LENA]; } }
            public IProperty LengthB { get { return _state[E_PID._4297_TEX_LENB]; } }
            public IProperty Source { get { return _state[E_PID._4298_TEXTUREA_SRCSEL]; } }
            public IProperty MixRatio { get { return _state[E_PID._4299_TEXTURE_RATIO]; } }

        }




        private WipeTexture _wipetexture;
        public WipeTexture Texture { get { return _wipetexture; } }


        public Matte(string Name, E_DID DID)
            : base( Name,DID)
        {
            // Runs after the base constructor, so State is read only once DeviceBase has set it
            // up.
            _wipetexture = new WipeTexture(DID, this.State);
            wipegen = new ObservableCollection<Matte>();
            colorpartition = new ObservableCollection<Matte>();
        }


        public void AddMatteTrans(Matte matte)
        {
            // Adding raises CollectionChanged, so views bound to WipeGen update without further
            // calls.
            wipegen.Add(matte);
        }

        public void AddColors(Matte matte)
        {
            colorpartition.Add(matte);
        }


        /// <summary>
        /// Each getter queries State on every access and caches nothing.
        /// </summary>
        public IProperty ColorHue { get { return this.State[E_PID._4231_COLOR_HUE]; } }
        public IProperty ColorSaturation { get { return this.State[E_PID._4232_COLOR_SAT]; } }
        public IProperty ColorBrightness { get { return this.State[E_PID._4233_COLOR_BRIGHT]; } }
        public IProperty ColorFillSource { get { return this.State[E_PID._4234_PARTITION_SRCSEL]; } }
        public IProperty GenWashSource { get { return this.State[E_PID._4244_GENWASH_SRCSEL]; } }
        public IProperty GenWashOn { get { return this.State[E_PID._4245_GENWASH_ENB]; } }
        public IProperty SuperBlackOn { get { return this.State[E_PID._4246_SUPERBLACK_ENB]; } }
        public IProperty POUClipSize { get { return this.State[E_PID._4058_SR_POU_CLIP]; } }
        public IProperty POUGainSoftness { get { return this.State[E_PID._4059_SR_POU_GAIN]; } }
        public IProperty POUBorderOffset { get { return this.State[E_PID._4089_POU_BORDER_OFF]; } }
    }
}
