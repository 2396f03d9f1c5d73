/*
 * Tracks the state of one ME bank read from Frame.Instance and republishes every change as a
 * StateChanged event. The constructor creates a crossbar manager and a transition manager for the
 * same bank, sets every hold flag to false and calls Subscribe. Subscribe forwards the two child
 * managers' events and attaches PropertyChanged handlers to the bank's enable, avatar, mode,
 * partition 0 rules hold and per-bus hold properties. Each handler reads the frame again,
 * refreshes the cached fields and raises StateChanged with CPLStateEventType.ME. The Set methods
 * only write to the frame, so the cached getters change only when a handler runs. Static helpers
 * classify and convert MEBus values and fill the shared MEBkgdBus table.
 */
using System;
using System.Collections.Generic;
using CplClient;
using LogNut;
using System.ComponentModel;
using Devices.CplParameters;

namespace Devices.ksp
{
    /// <summary>
    /// Process-wide table shared by every MEManager, filled by customizeBusses.
    /// </summary>
    internal static class MEBkgdBus
    {
        /// <summary>
        /// Six slots, indexed by the integer value of a background bus; each slot holds the integer
        /// value of the background bus it maps to.
        /// </summary>
        public static int[] bussArray = new int[6];
    }


    /// <summary>
    /// One instance per ME bank. The bank's integer value is used as the index into
    /// Frame.Instance.ME throughout.
    /// </summary>
    public class MEManager
    {
        #region Public Methods and Members

        /// <summary>
        /// Forwarded events keep the original sender, so a listener may receive the child crossbar
        /// or transition manager as sender rather than this object.
        /// </summary>
        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        public event StateChangeEvent StateChanged;

        private MEBank me;
        public MEBank ME
        {
            get { return this.me; }
        }

        private CrossbarManager crossbarManager;
        public CrossbarManager CrossbarMgr
        {
            get { return this.crossbarManager; }
        }

        private TransitionManager transManager;
        public TransitionManager TransitionMgr
        {
            get { return this.transManager; }
        }

        /// <summary>
        /// Cached copy of partition 0's SourceRulesHold, refreshed only in
        /// OnMEPartitionSourceRulesHold.
        /// </summary>
        private bool rulesHold;
        public bool RulesHold
        {
            get { return this.rulesHold; }
        }

        /// <summary>
        /// True when the frame's Mode value is numerically greater than
        /// E_doubleResetBusses.LIVE_ONLY; refreshed only in OnUpdateMode.
        /// </summary>
        private bool split;
        public bool Split
        {
            get { return this.split; }
        }

        /// <summary>
        /// Set from the MEAvatar property in OnUpdateME; false until that handler first runs.
        /// </summary>
        private bool isMe50;
        public bool IsME50
        {
            get { return this.isMe50; }
        }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get { return this.isEnabled; }
            // The setter raises no event. OnUpdateME assigns through it and then raises
            // StateChanged itself.
            set
            {
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;
                }
            }
        }

        /// <summary>
        /// Cached hold flags keyed by bus, seeded with all six keys set to false in the constructor
        /// and updated in place by the bus handlers. The handlers never add keys, so a bus outside
        /// the seeded set is never cached.
        /// </summary>
        private Dictionary<MEBackgroundBus, bool> backgroundBusHolds;
        private Dictionary<MEKeyBus, bool> keyBusHolds;

        #endregion

        #region Helper Methods
        /// <summary>
        /// Sorts the twelve named MEBus values into key and background groups. Any other value is
        /// logged and raises ArgumentException, so callers must pass one of the listed buses.
        /// </summary>
        public static BusType GetBusType(MEBus bus)
        {
            switch (bus)
            {
                case MEBus.Key1:
                case MEBus.Key2:
                case MEBus.Key3:
                case MEBus.Key4:
                case MEBus.Key5:
                case MEBus.Key6:
                    return BusType.Key;
                case MEBus.A:
                case MEBus.B:
                case MEBus.C:
                case MEBus.D:
                case MEBus.U1:
                case MEBus.U2:
                    return BusType.Background;
                default:
                    LogManager.LogError("Unexpected bus passed to converter.");
                    throw new ArgumentException("Unexpected bus passed to converter.");
            }
        }

        /// <summary>
        /// Rewrites the whole shared table on every call. Each constructor calls it with true, so
        /// creating any MEManager resets a mapping an earlier caller may have set with false.
        /// </summary>
        public static void customizeBusses(bool isEnchilada)
        {
            // Writes each slot to its own value, counting up from A's integer value until the
            // value reaches 6.
            for (MEBackgroundBus i = MEBackgroundBus.A; (int)i < 6;i++)
                MEBkgdBus.bussArray[(int)i] = (int)i;

            // With false, slots U1 and U2 are overwritten to point at C and D; with true they keep
            // mapping to themselves.
            if (isEnchilada == false)
            {
                MEBkgdBus.bussArray[(int)MEBackgroundBus.U1] = (int)MEBackgroundBus.C;
                MEBkgdBus.bussArray[(int)MEBackgroundBus.U2] = (int)MEBackgroundBus.D;
            }
        }
        /// <summary>
        /// One-to-one mapping from Key1 to Key6; a background bus or any other value is logged and
        /// raises ArgumentException.
        /// </summary>
        public static MEKeyBus MEBusToKeyBus(MEBus bus)
        {
            switch (bus)
            {
                case MEBus.Key1:
                    return MEKeyBus.Key1;
                case MEBus.Key2:
                    return MEKeyBus.Key2;
                case MEBus.Key3:
                    return MEKeyBus.Key3;
                case MEBus.Key4:
                    return MEKeyBus.Key4;
                case MEBus.Key5:
                    return MEKeyBus.Key5;
                case MEBus.Key6:
                    return MEKeyBus.Key6;
                default:
                    LogManager.LogError("Bad ME bus passed to converter. Value " + bus.ToString() + 
                                        " is not key bus.");
                    throw new ArgumentException("Bad ME bus passed to converter. Value " + bus.ToString() + 
                                                " is not key bus.");
            }
        }

        /// <summary>
        /// One-to-one mapping from A, B, C, D, U1 and U2; a key bus or any other value is logged
        /// and raises ArgumentException.
        /// </summary>
        public static MEBackgroundBus MEBusToBackGroundBus(MEBus bus)
        {
            switch (bus)
            {
                case MEBus.A:
                    return MEBackgroundBus.A;
                case MEBus.B:
                    return MEBackgroundBus.B;
                case MEBus.C:
                    return MEBackgroundBus.C;
                case MEBus.D:
                    return MEBackgroundBus.D;
                case MEBus.U1:
                    return MEBackgroundBus.U1;
                case MEBus.U2:
                    return MEBackgroundBus.U2;
                default:
                    LogManager.LogError("Bad ME bus passed to converter. Value " + bus.ToString() + 
                                        " is not bgd bus.");
                    throw new ArgumentException("Bad ME bus passed to converter. Value " + bus.ToString() + 
                                                " is not bgd bus.");
            }
        }
        #endregion

        #region Construction and Initialization
        /// <summary>
        /// Order matters: the child managers and both hold dictionaries must exist before Subscribe
        /// runs, because Subscribe and the handlers it attaches use them.
        /// </summary>
        public MEManager(MEBank me)
        {
            this.me = me;
            this.isMe50 =false;
            // Resets the shared MEBkgdBus table to identity before this bank is used.
            customizeBusses(true);
            this.crossbarManager = new CrossbarManager(this.me);
            this.transManager = new TransitionManager(this.me);
            this.rulesHold = false;
            this.split = false;

            // All six background and six key entries start as not held until the frame reports
            // otherwise through a PropertyChanged event.
            this.backgroundBusHolds = new Dictionary<MEBackgroundBus, bool>();
            this.backgroundBusHolds.Add(MEBackgroundBus.A, false);
            this.backgroundBusHolds.Add(MEBackgroundBus.B, false);
            this.backgroundBusHolds.Add(MEBackgroundBus.C, false);
            this.backgroundBusHolds.Add(MEBackgroundBus.D, false);
            this.backgroundBusHolds.Add(MEBackgroundBus.U1, false);
            this.backgroundBusHolds.Add(MEBackgroundBus.U2, false);

            this.keyBusHolds = new Dictionary<MEKeyBus, bool>();
            this.keyBusHolds.Add(MEKeyBus.Key1, false);
            this.keyBusHolds.Add(MEKeyBus.Key2, false);
            this.keyBusHolds.Add(MEKeyBus.Key3, false);
            this.keyBusHolds.Add(MEKeyBus.Key4, false);
            this.keyBusHolds.Add(MEKeyBus.Key5, false);
            this.keyBusHolds.Add(MEKeyBus.Key6, false);

            // Events that fire after this point update the fields set above.
            Subscribe();
        }
        #endregion

        #region Subscription Handling
        /// <summary>
        /// A single try wraps every step. An exception in one step is logged, and every later
        /// subscription in the list is skipped.
        /// </summary>
        public void Subscribe()
        {
            try
            {
                // The null checks matter after Unsubscribe, which sets both children to null.
                // Calling Subscribe again then attaches only the frame property handlers and does
                // not create new children.
                if (this.crossbarManager != null)
                {
                    crossbarManager.StateChanged += new CrossbarManager.StateChangeEvent(crossbarManager_StateChanged);
                    crossbarManager.Subscribe();
                }
                if (this.transManager != null)
                {
                    transManager.StateChanged += new TransitionManager.StateChangeEvent(transManager_StateChanged);
                    transManager.Subscribe();
                }
                // Handlers are attached only; current frame values are not read here, so cached
                // fields stay at their constructor defaults until a property changes.
                SubscribeToMEProperties();
                SubscribeToMEBkgdBusProperties();
                SubscribeToMEKeyerBusProperties();
                SubscribeToMEPartitionProperties();
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        private void SubscribeToMEProperties()
        {
            // IsEnabled and MEAvatar share OnUpdateME, which reads both values again whichever one
            // changed.
            DeviceProperty isEnabledProperty = Frame.Instance.ME[(int)me].IsEnabled as DeviceProperty;
            isEnabledProperty.PropertyChanged += new PropertyChangedEventHandler(OnUpdateME);

            DeviceProperty meAvatarProperty = Frame.Instance.ME[(int)me].MEAvatar as DeviceProperty;
            meAvatarProperty.PropertyChanged += new PropertyChangedEventHandler(OnUpdateME);

            // Mode gets its own handler, which updates only Split.
            DeviceProperty modeProperty = Frame.Instance.ME[(int)me].Mode as DeviceProperty;
            modeProperty.PropertyChanged += new PropertyChangedEventHandler(OnUpdateMode);
        }

        /// <summary>
        /// Only partition 0 is watched; SetRulesHold writes the same property.
        /// </summary>
        private void SubscribeToMEPartitionProperties()
        {
            DeviceProperty sourceRulesHoldProperty = Frame.Instance.ME[(int)me].Partitions[0].SourceRulesHold as DeviceProperty;
            sourceRulesHoldProperty.PropertyChanged += new PropertyChangedEventHandler(OnMEPartitionSourceRulesHold);
        }

        /// <summary>
        /// One handler serves every background bus. The loop count comes from the frame's Bkgds
        /// list, not from the six cached keys.
        /// </summary>
        private void SubscribeToMEBkgdBusProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)me].Bkgds.Count; i++)
            {
                DeviceProperty bgdBusHoldProperty = Frame.Instance.ME[(int)me].Bkgds[i].IsBusHeld as DeviceProperty;
                bgdBusHoldProperty.PropertyChanged += new PropertyChangedEventHandler(OnBkgdBusUpdate);
            }
        }

        private void SubscribeToMEKeyerBusProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)me].Keyers.Count; i++)
            {
                DeviceProperty keyBusHoldProperty = Frame.Instance.ME[(int)me].Keyers[i].IsBusHeld as DeviceProperty;
                keyBusHoldProperty.PropertyChanged += new PropertyChangedEventHandler(OnKeyerBusUpdate);
            }
        }

        /// <summary>
        /// Removal with a newly built delegate works because delegates compare equal when they have
        /// the same target and method.
        /// </summary>
        private void UnSubscribeToMEPartitionProperties()
        {
            DeviceProperty sourceRulesHoldProperty = Frame.Instance.ME[(int)me].Partitions[0].SourceRulesHold as DeviceProperty;
            sourceRulesHoldProperty.PropertyChanged -= new PropertyChangedEventHandler(OnMEPartitionSourceRulesHold);
        }

        private void UnSubscribeToMEKeyerBusProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)me].Keyers.Count; i++)
            {
                DeviceProperty keyBusHoldProperty = Frame.Instance.ME[(int)me].Keyers[i].IsBusHeld as DeviceProperty;
                keyBusHoldProperty.PropertyChanged -= new PropertyChangedEventHandler(OnKeyerBusUpdate);
            }
        }

        private void UnSubscribeToMEBkgdBusProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)me].Bkgds.Count; i++)
            {
                DeviceProperty bgdBusHoldProperty = Frame.Instance.ME[(int)me].Bkgds[i].IsBusHeld as DeviceProperty;
                bgdBusHoldProperty.PropertyChanged -= new PropertyChangedEventHandler(OnBkgdBusUpdate);
            }
        }

        /// <summary>
        /// Mirrors SubscribeToMEProperties, removing the same three handlers.
        /// </summary>
        private void UnSubscribeFromMEProperties()
        {
            DeviceProperty isEnabledProperty = Frame.Instance.ME[(int)me].IsEnabled as DeviceProperty;
            isEnabledProperty.PropertyChanged -= new PropertyChangedEventHandler(OnUpdateME);

            DeviceProperty meAvatarProperty = Frame.Instance.ME[(int)me].MEAvatar as DeviceProperty;
            meAvatarProperty.PropertyChanged -= new PropertyChangedEventHandler(OnUpdateME);

            DeviceProperty modeProperty = Frame.Instance.ME[(int)me].Mode as DeviceProperty;
            modeProperty.PropertyChanged -= new PropertyChangedEventHandler(OnUpdateMode);
        }

        /// <summary>
        /// Respond to changes in a ME's isEnabled property.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateME(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                // Reads the frame directly instead of the sender, so a change to either watched
                // property refreshes both fields.
                this.IsEnabled = Convert.ToBoolean(Frame.Instance.ME[(int)me].IsEnabled.Property);

                // The avatar value is turned into an E_MEincarnation member by its numeric value;
                // only ME_2M_Style sets isMe50.
                int avatarIndex = Convert.ToInt16(Frame.Instance.ME[(int)me].MEAvatar.Property);
                E_MEincarnation enabledMEType = (E_MEincarnation)Enum.ToObject(typeof(E_MEincarnation), avatarIndex);

                if (enabledMEType == E_MEincarnation.ME_2M_Style)
                {
                    this.isMe50 = true;
                }
                else
                {
                    this.isMe50 = false;
                }
                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.ME);
                }

            }
        }
        /// <summary>
        /// Respond to changes in ME transition mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateMode(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                // A value equal to LIVE_ONLY or below it leaves Split false.
                this.split = (Convert.ToInt16(Frame.Instance.ME[(int)me].Mode.Property) > (int)E_doubleResetBusses.LIVE_ONLY);

                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.ME);
                }
            }
        }

        private void OnMEPartitionSourceRulesHold(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                // When the property is null, the previous rulesHold value is kept, yet
                // StateChanged is still raised below.
                if (Frame.Instance.ME[(int)me].Partitions[0].SourceRulesHold.Property != null)
                {

                    // bool.Parse accepts only "True" or "False" in any letter case; other text
                    // throws FormatException, which this handler does not catch.
                    this.rulesHold = bool.Parse(Frame.Instance.ME[(int)me].Partitions[0].SourceRulesHold.Property.ToString());
                }

                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.ME);
                }
            }
        }

        private void OnBkgdBusUpdate(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                // Every background bus is read again on each change, whichever bus raised the
                // event. The list index is cast to MEBackgroundBus, so SetBusHold must use the
                // same index order.
                for (int i = 0; i < Frame.Instance.ME[(int)me].Bkgds.Count; i++)
                {
                    // Buses with a null value, or whose index is not one of the seeded keys, keep
                    // their cached value.
                    if (Frame.Instance.ME[(int)me].Bkgds[i].IsBusHeld.Property != null &&
                        this.backgroundBusHolds.ContainsKey((MEBackgroundBus)i))
                    {
                        this.backgroundBusHolds[(MEBackgroundBus)i] = bool.Parse(Frame.Instance.ME[(int)me].Bkgds[i].IsBusHeld.Property.ToString());
                    }
                }

                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.ME);
                }
            }
        }

        private void OnKeyerBusUpdate(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                // Same pass over all keyers as OnBkgdBusUpdate: null values and indexes outside
                // the six seeded keys are skipped.
                for (int i = 0; i < Frame.Instance.ME[(int)me].Keyers.Count; i++)
                {
                    if (Frame.Instance.ME[(int)me].Keyers[i].IsBusHeld.Property != null &&
                       this.keyBusHolds.ContainsKey((MEKeyBus)i))
                    {
                        this.keyBusHolds[(MEKeyBus)i] = bool.Parse(Frame.Instance.ME[(int)me].Keyers[i].IsBusHeld.Property.ToString());
                    }
                }

                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.ME);
                }
            }
        }


        /// <summary>
        /// Child managers are unsubscribed and set to null, so CrossbarMgr and TransitionMgr return
        /// null afterwards. As in Subscribe, an exception stops the later steps and is only logged.
        /// </summary>
        public void Unsubscribe()
        {
            try
            {
                if (this.crossbarManager != null)
                {
                    this.crossbarManager.Unsubscribe();
                    this.crossbarManager = null;
                }

                if (this.transManager != null)
                {
                    this.transManager.Unsubscribe();
                    this.transManager = null;
                }
                // Removes the frame handlers in the same groups Subscribe attached them.
                UnSubscribeFromMEProperties();
                UnSubscribeToMEBkgdBusProperties();
                UnSubscribeToMEKeyerBusProperties();
                UnSubscribeToMEPartitionProperties();
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        #endregion

        #region Manual Manipulation Methods

        /// <summary>
        /// Get the current hold state of a background bus.
        /// </summary>
        /// <param name="bus"></param>
        /// <returns></returns>
        public bool GetBusHold(MEBackgroundBus bus)
        {
            // Check for current hold in our local copy first.
            if (this.backgroundBusHolds.ContainsKey(bus))
            {
                // Returns the cached value from the last OnBkgdBusUpdate, or the constructor
                // default of false; the frame is not read here.
                return this.backgroundBusHolds[bus];
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Get the current hold state of a key bus.
        /// </summary>
        /// <param name="bus"></param>
        /// <returns></returns>
        public bool GetBusHold(MEKeyBus bus)
        {
            // Check for current hold in our local copy first.
            if (this.keyBusHolds.ContainsKey(bus))
            {
                return this.keyBusHolds[bus];
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Set the MEM source rules hold to ON or OFF.
        /// </summary>
        /// <param name="value"></param>
        public void SetRulesHold(bool value)
        {
            // RulesHold is not changed here; it changes only when OnMEPartitionSourceRulesHold
            // runs.
            Frame.Instance.ME[(int)me].Partitions[0].SourceRulesHold.Property = value;
        }

        /// <summary>
        /// Turn ON or OFF the hold on a background bus.
        /// </summary>
        /// <param name="bus"></param>
        /// <param name="value"></param>
        public void SetBusHold(MEBackgroundBus bus, bool value)
        {
            // The bus's integer value is used as the Bkgds index, the reverse of the cast in
            // OnBkgdBusUpdate; the cached hold updates only when that handler runs.
            Frame.Instance.ME[(int)me].Bkgds[(int)bus].IsBusHeld.Property = value;
        }

        /// <summary>
        /// Turn ON or OFF the hold on a key bus.
        /// </summary>
        /// <param name="bus"></param>
        /// <param name="value"></param>
        public void SetBusHold(MEKeyBus bus, bool value)
        {
            // The bus's integer value is used as the Keyers index, matching the cast in
            // OnKeyerBusUpdate.
            Frame.Instance.ME[(int)me].Keyers[(int)bus].IsBusHeld.Property = value;
        }
        #endregion

        /// <summary>
        /// Passes the child's sender and event type through unchanged.
        /// </summary>
        private void transManager_StateChanged(object sender, CPLStateEventType type)
        {
            if (this.StateChanged != null) StateChanged(sender, type);
        }
        private void crossbarManager_StateChanged(object sender, CPLStateEventType type)
        {
            if (this.StateChanged != null) StateChanged(sender, type);
        }
    }
}
