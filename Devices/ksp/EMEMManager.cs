/*
 * Mirrors the master EMEM level's state, the EMEM register name list and the surface panel shift
 * offsets into local fields, and raises StateChanged after each update. The constructor calls
 * Subscribe, which attaches handlers to the PropertyChanged events of ten MasterEMEMLevel
 * properties, to the EMEMNames ListReady event, and to the EMEMOffset property of every
 * SurfacePanelOffset. Those handlers parse the reported values into fields that the read-only
 * getters expose. Commands go the other way: LoadRegister and LearnRegister send seven-byte events
 * through CPLProvider, and the setters write Frame properties. Unsubscribe detaches the same
 * handlers.
 */
using System;
using System.Collections.Generic;
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices.ksp
{
    public class EMEMManager
    {
        /// <summary>
        /// Handlers receive CPLStateEventType.EMEM for register, name-list and master-level
        /// changes, and CPLStateEventType.Config for shift-offset changes.
        /// </summary>
        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        public event StateChangeEvent StateChanged;

        /// <summary>
        /// Every field is set before Subscribe runs, so a handler that fires during subscription
        /// finds initialised dictionaries and flags.
        /// </summary>
        public EMEMManager()
        {
            registers = new Dictionary<uint, ListEmemName.EmemNameItem>();
            shiftOffsets = new Dictionary<E_PanelStripeButtonRows, Dictionary<E_PanelShiftLevels, uint>>();
            loadedRegister = NoSelectedRegister;
            autoRecall = false;
            autoRun = false;
            nextEmpty = NoSelectedRegister;
            sequence = false;
            effectsDissolve = false;
            loadedRegisterName = string.Empty;
            pause = false;
            reverse = false;
            stopNext = false;

            // Subscribe is not guarded against repeats, so calling it again later would attach
            // every handler a second time, and each event would then be handled twice.
            Subscribe();
        }

        #region public
        /// <summary>
        /// Starting value of LoadedRegister and NextEmptyRegister, kept until the device reports a
        /// CurRegNum or NextAvailEMEMReg value.
        /// </summary>
        public const int NoSelectedRegister = 1023;

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes a caller makes are seen by
        /// LoadRegister and GetEMEMName.
        /// </summary>
        public Dictionary<uint, ListEmemName.EmemNameItem> Registers { get { return registers; } }

        public uint LoadedRegister { get { return loadedRegister; } }

        public string LoadedRegisterName { get { return loadedRegisterName; } }

        public uint NextEmptyRegister { get { return nextEmpty; } }

        public bool AutoRecall { get { return autoRecall; } }

        public bool AutoRun { get { return autoRun; } }

        public bool EffectsDissolve { get { return effectsDissolve; } }

        public bool Sequence { get { return sequence; } }

        public bool Pause { get { return pause; } }

        public bool StopNext { get { return stopNext; } }

        public bool Reverse { get { return reverse; } }

        /// <summary>
        /// Sends a load only for a register that is already in the cache and has a nonzero IsValid.
        /// Until the first ListReady event fills the cache, every call returns without sending or
        /// logging. An unknown register is also ignored without a log entry, while an invalid one
        /// is logged.
        /// </summary>
        public void LoadRegister(uint register)
        {
            try
            {
                if (registers.ContainsKey(register))
                {
                    if (registers[register].IsValid != 0)
                    {
                        // On a little-endian host, GetBytes puts the low byte first. For register
                        // 300 (0x012C) that gives 2C 01 00 00, so the command carries 01 2C, the
                        // high byte first. Bits above the low 16 are dropped.
                        byte[] registerBytes = BitConverter.GetBytes(register);
                        // In the load command, the register's two bytes sit at positions 4 and 5
                        // of the seven bytes.
                        byte[] command = { 0x00, 0x00, 0x00, 0x00, registerBytes[1], registerBytes[0], 0x00};
                        CPLProvider.Instance.Command.SetEvent(E_EID.SurfacePanelEventEMEMLoadRegister, E_DID.SurfacePanel, command, (short)command.Length);
                    }
                    else
                    {
                        LogManager.LogError("Register " + register.ToString() + " is not valid for loading.");
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Unlike LoadRegister, this does not check the register against the cache, so any value is
        /// sent.
        /// </summary>
        public void LearnRegister(uint register)
        {
            try
            {
                byte[] registerBytes = BitConverter.GetBytes(register);
                // Same byte order as LoadRegister, but the register's two bytes sit at positions 0
                // and 1.
                byte[] command = { registerBytes[1], registerBytes[0], 0x00, 0x00, 0x00, 0x00, 0x00 };
                CPLProvider.Instance.Command.SetEvent(E_EID.SurfacePanelEventEMEMLearnRegister, E_DID.SurfacePanel, command, (short)command.Length);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Run, Rewind and the setters below act on the Frame properties only. The local fields
        /// behind the getters change only when OnMasterEmemPropertyChange later sees the new value.
        /// </summary>
        public void Run()
        {
            Frame.Instance.MasterEMEMLevel.Run();
        }

        public void Rewind()
        {
            Frame.Instance.MasterEMEMLevel.Rewind();
        }

        public void SetAutoRecall(bool value)
        {
            Frame.Instance.MasterEMEMLevel.AutoRecall.Property = value;
        }

        public void SetAutoRun(bool value)
        {
            Frame.Instance.MasterEMEMLevel.AutoRun.Property = value;
        }

        /// <summary>
        /// The pause state is written as 2 for true and 0 for false. When reading it back,
        /// OnMasterEmemPropertyChange treats any nonzero value as paused.
        /// </summary>
        public void SetPauseState(bool value)
        {
            Frame.Instance.MasterEMEMLevel.KfPauseState.Property = value == true ? 2 : 0;
        }

        public void SetReverse(bool value)
        {
            Frame.Instance.MasterEMEMLevel.Reverse.Property = value;
        }

        public void SetStopNextKF(bool value)
        {
            Frame.Instance.MasterEMEMLevel.StopNextKF.Property = value;
        }

        /// <summary>
        /// Both steps run inside one try block. If the first step throws partway through, the catch
        /// logs the exception, and both its remaining subscriptions and the offset subscriptions
        /// are skipped.
        /// </summary>
        public void Subscribe()
        {
            try
            {
                // emem propreties
                SubscribeToEmemProperties();

                SubscribeToMacroEMEMStartMember();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void SubscribeToEmemProperties()
        {
            {
                // The `as` cast yields null for an object that is not a DeviceProperty, and the
                // next line would then throw. The remaining blocks follow the same pattern.
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.CurRegNum as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.AutoRun as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.AutoRecall as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.Reverse as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.StopNextKF as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.KfPauseState as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.CurRegName as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.EffDisState as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.SequenceState as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.NextAvailEMEMReg as DeviceProperty;
                deviceProperty.PropertyChanged += OnMasterEmemPropertyChange;
            }
            // The EMEMNames list is subscribed before the ListReady handler is attached.
            Frame.Instance.ListCollection.EMEMNames.Subscribe();
            // The delegate is kept in a field so that UnSubscribeToEmemProperties removes the same
            // instance from ListReady.
            ememNameslistReadyHandler += OnEMEMNamesListReady;
            SubscribeToEMEMNames(ememNameslistReadyHandler);
        }

        private void UnSubscribeToEmemProperties()
        {
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.CurRegNum as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.AutoRun as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.AutoRecall as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.Reverse as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.StopNextKF as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.KfPauseState as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.CurRegName as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.EffDisState as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.SequenceState as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            {
                DeviceProperty deviceProperty = Frame.Instance.MasterEMEMLevel.NextAvailEMEMReg as DeviceProperty;
                deviceProperty.PropertyChanged -= OnMasterEmemPropertyChange;
            }
            // Unsubscribing runs in the reverse order of SubscribeToEmemProperties. The handler is
            // removed from ListReady before the field is cleared and the list is unsubscribed.
            UnSubscribeToEMEMNames(ememNameslistReadyHandler);
            ememNameslistReadyHandler -= OnEMEMNamesListReady;
            Frame.Instance.ListCollection.EMEMNames.Unsubscribe();
        }

        private void SubscribeToMacroEMEMStartMember()
        {
            // Walks every cell of each item's two-dimensional array, using GetLowerBound and
            // GetUpperBound so that arrays with non-zero lower bounds are covered.
            foreach (SurfacePanelOffsets.SurfacePanelOffsetItem item in Frame.Instance.SurfacePanelOffsets.SurfacePanelOffsetItems)
            {
                SurfacePanelOffset[,] array = item.ArrayItem;
                int maxDim1 = array.GetUpperBound(0);
                int maxDim2 = array.GetUpperBound(1);
                for (int dim1 = array.GetLowerBound(0); dim1 <= maxDim1; dim1++)
                {
                    for (int dim2 = array.GetLowerBound(1); dim2 <= maxDim2; dim2++)
                    {
                        SurfacePanelOffset spo = array[dim1, dim2];
                        DeviceProperty deviceProperty = spo.EMEMOffset as DeviceProperty;
                        deviceProperty.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(EMEMOffsetPropertyChanged);
                    }
                }
            }
        }

        private void UnSubscribeToMacroEMEMStartMember()
        {
            foreach (SurfacePanelOffsets.SurfacePanelOffsetItem item in Frame.Instance.SurfacePanelOffsets.SurfacePanelOffsetItems)
            {
                SurfacePanelOffset[,] array = item.ArrayItem;
                int maxDim1 = array.GetUpperBound(0);
                int maxDim2 = array.GetUpperBound(1);
                for (int dim1 = array.GetLowerBound(0); dim1 <= maxDim1; dim1++)
                {
                    for (int dim2 = array.GetLowerBound(1); dim2 <= maxDim2; dim2++)
                    {
                        SurfacePanelOffset spo = array[dim1, dim2];
                        DeviceProperty deviceProperty = spo.EMEMOffset as DeviceProperty;
                        // Removing a new delegate instance still works, because delegates compare
                        // equal when they have the same target and method.
                        deviceProperty.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(EMEMOffsetPropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the device id and raw value of the changed EMEMOffset. This handler has no try
        /// block, so a parse failure in ProcessPanelOffetState reaches whoever raised
        /// PropertyChanged.
        /// </summary>
        private void EMEMOffsetPropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty deviceProperty = sender as DeviceProperty;
            if (deviceProperty != null)
            {
                ProcessPanelOffetState(deviceProperty.DID, deviceProperty.Property);
            }

        }

        /// <summary>
        /// Public so that other listeners can attach their own ListReady handlers. Errors while
        /// attaching are logged, not rethrown.
        /// </summary>
        public void SubscribeToEMEMNames(EventHandler listReadyHandler)
        {
            try
            {
                Frame.Instance.ListCollection.EMEMNames.ListReady += listReadyHandler;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public void UnSubscribeToEMEMNames(EventHandler listReadyHandler)
        {
            try
            {
                Frame.Instance.ListCollection.EMEMNames.ListReady -= listReadyHandler;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Adds or replaces entries keyed by RegisterID and never removes any. Registers that are
        /// missing from a later list therefore stay cached, and when a list repeats a RegisterID,
        /// the last item wins.
        /// </summary>
        protected void OnEMEMNamesListReady(Object sender, EventArgs e)
        {
            try
            {
                // If ItemList is not this collection type, itemList is null and the foreach
                // throws. The catch then logs it, and StateChanged is not raised.
                var itemList = Frame.Instance.ListCollection.EMEMNames.ItemList as System.Collections.ObjectModel.ObservableCollection<ListEmemName.EmemNameItem>;
                foreach (ListEmemName.EmemNameItem item in itemList)
                {
                    if (registers.ContainsKey(item.RegisterID))
                    {
                        registers[item.RegisterID] = item;
                    }
                    else
                    {
                        registers.Add(item.RegisterID, item);
                    }
                }
                if (StateChanged != null)
                {
                    StateChanged(this, CPLStateEventType.EMEM);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Each recognised PID updates one field from the string form of the property value.
        /// bool.Parse accepts the "True" and "False" that a boolean produces. StateChanged is
        /// raised even for a PID that matches no case.
        /// </summary>
        private void OnMasterEmemPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DeviceProperty deviceProperty = sender as DeviceProperty;
            if (deviceProperty != null)
            {
                switch ((E_PID)deviceProperty.PID)
                {
                    case (E_PID)5007: // MasterEMemLevel.CurRegNum
                        // uint.Parse throws for a negative or non-numeric value, and this handler
                        // does not catch the exception.
                        loadedRegister = uint.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5015: // MasterEMemLevel.AutoRecall
                        autoRecall = bool.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5006: // MasterEMemLevel.AutoRun
                        autoRun = bool.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5008: // MasterEMemLevel.CurRegName
                        loadedRegisterName = deviceProperty.Property.ToString();
                        break;
                    case (E_PID)5010: // MasterEMemLevel.EffDisState
                        effectsDissolve = bool.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5011: // MasterEMemLevel.SequenceState
                        sequence = bool.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5016: // MasterEMemLevel.NextAvailEMEMReg
                        nextEmpty = uint.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5915: // MasterEMemLevel.Reverse
                        reverse = bool.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5914: // MasterEMemLevel.StopNextKF
                        stopNext = bool.Parse(deviceProperty.Property.ToString());
                        break;
                    case (E_PID)5921: // MasterEMemLevel.KfPauseState
                        // The pause state is an integer: 0 maps to false and any other value maps
                        // to true. For example, the value 2 written by SetPauseState reads back as
                        // paused.
                        int ithValue = int.Parse(deviceProperty.Property.ToString());
                        pause = ithValue == 0 ? false : true;
                        break;
                }
                if (StateChanged != null)
                {
                    StateChanged(this, CPLStateEventType.EMEM);
                }
            }
        }

        /// <summary>
        /// Must be called to detach from Frame's properties and lists. Until then, those objects
        /// keep references to this manager and keep calling its handlers.
        /// </summary>
        public void Unsubscribe()
        {
            try
            {
                // emem propreties
                UnSubscribeToEmemProperties();

                UnSubscribeToMacroEMEMStartMember();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the cached name, or an empty string. Only a register that is missing from the
        /// cache is logged. A negative argument wraps when cast to uint (for example, -1 becomes
        /// 4294967295), so it is not found.
        /// </summary>
        public string GetEMEMName(int register)
        {
            if (registers.ContainsKey((uint)register))
            {
                if (registers[(uint)register].EMEMName != string.Empty)
                {
                    return registers[(uint)register].EMEMName;
                }
                else
                {
                    return string.Empty;
                }
            }
            LogManager.LogError("EMEM " + register.ToString() + " not found!");
            return string.Empty;
        }

        #endregion public

        #region private
        /// <summary>
        /// Each of these fields is written only by the subscription handlers, apart from its
        /// initial value in the constructor.
        /// </summary>
        private uint loadedRegister;
        private string loadedRegisterName;
        private bool effectsDissolve;
        private bool sequence;
        private uint nextEmpty;
        private bool autoRun;
        private bool autoRecall;
        private bool pause;
        private bool stopNext;
        private bool reverse;
        /// <summary>
        /// Filled only by OnEMEMNamesListReady, and keyed by RegisterID.
        /// </summary>
        private Dictionary<uint, ListEmemName.EmemNameItem> registers;
        /// <summary>
        /// Maps a button row to a map of shift level to offset. It is filled by
        /// ProcessPanelOffetState as offsets are reported.
        /// </summary>
        private Dictionary<E_PanelStripeButtonRows, Dictionary<E_PanelShiftLevels, uint>> shiftOffsets;
        private EventHandler ememNameslistReadyHandler;
        #endregion private

        #region panel offset
        /// <summary>
        /// Returns 0 for a row and level that have not been reported yet, which a caller cannot
        /// tell apart from a reported offset of 0.
        /// </summary>
        public uint GetShiftOffset(E_PanelStripeButtonRows row, E_PanelShiftLevels level)
        {
            if ((shiftOffsets != null) && (shiftOffsets.ContainsKey(row)) && (shiftOffsets[row].ContainsKey(level)))
            {
                return shiftOffsets[row][level];
            }

            return 0;
        }

        /// <summary>
        /// Updates the state manager's data structures to reflect shift offsets.
        /// </summary>
        /// <param name="DID">The device id; it holds the shift level and the button row.</param>
        /// <param name="value">The offset.</param>
        private void ProcessPanelOffetState(E_DID DID, object value)
        {
            // The value is parsed before the level and row are decoded, so a non-numeric or
            // negative value throws before any dictionary is touched.
            uint newValue = uint.Parse(value.ToString());

            // Bits 12 to 15 of the device id give the shift level and bits 8 to 11 give the row.
            // For example, 0x2300 gives level 2 and row 3, and the low eight bits are ignored.
            E_PanelShiftLevels level = (E_PanelShiftLevels)(((int)DID & 0xF000) >> 12);
            E_PanelStripeButtonRows row = (E_PanelStripeButtonRows)(((int)DID & 0x0F00) >> 8);

            // The offset is added or replaced under its row and level. A row seen for the first
            // time gets a new inner dictionary, and Config listeners are notified after every
            // update.
            if (shiftOffsets != null)
            {
                if (shiftOffsets.ContainsKey(row))
                {
                    if (shiftOffsets[row].ContainsKey(level))
                    {
                        shiftOffsets[row][level] = newValue;
                    }
                    else
                    {
                        shiftOffsets[row].Add(level, newValue);
                    }
                }
                else
                {
                    Dictionary<E_PanelShiftLevels, uint> levels = new Dictionary<E_PanelShiftLevels, uint>();
                    levels.Add(level, newValue);
                    shiftOffsets.Add(row, levels);
                }
                if (StateChanged != null)
                {
                    StateChanged(this, CPLStateEventType.Config);
                }
            }
        }
        #endregion panel offset
    }
}
