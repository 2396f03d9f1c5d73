/*
 * Exposes the settings of a user transition device: fade-through-matte, transition points with
 * their NAM and FAM variants, NAM softness and the transition type. Each is read from the
 * DeviceBase state by E_PID on every access.
 */
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class UserTransition : CplParameters.DeviceBase
    {
        public UserTransition(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        /// <summary>
        /// Backed by the E_PID entry named FatMatte.
        /// </summary>
        public IProperty FadeThruMatte
        {
            get { return State[E_PID.FatMatte]; }
        }

        public IProperty TransitionPoint1
        {
            get { return State[E_PID.TransitionPoint1]; }
        }

        public IProperty TransitionPoint2
        {
            get { return State[E_PID.TransitionPoint2]; }
        }

        /// <summary>
        /// Only the NAM variant has a softness entry here; the FAM and plain transitions expose
        /// points only.
        /// </summary>
        public IProperty NAMTransitionSoftness
        {
            get { return State[E_PID.NAMTransitionSoftness]; }
        }

        public IProperty FAMTransitionPoint1
        {
            get { return State[E_PID.FAMTransitionPoint1]; }
        }

        public IProperty FAMTransitionPoint2
        {
            get { return State[E_PID.FAMTransitionPoint2]; }
        }

        public IProperty NAMTransitionPoint1
        {
            get { return State[E_PID.NAMTransitionPoint1]; }
        }

        public IProperty NAMTransitionPoint2
        {
            get { return State[E_PID.NAMTransitionPoint2]; }
        }

        public IProperty UserTransitionType
        {
            get { return State[E_PID.UserTransitionType]; }
        }
    }
}
