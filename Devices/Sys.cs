/*
 * Read-only view of a system device's state: each property indexes State with a SysProperties key,
 * and the class holds no state of its own. Most properties come in Suite1/Suite2 pairs for
 * resource pool counts, followed by video format and diagnostic timing values.
 */
using System;

using Devices.CplParameters;

namespace Devices
{
    public class Sys : DeviceBase
    {
        /// <summary>
        /// Name and DID come from the caller, and the base DeviceState creation is kept, unlike the
        /// global devices that look up shared state.
        /// </summary>
        public Sys(String Name, CplClient.E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// Acquired counts per pool type, one property per suite; only suites 1 and 2 have keys
        /// here.
        /// </summary>
        public IProperty SysStatePoolCKAcquiredSuite1 { get { return State[SysProperties.SysStatePoolCKAcquiredSuite1]; } }
        public IProperty SysStatePoolCKAcquiredSuite2 { get { return State[SysProperties.SysStatePoolCKAcquiredSuite2]; } }
        public IProperty SysStatePoolTEAcquiredSuite1 { get { return State[SysProperties.SysStatePoolTEAcquiredSuite1]; } }
        public IProperty SysStatePoolTEAcquiredSuite2 { get { return State[SysProperties.SysStatePoolTEAcquiredSuite2]; } }
        public IProperty SysStatePoolIDPMAcquiredSuite1 { get { return State[SysProperties.SysStatePoolIDPMAcquiredSuite1]; } }
        public IProperty SysStatePoolIDPMAcquiredSuite2 { get { return State[SysProperties.SysStatePoolIDPMAcquiredSuite2]; } }
        public IProperty SysStatePoolEDPMAcquiredSuite1 { get { return State[SysProperties.SysStatePoolEDPMAcquiredSuite1]; } }
        public IProperty SysStatePoolEDPMAcquiredSuite2 { get { return State[SysProperties.SysStatePoolEDPMAcquiredSuite2]; } }
        /// <summary>
        /// Used counts for the CK, TE and EDPM pools, again split by suite 1 and 2.
        /// </summary>
        public IProperty SysStatePoolCKUsedSuite1 { get { return State[SysProperties.SysStatePoolCKUsedSuite1]; } }
        public IProperty SysStatePoolCKUsedSuite2 { get { return State[SysProperties.SysStatePoolCKUsedSuite2]; } }
        public IProperty SysStatePoolTEUsedSuite1 { get { return State[SysProperties.SysStatePoolTEUsedSuite1]; } }
        public IProperty SysStatePoolTEUsedSuite2 { get { return State[SysProperties.SysStatePoolTEUsedSuite2]; } }
        public IProperty SysStatePoolEDPMUsedSuite1 { get { return State[SysProperties.SysStatePoolEDPMUsedSuite1]; } }
        public IProperty SysStatePoolEDPMUsedSuite2 { get { return State[SysProperties.SysStatePoolEDPMUsedSuite2]; } }
        /// <summary>
        /// Suite assignment status is a single value, not split per suite.
        /// </summary>
        public IProperty SuiteAssignStatus { get { return State[SysProperties.SuiteAssignStatus]; } }

        /// <summary>
        /// Video format of the system; SystemSwitcher exposes properties with the same names from
        /// its own key set.
        /// </summary>
        public IProperty VideoImageResolution { get { return State[SysProperties.VideoImageResolution]; } }
        public IProperty VideoFrameRate { get { return State[SysProperties.VideoFrameRate]; } }
        public IProperty VideoInterlace { get { return State[SysProperties.VideoInterlace]; } }
        public IProperty HDPixelRate { get { return State[SysProperties.HDPixelRate]; } }
        public IProperty DiagnosticHorizontalOffset { get { return State[SysProperties.DiagnosticHorizontalOffset]; } }
        public IProperty DiagnosticVerticalOffset { get { return State[SysProperties.DiagnosticVerticalOffset]; } }
        public IProperty DiagnosticTimingAnalyzer { get { return State[SysProperties.DiagnosticTimingAnalyzer]; } }

    }
}
