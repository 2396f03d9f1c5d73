/*
 * Builds a WPF soft panel entirely in code: its controls show the frame's state from the
 * CPLManager and send commands back through the same managers. Each control action runs through
 * Perform, which logs any exception, so a missing manager or a failed call never reaches the UI.
 * Each Refresh method copies state into the controls with the refreshing flag set, so that
 * selecting a combo item from code does not send a command back. The DelegationManager holds the
 * panel's choice of ME, partition, row, row mode, bus and aux delegation, and the Frame state
 * properties turn that choice into the manager object each action works on. Collection and
 * property notifications are posted to the Dispatcher before they touch any control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using CplClient;
using LogNut;

using Devices.CplParameters;
using Devices.ksp;

using KSP.Controls;
using KSP.Utility;

using Frame = Devices.Frame;
using ListSoftwareOpt = Devices.ListSoftwareOpt;

namespace KSP
{
    /// <summary>
    /// The soft panel's main window. Its constructor joins Frame.Instance to the frame and restores the
    /// delegation saved at the last exit; App then polls the CPLManager's events into HandleEvent. The
    /// controls sit in the left 640 px column, beside the external menu, one row per job: status,
    /// delegation, sources, transition, keys, macro, E-MEM and aux. The panel rows are enabled only while
    /// the frame is joined and its software options enable the soft panel.
    /// </summary>
    public class KSPMainWindow : Window
    {
        #region Private fields

        /// <summary>
        /// Loaded once in the constructor and then changed in place by the delegation, bus and aux
        /// controls. Every refresh reads the current ME, row and partition from it, and
        /// SaveLastDelegation writes it back.
        /// </summary>
        private DelegationManager delegationManager;

        /// <summary>
        /// True while an item of the frame's software options list has SoftPanelEnable "Yes".
        /// </summary>
        private bool softPanelEnabled;
        /// <summary>
        /// Kept so that UnsubscribeToSoftwareOptionsList can remove the handler; null means the
        /// list is not being followed.
        /// </summary>
        private INotifyCollectionChanged softwareOptions;
        /// <summary>
        /// Both properties feed the same handler and are kept only so that they can be
        /// unsubscribed.
        /// </summary>
        private DeviceProperty systemModelProperty;
        private DeviceProperty videoFrameRateProperty;

        /// <summary>
        /// Set while the controls are refreshed from the state, so that their change handlers send nothing.
        /// </summary>
        private bool refreshing;
        /// <summary>
        /// The macro and register the Macro and E-MEM buttons act on. They start at 1 and change
        /// only through the keypad, which accepts any uint, including 0.
        /// </summary>
        private uint macroNumber = 1;
        private uint ememRegister = 1;

        /// <summary>
        /// Every control field is created once by BuildControls. The Refresh methods assume they
        /// are not null, so BuildControls must run before any event or notification is handled.
        /// </summary>
        private TextBlock statusText;
        private StackPanel panelRows;
        private ComboBox meCombo;
        private ComboBox partitionCombo;
        private ComboBox rowCombo;
        private ComboBox modeCombo;
        private WrapPanel sourceRow;
        private ComboBox busCombo;
        private ToggleButton busHoldToggle;
        private ToggleButton rulesHoldToggle;
        private WrapPanel sourceButtons;
        private ComboBox transitionTypeCombo;
        /// <summary>
        /// One toggle per TransitionElement value. A click on any of them sends the set of all
        /// checked toggles, so this dictionary is where the selected element set comes from.
        /// </summary>
        private Dictionary<TransitionElement, ToggleButton> elementToggles = new Dictionary<TransitionElement, ToggleButton>();
        private KSPButton rateButton;
        private TextBlock transitionText;
        private ComboBox keyerCombo;
        private TextBlock keyText;
        private KSPButton macroNumberButton;
        private KSPButton stopButton;
        private KSPButton delayButton;
        private TextBlock macroText;
        private KSPButton registerButton;
        private ToggleButton autoRecallToggle;
        private ToggleButton autoRunToggle;
        private ToggleButton pauseToggle;
        private ToggleButton reverseToggle;
        private ToggleButton stopNextToggle;
        private TextBlock ememText;
        private WrapPanel auxRow;
        private WrapPanel auxDelegationButtons;
        private ToggleButton auxHoldToggle;
        private WrapPanel auxSourceButtons;

        #endregion

        /// <summary>
        /// Joins the frame at App.Host on CPLManager's ports, restores the delegation, builds the rows and
        /// subscribes to the software options and the system properties. A frame that did not join leaves
        /// the panel rows disabled.
        /// </summary>
        public KSPMainWindow()
        {
            // Manager reads Frame.Instance.KSPCplManager, so the join must happen before anything
            // asks for state.
            Frame.Instance.InitializeForKSP(((App)Application.Current).Host, CPLManager.RemotePort, CPLManager.LocalPort);
            // BuildControls fills the row combo from RowModes.Keys, so the delegation must be
            // loaded before the controls are built.
            delegationManager = DelegationXmlManager.LoadDelegationXml();

            // Controls come before the subscriptions because both handlers end in refreshes that
            // write to them. The closing System event fills every control once, since no frame
            // event may have arrived yet.
            BuildControls();
            SubscribeToSoftwareOptionsList();
            SubscribeToSystemPropChanged();
            HandleEvent(CPLStateEventType.System);
        }

        #region Public methods

        /// <summary>
        /// Refreshes the rows that an event of the frame's state managers concerns. Initialize is never
        /// queued; a System event may come with new ME and aux managers, so it refreshes everything.
        /// </summary>
        public void HandleEvent(CPLStateEventType type)
        {
            // An exception in one refresh is logged and ends this event. Inside RefreshAll, the
            // rows after the failing one keep their old contents until the next event.
            try
            {
                switch (type)
                {
                    case CPLStateEventType.System:
                        RefreshAll();
                        break;
                    case CPLStateEventType.Config:
                        // Button mappings and source names.
                        RefreshSources();
                        // The aux rows are also built from button mappings and source names, so a
                        // Config change refreshes them as well.
                        RefreshAux();
                        break;
                    case CPLStateEventType.ME:
                    // ME and crossbar changes affect only the source row: the selected source, its
                    // on-air state and the holds.
                    case CPLStateEventType.CrossBar:
                        RefreshSources();
                        break;
                    case CPLStateEventType.Transition:
                    // The key status text is written by RefreshTransition, so key state changes
                    // refresh the transition row. Initialize and any other type match no case and
                    // refresh nothing.
                    case CPLStateEventType.KeyState:
                        RefreshTransition();
                        break;
                    case CPLStateEventType.Macro:
                        RefreshMacro();
                        break;
                    case CPLStateEventType.EMEM:
                        RefreshEMEM();
                        break;
                    case CPLStateEventType.Aux:
                        RefreshAux();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Saves the delegation to its XML file; App calls it at exit with two empty strings. A node such
        /// as "ME3/DelegationMEPartitions" with its text also writes that element.
        /// </summary>
        public void SaveLastDelegation(string mePartitionNode, string mePartitionInnerText)
        {
            try
            {
                // A failed write is logged; the in-memory delegation is left unchanged.
                DelegationXmlManager.SaveDelegationXml(delegationManager, mePartitionNode, mePartitionInnerText);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Stops following the software options list. Safe to call more than once.
        /// </summary>
        public void UnsubscribeToSoftwareOptionsList()
        {
            if (softwareOptions != null)
            {
                softwareOptions.CollectionChanged -= SoftwareOptions_CollectionChanged;
                softwareOptions = null;
            }
        }

        /// <summary>
        /// Stops following the system model and the video frame rate. Safe to call more than once.
        /// </summary>
        public void UnSubscribeToSystemPropChanged()
        {
            if (systemModelProperty != null)
            {
                systemModelProperty.PropertyChanged -= SystemProp_PropertyChanged;
                systemModelProperty = null;
            }
            if (videoFrameRateProperty != null)
            {
                videoFrameRateProperty.PropertyChanged -= SystemProp_PropertyChanged;
                videoFrameRateProperty = null;
            }
        }

        #endregion

        #region Frame state

        /// <summary>
        /// The frame's state managers; null when InitializeForKSP failed or the managers did not connect.
        /// </summary>
        private CPLManager Manager
        {
            get
            {
                CPLManager manager = Frame.Instance.KSPCplManager;
                // This is evaluated on every access, so the answer can change between two reads in
                // one method. When it is null, actions such as Manager.ManagerMacro.RunMacro throw
                // NullReferenceException, and Perform logs it.
                return (manager != null && manager.Connected) ? manager : null;
            }
        }

        /// <summary>
        /// The delegated ME's manager; null until the frame reports that ME.
        /// </summary>
        private MEManager CurrentMEManager
        {
            // Actions that call CurrentMEManager.TransitionMgr or SetBusHold while this is null
            // throw, and Perform logs the exception.
            get { return Manager != null ? Manager.GetMEManager(delegationManager.CurrentME) : null; }
        }

        private Partition CurrentPartition
        {
            // The loaded delegation must hold a partition for the current ME; otherwise this
            // dictionary lookup throws.
            get { return delegationManager.DelegationMEPartitions[delegationManager.CurrentME]; }
        }

        /// <summary>
        /// The bus the current row selects sources for.
        /// </summary>
        private MEBus CurrentBus
        {
            // This may be MEBus.None, which RefreshSources treats as no bus: it shows no source
            // buttons and unchecks the hold.
            get { return delegationManager.GetBus(delegationManager.CurrentME, CurrentPartition, delegationManager.CurrentRow); }
        }

        /// <summary>
        /// The aux bus delegated to the current row, from the bus set that the frame's model uses.
        /// </summary>
        private AuxBusManager CurrentAuxBusManager
        {
            get
            {
                if (Manager == null || Manager.ManagerSystem == null)
                    return null;
                // A model with IsEnchilada uses the KF aux buses and their own per-row delegation
                // dictionary; other models use the plain aux buses. Either dictionary must hold an
                // entry for the current row.
                if (Manager.ManagerSystem.IsEnchilada)
                    return Manager.GetKFAuxBusManager(delegationManager.RowKFAuxDelgations[delegationManager.CurrentRow]);
                return Manager.GetAuxBusManager(delegationManager.RowAuxDelgations[delegationManager.CurrentRow]);
            }
        }

        /// <summary>
        /// SystemManager.VideoFrameRate is never set, so the rate comes from the frame's SystemSwitcher.
        /// </summary>
        private E_VideoFrameRate FrameRate
        {
            get
            {
                // Without a SystemSwitcher the rate is unknown; RefreshTransition then disables
                // the Rate button when (int)FrameRate / 2 comes to zero.
                return Frame.Instance.SystemSwitcher != null ? Frame.Instance.SystemSwitcher.CurrentFrameRate : E_VideoFrameRate.VID_FRAME_RATE_UNKNOWN;
            }
        }

        private string SourceName(int source)
        {
            // An unnamed source, or one read with no source manager, falls back to its number:
            // source 12 without a name is shown as "12".
            string name = Manager != null && Manager.ManagerSource != null ? SourceManager.GetSourceName(Manager.ManagerSource.GetSource((uint)source)) : String.Empty;
            return name != String.Empty ? name : source.ToString();
        }

        private void SubscribeToSoftwareOptionsList()
        {
            try
            {
                // The item list must implement INotifyCollectionChanged and enumerate
                // SoftwareOptItem. If the cast or the lookup fails, the error is logged and
                // softPanelEnabled stays false, so the panel rows stay disabled.
                softwareOptions = (INotifyCollectionChanged)Frame.Instance.ListCollection.SoftwareOptions.ItemList;
                softwareOptions.CollectionChanged += SoftwareOptions_CollectionChanged;
                softPanelEnabled = IsSoftPanelEnabled(softwareOptions);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// The list rebuilds its rows when it is complete and when an option changes.
        /// </summary>
        private void SoftwareOptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The flag is computed on the thread that raised the notification. Assigning it and
            // refreshing the status are posted to the window's Dispatcher, whose thread owns
            // statusText and panelRows.
            bool enabled = IsSoftPanelEnabled(sender);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                softPanelEnabled = enabled;
                RefreshStatus();
            }));
        }

        private static bool IsSoftPanelEnabled(object softwareOptionItems)
        {
            // One matching item enables the panel, and an empty list gives false. The comparison
            // is exact, so "yes" does not count.
            return ((IEnumerable<ListSoftwareOpt.SoftwareOptItem>)softwareOptionItems).Any(item => item.SoftPanelEnable == "Yes");
        }

        private void SubscribeToSystemPropChanged()
        {
            try
            {
                // If the model cast fails, neither property is subscribed; if only the frame rate
                // cast fails, the model stays subscribed. Either failure is only logged.
                systemModelProperty = (DeviceProperty)Frame.Instance.SystemSwitcher_Global.SystemModel;
                systemModelProperty.PropertyChanged += SystemProp_PropertyChanged;
                videoFrameRateProperty = (DeviceProperty)Frame.Instance.SystemSwitcher.VideoFrameRate;
                videoFrameRateProperty.PropertyChanged += SystemProp_PropertyChanged;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// The model and the frame rate show in the status and the transition rows.
        /// </summary>
        private void SystemProp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Either property change posts a full System refresh rather than updating single rows.
            Dispatcher.BeginInvoke(new Action(() => HandleEvent(CPLStateEventType.System)));
        }

        #endregion

        #region Controls

        private void BuildControls()
        {
            StackPanel column = new StackPanel();
            column.Width = 640;
            column.HorizontalAlignment = HorizontalAlignment.Left;
            column.Margin = new Thickness(4);
            Content = column;

            statusText = new TextBlock();
            statusText.TextWrapping = TextWrapping.Wrap;
            column.Children.Add(statusText);
            panelRows = new StackPanel();
            column.Children.Add(panelRows);

            WrapPanel row = AddRow(panelRows, "Delegation");
            // Changing the ME changes the partition, bus, transition and aux state that every row
            // shows, so everything is refreshed. RefreshAll resets these combos with refreshing
            // set, so it does not loop back here.
            meCombo = AddCombo(row, Enum.GetValues(typeof(MEBank)), () =>
            {
                delegationManager.CurrentME = (MEBank)meCombo.SelectedItem;
                RefreshAll();
            });
            // Only these three partitions are offered, whatever other values Partition has.
            partitionCombo = AddCombo(row, new Partition[] { Partition.Primary, Partition.Secondary, Partition.Both }, () =>
            {
                delegationManager.DelegationMEPartitions[delegationManager.CurrentME] = (Partition)partitionCombo.SelectedItem;
                // The partitions reach the file only through this pair.
                SaveLastDelegation(String.Format("{0}/DelegationMEPartitions", delegationManager.CurrentME), CurrentPartition.ToString());
                // For current ME X and Secondary, the pair is "X/DelegationMEPartitions" and
                // "Secondary". The save happens before the refresh, so a failed refresh does not
                // stop the save.
                RefreshAll();
            });
            // Only rows that have a key in the loaded RowModes can be chosen.
            rowCombo = AddCombo(row, delegationManager.RowModes.Keys.ToList(), () =>
            {
                delegationManager.CurrentRow = (KSPPanelRow)rowCombo.SelectedItem;
                RefreshAll();
            });
            modeCombo = AddCombo(row, Enum.GetValues(typeof(RowMode)), () =>
            {
                delegationManager.RowModes[delegationManager.CurrentRow] = (RowMode)modeCombo.SelectedItem;
                RefreshAll();
            });

            sourceRow = AddRow(panelRows, "Sources");
            // None is left out of the bus list, so None can only come from the stored delegation
            // and can never be chosen here.
            busCombo = AddCombo(sourceRow, Enum.GetValues(typeof(MEBus)).Cast<MEBus>().Where(bus => bus != MEBus.None).ToList(), () =>
            {
                delegationManager.SetBus(delegationManager.CurrentME, CurrentPartition, delegationManager.CurrentRow, (MEBus)busCombo.SelectedItem);
                RefreshSources();
            });
            busHoldToggle = AddToggle(sourceRow, "Hold", value =>
            {
                MEBus bus = CurrentBus;
                // The bus type decides whether the hold goes to the key bus or the background bus
                // numbering; RefreshSources makes the same choice when it reads the hold back.
                if (MEManager.GetBusType(bus) == BusType.Key)
                    CurrentMEManager.SetBusHold(MEManager.MEBusToKeyBus(bus), value);
                else
                    CurrentMEManager.SetBusHold(MEManager.MEBusToBackGroundBus(bus), value);
            });
            rulesHoldToggle = AddToggle(sourceRow, "Rules Hold", value => CurrentMEManager.SetRulesHold(value));
            sourceButtons = new WrapPanel();
            sourceRow.Children.Add(sourceButtons);

            row = AddRow(panelRows, "Transition");
            // Unknown is left out, so it can be shown by a refresh but never sent.
            transitionTypeCombo = AddCombo(row, Enum.GetValues(typeof(TransitionType)).Cast<TransitionType>().Where(type => type != TransitionType.Unknown).ToList(), () =>
                CurrentMEManager.TransitionMgr.SetTransitionType((TransitionType)transitionTypeCombo.SelectedItem, CurrentPartition));
            foreach (TransitionElement element in Enum.GetValues(typeof(TransitionElement)))
            {
                // The click sends every checked element, not only the one clicked: checking a
                // second element while BKGD is checked sends both.
                elementToggles.Add(element, AddToggle(row, element == TransitionElement.Background ? "BKGD" : element.ToString(), value =>
                    CurrentMEManager.TransitionMgr.SetNextTransitionElements(elementToggles.Where(toggle => toggle.Value.IsChecked == true).Select(toggle => toggle.Key).ToList(), CurrentPartition)));
            }
            AddButton(row, "Cut", () => CurrentMEManager.TransitionMgr.Cut(CurrentPartition));
            AddButton(row, "Auto", () => CurrentMEManager.TransitionMgr.AutoTrans(CurrentPartition));
            rateButton = AddButton(row, "Rate", () =>
            {
                PartitionState state = CurrentMEManager.TransitionMgr.GetPartition(CurrentPartition);
                // The stored rate is multiplied by (int)FrameRate / 2 to show frames. For example,
                // a rate of 1.5 with a quotient of 30 opens the keypad at 45. The entered frames
                // are passed on together with FrameRate for SetAutoTransRate to convert.
                EnterNumber("Auto transition rate (frames)", state != null ? (int)Math.Round(state.AutoTransRate * ((int)FrameRate / 2)) : 0, frames =>
                    CurrentMEManager.TransitionMgr.SetAutoTransRate((int)frames, FrameRate, CurrentPartition));
            });
            // The keypad always starts at 0, not at the current lever position.
            AddButton(row, "Lever", () => EnterNumber("Lever arm position (%)", 0, percent =>
                CurrentMEManager.TransitionMgr.SetLeverArmPosition((int)percent, CurrentPartition)));
            transitionText = AddText(row);

            row = AddRow(panelRows, "Keys");
            // Changing the keyer only refreshes the key text and sends nothing.
            keyerCombo = AddCombo(row, Enum.GetValues(typeof(Keyer)), RefreshTransition);
            AddButton(row, "Cut", () => CurrentMEManager.TransitionMgr.KeyCut((Keyer)keyerCombo.SelectedItem));
            AddButton(row, "Auto", () => CurrentMEManager.TransitionMgr.KeyAuto((Keyer)keyerCombo.SelectedItem));
            keyText = AddText(row);
            // This selection fires the combo handler and so RefreshTransition during construction.
            // It must come after keyText and the transition controls exist, and it gives the cast
            // in RefreshTransition a keyer.
            keyerCombo.SelectedIndex = 0;

            row = AddRow(panelRows, "Macro");
            // The label stays empty until RefreshMacro writes "Macro N".
            macroNumberButton = AddButton(row, "", () => EnterNumber("Macro number", macroNumber, number =>
            {
                macroNumber = number;
                RefreshMacro();
            }));
            // The macro buttons act on macroNumber as shown on the number button. Without a
            // manager each one throws, and Perform logs it.
            AddButton(row, "Run", () => Manager.ManagerMacro.RunMacro(macroNumber));
            AddButton(row, "Record", () => Manager.ManagerMacro.RecordMacro(macroNumber));
            AddButton(row, "Append", () => Manager.ManagerMacro.AppendMacro(macroNumber));
            stopButton = AddButton(row, "Stop", () => Manager.ManagerMacro.StopMacroRecord());
            AddButton(row, "Delete", () => Manager.ManagerMacro.DeleteMacro(macroNumber));
            delayButton = AddButton(row, "Delay", () =>
            {
                KSPMacroDelay macroDelay = new KSPMacroDelay(FrameRate);
                macroDelay.Owner = this;
                // The dialog is modal, so the Enter handler runs, and sends its field count as a
                // uint, before ShowDialog returns.
                macroDelay.Enter += (sender, fields) => Manager.ManagerMacro.InsertDelayFields((uint)fields);
                macroDelay.ShowDialog();
            });
            macroText = AddText(row);

            row = AddRow(panelRows, "E-MEM");
            registerButton = AddButton(row, "", () => EnterNumber("E-MEM register", ememRegister, register =>
            {
                ememRegister = register;
                RefreshEMEM();
            }));
            AddButton(row, "Load", () => Manager.ManagerEMEM.LoadRegister(ememRegister));
            AddButton(row, "Learn", () => Manager.ManagerEMEM.LearnRegister(ememRegister));
            AddButton(row, "Run", () => Manager.ManagerEMEM.Run());
            AddButton(row, "Rewind", () => Manager.ManagerEMEM.Rewind());
            // Each toggle sends its new checked state; the state it shows afterwards comes from
            // RefreshEMEM on the next E-MEM event.
            autoRecallToggle = AddToggle(row, "Auto Recall", value => Manager.ManagerEMEM.SetAutoRecall(value));
            autoRunToggle = AddToggle(row, "Auto Run", value => Manager.ManagerEMEM.SetAutoRun(value));
            pauseToggle = AddToggle(row, "Pause", value => Manager.ManagerEMEM.SetPauseState(value));
            reverseToggle = AddToggle(row, "Reverse", value => Manager.ManagerEMEM.SetReverse(value));
            stopNextToggle = AddToggle(row, "Stop Next KF", value => Manager.ManagerEMEM.SetStopNextKF(value));
            ememText = AddText(row);

            auxRow = AddRow(panelRows, "Aux");
            auxDelegationButtons = new WrapPanel();
            auxRow.Children.Add(auxDelegationButtons);
            // This throws when no aux bus is delegated to the row, and Perform logs it.
            auxHoldToggle = AddToggle(auxRow, "Hold", value => CurrentAuxBusManager.SetBusHold(value));
            auxSourceButtons = new WrapPanel();
            auxRow.Children.Add(auxSourceButtons);
        }

        private static WrapPanel AddRow(Panel parent, string caption)
        {
            WrapPanel row = new WrapPanel();
            row.Margin = new Thickness(0, 4, 0, 4);
            Label label = new Label();
            label.Content = caption;
            // A fixed label width lines up the first control of every row.
            label.Width = 80;
            row.Children.Add(label);
            parent.Children.Add(row);
            return row;
        }

        private ComboBox AddCombo(Panel row, IEnumerable items, Action changed)
        {
            ComboBox combo = new ComboBox();
            combo.ItemsSource = items;
            combo.MinWidth = 70;
            combo.Margin = new Thickness(2);
            combo.SelectionChanged += (sender, e) =>
            {
                // Selections made while refreshing, and the null selection a combo can report, are
                // ignored, so only user choices run the action.
                if (!refreshing && combo.SelectedItem != null)
                    Perform(changed);
            };
            row.Children.Add(combo);
            return combo;
        }

        private KSPButton AddButton(Panel row, string content, Action click)
        {
            KSPButton button = new KSPButton();
            button.Content = content;
            button.MinWidth = 50;
            button.Margin = new Thickness(2);
            button.Click += (sender, e) => Perform(click);
            row.Children.Add(button);
            return button;
        }

        private ToggleButton AddToggle(Panel row, string content, Action<bool> click)
        {
            ToggleButton toggle = new ToggleButton();
            toggle.Content = content;
            toggle.MinWidth = 50;
            toggle.Margin = new Thickness(2);
            // WPF flips IsChecked before raising Click, so the action gets the toggle's new state.
            toggle.Click += (sender, e) => Perform(() => click(toggle.IsChecked == true));
            row.Children.Add(toggle);
            return toggle;
        }

        private static TextBlock AddText(Panel row)
        {
            TextBlock text = new TextBlock();
            text.Margin = new Thickness(4, 6, 4, 0);
            row.Children.Add(text);
            return text;
        }

        /// <summary>
        /// Source and bus buttons are rebuilt on each refresh; the selected one is yellow, red when on air.
        /// </summary>
        private static void MarkSelected(KSPButton button, bool selected, bool onAir)
        {
            // Nothing resets an unselected button, which is enough because each button is built
            // fresh; an on-air bus turns only the selected button red.
            if (selected)
                button.Background = onAir ? Brushes.Red : Brushes.Yellow;
        }

        /// <summary>
        /// Runs a control's action; a manager that is missing or fails is logged, as the managers log
        /// their own failures.
        /// </summary>
        private void Perform(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Asks for a whole number on the numeric keypad; text that is no whole number sends nothing.
        /// </summary>
        private void EnterNumber(string header, object input, Action<uint> enter)
        {
            KSPNumericalInput numericalInput = new KSPNumericalInput();
            numericalInput.Owner = this;
            numericalInput.SetHeaderMsg(header);
            numericalInput.Input = input;
            numericalInput.Enter += (sender, value) =>
            {
                uint number;
                // "0" is accepted, while text such as "-3" or "2.5" fails to parse and sends
                // nothing. The Enter handler runs inside the modal ShowDialog call.
                if (uint.TryParse(value.ToString(), out number))
                    Perform(() => enter(number));
            };
            numericalInput.ShowDialog();
        }

        #endregion

        #region Refresh

        private void RefreshAll()
        {
            // The status runs first because it sets whether the panel rows are enabled, and the
            // delegation combos are set before the rows that depend on them.
            RefreshStatus();
            RefreshDelegation();
            RefreshSources();
            RefreshTransition();
            RefreshMacro();
            RefreshEMEM();
            RefreshAux();
        }

        /// <summary>
        /// The panel rows work only with the frame joined and the soft panel licensed.
        /// </summary>
        private void RefreshStatus()
        {
            string host = ((App)Application.Current).Host;
            if (Manager == null)
            {
                statusText.Text = String.Format("Not connected to the frame at {0}:{1}.", host, CPLManager.RemotePort);
            }
            else
            {
                statusText.Text = String.Format("Frame {0}: {1}, {2}. {3}", host,
                    Manager.ManagerSystem != null ? Manager.ManagerSystem.SystemModel.ToString() : String.Empty, FrameRate,
                    softPanelEnabled ? "Soft panel enabled." : "The soft panel is not enabled on this frame (software option SoftPanelEnabled).");
            }
            // Manager is read again here, so the enabled state matches the connection at the
            // moment of this refresh.
            panelRows.IsEnabled = Manager != null && softPanelEnabled;
        }

        private void RefreshDelegation()
        {
            // Setting these selections would otherwise run their handlers, which would save the
            // partition and call RefreshAll again.
            refreshing = true;
            meCombo.SelectedItem = delegationManager.CurrentME;
            partitionCombo.SelectedItem = CurrentPartition;
            rowCombo.SelectedItem = delegationManager.CurrentRow;
            modeCombo.SelectedItem = delegationManager.RowModes[delegationManager.CurrentRow];
            refreshing = false;
        }

        /// <summary>
        /// One button per crossbar button mapping that selects a source (not a delegation or shift button).
        /// </summary>
        private void RefreshSources()
        {
            // The source row is enabled only in Source mode and the aux row only in the other
            // modes, so one of the two is active at a time.
            sourceRow.IsEnabled = delegationManager.RowModes[delegationManager.CurrentRow] == RowMode.Source;
            MEBus bus = CurrentBus;
            // The bus is shown without running the handler, which would otherwise write it back
            // through SetBus.
            refreshing = true;
            busCombo.SelectedItem = bus;
            refreshing = false;
            sourceButtons.Children.Clear();
            MEManager meManager = CurrentMEManager;
            // The bus type is only asked for a real bus.
            bool key = bus != MEBus.None && MEManager.GetBusType(bus) == BusType.Key;
            busHoldToggle.IsChecked = meManager != null && bus != MEBus.None && (key ? meManager.GetBusHold(MEManager.MEBusToKeyBus(bus)) : meManager.GetBusHold(MEManager.MEBusToBackGroundBus(bus)));
            rulesHoldToggle.IsChecked = meManager != null && meManager.RulesHold;
            // With no manager or no bus, the source buttons stay empty after the Clear above.
            if (meManager == null || bus == MEBus.None)
                return;

            CrossbarManager crossbar = meManager.CrossbarMgr;
            int selected = key ? crossbar.GetSelectedSource(MEManager.MEBusToKeyBus(bus)) : crossbar.GetSelectedSource(MEManager.MEBusToBackGroundBus(bus));
            bool onAir = key ? crossbar.IsBusOnAir(MEManager.MEBusToKeyBus(bus)) : crossbar.IsBusOnAir(MEManager.MEBusToBackGroundBus(bus));
            // Mappings whose value is below SourceManager.SourceNothing are skipped, and the rest
            // are ordered by button number. Each button's action keeps its own source and the bus
            // read at refresh time.
            foreach (KeyValuePair<int, int> mapping in crossbar.ButtonMappings.Where(m => m.Value >= SourceManager.SourceNothing).OrderBy(m => m.Key))
            {
                int source = mapping.Value;
                KSPButton button = AddButton(sourceButtons, SourceName(source), () =>
                {
                    if (key)
                        crossbar.SelectSource(MEManager.MEBusToKeyBus(bus), source);
                    else
                        crossbar.SelectSource(MEManager.MEBusToBackGroundBus(bus), source);
                });
                MarkSelected(button, source == selected, onAir);
            }
        }

        private void RefreshTransition()
        {
            MEManager meManager = CurrentMEManager;
            // With no state, the type combo is cleared and every element toggle is unchecked.
            PartitionState state = meManager != null ? meManager.TransitionMgr.GetPartition(CurrentPartition) : null;
            refreshing = true;
            // The cast to object gives the conditional one type that can also hold null.
            transitionTypeCombo.SelectedItem = state != null ? (object)state.NextTransitionType : null;
            foreach (KeyValuePair<TransitionElement, ToggleButton> toggle in elementToggles)
                toggle.Value.IsChecked = state != null && state.NextTransContainsElement(toggle.Key);
            refreshing = false;
            // A rate in frames needs the frame rate.
            rateButton.IsEnabled = (int)FrameRate / 2 > 0;
            // The rate is formatted by TransitionManager from the stored rate and the frame rate,
            // with ":" as the separator.
            transitionText.Text = state == null ? String.Empty : String.Format("Rate {0}{1}",
                TransitionManager.FormatFrameRateString(state.AutoTransRate, FrameRate, ":"), state.TransitionInProgress ? ", in progress" : String.Empty);

            // This relies on the keyer selection made in BuildControls.
            Keyer keyer = (Keyer)keyerCombo.SelectedItem;
            keyText.Text = meManager == null ? String.Empty : String.Format("{0}{1}, {2}",
                meManager.TransitionMgr.GetKeyCutState(keyer) ? "on" : "off",
                meManager.TransitionMgr.GetKeyTransInProgress(keyer) ? ", in transition" : String.Empty,
                meManager.TransitionMgr.GetKeyPartition(keyer));
        }

        /// <summary>
        /// Stop and Delay work only while a macro is being recorded.
        /// </summary>
        private void RefreshMacro()
        {
            macroNumberButton.Content = "Macro " + macroNumber;
            MacroManager macros = Manager != null ? Manager.ManagerMacro : null;
            // Stop and Delay are enabled only while the macro manager reports Recording.
            bool recording = macros != null && macros.Status == MacroSystemStatus.Recording;
            stopButton.IsEnabled = recording;
            delayButton.IsEnabled = recording;
            macroText.Text = macros == null ? String.Empty : String.Format("{0} {1}",
                macros.Macros.ContainsKey(macroNumber) ? macros.GetMacroName((int)macroNumber) : String.Empty, macros.Status);
        }

        private void RefreshEMEM()
        {
            registerButton.Content = "Register " + ememRegister;
            EMEMManager emem = Manager != null ? Manager.ManagerEMEM : null;
            // Without an E-MEM manager every toggle shows unchecked.
            autoRecallToggle.IsChecked = emem != null && emem.AutoRecall;
            autoRunToggle.IsChecked = emem != null && emem.AutoRun;
            pauseToggle.IsChecked = emem != null && emem.Pause;
            reverseToggle.IsChecked = emem != null && emem.Reverse;
            stopNextToggle.IsChecked = emem != null && emem.StopNext;
            if (emem == null)
                ememText.Text = String.Empty;
            else
                ememText.Text = String.Format("{0} {1}", emem.Registers.ContainsKey(ememRegister) ? emem.GetEMEMName((int)ememRegister) : String.Empty,
                    emem.LoadedRegister != EMEMManager.NoSelectedRegister ? String.Format("(loaded {0} {1})", emem.LoadedRegister, emem.LoadedRegisterName) : String.Empty);
        }

        /// <summary>
        /// The frame's aux delegation buttons delegate an aux bus to the current row; the source buttons
        /// then select that bus's source.
        /// </summary>
        private void RefreshAux()
        {
            // The aux row is enabled in both AUX and AUXSelect modes.
            auxRow.IsEnabled = delegationManager.RowModes[delegationManager.CurrentRow] != RowMode.Source;
            auxDelegationButtons.Children.Clear();
            auxSourceButtons.Children.Clear();
            SystemManager system = Manager != null ? Manager.ManagerSystem : null;
            if (system == null)
                return;
            // The same generic method builds the KF and the plain delegation buttons from matching
            // mapping and delegation dictionaries.
            if (system.IsEnchilada)
                AddAuxDelegationButtons(system.KFAuxDelegationButtonMappings, delegationManager.RowKFAuxDelgations);
            else
                AddAuxDelegationButtons(system.AuxDelegationButtonMappings, delegationManager.RowAuxDelgations);

            // The source buttons follow the bus now delegated to the row, which the delegation
            // buttons above may just have changed.
            AuxBusManager aux = CurrentAuxBusManager;
            auxHoldToggle.IsChecked = aux != null && aux.BusHold;
            if (aux == null)
                return;
            foreach (KeyValuePair<int, int> mapping in aux.ButtonMappings.Where(m => m.Value >= SourceManager.SourceNothing).OrderBy(m => m.Key))
            {
                int source = mapping.Value;
                // Aux source buttons are never marked on air, so a selected one is always yellow.
                MarkSelected(AddButton(auxSourceButtons, SourceName(source), () => aux.SelectSource(source)), source == aux.SelectedSource, false);
            }
        }

        private void AddAuxDelegationButtons<T>(Dictionary<int, T> mappings, Dictionary<KSPPanelRow, T> rowDelegations)
        {
            // One button per mapping, ordered by button number and labelled with the bus's
            // ToString.
            foreach (KeyValuePair<int, T> mapping in mappings.OrderBy(m => m.Key))
            {
                T bus = mapping.Value;
                KSPButton button = AddButton(auxDelegationButtons, bus.ToString(), () =>
                {
                    // The choice is stored for the current row only, and RefreshAux then rebuilds
                    // both button groups to show it.
                    rowDelegations[delegationManager.CurrentRow] = bus;
                    RefreshAux();
                });
                // The current row must have an entry in the delegation dictionary; Equals compares
                // the stored bus with this button's bus.
                MarkSelected(button, bus.Equals(rowDelegations[delegationManager.CurrentRow]), false);
            }
        }

        #endregion
    }
}
