/*
 * Edits one panel tally color by replacing the red, green or blue byte of its hi and low tally hex
 * values and sending both through the panel UCPP provider. The three tally properties are looked
 * up again in Panel.Instance.State on every access. If any of them has no value yet, the channel
 * setter and value are stored and the object listens to their PropertyChanged events, replaying
 * the request once all three are present.
 */
using System;
using System.ComponentModel;

using CplClient;
using Devices.CplParameters;
using LogNut;
using Devices.UcppDotNet;

namespace Devices
{
    public class PanelColor
    {
        /// <summary>
        /// Points at SetRed, SetGreen or SetBlue so that a deferred request is replayed on the same
        /// channel.
        /// </summary>
        private delegate void SetColorDeleg(int value);

        private int number;
        private string name;
        private SetColorDeleg SetColor;
        /// <summary>
        /// Only the latest deferred value is kept: a second call before the tallies arrive
        /// overwrites both this and SetColor.
        /// </summary>
        private int colorValueToSet;

        public string Name
        {
            get { return name; }
        }

        public PanelColor(int colorNumber, string colorName)
        {
            this.number = colorNumber;
            this.name = colorName;
        }


        public PanelDeviceProperty HiTally
        {
            // Builds the state key from the color number, so number 3 gives PANEL.COLOR3.HITALLY.
            get { return Panel.Instance.State["PANEL.COLOR" + number.ToString() + ".HITALLY"]; }
        }

        public PanelDeviceProperty LowTally
        {
            get { return Panel.Instance.State["PANEL.COLOR" + number.ToString() + ".LOWTALLY"]; }
        }

        public PanelDeviceProperty OffTally
        {
            get { return Panel.Instance.State["PANEL.COLOR" + number.ToString() + ".OFFTALLY"]; }
        }

        /// <summary>
        /// A value of 0 to 255 makes X2 yield exactly two hex digits. With 0x stripped, the hi
        /// tally text must hold at least six digits, and its first two are replaced. Example: value
        /// 255 with hi 0x112233 gives FF2233, and the low tally gets 170, AA, in the same place.
        /// </summary>
        public void SetRed(int value)
        {
            if( HiTally.Property != null && LowTally.Property != null && OffTally.Property != null)
            {
                string red = value.ToString ("X2");
                string hiColor = HiTally.Property.ToString().Replace("0x", string.Empty);

                hiColor = red + hiColor.Substring(2, 4);

                // The low tally is two thirds of the value, rounded down by integer division, so
                // 100 gives 66, sent as 42.
                string red2 = (value * 2 / 3).ToString("X2");
                string lowColor = LowTally.Property.ToString().Replace("0x", string.Empty);

                lowColor = red2 + lowColor.Substring(2, 4);

                SendSetCommand(hiColor, lowColor);
            }
            else
            {
                SetColor = SetRed;
                colorValueToSet = value;
                HiTally.PropertyChanged += OnPanelColorPropertyChanged;
                LowTally.PropertyChanged += OnPanelColorPropertyChanged;
                OffTally.PropertyChanged += OnPanelColorPropertyChanged;
            }
        }

        public void SetGreen(int value)
        {
            if (HiTally.Property != null && LowTally.Property != null && OffTally.Property != null)
            {
                string green = value.ToString("X2");
                string hiColor = HiTally.Property.ToString().Replace("0x", string.Empty);
                
                hiColor = hiColor.Substring(0, 2) + green + hiColor.Substring(4, 2);

                string green2 = (value * 2 / 3).ToString("X2");
                string lowColor = LowTally.Property.ToString().Replace("0x", string.Empty);

                lowColor = lowColor.Substring(0, 2) + green2 + lowColor.Substring(4, 2);

                SendSetCommand(hiColor, lowColor);
            }
            else
            {
                SetColor = SetGreen;
                colorValueToSet = value;
                HiTally.PropertyChanged += OnPanelColorPropertyChanged;
                LowTally.PropertyChanged += OnPanelColorPropertyChanged;
                OffTally.PropertyChanged += OnPanelColorPropertyChanged;
            }
        }

        public void SetBlue(int value)
        {
            if (HiTally.Property != null && LowTally.Property != null && OffTally.Property != null)
            {
                string blue = value.ToString("X2");
                string hiColor = HiTally.Property.ToString().Replace("0x", string.Empty);

                // Keeps the first four digits and appends the blue pair, so values up to 255 keep
                // the result six digits long.
                hiColor = hiColor.Substring(0, 4) + blue;

                string blue2 = (value * 2 / 3).ToString("X2");
                string lowColor = LowTally.Property.ToString().Replace("0x", string.Empty);

                lowColor = lowColor.Substring(0, 4) + blue2;

                SendSetCommand(hiColor, lowColor);
            }
            else
            {
                SetColor = SetBlue;
                colorValueToSet = value;
                HiTally.PropertyChanged += OnPanelColorPropertyChanged;
                LowTally.PropertyChanged += OnPanelColorPropertyChanged;
                OffTally.PropertyChanged += OnPanelColorPropertyChanged;
            }
        }

        /// <summary>
        /// Does nothing until all three tallies have values. It then replays the stored setter,
        /// which now takes the direct path, and detaches from all three events. Exceptions are
        /// logged, not passed back to the notifier.
        /// </summary>
        private void OnPanelColorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (HiTally.Property != null && LowTally.Property != null && OffTally.Property != null)
                {
                    SetColor.Invoke(colorValueToSet);

                    HiTally.PropertyChanged -= OnPanelColorPropertyChanged;
                    LowTally.PropertyChanged -= OnPanelColorPropertyChanged;
                    OffTally.PropertyChanged -= OnPanelColorPropertyChanged;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// HI and LOW go out as bare six-digit hex and OFF as the fixed 0x000000. The call is only
        /// queued on the panel provider, so this method returns before the panel processes it.
        /// </summary>
        private void SendSetCommand(string hiTallyHex, string lowTallyHex)
        {
            ParameterListDotNet PL = new ParameterListDotNet();

            PL.AddValue("NAME", name);
            PL.AddValue("HI", hiTallyHex);
            PL.AddValue("LOW", lowTallyHex);
            PL.AddValue("OFF", "0x000000");
            UCPPProviderFactory.PanelInstance.CallFunctionId("PANEL.COLOR.SET", PL);
        }
    }
}
