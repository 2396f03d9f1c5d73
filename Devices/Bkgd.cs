/*
 * Models one background bus as a device whose readable values come from a single keyed state
 * store, looked up by parameter ID on each access. The constructor builds the color corrector,
 * video processor, near/far source pair and send-to-buffer object. Each gets the same device ID
 * and the same state, so all of them read the same store as the outer object. The picture
 * manipulator and resizer are built only for some background types. Four methods clear the
 * device's work buffer by sending one event whose single payload byte picks what to clear.
 */
using System;
using CplClient;
using Devices.CplParameters;
using Devices.CPLClientDotNet;
using Devices;
using LogNut;

namespace Devices
{
    public class Bkgd:DeviceBase, IBkgd
    {
        /// <summary>
        /// Assigned first in the constructor and replaceable through the public setter; it stays
        /// null if its own constructor throws.
        /// </summary>
        private IColorCorrector _colorcorrector;
        private VideoProcessor _videoprocessor;
        private DeviceSources _sources;
        private MEEFXSend efxsend;
        /// <summary>
        /// _dpm and _resizer are assigned only for background types ordered below iBankA, so for
        /// other types both stay null and the DPM and Resizer properties return null.
        /// </summary>
        private DPM _dpm;
        private Resizer _resizer;

        /// <summary>
        /// PID_BKGD_IS_BUS_HELD
        /// </summary>
        public IProperty IsBusHeld
        {
            get
            {
                // Looked up in the device state on each read, not held in a field, so it always
                // reflects whatever entry the state has for this PID.
                return this.State[E_PID.PID_BKGD_IS_BUS_HELD];
            }
        }
        /// <summary>
        /// PID_BKGD_SRC_HOLD
        /// </summary>
        public IProperty SourceHold
        {
            get
            {
                return this.State[E_PID.PID_BKGD_SRC_HOLD];
            }
        }
        /// <summary>
        /// PID_BKGD_BUS_ON_AIR
        /// </summary>
        public IProperty BusOnAir
        {
            get
            {
                return this.State[E_PID.PID_BKGD_BUS_ON_AIR];
            }
        }

        /// <summary>
        /// Send information to an internal buffer
        /// </summary>
        public MEEFXSend EFXSend
        {
            get
            {
                return efxsend;
            }
        }
        public IColorCorrector ColorCorrector
        {
            get
            {
                return _colorcorrector;
            }
            set
            {
                _colorcorrector = value;
            }
        }
        public VideoProcessor VideoProcessor
        {
            get
            {
                return _videoprocessor;
            }
            set
            {
                _videoprocessor = value;
            }
        }
        /// <summary>
        /// Access to the physical input of this background
        /// </summary>
        public DeviceSources Sources
        {
            get
            {
                return _sources;
            }
        }
        /// <summary>
        /// Access to the Digital Picture Manipulator
        /// </summary>
        public DPM DPM
        {
            get
            {
                return _dpm;
            }
        }
        /// <summary>
        /// Access to this background's resizer
        /// </summary>
        public Resizer Resizer
        {
            get
            {
                return _resizer;
            }
        }
        
        public Bkgd(BkgdIDType type, string Name, E_DID DID, E_DID pathDID)
            : base(Name, DID)
        {
            // Any exception while building the parts is logged and swallowed, so the object is
            // still created. Parts assigned after the failing step stay null: if the
            // VideoProcessor constructor throws, _sources, efxsend, _dpm and _resizer all remain
            // null.
            try
            {
                _colorcorrector = new ColorCorrector(DID, State);
                _videoprocessor = new VideoProcessor(DID, State);
                _sources = new DeviceSources(DID, State);
                efxsend = new MEEFXSend(DID, State);
                // Relies on the declared order of BkgdIDType: only values that compare below
                // iBankA get a DPM and a resizer.
                if (type < BkgdIDType.iBankA)
                {
                    _dpm = new DPM(METype.Bkgd, DID, State);
                    int bkgdID, pathID;
                    CPLHelper.GetBkgdID(DID, out bkgdID, out pathID);
                    // The resizer ID is the path 1 background A stretch-steering ID shifted by the
                    // numeric value of pathDID, so each path gets its own offset. For example, a
                    // pathDID with value 3 gives that base ID plus 3. The sum is done in long.
                    long id = (long)E_DID.DID_PATH_1_BKGD_A_RESIZER_STRETCH_STEERING + (int)pathDID;
                    _resizer = new Resizer(DID, State, id);
                }
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }

        }

        /// <summary>
        /// Clear All adjustments (NAI BKGD)
        /// </summary>
        public void ClearWBTransformEngineAllParameters()
        {
            try
            {
                // Convert.ToByte takes the enum's underlying value, and a value above 255 would
                // throw OverflowException. That exception is caught below, so no event is sent.
                // The buffer always holds one byte, so the length passed is 1.
                byte[] buffer = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_AllParameters) };
                SendEvent(E_EID.EID_BKGD_CLEAR_WB, buffer, (Int16)buffer.Length);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Clear transforms only, not stretch data (NAI BKGD)
        /// </summary>
        public void ClearWBTransformEngineTransformsOnly()
        {
            try
            {
                // Same event as ClearWBTransformEngineAllParameters; only the payload byte
                // differs, here selecting transforms while keeping stretch data.
                byte[] buffer = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_TransformsOnly) };
                SendEvent(E_EID.EID_BKGD_CLEAR_WB, buffer, (Int16)buffer.Length);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Clear All adjustments (Resizer BKGD)
        /// </summary>
        public void ClearWBResizerTransformEngineAllParameters()
        {
            try
            {
                // Same clear event again, with the selector for the resizer's transform engine
                // instead of the plain one.
                byte[] buffer = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_AllParameters) };
                SendEvent(E_EID.EID_BKGD_CLEAR_WB, buffer, (Int16)buffer.Length);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Clear transforms only, not stretch data (Resizer BKGD)
        /// </summary>
        public void ClearWBResizerTransformEngineTransformsOnly()
        {
            try
            {
                // Resizer variant of the transforms-only clear; stretch data is left in place.
                byte[] buffer = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_TransformsOnly) };
                SendEvent(E_EID.EID_BKGD_CLEAR_WB, buffer, (Int16)buffer.Length);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// MESource Sources
        /// </summary>
        public class DeviceSources
        {
            private CplClient.E_DID _did;
            private Devices.CplParameters.DeviceState _state;
            private NearSource nearSource;
            private FarSource farSource;
            public NearSource Near
            {
                get
                {
                    return this.nearSource;
                }
            }
            /// <summary>
            /// Related video sources
            /// </summary>
            public FarSource Far
            {
                get
                {
                    return this.farSource;
                }
            }

            /// <summary>
            /// Both sources get the ID and state passed in from Bkgd, so their properties read the
            /// background's own state entries.
            /// </summary>
            internal DeviceSources(CplClient.E_DID DID, Devices.CplParameters.DeviceState State)
            {
                _did = DID;
                _state = State;
                nearSource = new NearSource(_did, _state);
                farSource = new FarSource(_did, _state);
            }

            /// <summary>
            /// Near video source
            /// </summary>
            public class NearSource : ILogicalSource
            {
                private CplClient.E_DID _did;
                private Devices.CplParameters.DeviceState _state;
                /// <summary>
                /// PID_BKGD_NEAR_SOURCE_ID
                /// </summary>
                public IProperty ID
                {
                    get
                    {
                        return this._state[E_PID.PID_BKGD_NEAR_SOURCE_ID];
                    }
                }
                /// <summary>
                /// LUT input number get
                /// </summary>
                public int VideoSourceID
                {
                    get 
                    {
                        // The stored value goes through Convert.ToInt16 before widening to Int32.
                        // A value outside -32768..32767 therefore throws OverflowException here,
                        // and nothing catches it: a stored 40000 throws instead of returning. A
                        // null Property converts to 0.
                        Int32 outValue = Convert.ToInt16(_state[E_PID.PID_BKGD_NEAR_SOURCE_ID].Property);
                        return (outValue); 
                    }
                    set { ; }

                }

                public E_DID DID
                {
                    get
                    {
                        return this._did;
                    }
                }

                internal NearSource(CplClient.E_DID DID, Devices.CplParameters.DeviceState State)
                {
                    _did = DID;
                    _state = State;
                }

            }

            /// <summary>
            /// Far video source
            /// </summary>
            public class FarSource : ILogicalSource
            {
                private CplClient.E_DID _did;
                private Devices.CplParameters.DeviceState _state;
                /// <summary>
                /// PID_BKGD_FAR_SOURCE_ID
                /// </summary>
                public IProperty ID
                {
                    get
                    {
                        return this._state[E_PID.PID_BKGD_FAR_SOURCE_ID];
                    }
                }
                /// <summary>
                /// LUT input number get
                /// </summary>
                public int VideoSourceID
                {
                    get
                    {
                        // Same conversion and range limit as NearSource.VideoSourceID, but read
                        // from the far-source PID.
                        Int32 outValue = Convert.ToInt16(_state[E_PID.PID_BKGD_FAR_SOURCE_ID].Property);
                        return (outValue);
                    }
                    set { ; }
                }
                public E_DID DID
                {
                    get
                    {
                        return this._did;
                    }
                }

                internal FarSource(CplClient.E_DID DID, Devices.CplParameters.DeviceState State)
                {
                    _did = DID;
                    _state = State;
                }
            }
        }

        /// <summary>
        /// Mix/Effect Send to Buffer
        /// </summary>
        public class MEEFXSend
        {
            private Devices.CplParameters.DeviceState _state;
              public IProperty InternalOn
              {
                  get
                  {
                      return _state[E_PID.PID_BKGD_MEEFXSEND_ON];
                  }
              }
            public IProperty InternalDPMLockOn
              {
                  get
                  {
                      return _state[E_PID.PID_BKGD_MEEFXSEND_DPM_LOCK_ON];
                  }
              }
            public IProperty InternalBus
              {
                  get
                  {
                      return _state[E_PID.PID_BKGD_MEEFX_SEND_BUS];
                  }
              }

            /// <summary>
            /// Only the state is kept; all three properties read it by PID on each access.
            /// </summary>
            internal MEEFXSend(E_DID DID, Devices.CplParameters.DeviceState State)
            {
                _state = State;
            }
        }

    }
}
