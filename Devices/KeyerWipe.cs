using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// Keyer wipe settings read through a cached copy of the base State.
    /// </summary>
    public class KeyerWipe : CplParameters.DeviceBase
    {
        E_DID _did;
        DeviceState _state;

        /// <summary>
        ///     Wipe pattern
        /// </summary>
        public IProperty Pattern
        {
            get { return _state[E_PID.KeyerPattern]; }
        }

        /// <summary>
        ///     Aspect ratio on or off
        /// </summary>
        public IProperty AspectOn
        {
            get { return _state[E_PID.KeyerAspect]; }
        }

        /// <summary>
        ///     Aspect ratio value
        /// </summary>
        public IProperty AspectRatio
        {
            get { return _state[E_PID.KeyerAspectRatio]; }
        }

        /// <summary>
        /// Backed by the KeyerCenter parameter.
        /// </summary>
        public IProperty PositionerMode
        {
            get { return _state[E_PID.KeyerCenter]; }
        }

        /// <summary>
        ///     Horizontal Center position of pattern within border (-1.5 to +1.5 normalized values)
        /// </summary>
        public IProperty Horizontal
        {
            get { return _state[E_PID.KeyerHCenter]; }
        }

        /// <summary>
        ///     Vertical center position of pattern within border (-2.0 to +2.0 normalized values)
        /// </summary>
        public IProperty Vertical
        {
            get { return _state[E_PID.KeyerVCenter]; }
        }

        /// <summary>
        ///     Controls the rotation motion
        /// </summary>
        public IProperty RotationMode
        {
            get { return _state[E_PID.KeyerMode]; }
        }

        /// <summary>
        ///     Turns rotation on or off
        /// </summary>
        public IProperty RotationOn
        {
            get { return _state[E_PID.KeyerRotation]; }
        }

        /// <summary>
        ///     Rotation speed (only when rotation mode is set to continuous)
        /// </summary>
        public IProperty RotationSpeed
        {
            get { return _state[E_PID.KeyerSpeed]; }
        }

        /// <summary>
        ///     Rotation angle (only when rotation mode is set to discreet)
        /// </summary>
        public IProperty RotationAngle
        {
            get { return _state[E_PID.KeyerRotationAngle]; }
        }

        /// <summary>
        ///     Additional pattern rotation
        /// </summary>
        public IProperty RotationMagnitude
        {
            get { return _state[E_PID.KeyerMagnitude]; }
        }

        /// <summary>
        /// _state caches the base State taken at construction; the getters read that reference.
        /// </summary>
        internal KeyerWipe(string Name, E_DID DID)
            : base(Name, DID)
        {
            _did = DID;
            _state = State;
        }
    }
}
