/*
 * Two switcher devices. SystemSwitcher reads per-instance video format, IDPM pool, reference
 * signal and diagnostic values from its own State, while SystemSwitcher_Global shares global state
 * holding the model and per-suite IDPM and EDPM acquisition. CurrentFrameRate turns the raw frame
 * rate into E_VideoFrameRate for callers.
 */
using System;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SystemSwitcher : DeviceBase
    {
        public SystemSwitcher(String Name, E_DID DID) : base(Name, DID) { }

        public IProperty VideoImageResolution { get { return State[SystemSwitcherProperties.VideoImageResolution]; } }
        public IProperty VideoFrameRate { get { return State[SystemSwitcherProperties.VideoFrameRate]; } }
        public IProperty VideoInterlace { get { return State[SystemSwitcherProperties.VideoInterlace]; } }
        public IProperty HDPixelRate { get { return State[SystemSwitcherProperties.HDPixelRate]; } }

        /// <summary>
        /// IDPM license count and pool usage for this switcher; per-suite acquisition is on
        /// SystemSwitcher_Global.
        /// </summary>
        public IProperty IDPMPoolLicenses { get { return State[SystemSwitcherProperties.IDPMPoolLicenses]; } }
        public IProperty IDPMPoolUsed { get { return State[SystemSwitcherProperties.IDPMPoolUsed]; } }
        public IProperty IsRefSignalPresent { get { return State[SystemSwitcherProperties.IsRefSignalPresent]; } }
        public IProperty IsRefSignalLocked { get { return State[SystemSwitcherProperties.IsRefSignalLocked]; } }
        public IProperty DiagnosticHorizontalOffset { get { return State[SystemSwitcherProperties.DiagnosticHorizontalOffset]; } }
        public IProperty DiagnosticVerticalOffset { get { return State[SystemSwitcherProperties.DiagnosticVerticalOffset]; } }
        public IProperty DiagnosticTimingAnalyzer { get { return State[SystemSwitcherProperties.DiagnosticTimingAnalyzer]; } }

        /// <summary>
        /// Reads VideoFrameRate on every call, so the result tracks the latest state.
        /// </summary>
        public E_VideoFrameRate CurrentFrameRate
        {
            get
            {
                // A null raw value reports VID_FRAME_RATE_UNKNOWN instead of letting Enum.ToObject
                // throw.
                if (VideoFrameRate.Property != null)
                {
                    // Enum.ToObject accepts any integral value, so a code with no named member
                    // comes back as that number cast to the enum, not as unknown.
                    return (CplClient.E_VideoFrameRate)System.Enum.ToObject(typeof(CplClient.E_VideoFrameRate), VideoFrameRate.Property);
                }
                else
                {
                    return CplClient.E_VideoFrameRate.VID_FRAME_RATE_UNKNOWN;
                }
            }
        }
    }

    public class SystemSwitcher_Global : DeviceBase
    {
        /// <summary>
        /// Same fixed DID 0x1000001 as Sys_Global, so both look up the same entry in the global
        /// state factory.
        /// </summary>
        public SystemSwitcher_Global() : base("SystemSwitcher_Global", (E_DID)0x1000001) { }
        public IProperty SystemModel { get { return State[SystemSwitcher_GlobalProperties.SystemModel]; } }

        public IProperty IDPMAcquiredSuite1 { get { return State[SystemSwitcher_GlobalProperties.IDPMAcquiredSuite1]; } }
        public IProperty IDPMAcquiredSuite2 { get { return State[SystemSwitcher_GlobalProperties.IDPMAcquiredSuite2]; } }
        public IProperty EDPMAcquiredSuite1 { get { return State[SystemSwitcher_GlobalProperties.EDPMAcquiredSuite1]; } }
        public IProperty EDPMAcquiredSuite2 { get { return State[SystemSwitcher_GlobalProperties.EDPMAcquiredSuite2]; } }

        protected override DeviceState CreateDeviceState()
        {
            try
            {
                // Failures are logged and null is returned as the state.
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
                return null;
            }
        }
    }
}
