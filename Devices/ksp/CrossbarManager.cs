/*
 * Mirrors the crosspoint state of one M/E by listening to Frame.Instance. Subscribe attaches
 * PropertyChanged handlers to each background and keyer bus's on-air and near-source properties,
 * and to the button assignment IDs of the surface panel list that the M/E selects. Each handler
 * re-reads every bus of that M/E into its cache dictionary, then raises StateChanged with
 * CrossBar, or with Config for button mappings. The getters read only those caches, while
 * SelectSource writes straight to the frame, so a read reflects a write only after the frame
 * reports the change back through a handler. Subscribe must run once the frame object exists, and
 * Unsubscribe detaches the same handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogNut;
using Devices.CplParameters;

namespace Devices.ksp
{
    /// <summary>
    /// Manages a switchers M/E's crosspoint state.
    /// </summary>
    public class CrossbarManager
    {
        #region Fields

        /// <summary>
        /// Used as (int)me to index Frame.Instance.ME everywhere, and chooses the panel button list
        /// in the assignment subscriptions.
        /// </summary>
        MEBank me;
        /// <summary>
        /// Background bus to source ID, filled only by OnBkgdBusSourcesUpdate. A bus stays absent
        /// until its source property first reports a non-null value.
        /// </summary>
        Dictionary<MEBackgroundBus, int> selectedBackgroundSources;
        Dictionary<MEKeyBus, int> selectedKeyBusSources;
        /// <summary>
        /// Background bus to on-air flag, keyed by the device background index cast straight to the
        /// enum.
        /// </summary>
        Dictionary<MEBackgroundBus, bool> onAirBackgroundStates;
        Dictionary<MEKeyBus, bool> onAirKeyBusStates;
        /// <summary>
        /// Key is the bit field taken from a button's DID in ProcessButtonMapping; value is the
        /// source number assigned to that button.
        /// </summary>
        Dictionary<int, int> buttonMappings;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a new CrossbarManager for the specified M/E.
        /// </summary>
        /// <param name="me">The M/E to manage.</param>
        public CrossbarManager(MEBank me)
        {
            // Fixed for the life of the object, so a manager always tracks the same M/E.
            this.me = me;

            // All caches start empty, so GetSelectedSource returns -1 and IsBusOnAir returns false
            // until the first matching property change arrives.
            selectedBackgroundSources = new Dictionary<MEBackgroundBus, int>();
            selectedKeyBusSources = new Dictionary<MEKeyBus, int>();
            onAirBackgroundStates = new Dictionary<MEBackgroundBus, bool>();
            onAirKeyBusStates = new Dictionary<MEKeyBus, bool>();
            buttonMappings = new Dictionary<int, int>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Bus handlers raise this with CrossBar and ProcessButtonMapping raises it with Config. It
        /// is raised on the thread that delivered the PropertyChanged.
        /// </summary>
        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        /// <summary>
        /// Checked for null before each raise, so the manager works with no listener attached.
        /// </summary>
        public event StateChangeEvent StateChanged;

        #endregion 

        #region Properties

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so callers see later updates and any
        /// change they make alters this manager's state.
        /// </summary>
        public Dictionary<int, int> ButtonMappings
        {
            get { return buttonMappings; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Subscribes to state changing events. Needed to synchronize internal state with external.
        /// Must be called after the switcher object has been created.  Calling it in the
        /// constructor is an error, because the object hasn't been created yet.
        /// </summary>
        public void Subscribe()
        {
            // All three subscription steps share one try. An exception in one step skips the steps
            // after it and only logs it, and subscriptions already attached stay attached.
            try
            {
                // ME Background crosspoint changes
                SubscribeToMEBkgdBusProperties();
                // ME Keyer crosspoint changes
                SubscribeToMEKeyerBusProperties();
                // ME preset changes
                SubscribeToBtnAssignIDPropChanged();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// The property is cast with as, so if it is not a DeviceProperty the += throws. Subscribe
        /// catches that exception.
        /// </summary>
        private void SubscribeToMEBkgdBusProperties()
        {
            DeviceProperty bckgrndPosn;
            DeviceProperty si;
	        // The count is read from the frame on every pass, so the number of backgrounds
	        // subscribed is whatever the frame holds at the time of the call.
	        for (int bkgd = 0; bkgd < Frame.Instance.ME[(int)me].Bkgds.Count; bkgd++)
	        {
		        // Check for Onair property changes
		        bckgrndPosn = Frame.Instance.ME[(int)me].Bkgds[bkgd].BusOnAir as DeviceProperty;
		        // Every background shares the same handler. The handler ignores which property
		        // fired and rescans all backgrounds of this M/E.
		        bckgrndPosn.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnBkgdBusOnAirUpdate);
		        // Check for Source property changes.
		        si = Frame.Instance.ME[(int)me].Bkgds[bkgd].Sources.Near.ID as DeviceProperty;
		        si.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnBkgdBusSourcesUpdate);
	        }
        }

        /// <summary>
        /// Only the five MEBank values named in the switch subscribe anything. Any other value
        /// leaves the button mappings empty.
        /// </summary>
        private void SubscribeToBtnAssignIDPropChanged()
        {
            try
            {
                DeviceProperty bbb1, bbb2, bbb3, bbb4, bbbp;

                switch (me)
                {
                    case MEBank.ME1:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME1)
                        {
                            bbb1 = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.ME2:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME2)
                        {
                                bbb2 = sbtn.ButtonAssignmentID as DeviceProperty;
                                bbb2.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.ME3:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME3)
                        {
                            bbb3 = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb3.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.ME4:
                        // ME4 takes its buttons from ListME50, and
                        // UnSubscribeToBtnAssignIDPropChanged uses the same list so the pair stays
                        // matched.
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME50)
                        {
                            bbb4 = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb4.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.PGM:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListMEPgmPst)
                        {
                            bbbp = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbbp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Removing a newly built delegate works because delegate equality compares target and
        /// method, which detaches the handler added in SubscribeToBtnAssignIDPropChanged.
        /// </summary>
        private void UnSubscribeToBtnAssignIDPropChanged()
        {
            try
            {
                DeviceProperty bbb1unreg, bbb2unreg, bbb3unreg, bbb4unreg, bbbpunreg;

                switch (me)
                {
                    case MEBank.ME1:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME1)
                        {
                            bbb1unreg = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb1unreg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.ME2:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME2)
                        {
                            bbb2unreg = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb2unreg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.ME3:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME3)
                        {
                            bbb3unreg = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb3unreg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.ME4:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListME50)
                        {
                            bbb4unreg = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbb4unreg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                    case MEBank.PGM:
                        foreach (SurfacePanelMappingButton sbtn in Frame.Instance.SurfacePanelMappingButtons.CrossBar15Button.ListMEPgmPst)
                        {
                            bbbpunreg = sbtn.ButtonAssignmentID as DeviceProperty;
                            bbbpunreg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnAssigmentPropertyChange);
                        }

                        break;

                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }


        /// <summary>
        /// Same pattern as backgrounds, except the source watched is the keyer's near Fill ID
        /// rather than a plain near ID.
        /// </summary>
        private void SubscribeToMEKeyerBusProperties()
        {
            DeviceProperty Krposn, ki;
            for (int key = 0; key < Frame.Instance.ME[(int)me].Keyers.Count; key++)
            {
                // Check for Onair property changes
                Krposn = Frame.Instance.ME[(int)me].Keyers[key].BusOnAir as DeviceProperty;
                Krposn.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnKeyerBusOnAirUpdate);
                // Check for Source property changes.
                ki = Frame.Instance.ME[(int)me].Keyers[key].Sources.Near.Fill.ID as DeviceProperty;
                ki.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnKeyerBusSourcesUpdate);
            }
        }

        /// <summary>
        /// Mirrors SubscribeToMEBkgdBusProperties over the current background count. If the frame's
        /// count changed since Subscribe, some handlers may not be matched.
        /// </summary>
        private void UnSubscribeToMEBkgdBusProperties()
        {
            DeviceProperty Bkgndposu, se;
            for (int bkgd = 0; bkgd < Frame.Instance.ME[(int)me].Bkgds.Count; bkgd++)
            {
                // Check for Onair property changes
                Bkgndposu = Frame.Instance.ME[(int)me].Bkgds[bkgd].BusOnAir as DeviceProperty;
                Bkgndposu.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnBkgdBusOnAirUpdate);
                // Check for Source property changes.
                se = Frame.Instance.ME[(int)me].Bkgds[bkgd].Sources.Near.ID as DeviceProperty;
                se.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnBkgdBusSourcesUpdate);
            }
        }

        /// <summary>
        /// Mirrors SubscribeToMEKeyerBusProperties with the same handlers, so each -= removes the
        /// earlier +=.
        /// </summary>
        private void UnSubscribeToMEKeyerBusProperties()
        {
            DeviceProperty kyrposn, sk;
            for (int key = 0; key < Frame.Instance.ME[(int)me].Keyers.Count; key++)
            {
                // Check for Onair property changes
                kyrposn = Frame.Instance.ME[(int)me].Keyers[key].BusOnAir as DeviceProperty;
                kyrposn.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnKeyerBusOnAirUpdate);
                // Check for Source property changes.
                sk = Frame.Instance.ME[(int)me].Keyers[key].Sources.Near.Fill.ID as DeviceProperty;
                sk.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnKeyerBusSourcesUpdate);
            }
        }


        /// <summary>
        /// Unsubscribes from state changing events.
        /// </summary>
        public void Unsubscribe()
        {
            // There is no try here, unlike Subscribe. An exception in one of the first two steps
            // propagates to the caller and skips the steps after it.
            UnSubscribeToMEBkgdBusProperties();
            UnSubscribeToMEKeyerBusProperties();
            UnSubscribeToBtnAssignIDPropChanged();
            
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs for any background source change. It re-reads every background's near source, so
        /// one event refreshes the whole cache for this M/E.
        /// </summary>
        private void OnBkgdBusSourcesUpdate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                for (int Si = 0; Si < Frame.Instance.ME[(int)me].Bkgds.Count; Si++)
                {
                    if (Frame.Instance.ME[(int)me].Bkgds[Si].Sources.Near.ID.Property != null)
                    {
                        // The value is parsed from its ToString text. Text that is not an integer
                        // throws a FormatException, which this handler does not catch.
                        int SourceID = int.Parse(Frame.Instance.ME[(int)me].Bkgds[Si].Sources.Near.ID.Property.ToString());
                        int index = 0;
                        // Finds the background bus whose bussArray entry equals the device index
                        // Si. The range stops before MAX, and the last match wins. When nothing
                        // matches, index stays 0, so the value is stored under bus A.
                        for (MEBackgroundBus Ibkgd = MEBackgroundBus.A; Ibkgd < MEBackgroundBus.MAX; ++Ibkgd)
                        {
                            if (MEBkgdBus.bussArray[(int)Ibkgd] == Si)
                            {
                                index = (int)Ibkgd;
                            }
                        }
                        // For example, if Si is 0 and bussArray holds 0 at position 1, the source
                        // is stored under the bus whose enum value is 1.
                        MEBackgroundBus bus = (MEBackgroundBus)index;

                        if (!selectedBackgroundSources.ContainsKey(bus))
                        {
                            selectedBackgroundSources.Add(bus, SourceID);
                        }
                        else
                        {
                            selectedBackgroundSources[bus] = SourceID;
                        }
                    }
                }

                // Raised once after the scan, even when every property was null and nothing was
                // stored.
                if (StateChanged != null)
                    StateChanged(this, CPLStateEventType.CrossBar);
            }
        }

        /// <summary>
        /// The bus key is the device background index cast directly to MEBackgroundBus, without the
        /// bussArray lookup the source handler uses.
        /// </summary>
        private void OnBkgdBusOnAirUpdate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                for (int bkgd = 0; bkgd < Frame.Instance.ME[(int)me].Bkgds.Count; bkgd++)
                {

                    if ( Frame.Instance.ME[(int)me].Bkgds[bkgd].BusOnAir.Property != null)
                    {
                        // bool.Parse accepts only "True" or "False" text, ignoring case. Any other
                        // text throws out of the handler.
                        bool status = bool.Parse(Frame.Instance.ME[(int)me].Bkgds[bkgd].BusOnAir.Property.ToString());
                        MEBackgroundBus bus = (MEBackgroundBus)bkgd;

                        if (!onAirBackgroundStates.ContainsKey(bus))
                        {
                            onAirBackgroundStates.Add(bus, status);
                        }
                        else
                        {
                            onAirBackgroundStates[bus] = status;
                        }
                    }
                }

                if (StateChanged != null)
                    StateChanged(this, CPLStateEventType.CrossBar);
            }
        }

        /// <summary>
        /// Rescans all keyers of this M/E and stores each flag under the keyer index cast to
        /// MEKeyBus.
        /// </summary>
        private void OnKeyerBusOnAirUpdate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                for (int key = 0; key < Frame.Instance.ME[(int)me].Keyers.Count; key++)
                {
                    if (Frame.Instance.ME[(int)me].Keyers[key].BusOnAir.Property != null)
                    {
                        bool status = bool.Parse(Frame.Instance.ME[(int)me].Keyers[key].BusOnAir.Property.ToString());
                        MEKeyBus bus = (MEKeyBus)key;

                        if (!onAirKeyBusStates.ContainsKey(bus))
                        {
                            onAirKeyBusStates.Add(bus, status);
                        }
                        else
                        {
                            onAirKeyBusStates[bus] = status;
                        }
                    }
                }

                if (StateChanged != null)
                    StateChanged(this, CPLStateEventType.CrossBar);
            }
        }

        /// <summary>
        /// Maps the changed button assignment to the proper panel button id.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAssigmentPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the sending property matters here. Its DID gives the button key and its current
            // value gives the source.
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                ProcessButtonMapping(dp.DID, dp.Property);
            }
        }

        /// <summary>
        /// Unlike OnBkgdBusSourcesUpdate, the keyer index maps straight to MEKeyBus with no lookup
        /// table.
        /// </summary>
        private void OnKeyerBusSourcesUpdate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                for (int Si = 0; Si < Frame.Instance.ME[(int)me].Keyers.Count; Si++)
                {
                    if (Frame.Instance.ME[(int)me].Keyers[Si].Sources.Near.Fill.ID.Property != null)
                    {
                        int SourceID = int.Parse(Frame.Instance.ME[(int)me].Keyers[Si].Sources.Near.Fill.ID.Property.ToString());
                        MEKeyBus bus = (MEKeyBus)Si;

                        if (!selectedKeyBusSources.ContainsKey(bus))
                        {
                            selectedKeyBusSources.Add(bus, SourceID);
                        }
                        else
                        {
                            selectedKeyBusSources[bus] = SourceID;
                        }
                    }
                }

                if (StateChanged != null)
                    StateChanged(this, CPLStateEventType.CrossBar);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the source used by the bus.
        /// </summary>
        /// <param name="bus">The bus to get the selected source for.</param>
        /// <returns>The selected source. -1 is returned if not found.</returns>
        public int GetSelectedSource(MEBackgroundBus bus)
        {
            // Returns -1 both when the bus was never reported and when its source property was
            // null on every scan.
            if (selectedBackgroundSources.ContainsKey(bus))
            {
                return selectedBackgroundSources[bus];
            }
            return -1;
        }

        /// <summary>
        /// Gets the source used by the bus.
        /// </summary>
        /// <param name="bus">The bus to get the selected source for.</param>
        /// <returns>The selected source. -1 is returned if not found.</returns>
        public int GetSelectedSource(MEKeyBus bus)
        {
            if (selectedKeyBusSources.ContainsKey(bus))
            {
                return selectedKeyBusSources[bus];
            }
            return -1;
        }

        /// <summary>
        /// If the bus is on air.
        /// </summary>
        /// <param name="bus">The bus to check.</param>
        /// <returns>True if the bus is on air, otherwise false.</returns>
        public bool IsBusOnAir(MEBackgroundBus bus)
        {
            // Returns false when the bus has no entry, so "unknown" and "off air" give the same
            // answer.
            return onAirBackgroundStates.ContainsKey(bus) && onAirBackgroundStates[bus];
        }

        /// <summary>
        /// If the bus is on air.
        /// </summary>
        /// <param name="bus">The bus to check.</param>
        /// <returns>True if the bus is on air, otherwise false.</returns>
        public bool IsBusOnAir(MEKeyBus bus)
        {
            return onAirKeyBusStates.ContainsKey(bus) && onAirKeyBusStates[bus];
        }

        /// <summary>
        /// Sets the source for the bus.
        /// </summary>
        /// <param name="bus">The bus to set the source for.</param>
        /// <param name="source">The new source</param>
        public void SelectSource(MEBackgroundBus bus, int source)
        {
            // Writes to the frame only. selectedBackgroundSources changes only when the frame
            // raises PropertyChanged and OnBkgdBusSourcesUpdate runs. The bus value is used
            // directly as the Bkgds index.
            Frame.Instance.ME[(int)me].Bkgds[(int)bus].Sources.Near.ID.Property = source;
        }

        /// <summary>
        /// Sets the source for the keyer.
        /// </summary>
        /// <param name="bus">The bus to set the source for.</param>
        /// <param name="source">The new source</param>
        public void SelectSource(MEKeyBus bus, int source)
        {
            // Writes the keyer's near Fill ID on the frame. GetSelectedSource(MEKeyBus) picks up
            // the change only after OnKeyerBusSourcesUpdate runs.
            Frame.Instance.ME[(int)me].Keyers[(int)bus].Sources.Near.Fill.ID.Property = source;
        }
        #endregion

        /// <summary>
        /// This method dumps the Input's position to the corresponding button making it easier to configure our system.
        /// 0 is the first button and n is the last button.
        /// </summary>
        private void ProcessButtonMapping(CplClient.E_DID DID, object value)
        {
            // Parse and conversion errors are logged here. In that case no mapping changes and no
            // Config event is raised.
            try
            {
                // A null value makes ToString throw, and non-numeric text makes int.Parse throw.
                // The catch below handles both.
                int ssource = int.Parse(value.ToString());
                // The mask keeps bits 12 to 19, so the key ranges from 0 to 255. For example, a
                // DID of 0x12345 masks to 0x12000 and shifts to 0x12, which is 18. DIDs that
                // differ only outside those bits share one key.
                int indexble = ((int)DID & 1044480) >> 12; // trick to remove the bits that always stay the same and count from 0.

                // Add-or-update, so the last value reported for a key replaces any earlier one.
                if (!buttonMappings.ContainsKey(indexble))
                {
                    buttonMappings.Add(indexble, ssource);
                }
                else
                {
                    buttonMappings[indexble] = ssource;
                }

                // Mapping changes raise Config rather than CrossBar, so listeners can tell panel
                // configuration apart from crosspoint changes.
                if (StateChanged != null)
                    StateChanged(this, CPLStateEventType.Config);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }
}
