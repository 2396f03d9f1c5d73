/*
 * Read-only contract for a background bus device: its name and DID, the processing blocks attached
 * to it, and the on-air, source, hold and held-state parameters exposed as IProperty values. No
 * member can be set through this interface.
 */
#region Using directives

using CplClient;
using Devices.CplParameters;
using System.Windows.Threading;
using System.Windows;

using Devices.ksp;

#endregion

namespace Devices
{
    public interface IBkgd
    {
        string Name { get; }
        E_DID DID { get; }

        DPM DPM { get; }
        Resizer Resizer { get; }
        Bkgd.MEEFXSend EFXSend { get; }
        IColorCorrector ColorCorrector { get; }
        VideoProcessor VideoProcessor { get; }

        #region IProperty Members

        IProperty BusOnAir { get; }

        Bkgd.DeviceSources Sources { get; }

        IProperty SourceHold { get; }

        IProperty IsBusHeld { get; }

        #endregion

    }
}
