/*
 * Panel device contract extended with a settable numeric widget id and a level string.
 */
using CplClient;
using Devices.CplParameters;

using Devices.Shared;
using System.Windows.Threading;

namespace Devices
{
    /// <summary>
    /// Widget
    /// </summary>
    public interface IWidget : IPanelDevice
    {
        int WidgetID { get; set; }
        string Level { get; set; }

    }
}
