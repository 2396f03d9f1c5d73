/*
 * Holds two WPF multi-value converters that each return one fixed brush whatever their inputs, and
 * a hue/saturation/brightness-to-Color helper. CHSBtoRGB fills three 360-entry lookup tables in
 * its constructor, one entry per whole degree of hue. ComputeRGB then blends a table entry toward
 * white by saturation, scales it by brightness and rounds it to bytes. The converters don't call
 * CHSBtoRGB.
 */
using System;
using System.Windows.Media;

using System.Windows.Controls;
using System.Windows.Data;

namespace KSP.Utility
{
    /// <summary>
    /// Values, target type, parameter and culture are all ignored, so every binding using this
    /// converter gets the DarkBlue brush.
    /// </summary>
    public class HSBToRGBConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.Media.Brushes.DarkBlue;
        }

        /// <summary>
        /// Returns null rather than any source values.
        /// </summary>
        public object[] ConvertBack(object value, System.Type[] targetTypes
            , object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Same shape as HSBToRGBConverter, but Convert yields the Black brush for any input.
    /// </summary>
    public class HSBToRGBConverterDual : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.Media.Brushes.Black;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes
            , object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    internal class CHSBtoRGB
    {

        #region class variables

        /// <summary>
        /// Used only to turn whole-degree hue angles into radians for Math.Tan.
        /// </summary>
        private const double pi = 3.14159265358979;

        /// <summary>
        /// Each table is indexed by hue in whole degrees, 0 to 359, and holds one channel's value
        /// at full saturation and brightness.
        /// </summary>
        private float[] RComp = new float[360];

        private float[] BComp = new float[360];

        private float[] GComp = new float[360];

        #endregion

        #region constructors

        // default constructor
        public CHSBtoRGB()
        {
            // The tables must be filled before ComputeRGB reads them; if generation throws
            // partway, the entries not yet written stay 0.
            GenerateHSB2RGBTable();
        }

        #endregion

        #region computation methods
        /// <summary>
        /// nHUe must be 0 to 359 or the table lookup throws IndexOutOfRangeException; nSat and nBrt
        /// act as fractions, with saturation 0 giving gray and 1 giving the table colour.
        /// </summary>
        public Color ComputeRGB(int nHUe, float nSat, float nBrt)
        {

            float Red = 0F;
            float Green = 0F;
            float Blue = 0F;

            // Each channel moves linearly from 1 at saturation 0 to the table value at saturation
            // 1; e.g. table value 0.16 at saturation 0.5 gives 1 + 0.5 × (0.16 − 1) = 0.58.
            Red = 1 + nSat * (RComp[nHUe] - 1);
            Green = 1 + nSat * (GComp[nHUe] - 1);
            Blue = 1 + nSat * (BComp[nHUe] - 1);

            float sRed = Red * nBrt;
            float sGreen = Green * nBrt;
            float sBlue = Blue * nBrt;

            // Math.Round without a mode rounds halves to even; the clamp to 0..255 keeps the byte
            // cast in range when saturation, brightness or a table value lies outside 0..1.
            sRed = (float)System.Math.Round(sRed * 255, 0);
            if (sRed < 0)
                sRed = 0;
            if (sRed > 255)
                sRed = 255;

            sBlue = (float)System.Math.Round(sBlue * 255, 0);
            if (sBlue < 0)
                sBlue = 0;
            if (sBlue > 255)
                sBlue = 255;

            sGreen = (float)System.Math.Round(sGreen * 255, 0);
            if (sGreen < 0)
                sGreen = 0;
            if (sGreen > 255)
                sGreen = 255;

            // Alpha is fixed at 255. Traced for hue 0, saturation 1, brightness 1: R ≈ 0.163 × 255
            // → 41, G = 0, B ≈ 0.9999 × 255 → 255.
            return new Color { A = 255, R = (byte)sRed, G = (byte)sGreen, B = (byte)sBlue };

        }

        /// <summary>
        /// For each whole degree, the hue ray V = U·tan(hue) is intersected with the straight line
        /// through (UB, UR) and (VR, VG) chosen by the hue's region. The intersection, divided by
        /// 896, goes into region-specific channel formulas in which one channel is fixed at 0.
        /// </summary>
        private void GenerateHSB2RGBTable()
        {
            try
            {
                double Red = 0;
                double Green = 0;
                double Blue = 0;

                double Y;
                double U, V;
                double UB = 0;
                double UR = 0;
                double VR = 0;
                double VG = 0;
                double a, b;
                double i;
                double AngleHue;
                double UComp, VComp;

                double region = 0;
                a = 1;
                b = 0;
                U = 0;
                V = 0;
                for (i = 0; i < 360; i++)
                {

                    AngleHue = i;
                    // The six ranges cover 0 to 359 without gap or overlap, with region 1 wrapping
                    // across 0, so region is set on every pass.
                    if (AngleHue >= 351 || AngleHue < 52)
                        region = 1;
                    if (AngleHue >= 52 && AngleHue < 108)
                        region = 2;
                    if (AngleHue >= 108 && AngleHue < 171)
                        region = 3;
                    if (AngleHue >= 171 && AngleHue < 232)
                        region = 4;
                    if (AngleHue >= 232 && AngleHue < 288)
                        region = 5;
                    if (AngleHue >= 288 && AngleHue < 351)
                        region = 6;
                    switch ((int)region)
                    {
                        case 1:
                            UB = 297;
                            UR = 375;
                            VR = 448;
                            VG = -73;
                            break;
                        case 2:
                            UB = -151;
                            UR = 448;
                            VR = 297;
                            VG = 375;
                            break;
                        case 3:
                            UB = -448;
                            UR = 73;
                            VR = -151;
                            VG = 448;
                            break;
                        case 4:
                            UB = -297;
                            UR = -375;
                            VR = -448;
                            VG = 73;
                            break;
                        case 5:
                            UB = 151;
                            UR = -448;
                            VR = -297;
                            VG = -375;
                            break;
                        case 6:
                            UB = 448;
                            UR = -73;
                            VR = 151;
                            VG = -448;
                            break;

                    }

                    // Slope and intercept of the line through (UB, UR) and (VR, VG). For region 1:
                    // a = (−73 − 375) / (448 − 297) ≈ −2.967, and b = 375 + 2.967 × 297 ≈ 1256.2.
                    a = (VG - UR) / (VR - UB);
                    b = UR - a * UB;

                    // tan is undefined at 90° and 270°, where the ray is the V axis, so the
                    // intersection is taken directly as U = 0, V = b.
                    if (i == 90 || i == 270)
                    {
                        UComp = 0;
                        VComp = b;
                    }
                    else
                    {
                        // For hue 0 in region 1, tan 0 = 0, so UComp ≈ 1256.2 / 2.967 ≈ 423.4 and
                        // VComp = 0; after the division below, U ≈ 0.4725.
                        UComp = b / (System.Math.Tan(AngleHue * pi / 180.0) - a);
                        VComp = UComp * System.Math.Tan(AngleHue * pi / 180.0);
                    }

                    V = VComp / 896.0;
                    U = UComp / 896.0;

                    // Regions 1–2 zero Green, 3–4 zero Red and 5–6 zero Blue. Continuing hue 0: Y
                    // ≈ 0.3441 × 0.4725 ≈ 0.163, Red ≈ 0.163 + 1.772 × 0.4725 ≈ 1.0, Blue ≈ 0.163.
                    switch ((int)region)
                    {
                        case 1:
                            Y = 0.344136 * U + 0.714136 * V;
                            Red = Y + 1.772 * U;
                            Blue = Y + 1.402 * V;
                            Green = 0.0;
                            break;
                        case 2:
                            Y = 0.344136 * U + 0.714136 * V;
                            Red = Y + 1.772 * U;
                            Blue = Y + 1.402 * V;
                            Green = 0.0;
                            break;
                        case 3:
                            Y = -1.772 * U;
                            Red = 0.0;
                            Blue = Y + 1.402 * V;
                            Green = Y - 0.344136 * U - 0.714136 * V;
                            break;
                        case 4:
                            Y = -1.772 * U;
                            Red = 0.0;
                            Blue = Y + 1.402 * V;
                            Green = Y - 0.344136 * U - 0.714136 * V;
                            break;
                        case 5:
                            Y = -1.402 * V;
                            Red = Y + 1.772 * U;
                            Blue = 0.0;
                            Green = Y - 0.344136 * U - 0.714136 * V;
                            break;
                        case 6:
                            Y = -1.402 * V;
                            Red = Y + 1.772 * U;
                            Blue = 0.0;
                            Green = Y - 0.344136 * U - 0.714136 * V;
                            break;
                    }

                    // The value named Blue goes to RComp and Red goes to BComp, so for hue 0
                    // RComp[0] ≈ 0.163 and BComp[0] ≈ 1.0. ComputeRGB reads these tables as its
                    // red and blue channels.
                    RComp[(int)i] = (float)Blue;
                    BComp[(int)i] = (float)Red;
                    GComp[(int)i] = (float)Green;

                }
            }
            catch (Exception ex)
            {
                // The failure goes to the trace with category ERROR and is not rethrown, so the
                // constructor still completes with the tables filled only up to the failing
                // degree.
                System.Diagnostics.Trace.WriteLine("GenerateHSB2RGBTable" + ex.Message, "ERROR");
            }
        }
        #endregion
           
    }
    
}
