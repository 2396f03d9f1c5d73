/*
 * Color correction contract that exposes the device DID and separate red, green and blue function
 * objects, all read-only.
 */
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// Interface that standardizes color correction
    /// </summary>
    public interface IColorCorrector
    {
        E_DID DID { get; }

        ColorCorrector.ColorFunctionRed Red { get; }
        ColorCorrector.ColorFunctionGreen Green { get; }
        ColorCorrector.ColorFunctionBlue Blue { get; }
    }
}
