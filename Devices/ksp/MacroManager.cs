/*
 * Keeps a local view of the macro system and sends macro commands to it. The constructor sets
 * empty tables, marks no current macro and Stopped status, then subscribes to the frame's Current
 * and Status properties, the macro name list's ListReady event and the MacroOffset of every
 * surface panel offset cell. The handlers copy the name list into macros, update CurrentMacro and
 * Status, and file panel offsets by row and shift level. Each handler raises StateChanged. The
 * command methods check macros or Status first, build a short byte payload and send it with
 * CPLProvider.Instance.Command.SetEvent. Macro numbers are one-based here and zero-based in
 * payloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CplClient;
using LogNut;
using System.ComponentModel;
using Devices.CplParameters;

namespace Devices.ksp
{
    /// <summary>
    /// Each command method catches and logs its own exceptions, so a failed send never reaches the
    /// caller.
    /// </summary>
    public class MacroManager
    {
        /// <summary>
        /// Initial value of CurrentMacro, kept until the first Current property notification
        /// arrives.
        /// </summary>
        public const int NoSelectedRegister = 0x10000;

        #region Public Delegates, Members

        public delegate void StateChangeEvent(object sender, CPLStateEventType type);
        public event StateChangeEvent StateChanged;

        /// <summary>
        /// Keyed by MacroID and filled only by OnMacroNamesListReady; entries are added or
        /// replaced, never removed. Run, record, append and delete refuse any number not found
        /// here.
        /// </summary>
        private Dictionary<uint, ListMacroName.MacroNameItem> macros;
        /// <summary>
        /// Panel offsets by button row, then by shift level, filled only by ProcessPanelOffetState.
        /// </summary>
        private Dictionary<E_PanelStripeButtonRows, Dictionary<E_PanelShiftLevels, uint>> shiftOffsets;
        /// <summary>
        /// Holds the ListReady delegate so that the same instance can be removed later.
        /// </summary>
        private EventHandler macroNameslistReadyHandler = null;

        public Dictionary<uint, ListMacroName.MacroNameItem> Macros
        {
            get { return macros; }
        }

        private uint currentMacro;
        public uint CurrentMacro
        {
            get { return currentMacro; }
        }

        private MacroSystemStatus status;
        public MacroSystemStatus Status
        {
            get { return status; }
        }

        #endregion

        #region Construction and Initialization

        public MacroManager()
        {
            this.macros = new Dictionary<uint, ListMacroName.MacroNameItem>();
            this.shiftOffsets = new Dictionary<E_PanelStripeButtonRows, Dictionary<E_PanelShiftLevels, uint>>();
            // Status starts as Stopped, so StopMacroRecord and the delay methods refuse to send
            // until a Status notification reports Recording.
            this.currentMacro = MacroManager.NoSelectedRegister;
            this.status = MacroSystemStatus.Stopped;

            // Handlers are attached only; values the frame already holds are not read, so state
            // fills in as events arrive.
            Subscribe();
        }

        #endregion

        #region Subscription Implementation
        /// <summary>
        /// Macro properties are wired first. An exception there is logged and the panel offset
        /// subscriptions are skipped.
        /// </summary>
        public void Subscribe()
        {
            try
            {
                SubscribeToMacroProperties();
                SubscribeToMacroEMEMStartMember();
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        private void SubscribeToMacroProperties()
        {
            // Subscribe to the master macro PROPERTY for DID macro descriptor properties.
            DeviceProperty masterMacroPropertyCurrent = Frame.Instance.MacroManager.Current as DeviceProperty;
            // Current and Status share one handler, which tells them apart by PID.
            masterMacroPropertyCurrent.PropertyChanged += new PropertyChangedEventHandler(OnMasterMacroPropertyChange);

            DeviceProperty masterMaroPropertyStatus = Frame.Instance.MacroManager.Status as DeviceProperty;
            masterMaroPropertyStatus.PropertyChanged += new PropertyChangedEventHandler(OnMasterMacroPropertyChange);

            // The list is subscribed before the ready handler is attached.
            Frame.Instance.ListCollection.MacroNameList.Subscribe();
            // Adding to a null delegate field creates the delegate, so the field holds only
            // OnMacroNamesListReady after the first call.
            macroNameslistReadyHandler += new EventHandler(OnMacroNamesListReady);
            SubscribeToMacroNames(macroNameslistReadyHandler);
        }

        /// <summary>
        /// Undoes SubscribeToMacroProperties in reverse order: handlers first, then the list
        /// subscription.
        /// </summary>
        private void UnSubscribeToMacroProperties()
        {
            DeviceProperty masterMacroPropertyCurrent = Frame.Instance.MacroManager.Current as DeviceProperty;
            masterMacroPropertyCurrent.PropertyChanged -= new PropertyChangedEventHandler(OnMasterMacroPropertyChange);

            DeviceProperty masterMaroPropertyStatus = Frame.Instance.MacroManager.Status as DeviceProperty;
            masterMaroPropertyStatus.PropertyChanged -= new PropertyChangedEventHandler(OnMasterMacroPropertyChange);

            UnSubscribeToMacroNames(macroNameslistReadyHandler);
            // Removing the only method leaves the field null again.
            macroNameslistReadyHandler -= new EventHandler(OnMacroNamesListReady);
            Frame.Instance.ListCollection.MacroNameList.Unsubscribe();
        }

        /// <summary>
        /// Walks every cell of every panel offset array between its lower and upper bounds, so
        /// arrays that do not start at zero are covered too.
        /// </summary>
        private void SubscribeToMacroEMEMStartMember()
        {
            foreach (SurfacePanelOffsets.SurfacePanelOffsetItem item in Frame.Instance.SurfacePanelOffsets.SurfacePanelOffsetItems)
            {
                SurfacePanelOffset[,] arrayItem = item.ArrayItem;
                int ubound1 = arrayItem.GetUpperBound(0);
                int ubound2 = arrayItem.GetUpperBound(1);
                for (int i = arrayItem.GetLowerBound(0); i <= ubound1; i++)
                {
                    for (int j = arrayItem.GetLowerBound(1); j <= ubound2; j++)
                    {
                        SurfacePanelOffset spOffset = arrayItem[i, j];
                        DeviceProperty macroOffsetProperty = spOffset.MacroOffset as DeviceProperty;
                        // Every cell shares MacroOffsetPropertyChanged; its DID tells the cells
                        // apart.
                        macroOffsetProperty.PropertyChanged += new PropertyChangedEventHandler(MacroOffsetPropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of SubscribeToMacroEMEMStartMember over the same cells.
        /// </summary>
        private void UnSubscribeToMacroEMEMStartMember()
        {
            foreach (SurfacePanelOffsets.SurfacePanelOffsetItem item in Frame.Instance.SurfacePanelOffsets.SurfacePanelOffsetItems)
            {
                SurfacePanelOffset[,] arrayItem = item.ArrayItem;
                int ubound1 = arrayItem.GetUpperBound(0);
                int ubound2 = arrayItem.GetUpperBound(1);
                for (int i = arrayItem.GetLowerBound(0); i <= ubound1; i++)
                {
                    for (int j = arrayItem.GetLowerBound(1); j <= ubound2; j++)
                    {
                        SurfacePanelOffset spOffset = arrayItem[i, j];
                        DeviceProperty macroOffsetProperty = spOffset.MacroOffset as DeviceProperty;
                        macroOffsetProperty.PropertyChanged -= new PropertyChangedEventHandler(MacroOffsetPropertyChanged);
                    }
                }
            }
        }

        private void MacroOffsetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty devProp = sender as DeviceProperty;
            if (devProp != null)
            {
                // Passes the DID and raw value on; the row and shift level are decoded from the
                // DID later.
                this.ProcessPanelOffetState(devProp.DID,devProp.Property);
            }

        }
        /// <summary>
        /// Lets other code listen for the same ListReady event; exceptions while attaching are
        /// logged and swallowed.
        /// </summary>
        public void SubscribeToMacroNames(EventHandler listReadyHandler)
        {
            try
            {
                Frame.Instance.ListCollection.MacroNameList.ListReady += listReadyHandler;
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        public void UnSubscribeToMacroNames(EventHandler listReadyHandler)
        {
            try
            {
                Frame.Instance.ListCollection.MacroNameList.ListReady -= listReadyHandler;
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }


        /// <summary>
        /// Event handler to trigger when the macro names list is ready
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnMacroNamesListReady(object sender, EventArgs e)
        {
            // Any exception while copying the list is logged, and StateChanged is then not raised.
            try
            {
                // Update the local CplList clone.
                foreach (ListMacroName.MacroNameItem item in Frame.Instance.ListCollection.MacroNameList.ItemList)
                {
                    // Adds or replaces by MacroID. A macro missing from a newer list stays in the
                    // dictionary with its older data.
                    if (this.macros.ContainsKey((uint)item.MacroID))
                    {
                        this.macros[(uint)item.MacroID] = item;
                    }
                    else
                    {
                        this.macros.Add((uint)item.MacroID, item);
                    }
                }

                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.Macro);
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Respond to changes to current macro and macro status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMasterMacroPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            DeviceProperty dp = sender as DeviceProperty;
            if (dp != null)
            {
                // Values are read as text and parsed, so a value that does not parse throws here
                // and is not caught in this handler.
                switch (dp.PID)
                {
                    case E_PID.PID_MACRO_MANAGER_CURRENT:
                        // Stores the device's zero-based index as a one-based number. Example: a
                        // value of 0 becomes CurrentMacro 1, which EncodeCPLMacroPayload turns
                        // back into 0.
                        this.currentMacro = (uint.Parse(dp.Property.ToString()) + 1);
                        break;
                    case E_PID.PID_MACRO_MANAGER_STATUS:
                        // Any parsed integer is cast to MacroSystemStatus, including values that
                        // are not named members.
                        this.status = (MacroSystemStatus)(int.Parse(dp.Property.ToString()));
                        break;
                    // Other PIDs change nothing, but StateChanged is still raised below.
                    default:
                        break;
                }

                // Fire the state changed event to make all member variables coheasive.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.Macro);
                }
            }
        }

        public void Unsubscribe()
        {
            try
            {
                UnSubscribeToMacroProperties();
                UnSubscribeToMacroEMEMStartMember();
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        #endregion

        #region Macro System Method Implementations

        /// <summary>
        /// Get the macro name for a given macro, save panel name when exists.
        /// </summary>
        /// <param name="macroNumber"></param>
        /// <returns></returns>
        public string GetMacroName(int macroNumber)
        {
            // The lookup uses the same one-based number as the keys in macros.
            if (this.macros.ContainsKey((uint)macroNumber))
            {
                ListMacroName.MacroNameItem item = this.macros[(uint)macroNumber];
                // Show Panel name first and macro name second.
                if (item.MacroPanelName != string.Empty)
                {
                    // A non-empty panel name wins over the macro name, and an empty string comes
                    // back only when both are empty.
                    return item.MacroPanelName;
                }
                else if (item.MacroName != string.Empty)
                {
                    return item.MacroName;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                // An unknown number is logged as an error and gives an empty string rather than an
                // exception.
                LogManager.LogError("Macro " + macroNumber.ToString() + " not found!");
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns 0 for a row or shift level that has not been reported yet, so 0 also means no
        /// offset known.
        /// </summary>
        public uint GetShiftOffset(CplClient.E_PanelStripeButtonRows row, CplClient.E_PanelShiftLevels level)
        {
            if (this.shiftOffsets != null && this.shiftOffsets.ContainsKey(row) && this.shiftOffsets[row].ContainsKey(level))
            {
                return this.shiftOffsets[row][level];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Turns a one-based macro number into a two-byte zero-based index. The cast to UInt16
        /// keeps only the low 16 bits.
        /// </summary>
        private static byte[] EncodeCPLMacroPayload(uint macro)
        {
            // Convert human viewable macro numbers to index >= 0.
            byte[] ret = BitConverter.GetBytes((UInt16)(macro - 1));
            // BitConverter uses the host's byte order; reversing gives high byte first on a
            // little-endian host. Example: macro 300 gives index 299 = 0x012B, bytes {0x2B, 0x01},
            // reversed to {0x01, 0x2B}.
            Array.Reverse(ret);
            return ret;

        }
        /// <summary>
        /// Run the given macro
        /// </summary>
        /// <param name="macro"></param>
        public void RunMacro(uint macro)
        {
            try
            {
                if (this.macros.ContainsKey(macro))
                {
                    byte[] encodedMacro = EncodeCPLMacroPayload(macro);
                    // Payload is the two index bytes plus a third byte of 0.
                    byte[] run_macro = new byte[] { encodedMacro[0], encodedMacro[1], 0 };

                    // Running uses the Signal event; record and append use the Data event with the
                    // same index layout.
                    CPLProvider.Instance.Command.SetEvent(E_EID.Signal, E_DID.MacroSystem, run_macro, (short)run_macro.Length);
                }
                else
                {
                    LogManager.LogError("Cound not find macro number: " + macro.ToString());
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }            
        }

        /// <summary>
        /// Begin recording the given macro.
        /// </summary>
        /// <param name="macro"></param>
        public void RecordMacro(uint macro)
        {
            try
            {
                if (this.macros.ContainsKey(macro))
                {
                    byte[] encodedMacro = EncodeCPLMacroPayload(macro);
                    // Same layout as RunMacro; the third byte 0 marks a fresh recording.
                    byte[] record_macro = new byte[] { encodedMacro[0], encodedMacro[1], 0 };

                    CPLProvider.Instance.Command.SetEvent(E_EID.Data, E_DID.MacroSystem, record_macro, (short)record_macro.Length);
                }
                else
                {
                    LogManager.LogError("Cound not find macro number: " + macro.ToString());
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Append commands to the given macro.
        /// </summary>
        /// <param name="macro"></param>
        public void AppendMacro(uint macro)
        {
            try
            {
                if (this.macros.ContainsKey(macro))
                {
                    byte[] encodedMacro = EncodeCPLMacroPayload(macro);
                    // The third byte 1 is the only difference from RecordMacro.
                    byte[] append_macro = new byte[] { encodedMacro[0], encodedMacro[1], 1 };

                    CPLProvider.Instance.Command.SetEvent(E_EID.Data, E_DID.MacroSystem, append_macro, (short)append_macro.Length);
                }
                else
                {
                    LogManager.LogError("Cound not find macro number: " + macro.ToString());
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Stop recording a macro.
        /// </summary>
        public void StopMacroRecord()
        {
            try
            {
                // Uses the cached Status from the last notification; the frame is not read here.
                if (this.status == MacroSystemStatus.Recording)
                {
                    // Both index bytes are 0xFF, followed by 0x00, sent as a Data event.
                    byte[] pressed = new byte[3] { 0xFF, 0xFF, 0x00 };
                    CPLProvider.Instance.Command.SetEvent(E_EID.Data, E_DID.MacroSystem, pressed, (short)pressed.Length);
                }
                else
                {
                    LogManager.LogError("Macro system is not recording.");
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Insert a delay of the given seconds into the current macro sequence.
        /// </summary>
        /// <param name="seconds"></param>
        public void InsertDelaySeconds(uint seconds)
        {
            try
            {
                if (this.status == MacroSystemStatus.Recording)
                {
                    // Convert to tenths of a second ints.
                    UInt16 encodeValue = (UInt16)(seconds * 10);
                    // The tenths count must fit in 16 bits; larger values keep only their low 16
                    // bits. Example: 3 seconds gives 30 = 0x001E.
                    byte[] encodedBytes = BitConverter.GetBytes(encodeValue);
                    // High byte first on a little-endian host, then unit byte 0x02. Example: 3
                    // seconds sends {0x00, 0x1E, 0x02}.
                    byte[] delaySeconds = new byte[] { encodedBytes[1], encodedBytes[0], 0x02 };
                    // Both delay methods send a Delta event and differ only in the third byte.
                    CPLProvider.Instance.Command.SetEvent(E_EID.Delta, E_DID.MacroSystem, delaySeconds, (short)delaySeconds.Length);
                }
                else
                {
                    LogManager.LogError("Macro system is not recording.");
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Insert a delay of the given field count into the current macro sequence.
        /// </summary>
        /// <param name="fields"></param>
        public void InsertDelayFields(uint fields)
        {
            try
            {
                if (this.status == MacroSystemStatus.Recording)
                {
                    // Fields delay.
                    UInt16 encodeValue = (UInt16)fields;
                    // The field count is cast to 16 bits, so larger values keep only their low 16
                    // bits.
                    byte[] encodedBytes = BitConverter.GetBytes(encodeValue);
                    // Same byte layout as InsertDelaySeconds but with unit byte 0x00. Example: 5
                    // fields sends {0x00, 0x05, 0x00}.
                    byte[] delayFields = new byte[] { encodedBytes[1], encodedBytes[0], 0x00 };
                    CPLProvider.Instance.Command.SetEvent(E_EID.Delta, E_DID.MacroSystem, delayFields, (short)delayFields.Length);
                }
                else
                {
                    LogManager.LogError("Macro system is not recording.");
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        /// <summary>
        /// Delete the given macro.
        /// </summary>
        /// <param name="macro"></param>
        public void DeleteMacro(uint macro)
        {
            try
            {
                if (this.macros.ContainsKey(macro))
                {
                    byte[] encodedMacro = EncodeCPLMacroPayload(macro);
                    // Delete sends only the two index bytes, with no third byte, as an EmptyEvent.
                    CPLProvider.Instance.Command.SetEvent(E_EID.EmptyEvent, E_DID.MacroSystem, encodedMacro, (short)encodedMacro.Length);
                }
                else
                {
                    LogManager.LogError("Cound not find macro number: " + macro.ToString());
                }
            }
            catch (Exception exc)
            {
                LogManager.LogException(exc);
            }
        }

        #endregion

        #region Shift State and Panel Offset Management

        /// <summary>
        /// Decodes the row and shift level from the DID, stores the offset, and raises StateChanged
        /// with Config.
        /// </summary>
        private void ProcessPanelOffetState(E_DID DID, object value)
        {
            // Parsing the value's text throws for null or non-numeric values; the exception is not
            // caught here.
            uint offset = UInt32.Parse(value.ToString());
            // Bits 12 to 15 of the DID give the shift level and bits 8 to 11 give the row.
            // Example: a DID value of 0x2300 gives level 2 and row 3.
            E_PanelShiftLevels level = (E_PanelShiftLevels)((((int)DID) & 0xF000) >> 12);
            E_PanelStripeButtonRows row = (E_PanelStripeButtonRows)((((int)DID) & 0x0F00) >> 8);
            // The constructor always sets shiftOffsets, so this branch runs after construction.
            if (this.shiftOffsets != null)
            {
                if (this.shiftOffsets.ContainsKey(row) == true)
                {
                    if (this.shiftOffsets[row].ContainsKey(level) == true)
                    {
                        this.shiftOffsets[row][level] = offset;
                    }
                    else
                    {
                        this.shiftOffsets[row].Add(level, offset);
                    }
                }
                else
                {
                    // The first offset for a new row creates that row's inner dictionary.
                    Dictionary<E_PanelShiftLevels, uint> bankOffsets = new Dictionary<E_PanelShiftLevels, uint>();
                    bankOffsets.Add(level, offset);
                    this.shiftOffsets.Add(row, bankOffsets);
                }
                                
                // Fire the state changed event so everyone can be a worker bee.
                if (this.StateChanged != null)
                {
                    // Fire the state change event.
                    StateChanged(this, CPLStateEventType.Config);
                }
            }
                
        }
        #endregion

    }
}
