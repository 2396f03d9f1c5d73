using CplClient;
using Devices.CplParameters;
using Devices.Shared;
using System.Windows.Threading;
using System.Windows;
using static Devices.AuxBus.AuxVVK;

namespace Devices
{
    /// <summary>
    /// Interface for a aux that is implemented in the VVK protocol:
    /// </summary>
    public interface IAuxVVK : IStatefulDevice
    {
        /// <summary>
        /// Unlike the other device interfaces, the name and ID can be set.
        /// </summary>
        string Name { get; set; }
        E_DID DID { get; set; }
        AuxBusName AuxBusName { get; set; }
        IColorCorrector RGBCorrection { get; set; }
        /// <summary>
        /// RGB and YUV correction are exposed separately.
        /// </summary>
        VideoProcessor.VPProcAmp YUVCorrection { get; set; }
    }
}
