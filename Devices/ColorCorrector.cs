/*
 * Groups the red, green and blue colour-correction controls of one device behind the
 * IColorCorrector interface. The constructor gives the same device ID and parameter state to three
 * nested per-colour objects. Each of their properties looks its IProperty up in that state by
 * parameter ID on every read, so values reflect the state at access time. Replacing Red, Green or
 * Blue through a setter swaps the object those properties are read from.
 */
namespace Devices
{
    using CplClient;
    using UcppDotNet;

    public class ColorCorrector : IColorCorrector
    {
        private E_DID _did;
        /// <summary>
        /// Passed to each colour object, whose properties index into it.
        /// </summary>
        private CplParameters.DeviceState _state;

        private ColorFunctionRed _red;
        private ColorFunctionGreen _green;
        private ColorFunctionBlue _blue;

        #region IColorCorrector Members

        public E_DID DID
        {
            get { return _did; }
        }

        public ColorFunctionRed Red
        {
            get { return _red; }
            set { _red = value; }
        }

        public ColorFunctionGreen Green
        {
            get { return _green; }
            set { _green = value; }
        }

        public ColorFunctionBlue Blue
        {
            get { return _blue; }
            set { _blue = value; }
        }

        #endregion

        /// <summary>
        /// Internal, so only code in this assembly creates correctors; all three colour objects are
        /// built here with the same ID and state.
        /// </summary>
        internal ColorCorrector(E_DID DID, CplParameters.DeviceState State)
        {
            _did = DID;
            _state = State;

            _red = new ColorFunctionRed(_did, _state);
            _green = new ColorFunctionGreen(_did, _state);
            _blue = new ColorFunctionBlue(_did, _state);
        }

        #region ColorFunctions

        /// <summary>
        /// Each property indexes the state with a red parameter ID on every read, so nothing is
        /// cached between reads.
        /// </summary>
        public class ColorFunctionRed
        {
            private E_DID _did;
            private CplParameters.DeviceState _state;

            public IProperty Gain { get { return _state[E_PID.E_mcpRedGain]; } }
            public IProperty Lift { get { return _state[E_PID.E_mcpRedLift]; } }
            public IProperty Gamma { get { return _state[E_PID.E_mcpRedGamma]; } }

            public IProperty White { get { return _state[E_PID.E_mcpRedWhite]; } }
            public IProperty Black { get { return _state[E_PID.E_mcpRedLift]; } }
            
            public IProperty On { get { return _state[E_PID.E_mcpAdjRed]; } }

            internal ColorFunctionRed(E_DID DID, CplParameters.DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }

        /// <summary>
        /// Same shape as the red class, reading the green parameter IDs.
        /// </summary>
        public class ColorFunctionGreen
        {
            private E_DID _did;
            private CplParameters.DeviceState _state;

            public IProperty Gain { get { return _state[E_PID.E_mcpGreenGain]; } }
            public IProperty Lift { get { return _state[E_PID.E_mcpGreenLift]; } }
            public IProperty Gamma { get { return _state[E_PID.E_mcpGreenGamma]; } }
            
            public IProperty White { get { return _state[E_PID.E_mcpGreenWhite]; } }
            public IProperty Black { get { return _state[E_PID.E_mcpGreenLift]; } }
            
            public IProperty On { get { return _state[E_PID.E_mcpAdjGreen]; } }

            internal ColorFunctionGreen(E_DID DID, CplParameters.DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }

        /// <summary>
        /// Same shape again, reading the blue parameter IDs.
        /// </summary>
        public class ColorFunctionBlue 
        {
            private E_DID _did;
            private CplParameters.DeviceState _state;

            public IProperty Gain { get { return _state[E_PID.E_mcpBlueGain]; } }
            public IProperty Lift { get { return _state[E_PID.E_mcpBlueLift]; } }
            public IProperty Gamma { get { return _state[E_PID.E_mcpBlueGamma]; } }

            public IProperty White { get { return _state[E_PID.E_mcpBlueWhite]; } }
            public IProperty Black { get { return _state[E_PID.E_mcpBlueLift]; } }
            
            public IProperty On { get { return _state[E_PID.E_mcpAdjBlue]; } }

            /// <summary>
            /// Stores the ID and state only; nothing is read until a property is accessed.
            /// </summary>
            internal ColorFunctionBlue(E_DID DID, CplParameters.DeviceState State)
            {
                _did = DID;
                _state = State;
            }
        }

        #endregion
    }
}
