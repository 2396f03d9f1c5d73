/*
 * Tracks and drives one bus of a video frame, which may be an aux bus, an image store bus, an eDPM
 * channel or the preview bus. A constructor classifies the bus from its enum value and immediately
 * calls Subscribe, which hooks PropertyChanged handlers onto the matching device properties in the
 * Frame singleton and onto every aux button assignment ID. Those handlers keep selectedSource,
 * busHold and buttonMappings current and raise StateChanged for listeners. SelectSource and
 * SetBusHold write the other way, from this object to the device properties. Which of the two bus
 * enums is read is decided on each call by the IsEnchilada flag, so the constructor used must
 * match that flag.
 */
namespace Devices.ksp
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Devices.CplParameters;
    using Devices.ImageStore;
    using LogNut;
    using CplClient;

    /// <summary>
    /// Holds one bus; an instance stays subscribed to shared device properties until Unsubscribe is
    /// called, so it is kept alive by those subscriptions.
    /// </summary>
    public class AuxBusManager
    {
        #region Private Fields

        /// <summary>
        /// Set only by the DelegationBus constructor; an instance built from the other constructor
        /// leaves it at the enum's default value.
        /// </summary>
        private DelegationBus bus;
        /// <summary>
        /// Set only by the KFrameDelegationBus constructor; read instead of bus wherever
        /// IsEnchilada is true.
        /// </summary>
        private KFrameDelegationBus kfBus;
        /// <summary>
        /// Chosen once in the constructor from the bus enum range and then used to pick which
        /// device properties to subscribe to and which to write.
        /// </summary>
        private BusType type;
        /// <summary>
        /// Crosspoint index parsed from the last source property change; stays -1 until the first
        /// report arrives.
        /// </summary>
        private int selectedSource;
        /// <summary>
        /// Updated only by OnUpdateBusHeld, and only when the report's device ID decodes to this
        /// instance's own bus.
        /// </summary>
        private bool busHold;
        /// <summary>
        /// Keyed by bits 12 to 19 of the assignment property's device ID, with the parsed
        /// assignment ID as value; filled by ProcessButtonMapping.
        /// </summary>
        private Dictionary<int, int> buttonMappings; // allows the button ID to be declared at any loc in the list

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Default public constructor
        /// </summary>
        public AuxBusManager(DelegationBus bus)
        {
            this.bus = bus;

            // Ranges are checked in order and use the enum's numeric ordering, so any value
            // between the first and last member of a group counts as that group.
            if (this.bus >= DelegationBus.AUX1 && this.bus <= DelegationBus.AUX15)
            {
                this.type = BusType.AUX;
            }
            else if (this.bus >= DelegationBus.IS1 && this.bus <= DelegationBus.IS6)
            {
                this.type = BusType.ImageStore;
            }
            else if (this.bus >= DelegationBus.eDPM1 && this.bus <= DelegationBus.eDPMBUSLAST)
            {
                this.type = BusType.eDPM;
            }
            else if (this.bus == DelegationBus.PVW)
            {
                this.type = BusType.Pvw;
            }
            else
            {
                // something went horribly wrong
                LogManager.LogError("Invalid bus type detected " + bus.ToString());
                // An unrecognised bus is logged and then treated as an aux bus, so Subscribe still
                // runs and will try to use it as an AuxBusVVKs index.
                this.type = AuxBusManager.BusType.AUX;
            }

            this.selectedSource = -1; // this value will get overwritten when the driver loads up

            this.buttonMappings = new Dictionary<int, int>();

            // Subscribing here means the Frame singleton and its device collections must already
            // be built when the manager is constructed; Subscribe logs rather than rethrows
            // failures, so a too-early construction leaves the instance only partly subscribed.
            this.Subscribe();
        }

        public AuxBusManager(KFrameDelegationBus bus)
        {
            // bus keeps its default value here, so Bus reports that default for every instance
            // made this way.
            this.kfBus = bus;

            // This group allows AUX1 to AUX96 and only IS1 to IS2, unlike the DelegationBus
            // constructor's AUX15 and IS6 limits.
            if (bus >= KFrameDelegationBus.AUX1 && bus <= KFrameDelegationBus.AUX96)
            {
                this.type = BusType.AUX;
            }
            else if (bus >= KFrameDelegationBus.IS1 && bus <= KFrameDelegationBus.IS2)
            {
                this.type = BusType.ImageStore;
            }
            else if (bus >= KFrameDelegationBus.eDPM1 && bus <= KFrameDelegationBus.eDPMBUSLAST)
            {
                this.type = BusType.eDPM;
            }
            else if (bus == KFrameDelegationBus.PVW)
            {
                this.type = BusType.Pvw;
            }
            else
            {
                // something went horribly wrong
                LogManager.LogError("Invalid bus type detected " + bus.ToString());
                this.type = AuxBusManager.BusType.AUX;
            }

            this.selectedSource = -1; // this value will get overwritten when the driver loads up

            this.buttonMappings = new Dictionary<int, int>();

            this.Subscribe();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets the aux bus
        /// </summary>        
        public DelegationBus Bus
        {
            get { return this.bus; }
        }

        /// <summary>
        /// Meaningful only for instances built from the KFrameDelegationBus constructor.
        /// </summary>
        public KFrameDelegationBus KFBus
        {
            get { return this.kfBus; }
        }

        /// <summary>
        /// Gets the Bus Type
        /// </summary>
        public BusType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Gets the source selected on this bus based on crosspoint index
        /// </summary>
        public int SelectedSource
        {
            // Returns -1 before any report, and 0 after a report whose text did not parse as an
            // integer.
            get { return this.selectedSource; }
        }

        /// <summary>
        /// Gets a value indicating whether the bus is Held
        /// </summary>
        public bool BusHold
        {
            // Reflects the last held report that matched this bus, not a value read from the
            // device on demand.
            get { return this.busHold; }
        }

        /// <summary>
        /// Returns the live dictionary itself, so callers see later updates and any change they
        /// make is visible to this instance.
        /// </summary>
        public Dictionary<int, int> ButtonMappings
        {
            get { return this.buttonMappings; }
        }

        #endregion Public Properties
        #region EnD

        /// <summary>
        /// Subscribes to Bus properties based on BusType
        /// </summary>
        public void Subscribe()
        {
            try
            {
                // Exactly one branch runs per type; the enum has four members and each has a case.
                switch (type)
                {
                    case BusType.AUX:
                        SubscribeToAuxBusSrcProperties();
                        break;

                    case BusType.ImageStore:
                        SubscribeToISBusSrcProperties();
                        break;

                    case BusType.eDPM:
                        SubscribeToEDPMProperties();
                        break;

                    case BusType.Pvw:
                        SubscribeToFileIOProperties();
                        break;
                }

                // Button assignments are watched for every bus type; if the type-specific
                // subscription throws, this call is skipped because both share one try block.
                SubscribeToBtnAssignIDPropChanged();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so handlers attached before the exception
                // stay attached.
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Subscribes to property updates for AuxBuses
        /// </summary>
        private void SubscribeToAuxBusSrcProperties()
        {
            // AuxBusVVKs is indexed by the integer value of whichever enum the current mode uses,
            // so the two branches differ only in that index.
            if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
            {
                // The cast with as yields null for a property that is not a DeviceProperty, and
                // the next line would then throw into Subscribe's catch.
                DeviceProperty bh = Frame.Instance.AuxBusVVKs[(int)this.kfBus].IsBusHeld as DeviceProperty;
                bh.PropertyChanged += OnUpdateBusHeld;

                DeviceProperty n = Frame.Instance.AuxBusVVKs[(int)this.kfBus].Near as DeviceProperty;
                // Changes to the near source drive selectedSource through OnUpdateSourceFront.
                n.PropertyChanged += OnUpdateSourceFront;
            }
            else
            {
                DeviceProperty bh = Frame.Instance.AuxBusVVKs[(int)this.bus].IsBusHeld as DeviceProperty;
                bh.PropertyChanged += OnUpdateBusHeld;

                DeviceProperty n = Frame.Instance.AuxBusVVKs[(int)this.bus].Near as DeviceProperty;
                n.PropertyChanged += OnUpdateSourceFront;
            }
        }

        /// <summary>
        /// Subscribes to property updates for ImageStore buses
        /// </summary>
        private void SubscribeToISBusSrcProperties()
        {
            if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
            {
                if (this.kfBus == KFrameDelegationBus.IS1)
                {
                    // Every input bus in the list gets the same two handlers, so a change on any
                    // one of them overwrites selectedSource and busHold for this manager.
                    foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.FillBusList)
                    {
                        (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged += OnUpdateSourceFront;
                        (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged += OnUpdateBusHeld;
                    }
                }
                else if (this.kfBus == KFrameDelegationBus.IS2)
                {
                    // IS2 in this mode is served by the cut bus list rather than the second video
                    // list used by the other mode.
                    foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.CutBusList)
                    {
                        (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged += OnUpdateSourceFront;
                        (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged += OnUpdateBusHeld;
                    }
                }
                else
                {
                    // Returning early skips nothing else here, but it makes clear that no handlers
                    // are attached for an unknown image store bus.
                    LogManager.LogError("K-Frame subscribe to IS bus source - Unknown IS number supplied: " + this.kfBus.ToString());
                    return;
                }
            }
            else
            {
                // Odd image store buses share the fill list and even ones share the second video
                // list, so two managers such as IS1 and IS3 watch the same properties.
                switch (bus)
                {
                    case DelegationBus.IS1:
                    case DelegationBus.IS3:
                    case DelegationBus.IS5:
                        foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.FillBusList)
                        {
                            (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged += OnUpdateSourceFront;
                            (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged += OnUpdateBusHeld;
                        }
                        break;

                    case DelegationBus.IS2:
                    case DelegationBus.IS4:
                    case DelegationBus.IS6:
                        foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.SecondVideoBusList)
                        {
                            (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged += OnUpdateSourceFront;
                            (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged += OnUpdateBusHeld;
                        }
                        break;

                    default:
                        LogManager.LogError("Unsubscribe to IS bus source - Unknown IS number supplied: " + this.bus.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Both branches attach to the channel's held flag and its near fill ID only; the far fill
        /// ID that SelectSource also writes is not watched.
        /// </summary>
        private void SubscribeToEDPMProperties()
        {
            if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
            {
                // The K-Frame eDPM channel index is the bus value minus 98. This assumes eDPM1 has
                // the enum value 98, so eDPM1 maps to channel 0. The unsubscribe code uses the same
                // offset and must stay in step with this line.
                int edpmIndex = (int)kfBus - 98;
                DeviceProperty bh = Frame.Instance.EDPM[0].Channel[edpmIndex].IsBusHeld as DeviceProperty;
                bh.PropertyChanged += OnUpdateBusHeld;

                DeviceProperty n = Frame.Instance.EDPM[0].Channel[edpmIndex].Sources.Near.Fill.ID as DeviceProperty;
                n.PropertyChanged += OnUpdateSourceFront;
            }
            else
            {
                // In classic mode the channel index is the bus value minus eDPM1, as in the other
                // mode.
                DeviceProperty bh = Frame.Instance.EDPM[0].Channel[(int)this.bus - (int)DelegationBus.eDPM1].IsBusHeld as DeviceProperty;
                bh.PropertyChanged += OnUpdateBusHeld;

                DeviceProperty n = Frame.Instance.EDPM[0].Channel[(int)this.bus - (int)DelegationBus.eDPM1].Sources.Near.Fill.ID as DeviceProperty;
                n.PropertyChanged += OnUpdateSourceFront;
            }
        }

        /// <summary>
        /// Subscribes to preview bus source property updates
        /// </summary>
        private void SubscribeToFileIOProperties()
        {
            // The preview bus has no index; it uses the single FileIO held and preview primary
            // properties.
            DeviceProperty bh = Frame.Instance.FileIO.IsBusHeld as DeviceProperty;
            bh.PropertyChanged += OnUpdateBusHeld;

            DeviceProperty n = Frame.Instance.FileIO.PreviewPrimary as DeviceProperty;
            // Preview primary changes are treated like any other source change and update
            // selectedSource.
            n.PropertyChanged += OnUpdateSourceFront;
        }

        /// <summary>
        /// Subscribes to all aux bus ID's across all panels
        /// </summary>
        private void SubscribeToBtnAssignIDPropChanged()
        {
            try
            {
                // Subscribes to every aux button on the panel list, not only buttons for this bus,
                // so each manager receives each assignment change.
                foreach (SurfacePanelMappingButton panelmappingButton in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListAux)
                {
                    DeviceProperty b = panelmappingButton.ButtonAssignmentID as DeviceProperty;
                    b.PropertyChanged += OnAssigmentPropertyChange;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }


        #endregion EnD

        #region UnSubs


        /// <summary>
        /// Mirrors SubscribeToBtnAssignIDPropChanged over the same list, with its own catch so a
        /// failure here is logged without stopping its caller.
        /// </summary>
        private void UnSubscribeToBtnAssignIDProperties()
        {
            try
            {
                foreach (SurfacePanelMappingButton btnAssignID in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListAux)
                {
                    DeviceProperty b = btnAssignID.ButtonAssignmentID as DeviceProperty;
                    b.PropertyChanged -= OnAssigmentPropertyChange;
                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Unsubscribes to Preview bus source property updates
        /// </summary>
        private void UnSubscribeToFileIOProperties()
        {
            DeviceProperty bh = Frame.Instance.FileIO.IsBusHeld as DeviceProperty;
            bh.PropertyChanged -= OnUpdateBusHeld;

            DeviceProperty n = Frame.Instance.FileIO.PreviewPrimary as DeviceProperty;
            n.PropertyChanged -= OnUpdateSourceFront;
        }

        private void UnSubscribeToEDPMProperties()
        {
            // The guard reads kfBus in both modes, so an instance built from the DelegationBus
            // constructor passes it only if kfBus's default value falls in the eDPM range.
            if (this.kfBus >= KFrameDelegationBus.eDPM1 && this.kfBus <= KFrameDelegationBus.eDPMBUSLAST)
            {
                if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
                {
                    int edpmIndex = (int)kfBus - 98;
                    DeviceProperty bh = Frame.Instance.EDPM[0].Channel[edpmIndex].IsBusHeld as DeviceProperty;
                    bh.PropertyChanged -= OnUpdateBusHeld;

                    DeviceProperty n = Frame.Instance.EDPM[0].Channel[edpmIndex].Sources.Near.Fill.ID as DeviceProperty;
                    n.PropertyChanged -= OnUpdateSourceFront;
                }
                else
                {
                    DeviceProperty bh = Frame.Instance.EDPM[0].Channel[(int)this.bus - (int)DelegationBus.eDPM1].IsBusHeld as DeviceProperty;
                    bh.PropertyChanged -= OnUpdateBusHeld;

                    DeviceProperty n = Frame.Instance.EDPM[0].Channel[(int)this.bus - (int)DelegationBus.eDPM1].Sources.Near.Fill.ID as DeviceProperty;
                    n.PropertyChanged -= OnUpdateSourceFront;
                }
            }
        }


        /// <summary>
        /// Unsubscribes to Image Store bus source property updates
        /// </summary>
        private void UnSubscribeToISBusSrcProperties()
        {
            if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
            {
                if (this.kfBus == KFrameDelegationBus.IS1)
                {
                    foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.FillBusList)
                    {
                        (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged -= OnUpdateSourceFront;
                        (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged -= OnUpdateBusHeld;
                    }
                }
                else if (this.kfBus == KFrameDelegationBus.IS2)
                {
                    foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.CutBusList)
                    {
                        (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged -= OnUpdateSourceFront;
                        (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged -= OnUpdateBusHeld;
                    }
                }
                else
                {
                    LogManager.LogError("K-Frame unsubscribe to IS bus source - Unknown IS number supplied: " + this.kfBus.ToString());
                    return;
                }
            }
            else
            {
                switch (bus)
                {
                    case DelegationBus.IS1:
                    case DelegationBus.IS3:
                    case DelegationBus.IS5:
                        foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.FillBusList)
                        {
                            (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged -= OnUpdateSourceFront;
                            (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged -= OnUpdateBusHeld;
                        }
                        break;

                    case DelegationBus.IS2:
                    case DelegationBus.IS4:
                    case DelegationBus.IS6:
                        foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.SecondVideoBusList)
                        {
                            (input.BusSourceFront as INotifyPropertyChanged).PropertyChanged -= OnUpdateSourceFront;
                            (input.IsBusHeld as INotifyPropertyChanged).PropertyChanged -= OnUpdateBusHeld;
                        }
                        break;

                    default:
                        LogManager.LogError("Unsubscribe to IS bus source - Unknown IS number supplied: " + this.bus.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Unsubscribes to Aux bus source property updates
        /// </summary>
        private void UnSubscribeToAuxBusSrcProperties()
        {
            // The guard reads kfBus even in the other mode, where kfBus holds its default value.
            if (this.kfBus < KFrameDelegationBus.IS1)
            {
                // Casting kfBus to DelegationBus keeps its integer value, so index is simply the
                // numeric value of the bus enum for the current mode, as used by
                // SubscribeToAuxBusSrcProperties.
                int index = (int)(Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada ? (DelegationBus)this.kfBus : this.bus);

                DeviceProperty bh = Frame.Instance.AuxBusVVKs[index].IsBusHeld as DeviceProperty;
                bh.PropertyChanged -= OnUpdateBusHeld;

                DeviceProperty n = Frame.Instance.AuxBusVVKs[index].Near as DeviceProperty;
                n.PropertyChanged -= OnUpdateSourceFront;
            }
        }
        #endregion
        #region Event's

        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        /// <summary>
        /// Raised with CPLStateEventType.Aux for source and held changes and with
        /// CPLStateEventType.Config for button assignment changes; handlers run on whatever thread
        /// raised the property change.
        /// </summary>
        public event StateChangeEvent StateChanged;

        private void OnUpdateSourceFront(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty p = sender as DeviceProperty;
            if (p != null)
            {
                // TryParse writes straight into the field; on failure the field is left at 0, the
                // error is logged and no event is raised.
                if (!int.TryParse(p.Property.ToString(), out this.selectedSource))
                {
                    LogManager.LogError(string.Format("Invalid source value [{0}] encountered", p.Property));
                    return;
                }
                // Checking for null avoids raising the event when nobody has subscribed.
                if (this.StateChanged != null)
                {
                    this.StateChanged(this, CPLStateEventType.Aux);
                }
            }
        }

        /// <summary>
        /// Reacts to any panel button's assignment change and passes the property's device ID and
        /// new value to ProcessButtonMapping.
        /// </summary>
        private void OnAssigmentPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty p = sender as DeviceProperty;
            if (p != null)
            {
                this.ProcessButtonMapping(p.DID, p.Property);
            }
        }

        private void OnUpdateBusHeld(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty p = sender as DeviceProperty;
            if (p != null)
            {
                // The property's text must be a boolean literal such as True or False for Parse to
                // succeed.
                bool v = bool.Parse(p.Property.ToString());

                // The device ID encodes which bus or channel the report belongs to; it is decoded
                // below and compared with this instance's bus.
                int did = (int)p.DID;

                // Update driver variable
                if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
                {
                    KFrameDelegationBus bus;
                    // The bits used depend on this instance's type, not on the sender, so a report
                    // is decoded as if it came from a bus of the same kind.
                    switch (type)
                    {
                        case BusType.eDPM:
                            //return the bits designated to identify what eDPM channel this is
                            bus = (KFrameDelegationBus)((((did & 0xF0) >> 4) + (int)KFrameDelegationBus.eDPM1));
                            break;
                        case BusType.ImageStore:
                            // return the bits designated to identify what ImageStore bus this is
                            bus = (KFrameDelegationBus)((((did & 0xF000) >> 12) + (int)KFrameDelegationBus.IS1));
                            break;
                        case BusType.Pvw:
                            // The preview bus has a single held property, so every report is taken
                            // as matching without decoding.
                            bus = KFrameDelegationBus.PVW;
                            break;
                        case BusType.AUX:
                        default:
                            // return the bits designated to identify what crosspoint this is
                            bus = (KFrameDelegationBus)(did & 0x7F);
                            break;
                    }

                    // right now state change events are really transition events.  Thus, need to make sure that
                    // we're receiving the correct value.
                    if (bus == this.kfBus)
                    {
                        this.busHold = v;
                        if (this.StateChanged != null)
                        {
                            this.StateChanged(this, CPLStateEventType.Aux);
                        }
                    }
                    else
                    {
                        LogManager.LogError(string.Format(
                            "KF Unexpected aux bus in OnUpdateBusHeld. Got {0} [{1:X}], expected: {2}",
                            bus.ToString(), (int)p.DID, this.kfBus.ToString()));
                    }
                }
                else
                {
                    // In classic mode too, the low bits of the device ID give the aux bus, and an eDPM
                    // channel's bits give its place after eDPM1.
                    DelegationBus bus = this.type == BusType.eDPM ? (DelegationBus)(((did & 0xF0) >> 4) + (int)DelegationBus.eDPM1) : (DelegationBus)(did & 0x7F);
                    if (bus == this.bus)
                    {
                        this.busHold = v;
                        if (this.StateChanged != null)
                        {
                            this.StateChanged(this, CPLStateEventType.Aux);
                        }
                    }
                    else
                    {
                        LogManager.LogError("Unexpected aux bus in subscription report. Report is for: " + bus.ToString() + ", expected: " + this.bus.ToString());
                    }
                }
            }
        }

        #endregion Event's
        #region Public Methods
        /// <summary>
        /// Unsubscribes from all busses
        /// </summary>
        public void Unsubscribe()
        {
            // All five helpers run whatever the bus type; they share one try, so an exception in
            // an earlier helper stops the later ones and is only logged.
            try
            {
                UnSubscribeToISBusSrcProperties();
                UnSubscribeToAuxBusSrcProperties();
                UnSubscribeToEDPMProperties();
                UnSubscribeToFileIOProperties();
                UnSubscribeToBtnAssignIDProperties();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Select a source on a bus
        /// </summary>
        /// <param name="source">Source to select</param>
        public void SelectSource(int source)
        {
            byte sourceHigh;
            byte sourceLow;
            byte destHigh;
            byte destLow;
            byte[] auxTransition;

            // The integer value of the active bus enum for the current frame mode. It indexes
            // AuxBusVVKs directly; the eDPM channel counts from eDPM1.
            int busIndex = (int)(Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada ? (DelegationBus)this.kfBus : this.bus);

            try
            {
                switch (this.type)
                {
                    case BusType.AUX:
                        // break source into high and low bytes
                        sourceHigh = (byte)(source >> 8);
                        sourceLow = (byte)(source & 0xFF);
                        destHigh = Convert.ToByte(0);           // Has no effect on aux buses
                        destLow = Convert.ToByte(1);            // one-packet transition
                        auxTransition = new byte[] { sourceHigh, sourceLow, destHigh, destLow };

                        // The four-byte packet is handed to the bus's SetAuxTransition; the
                        // selection is not recorded in selectedSource here, which waits for the
                        // device to report back.
                        Frame.Instance.AuxBusVVKs[busIndex].SetAuxTransition(auxTransition);
                        break;

                    case BusType.ImageStore:
                        this.setISBusSrcProperties(source);
                        break;

                    case BusType.eDPM:
                        // The channel is the bus's place after eDPM1, so eDPM1 writes channel 0.
                        int channel = EDPMChannel(busIndex);
                        Frame.Instance.EDPM[0].Channel[channel].Sources.Near.Fill.ID.Property = source;
                        // Near and far fill IDs are both set to the same source so the channel
                        // shows one source on both.
                        Frame.Instance.EDPM[0].Channel[channel].Sources.Far.Fill.ID.Property = source;
                        break;

                    case BusType.Pvw:
                        // The preview bus selects through the FileIO preview primary property,
                        // which SubscribeToFileIOProperties also watches.
                        Frame.Instance.FileIO.PreviewPrimary.Property = source;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the source to every input bus in the list chosen by the same bus-to-list rules as
        /// SubscribeToISBusSrcProperties, so a subscribed manager is notified once per input
        /// written.
        /// </summary>
        private void setISBusSrcProperties(int source)
        {
            if (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada)
            {
                if (this.kfBus == KFrameDelegationBus.IS1)
                {
                    foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.FillBusList)
                    {
                        // Each input in the fill list receives the same source value.
                        input.BusSourceFront.Property = source;
                    }
                }
                else if (this.kfBus == KFrameDelegationBus.IS2)
                {
                    foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.CutBusList)
                    {
                        input.BusSourceFront.Property = source;
                    }
                }
                else
                {
                    LogManager.LogError("K-Frame unsubscribe to IS bus source - Unknown IS number supplied: " + this.kfBus.ToString());
                    return;
                }
            }
            else
            {
                // Odd and even image store buses share lists here as in subscription, so selecting
                // on IS1 also changes what IS3 and IS5 report.
                switch (bus)
                {
                    case DelegationBus.IS1:
                    case DelegationBus.IS3:
                    case DelegationBus.IS5:
                        foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.FillBusList)
                        {
                            input.BusSourceFront.Property = source;
                        }
                        break;

                    case DelegationBus.IS2:
                    case DelegationBus.IS4:
                    case DelegationBus.IS6:
                        foreach (ImageStoreInputBus input in Frame.Instance.ImageStore.ImageStoreInputBusList.SecondVideoBusList)
                        {
                            input.BusSourceFront.Property = source;
                        }
                        break;

                    default:
                        LogManager.LogError("Unknown IS number supplied: " + this.bus.ToString() + ". Assuming channel 1.");
                        break;
                }
            }
        }

        /// <summary>
        /// Set the hold status of this bus
        /// </summary>
        /// <param name="value">value to set</param>
        public void SetBusHold(bool value)
        {
            // Computed outside the try, so reading the mode flag or casting the bus is not covered
            // by the catch below.
            int busIndex = (int)(Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada ? (DelegationBus)this.kfBus : this.bus);

            try
            {
                // An eDPM bus holds through its channel; the other buses through AuxBusVVKs.
                if (this.type == BusType.eDPM)
                    Frame.Instance.EDPM[0].Channel[EDPMChannel(busIndex)].IsBusHeld.Property = value;
                else
                    Frame.Instance.AuxBusVVKs[busIndex].IsBusHeld.Property = value;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// The eDPM channel of a bus index: the bus's place after eDPM1 in the current frame mode's
        /// enum, as Subscribe reads it.
        /// </summary>
        private int EDPMChannel(int busIndex)
        {
            // For example, if busIndex equals the current mode's eDPM1 value plus 2, the result is
            // channel 2.
            return busIndex - (Frame.Instance.KSPCplManager.ManagerSystem.IsEnchilada ? (int)KFrameDelegationBus.eDPM1 : (int)DelegationBus.eDPM1);
        }

        private void ProcessButtonMapping(E_DID did, Object val)
        {
            try
            {
                // Parse throws on non-numeric text; the catch below logs it and the mapping is not
                // changed or announced.
                int value = int.Parse(val.ToString());
                // Multiplication binds tighter than shift, so this shifts right by 12; for example
                // a device ID of 0x00034000 masks to 0x34000 and gives index 0x34, which is 52.
                int index = (((int)did) & 0x000FF000) >> 4 * 3;

                // A new index is added and a known one is overwritten, so each index keeps only
                // its latest assignment value.
                if (!this.buttonMappings.ContainsKey(index))
                {
                    this.buttonMappings.Add(index, value);
                }
                else
                {
                    // Overwrite mapping, it's just the surfaces updating
                    this.buttonMappings[index] = value;
                }

                // Raised after every processed assignment, even when the value did not change.
                if (this.StateChanged != null)
                {
                    this.StateChanged(this, CPLStateEventType.Config);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// The four kinds of bus a manager can serve; the order of members is not used by the code,
        /// which relies on named cases.
        /// </summary>
        public enum BusType
        {
            AUX,
            ImageStore,
            eDPM,
            Pvw
        }

        #endregion Nested Types
    }
}
