/*
 * Tracks and drives transitions for one ME bank. It caches transition settings for each partition
 * and state for each keyer, and sends commands through Frame.Instance. Subscribe attaches change
 * handlers to the partition and keyer DeviceProperty objects of the bank. Those handlers and the
 * Process routines reached through sub_Receive update the keyer dictionaries and the two
 * PartitionState objects, then raise StateChanged with Transition or KeyState. Getters answer from
 * this cache, with defaults for keyers that have not reported. Setters and trigger methods write
 * properties or call Perform methods on the frame model and log exceptions instead of throwing
 * them.
 */
using Devices.CPLClientDotNet;
using Devices.CplParameters;
using CplClient;
using Percent = CplClient.Percent;
using EventNameEventArgs = CplClient.EventNameEventArgs;
using LogNut;
using System;
using System.Collections.Generic;

namespace Devices.ksp
{
    /// <summary>
    /// Each instance serves the ME bank passed to its constructor; the state below is cached from
    /// property reports, not read on demand.
    /// </summary>
    public class TransitionManager
    {
        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        /// <summary>
        /// Raised synchronously from the report handlers, so listeners run on whatever thread
        /// delivered the report; the argument says whether partition or keyer state was touched.
        /// </summary>
        public event StateChangeEvent StateChanged;

        /// <summary>
        /// Index into Frame.Instance.ME for every read and write, and the value that the low four
        /// DID bits must equal in the Process routines.
        /// </summary>
        private MEBank me;

        /// <summary>
        /// Level assign for each keyer, filled only by reports; GetKeyPartition falls back to
        /// Primary when a keyer is missing.
        /// </summary>
        private Dictionary<Keyer, Partition> keyPartitions;
        /// <summary>
        /// Split assign for each keyer; GetKeyVisibility also falls back to Primary when a keyer is
        /// missing.
        /// </summary>
        private Dictionary<Keyer, Partition> keyVisibility;
        /// <summary>
        /// Air state for each keyer; keyers with no report read as false.
        /// </summary>
        private Dictionary<Keyer, bool> keyCutStates;
        private Dictionary<Keyer, bool> keyTransInProgressStates;
        /// <summary>
        /// Only Primary and Secondary are ever added, so a lookup for Both or any other value finds
        /// nothing.
        /// </summary>
        private Dictionary<Partition, PartitionState> partitions;


        // Convert a transition enum element into a Key enum
        public static Keyer TransElementToKeyer(TransitionElement element)
        {
            // Maps Key1 to Key6 one to one; Background and every other element reach the default
            // and throw, so callers must filter out Background first.
            switch (element)
            {
                case TransitionElement.Key1: return Keyer.Key1;
                case TransitionElement.Key2: return Keyer.Key2;
                case TransitionElement.Key3: return Keyer.Key3;
                case TransitionElement.Key4: return Keyer.Key4;
                case TransitionElement.Key5: return Keyer.Key5;
                case TransitionElement.Key6: return Keyer.Key6;
                default: throw new Exception("Element out of range");
            }
        }

        // Convert a transition rate into a 'LL FF' format where LL is the time in seconds, and FF is the frames of the given rate
        public static string FormatFrameRateString(float rate, E_VideoFrameRate frameRate, string delimiter)
        {
            // NONE produces an empty string instead of a time.
            if (frameRate == E_VideoFrameRate.NONE) return string.Empty;
            int num = (int)rate;
            // Half the enum's integer value, using integer division, is the frames-per-second
            // divisor. Example: rate 2.5 with an enum value of 60 gives 0.5 * 30 = 15 frames. A
            // fraction near 1 can round up to the full divisor: 1.99 with divisor 30 gives 30.
            int framecount = (int)Math.Round((decimal)((float)(rate - (float)num) * ((int)frameRate / 2)));
            // Seconds have no padding and frames always have two digits; 0.1 with divisor 30 gives
            // "0", the delimiter, then "03".
            return num.ToString("0") + delimiter + framecount.ToString("00");
        }

        public TransitionManager(MEBank me)
        {
            this.me = me;
            keyCutStates = new Dictionary<Keyer, bool>();
            keyTransInProgressStates = new Dictionary<Keyer, bool>();
            keyPartitions = new Dictionary<Keyer, Partition>();
            keyVisibility = new Dictionary<Keyer, Partition>();
            partitions = new Dictionary<Partition, PartitionState>();

            // Both states exist from construction, so GetPartition returns an object for Primary
            // and Secondary even before any report.
            partitions.Add(Partition.Primary, new PartitionState(Partition.Primary));
            partitions.Add(Partition.Secondary, new PartitionState(Partition.Secondary));
        }

        /// <summary>
        /// Each call adds another copy of every handler, so calling it twice makes every report
        /// handled twice. If any step throws, the rest is skipped and the handlers already attached
        /// stay in place.
        /// </summary>
        public void Subscribe()
        {
            try
            {
                SubscribeToMEPartitionProperties();
                SubscribeToMEKeyerBusProperties();
                for (int i = 0; i < Frame.Instance.ME[(int)this.me].Partitions.Count; i++)
                {
                    // Written after the handlers are attached; Unsubscribe does not reset this
                    // flag.
                    Frame.Instance.ME[(int)this.me].Partitions[i].LeverArmEnable.Property = true;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void SubscribeToMEPartitionProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)this.me].Partitions.Count; i++)
            {
                // The as-cast gives null for a property that is not a DeviceProperty; the next
                // line then throws, and Subscribe logs the exception.
                DeviceProperty transitionElement = (Frame.Instance.ME[(int)this.me].Partitions[i].TransitionElements as DeviceProperty);
                // All five partition properties share one handler, which tells them apart by PID.
                transitionElement.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty transitionType = (Frame.Instance.ME[(int)this.me].Partitions[i].TransitionType as DeviceProperty);
                transitionType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty leverArm = (Frame.Instance.ME[(int)this.me].Partitions[i].LeverArm as DeviceProperty);
                leverArm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty autoTransitionInProcess = (Frame.Instance.ME[(int)this.me].Partitions[i].AutoTransitionInProcess as DeviceProperty);
                autoTransitionInProcess.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty autoTransitionRate = (Frame.Instance.ME[(int)this.me].Partitions[i].AutoTransitionRate as DeviceProperty);
                autoTransitionRate.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
            }
         }

        /// <summary>
        /// Same pattern for the four keyer properties, all routed to OnMEKeyerPropertyChange.
        /// </summary>
        private void SubscribeToMEKeyerBusProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)this.me].Keyers.Count; i++)
            {
                DeviceProperty transitionInProcess = (Frame.Instance.ME[(int)this.me].Keyers[i].TransitionInProcess as DeviceProperty);
                transitionInProcess.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
                DeviceProperty airState = (Frame.Instance.ME[(int)this.me].Keyers[i].AirState as DeviceProperty);
                airState.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
                DeviceProperty levelAssign = (Frame.Instance.ME[(int)this.me].Keyers[i].LevelAssign as DeviceProperty);
                levelAssign.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
                DeviceProperty splitAssign = (Frame.Instance.ME[(int)this.me].Keyers[i].SplitAssign as DeviceProperty);
                splitAssign.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
            }
        }

        private void UnSubscribeToMEKeyerBusProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)this.me].Keyers.Count; i++)
            {
                DeviceProperty transitionInProcess = (Frame.Instance.ME[(int)this.me].Keyers[i].TransitionInProcess as DeviceProperty);
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method; each removal undoes one earlier subscription.
                transitionInProcess.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
                DeviceProperty airState = (Frame.Instance.ME[(int)this.me].Keyers[i].AirState as DeviceProperty);
                airState.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
                DeviceProperty levelAssign = (Frame.Instance.ME[(int)this.me].Keyers[i].LevelAssign as DeviceProperty);
                levelAssign.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
                DeviceProperty splitAssign = (Frame.Instance.ME[(int)this.me].Keyers[i].SplitAssign as DeviceProperty);
                splitAssign.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEKeyerPropertyChange);
            }
        }

        /// <summary>
        /// Counterpart of SubscribeToMEPartitionProperties; Unsubscribe calls it before the keyer
        /// version, the same order Subscribe uses.
        /// </summary>
        private void UnSubscribeToMEPartitionProperties()
        {
            for (int i = 0; i < Frame.Instance.ME[(int)this.me].Partitions.Count; i++)
            {
                DeviceProperty transitionElement = (Frame.Instance.ME[(int)this.me].Partitions[i].TransitionElements as DeviceProperty);
                transitionElement.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty transitionType = (Frame.Instance.ME[(int)this.me].Partitions[i].TransitionType as DeviceProperty);
                transitionType.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty leverArm = (Frame.Instance.ME[(int)this.me].Partitions[i].LeverArm as DeviceProperty);
                leverArm.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty autoTransitionInProcess = (Frame.Instance.ME[(int)this.me].Partitions[i].AutoTransitionInProcess as DeviceProperty);
                autoTransitionInProcess.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
                DeviceProperty autoTransitionRate = (Frame.Instance.ME[(int)this.me].Partitions[i].AutoTransitionRate as DeviceProperty);
                autoTransitionRate.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMEPartitionPropertyChange);
            }
        }

        /// <summary>
        /// Updates the PartitionState chosen by bits 4–7 of the sender's DID and converts the value
        /// according to the PID. Parse and conversion errors are not caught here, so they reach the
        /// code that raised PropertyChanged.
        /// </summary>
        private void OnMEPartitionPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty deviceProperty = sender as DeviceProperty;

            if (deviceProperty != null)
            {
                // Null for any partition index other than Primary or Secondary; the update is then
                // dropped, but StateChanged still fires below.
                PartitionState partition = GetPartitionForDID(deviceProperty.DID);

                if (partition != null)
                {
                    switch(deviceProperty.PID)
                    {
                        case E_PID.CXPID_ME_TRANSITION_ELEMENTS:
                            // Parsed from text, so the value must print as a whole number within
                            // short range or short.Parse throws.
                            partition.NextTransitionBits = short.Parse(deviceProperty.Property.ToString());
                            break;
                        case E_PID.CXPID_ME_TRANSITION_TYPE:
                            // The short is cast to TransitionType without a range check, so an
                            // unknown number is stored as it is.
                            partition.NextTransitionType = (TransitionType)short.Parse(deviceProperty.Property.ToString());
                            break;
                        case E_PID.CXPID_ME_LEVER_ARM_POSITION:
                            // The lever arm travels as 0.0 to 1.0, as SetLeverArmPosition writes it.
                            partition.TransitionProgress = new Percent(Convert.ToSingle(deviceProperty.Property) * 100);
                            break;
                        case E_PID.CXPID_ME_AUTO_TRANSITION_IN_PROCESS:
                            // Convert.ToBoolean on a string accepts only "True" or "False" in any
                            // case, so a value that prints as 0 or 1 throws FormatException.
                            partition.TransitionInProgress = Convert.ToBoolean(deviceProperty.Property.ToString());
                            break;
                        case E_PID.CXPID_ME_AUTO_TRANSITION_RATE:
                            // Seconds, matching what SetAutoTransRate writes; float.Parse follows
                            // the current culture's decimal separator.
                            partition.AutoTransRate = float.Parse(deviceProperty.Property.ToString());
                            break;
                        default:
                            LogManager.LogError("Unexpected subscription update for PID: " + deviceProperty.PID.ToString());
                            break;
                    }
                }

                // Fires for every DeviceProperty sender, including unknown PIDs and unmatched
                // partitions, so listeners should re-read state rather than assume something
                // changed.
                if (StateChanged != null)
                {
                    StateChanged(this, CPLStateEventType.Transition);
                }
            }
        }

        /// <summary>
        /// Keyer counterpart of the partition handler: stores the value in the dictionary chosen by
        /// the PID, then raises StateChanged with KeyState.
        /// </summary>
        private void OnMEKeyerPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty deviceProperty = sender as DeviceProperty;
            if (deviceProperty != null)
            {
                // Bits 4–7 of the DID give the keyer index; a DID whose low byte is 0x23 yields
                // (Keyer)2. The bank bits are not compared with this manager's bank on this path.
                Keyer keyer = (Keyer)(((int)(deviceProperty.DID) & 0xF0) >> 4);

                switch (deviceProperty.PID)
                {
                    case E_PID.PID_VIDEO_KEYER_AIR_STATE:
                        // Convert.ToBoolean on the boxed value: a nonzero number gives true, and a
                        // string must read "True" or "False".
                        if (keyCutStates.ContainsKey(keyer)) keyCutStates[keyer] = Convert.ToBoolean(deviceProperty.Property);
                        else keyCutStates.Add(keyer, Convert.ToBoolean(deviceProperty.Property));
                        break;
                    case E_PID.PID_VIDEO_KEYER_LEVEL_ASSIGN:
                        // The integer is cast to Partition unchecked, so a value outside the enum
                        // is stored and later compared as a number.
                        if (keyPartitions.ContainsKey(keyer)) keyPartitions[keyer] = (Partition)int.Parse(deviceProperty.Property.ToString());
                        else keyPartitions.Add(keyer, (Partition)int.Parse(deviceProperty.Property.ToString()));
                        break;
                    case E_PID.PID_VIDEO_KEYER_SPLIT_ASSIGN:
                        // Visibility may hold Both, which KeyValidForPartition treats as visible
                        // on every partition.
                        if (keyVisibility.ContainsKey(keyer)) keyVisibility[keyer] = (Partition)int.Parse(deviceProperty.Property.ToString());
                        else keyVisibility.Add(keyer, (Partition)int.Parse(deviceProperty.Property.ToString()));
                        break;
                    case E_PID.PID_VIDEO_KEYER_TRANSITION_IN_PROCESS:
                        if (keyTransInProgressStates.ContainsKey(keyer)) keyTransInProgressStates[keyer] = Convert.ToBoolean(deviceProperty.Property);
                        else keyTransInProgressStates.Add(keyer, Convert.ToBoolean(deviceProperty.Property));
                        break;
                    default:
                        LogManager.LogError("Unexpected subscription update for PID: " + deviceProperty.PID.ToString());
                        break;
                }

                // Raised for every report, including the unexpected-PID case.
                if (StateChanged != null) StateChanged(this, CPLStateEventType.KeyState);
            }
        }

        /// <summary>
        /// Exceptions are logged, not thrown. A failure partway leaves the handlers after the
        /// failing point still attached.
        /// </summary>
        public void Unsubscribe()
        {
            try
            {
                UnSubscribeToMEPartitionProperties();
                UnSubscribeToMEKeyerBusProperties();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Return the current partition state (transition settings and transition progress)
        public PartitionState GetPartition(Partition partition)
        {
            // Only Primary and Secondary are stored, so Both or any other value returns null.
            if (partitions.ContainsKey(partition)) return partitions[partition];
            return null;
        }

        // Return the key's current cut state
        public bool GetKeyCutState(Keyer key)
        {
            // Keyers that have not reported read as not cut.
            return (keyCutStates.ContainsKey(key) && keyCutStates[key]);
        }

        // Return the key's current transition in progress state
        public bool GetKeyTransInProgress(Keyer key)
        {
            return (keyTransInProgressStates.ContainsKey(key) && keyTransInProgressStates[key]);
        }

        // Return the partition to which a key is assigned
        public Partition GetKeyPartition(Keyer key)
        {
            if (keyPartitions.ContainsKey(key)) return keyPartitions[key];
            return Partition.Primary; // Default primary
        }

        // Return the partition(s) which can see a key (enabled for)
        public Partition GetKeyVisibility(Keyer key)
        {
            if (keyVisibility.ContainsKey(key)) return keyVisibility[key];
            return Partition.Primary; // Default Primary
        }

        // Returns true if the key is visible on both partitions, visible on the given partition, or assigned to the given partition
        public bool KeyValidForPartition(Keyer key, Partition partition)
        {
            Partition visibility = GetKeyVisibility(key);
            Partition keyPartition = GetKeyPartition(key);
            // Example: a key assigned to Primary with visibility Secondary is valid for Primary
            // and Secondary, but not for Both. With no reports, both values default to Primary, so
            // the key is valid only for Primary.
            return ((visibility == Partition.Both) || (visibility == partition) || (keyPartition == partition));
        }

        // Sets the next transition elements for the specified partition. Only keys valid for the given partition will be affected. Background is always valid.
        public void SetNextTransitionElements(List<TransitionElement> elements, Partition partition)
        {
            // Builds a mask by OR-ing the elements' short values, so each element contributes its
            // own bits.
            try
            {
                if (partition != Partition.Both) // If 'partition' is Primary or Secondary, set the transition elements for that partition only
                {
                    short value = 0;
                    foreach (TransitionElement element in elements)
                    {
                        // The short-circuit OR keeps Background away from TransElementToKeyer,
                        // which throws for any non-key element; the exception is logged and
                        // nothing is written. Example: Background plus Key1, with Key1 assigned to
                        // Secondary and partition Primary, sets only Background's bits.
                        if ((element == TransitionElement.Background) || (GetKeyPartition(TransitionManager.TransElementToKeyer(element)) == partition)) value |= (short)element;
                    }
                    // Replaces the whole mask, so elements left out of the list are cleared on
                    // this partition. Partition values double as indexes into Partitions.
                    Frame.Instance.ME[(int)me].Partitions[(int)partition].TransitionElements.Property = value;
                }
                else // If 'both' partitions, handle each partition seperately
                {
                    // Each partition gets Background plus only the keys assigned to it, so a key
                    // whose level assign is neither Primary nor Secondary is in neither mask. An
                    // element that throws fails in this first loop, before either write.
                    short valuePrim = 0;
                    foreach (TransitionElement element in elements)
                    {
                        if ((element == TransitionElement.Background) || (GetKeyPartition(TransitionManager.TransElementToKeyer(element)) == Partition.Primary)) valuePrim |= (short)element;
                    }
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Primary].TransitionElements.Property = valuePrim;

                    short valueSec = 0;
                    foreach (TransitionElement element in elements)
                    {
                        if ((element == TransitionElement.Background) || (GetKeyPartition(TransitionManager.TransElementToKeyer(element)) == Partition.Secondary)) valueSec |= (short)element;
                    }
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Secondary].TransitionElements.Property = valueSec;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Sets the next transition type for the specified partition
        public void SetTransitionType(TransitionType type, Partition partition)
        {
            try
            {
                // Both writes the same type to the two partitions; any other value is used
                // directly as the index.
                if (partition == Partition.Both)
                {
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Primary].TransitionType.Property = (short)type;
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Secondary].TransitionType.Property = (short)type;
                }
                else Frame.Instance.ME[(int)me].Partitions[(int)partition].TransitionType.Property = (short)type;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Sets the auto transition rate in seconds. NOTE: this method takes total frames and frame rate of the Video Standard, and calculates
        // the seconds. To set the rate in double seconds call the Frame.Instance.ME[me].Partitions[partition].AutoTransitionRate directly
        public void SetAutoTransRate(int frames, E_VideoFrameRate rate, Partition partition)
        {
            try
            {
                // Half the enum's integer value, using integer division, is the divisor: 45 frames
                // with a value of 60 gives 45 / 30 = 1.5 seconds. A divisor of 0 gives infinity or
                // NaN from float division, not an exception.
                int dfrate = (int)rate / 2;
                float secs = (float)frames / (float)dfrate;
                // Both gives the two partitions the same rate in seconds.
                if (partition == Partition.Both)
                {
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Primary].AutoTransitionRate.Property = secs;
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Secondary].AutoTransitionRate.Property = secs;
                }
                else Frame.Instance.ME[(int)me].Partitions[(int)partition].AutoTransitionRate.Property = secs;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Start the auto transition
        public void AutoTrans(Partition partition)
        {
            try
            {
                // Both runs the auto transition on Primary only, unlike the setters, which write
                // both partitions.
                if (partition == Partition.Both) partition = Partition.Primary;
                Frame.Instance.ME[(int)me].Partitions[(int)partition].PerformAutoTrans();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Perform a cut transition
        public void Cut(Partition partition)
        {
            try
            {
                // Both cuts Primary only, as in AutoTrans.
                if (partition == Partition.Both) partition = Partition.Primary;
                Frame.Instance.ME[(int)me].Partitions[(int)partition].PerformCut();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Set the lever arm position (percent) Valid values are 0 to 100
        public void SetLeverArmPosition(int percent, Partition partition)
        {
            try
            {
                // Percent becomes the 0.0–1.0 value the lever arm handler reads back, so 25 gives
                // 0.25; values outside 0–100 are not clamped.
                float pos = (float)(percent / 100f);
                if (partition != Partition.Both) Frame.Instance.ME[(int)me].Partitions[(int)partition].LeverArm.Property = pos;
                else
                {
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Primary].LeverArm.Property = pos;
                    Frame.Instance.ME[(int)me].Partitions[(int)Partition.Secondary].LeverArm.Property = pos;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Perform cut transition on the given key
        public void KeyCut(Keyer key)
        {
            try
            {
                // The Keyer value indexes Keyers directly; any exception from the lookup or the
                // call is logged.
                Frame.Instance.ME[(int)me].Keyers[(int)key].PerformCut();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Perform auto transition on the given key
        public void KeyAuto(Keyer key)
        {
            try
            {
                // Same indexing as KeyCut, with the auto transition instead of a cut.
                Frame.Instance.ME[(int)me].Keyers[(int)key].PerformAutoTrans();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        
        /// <summary>
        /// Dispatches a raw report by PID to the Process routines, which then check that the DID's
        /// low four bits name this bank.
        /// </summary>
        private void sub_Receive(object sender, EventNameEventArgs e)
        {
            try
            {
                switch (e.PID)
                {
                    case E_PID.kNextTransBits:
                        ProcessTransitionBits(e.DID, e.Value);
                        break;
                    case E_PID.kNextTransType:
                        ProcessTransitionType(e.DID, e.Value);
                        break;
                    case E_PID.kTransProgress:
                        ProcessTransProgress(e.DID, e.Value);
                        break;
                    case E_PID.kTransInProgress:
                        // This PID serves both partitions and keyers; masking with
                        // HALCK_ELEMENT_BASE tells them apart, and a DID matching neither is
                        // ignored without a log entry.
                        if ((e.DID & E_DID.HALCK_ELEMENT_BASE) == E_DID.kTransition)
                            ProcessTransInProgress(e.DID, e.Value);
                        else if ((e.DID & E_DID.HALCK_ELEMENT_BASE) == E_DID.kKeyerBus)
                            ProcessKeyTransInProgress(e.DID, e.Value);
                        break;
                    case E_PID.kAutoTransRate:
                        ProcessAutoTransRate(e.DID, e.Value);
                        break;
                    case E_PID.kAirState:
                        ProcessKeyCutState(e.DID, e.Value);
                        break;
                    case E_PID.kLevelAssign:
                        ProcessKeyPartition(e.DID, e.Value);
                        break;
                    case E_PID.kSplitAssign:
                        ProcessKeyVisibility(e.DID, e.Value);
                        break;
                    default:
                        LogManager.LogError("Unexpected subscription update for PID: " + e.PID.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the next transition bits
        private void ProcessTransitionBits(E_DID DID, object value)
        {
            try
            {
                // The low four DID bits select the bank; a report for another bank is logged and
                // dropped. Example: 0x21 gives bank 1 and, in GetPartitionForDID, partition index
                // 2.
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    PartitionState partition = GetPartitionForDID(DID);
                    if (partition != null)
                    {
                        // Notifies only when a partition was found, unlike the property handler,
                        // which fires even for an unmatched partition.
                        partition.NextTransitionBits = short.Parse(value.ToString());
                        if (StateChanged != null) StateChanged(this, CPLStateEventType.Transition);
                    }
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the next transition type
        private void ProcessTransitionType(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    PartitionState partition = GetPartitionForDID(DID);
                    if (partition != null)
                    {
                        // Parsed as int here but as short in the property handler, then cast
                        // without a range check.
                        partition.NextTransitionType = (TransitionType)(int.Parse(value.ToString()));
                        if (StateChanged != null) StateChanged(this, CPLStateEventType.Transition);
                    }
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the transition progress
        private void ProcessTransProgress(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    PartitionState partition = GetPartitionForDID(DID);
                    if (partition != null)
                    {
                        // The value must already be a boxed Percent; any other type makes the cast
                        // throw, and the exception is logged.
                        partition.TransitionProgress = (Percent)value;
                        if (StateChanged != null) StateChanged(this, CPLStateEventType.Transition);
                    }
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the transition in progress
        private void ProcessTransInProgress(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    PartitionState partition = GetPartitionForDID(DID);
                    if (partition != null)
                    {
                        // bool.Parse accepts only "True" or "False" text, so a numeric report
                        // throws and is logged.
                        partition.TransitionInProgress = bool.Parse(value.ToString());
                        if (StateChanged != null) StateChanged(this, CPLStateEventType.Transition);
                    }
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the key transition in progress
        private void ProcessKeyTransInProgress(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    Keyer keyer = (Keyer)(((int)DID & 0xF0) >> 4);
                    // Text other than "True" or "False" throws here, so the dictionary is left
                    // unchanged and no event fires.
                    bool inProgress = bool.Parse(value.ToString());
                    if (keyTransInProgressStates.ContainsKey(keyer)) keyTransInProgressStates[keyer] = inProgress;
                    else keyTransInProgressStates.Add(keyer, inProgress);

                    if (StateChanged != null) StateChanged(this, CPLStateEventType.KeyState);
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the auto transition rate
        private void ProcessAutoTransRate(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    PartitionState partition = GetPartitionForDID(DID);
                    if (partition != null)
                    {
                        partition.AutoTransRate = float.Parse(value.ToString());
                        if (StateChanged != null) StateChanged(this, CPLStateEventType.Transition);
                    }
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the cut state of a key
        private void ProcessKeyCutState(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    Keyer keyer = (Keyer)(((int)DID & 0xF0) >> 4);
                    // Any nonzero integer counts as cut; non-numeric text throws in int.Parse and
                    // is logged.
                    bool state = (int.Parse(value.ToString()) == 0) ? false : true;
                    if (keyCutStates.ContainsKey(keyer)) keyCutStates[keyer] = state;
                    else keyCutStates.Add(keyer, state);

                    if (StateChanged != null) StateChanged(this, CPLStateEventType.KeyState);
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the level assign (partition) for a key
        private void ProcessKeyPartition(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    Keyer keyer = (Keyer)(((int)DID & 0xF0) >> 4);
                    // Cast without a range check, as on the property path.
                    Partition partition = (Partition)(int.Parse(value.ToString()));
                    if (keyPartitions.ContainsKey(keyer)) keyPartitions[keyer] = partition;
                    else keyPartitions.Add(keyer, partition);

                    if (StateChanged != null) StateChanged(this, CPLStateEventType.KeyState);
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Processes a subscription report for the split assign (visibility) of a key
        private void ProcessKeyVisibility(E_DID DID, object value)
        {
            try
            {
                MEBank updateMe = (MEBank)((int)DID & 0xF);
                if (updateMe == me)
                {
                    Keyer keyer = (Keyer)(((int)DID & 0xF0) >> 4);
                    // Stored as reported; Both makes KeyValidForPartition accept the key for every
                    // partition.
                    Partition partition = (Partition)(int.Parse(value.ToString()));
                    if (keyVisibility.ContainsKey(keyer)) keyVisibility[keyer] = partition;
                    else keyVisibility.Add(keyer, partition);

                    if (StateChanged != null) StateChanged(this, CPLStateEventType.KeyState);
                }
                else LogManager.LogError("Unexpected ME bank in subscription report. Report is for: " + updateMe.ToString() + ", expected: " + me.ToString());
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Returns the partition state object associated with the DID
        private PartitionState GetPartitionForDID(E_DID DID)
        {
            // Bits 4–7 of the DID give the partition index; 0x11 gives (Partition)1, and any value
            // other than Primary or Secondary makes GetPartition return null.
            Partition partition = (Partition)(((int)DID & 0xF0) >> 4);
            return GetPartition(partition);
        }
    }
}
