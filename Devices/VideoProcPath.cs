using System.Windows.Automation;

using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// Motion path settings for a video processor device.
    /// </summary>
    public class VideoProcPath : DeviceBase
    {
        internal VideoProcPath(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        /// <summary>
        /// Path type is used to determine the technique for formulating the control points
        /// used during the pass.  If you select any option except Vertices, then the PATH Live
        /// Vertices will be overwritten.
        /// <para>You can select between the following types:</para>
        /// <para>Open Parallelogram</para>
        /// <para>Closed Parallelogram</para>
        /// <para>Just Two Controls</para>
        /// <para>Two Controls With Symmetric Anchor</para>
        /// <para>Four Controls</para>
        /// <para>All Controls Symmetrically</para>
        /// <para>Control Vertices</para>
        /// </summary>
        public IProperty PathType
        {
            get { return State[E_PID.PathType]; }
        }

        /// <summary>
        /// Path hold turns on or off the use of the Pause or Return values to stop the PSO DME.  When Path hold is off
        /// the Pause and Return methods are inactive; when on, they are processed.
        /// </summary>
        public IProperty PathHoldOn
        {
            get { return State[E_PID.PathHoldOn]; }
        }

        /// <summary>
        /// Path Tension is used to influence the curvature of the Hermite curve that is formulated. A smaller
        /// value results in tighter curves behavior, a larger value results in greater relaxed curves.
        /// </summary>
        public IProperty PathTension
        {
            get { return State[E_PID.PathTension]; }
        }

        /// <summary>
        /// Path continuity determines the the amount of smoothing that occurs at the keyframe matches
        /// for the path.  The larger the value the more evenly distributed the tension between adjacent
        /// curves, creating less disparity in the curvatures of the connecting curves.
        /// </summary>
        public IProperty PathContinuity
        {
            get { return State[E_PID.PathContinuity]; }
        }

        /// <summary>
        /// BIAS is used to influence the behavior of the curvature of the Hermite curve over portions
        /// of the path.  Applicable values are between -100 and 100.  Lower values result in a delay of
        /// motion in the beginning while higher values result in a change at the end of the curve. When bias
        /// is 0, the motion is symmetrical for the curve.
        /// </summary>
        public IProperty PathBias
        {
            // Per the summary, 0 gives symmetric motion; values run from -100 to 100.
            get { return State[E_PID.PathBias]; }
        }
    }
}
