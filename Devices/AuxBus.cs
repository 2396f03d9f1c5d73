using System;
using CplClient;
using LogNut;
using Devices.CplParameters;
using System.Collections.ObjectModel;

namespace Devices
{
    /// <summary>
    /// Holds all AuxBus Auxsources and VideKey Auxsources
    /// </summary>
    public class AuxBus
    {
        /// <summary>
        /// Reused for each source as it is built, so after construction it refers to the last
        /// source created. The collections are the real owners.
        /// </summary>
        AuxSource auxSource = null;
        AuxVVK auxBusVVK = null;

        /// <summary>
        /// After construction this holds three entries per bus, in the order A, BKey, BVideo. The
        /// count is 3 × Frame.Instance.NumberOfAuxBusses.
        /// </summary>
        ObservableCollection<AuxSource> sources = null;
        ObservableCollection<AuxVVK> auxBusesVVK = null;


        /// <summary>
        /// list of all auxsources
        /// </summary>
        public ObservableCollection<AuxSource> Sources
        {
            get { return sources; }
            set { sources = value; }
        }

        /// <summary>
        /// list of all AuxbusesVvk
        /// </summary>
        public ObservableCollection<AuxVVK> AuxBusesVVK
        {
            get { return auxBusesVVK; }
            set { auxBusesVVK = value; }
        }

        /// <summary>
        /// Constructor of Auxbus class
        /// </summary>
        public AuxBus()
        {
            try
            {
                InitializeAuxBus();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void InitializeAuxBus()
        {
            try
            {
                // Device IDs are built per bus index i. For i = 2 the parent is 0x18000002, the A
                // source is 0x19000102, BKey is 0x19000002 and BVideo is 0x19000202.
                int did = 0;
                E_DID parent = default(E_DID);
                string auxName = string.Empty;
                sources = new ObservableCollection<AuxSource>();
                auxBusesVVK = new ObservableCollection<AuxVVK>();
                // Zero buses leaves both collections empty but still non-null.
                for (int i = 0; i < Frame.Instance.NumberOfAuxBusses; i++)
                {
                    // The VVK device ID is 0x18000000 plus the zero-based bus index.
                    parent = (E_DID)(0x18000000 + i);

                    auxBusVVK = new AuxVVK(auxName, parent);
                    auxBusesVVK.Add(auxBusVVK);
                    // AuxBusID is one-based, while i and the ID offsets are zero-based.
                    auxBusVVK.AuxBusID = i + 1;
                    auxName = string.Format("{0}", i + 1);
                    did = 0x19000100 + i;

                    auxSource = new AuxSource(auxName, (E_DID)did);
                    sources.Add(auxSource);
                    auxSource.AuxBusID = i + 1;
                    auxSource.AuxBusType = "A";


                    // All three sources of a bus share the VVK's DeviceState. Their name, YUV and
                    // RGB properties therefore read that shared state rather than their own.
                    auxSource.VVKState = auxBusVVK.State;
                    auxName = string.Format("{0}B", i + 1);
                    // The BKey source uses the 0x19000000 range with no offset.
                    did = 0x19000000 + i;

                    auxSource = new AuxSource(auxName, (E_DID)did);
                    sources.Add(auxSource);
                    auxSource.AuxBusID = i + 1;
                    auxSource.AuxBusType = "BKey";
                  

                    auxSource.VVKState = auxBusVVK.State;
                    auxName = string.Format("{0}B", i + 1);
                    // The BVideo source uses the 0x19000200 range.
                    did = 0x19000200 + i;

                    auxSource = new AuxSource(auxName, (E_DID)did);
                    sources.Add(auxSource);
                    auxSource.AuxBusID = i + 1;
                    auxSource.AuxBusType = "BVideo";
                   
                    auxSource.VVKState = auxBusVVK.State;
                }
              
                auxName = null;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }


        /// <summary>
        /// AuxBus Aux Source class
        /// </summary>
        public class AuxSource : DeviceBase
        {
            private int auxBusID = 0;
            private string auxBusType = string.Empty;
            /// <summary>
            /// Must be assigned before any property that reads it is used. InitializeAuxBus sets it
            /// right after creating each source.
            /// </summary>
            private DeviceState vvkState = null;


            /// <summary>
            /// Constructor of AuxBus Aux Source class
            /// </summary>
            internal AuxSource(string Name, E_DID DID)
                : base(Name, DID)
            {

            }
            /// <summary>
            /// HG Near to Video pre processor
            /// </summary>
            public IProperty Near
            {
                get { return State[E_PID.HGOnNear]; }

            }
            /// <summary>
            /// HG Far to Video pre process
            /// </summary>
            public IProperty Far
            {
                get { return State[E_PID.HGOnFar]; }
            }

            /// <summary>
            /// AuxBusID
            /// </summary>
            public int AuxBusID
            {
                get { return auxBusID; }
                set { auxBusID = value; }
            }
            /// <summary>
            /// A or BKey or BVideo
            /// </summary>
            public string AuxBusType
            {
                get { return auxBusType; }
                set { auxBusType = value; }
            }

            /// <summary>
            /// AuxBus Log Name Property
            /// </summary>
            public IProperty AuxName
            {
                get { return vvkState[E_PID.AuxName]; }
            }

           /// <summary>
            /// AuxBus Near Fill Property (ON)
           /// </summary>
            public IProperty AuxYUVOnState
            {
                get { return vvkState[E_PID.VPAuxEnableYUVCorrection]; }
            }
            /// <summary>
            /// AuxBus Log (Video Key) Red Property
            /// </summary>
            public IProperty AuxRedOnState
            {
                get { return vvkState[E_PID.AuxBusEnableRedGammaRGB]; }
            }
            /// <summary>
            /// AubBus Log (Video Key) Green Property
            /// </summary>
            public IProperty AuxGreenOnState
            {
                get { return vvkState[E_PID.AuxBusEnableGreenGammaRGB]; }
            }
            /// <summary>
            /// AuxBus Log (Video Key) Blue Property
            /// </summary>
            public IProperty AuxBlueOnState
            {
                get { return vvkState[E_PID.AuxBusEnableBlueGammaRGB]; }
            }

            /// <summary>
            /// Identify if AuxBus  A and B
            /// </summary>
            public IProperty AuxBusIsPair
            {
                get { return vvkState[E_PID.VPMainKeyTie]; }
            }

            /// <summary>
            /// Identify If AuxBus Video Key
            /// </summary>
            public IProperty AuxBusIsVideoKey
            {
                get { return vvkState[E_PID.AuxBusIsVideoKey]; }
            }

            /// <summary>
            /// AuxBus VVK State
            /// </summary>
            public DeviceState VVKState
            {
                get { return vvkState; }
                set { vvkState = value; }
            }

        }
        /// <summary>
        /// AuxVVK class
        /// </summary>
        public class AuxVVK : DeviceBase, IStatefulDevice
        {
           
            private int auxBusID = 0;
            private AuxBusName busName = null;
            private IColorCorrector rgbCorrrection = null;
            private VideoProcessor.VPProcAmp yuvCorrection = null;

            /// <summary>
            /// Constructor of AuxVVK
            /// </summary>
            internal AuxVVK(string Name, E_DID DID): base(Name, DID)
            {
                try
                {
                    // The same device ID and State are passed to all three helpers, so they read
                    // and write the same parameter set.
                    E_DID parent = DID;


                    busName = new AuxVVK.AuxBusName(parent, State);
                    rgbCorrrection = new ColorCorrector(parent,State);
                    yuvCorrection = new VideoProcessor.VPProcAmp(parent, State);

                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }

            public IColorCorrector RGBCorrection
            {
                get { return rgbCorrrection; }
                set { rgbCorrrection = value; }
            }

            /// <summary>
            /// AuxBus VVK Bus Name
            /// </summary>
            public AuxBusName BusName
            {
                get { return busName; }
                set { busName = value; }
            }

            /// <summary>
            /// AuxBus VVK YUV Near Fill Correction
            /// </summary>
            public VideoProcessor.VPProcAmp YUVCorrection
            {
                get { return yuvCorrection; }
                set { yuvCorrection = value; }
            }

            /// <summary>
            /// AuxBusID
            /// </summary>
            public int AuxBusID
            {
                get { return auxBusID; }
                set { auxBusID = value; }
            }

            /// <summary>
            /// Read-only view of the name and pairing parameters in a VVK's state. The stored ID is
            /// kept but not read by the members shown.
            /// </summary>
            public class AuxBusName
            {
                private DeviceState state = null;
                private E_DID did;
                /// <summary>
                /// AuxBus Name
                /// </summary>
                internal AuxBusName(E_DID DID, DeviceState State)
                {
                    state = State;
                    did = DID;

                }

                /// <summary>
                /// AuxBus Log Name Property
                /// </summary>
                public IProperty LogAuxBusName
                {
                    get { return state[E_PID.AuxName]; }
                }

                /// <summary>
                /// Identify if AuxBus  A and B
                /// </summary>
                public IProperty AuxBusIsPair
                {
                    get { return state[E_PID.VPMainKeyTie]; }
                }

                /// <summary>
                /// Identify If AuxBus Video Key
                /// </summary>
                public IProperty AuxBusIsVideoKey
                {
                    get { return state[E_PID.AuxBusIsVideoKey]; }
                }


            }

        }
    }
}
