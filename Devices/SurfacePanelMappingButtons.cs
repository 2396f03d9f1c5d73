/*
 * Models a control panel's button mappings and several related device settings as
 * CplParameters.DeviceBase objects, and sends commands through the CPLProvider singleton.
 * SurfacePanelMappingButtons builds six lists of 200 SurfacePanelMappingButton objects for each of
 * three crossbar types. Each button gets an E_DID equal to kOldCRP plus an offset that packs the
 * button number, crossbar value and list index into separate bit fields. The other classes expose
 * IProperty values looked up by E_PID in their inherited State. SuiteProfileForDevice resets
 * safe-area and user-line floats to 0, and CopySwap packs a CopySwapItem in network byte order
 * before sending it as a kCopySwap event.
 */
using System;
using System.Net;
using CplClient;

using System.Collections.ObjectModel;

namespace Devices
{
    public class SurfacePanelMappingButtons
    {
        /// <summary>
        /// Holds one crossbar's six button lists, one per list index 0 to 5 in Subscribe. Every
        /// list is null until Subscribe fills it, and each can be replaced wholesale through its
        /// setter.
        /// </summary>
        public class CrossBarButtonItem
        {
            private ObservableCollection<SurfacePanelMappingButton> listME1;
            private ObservableCollection<SurfacePanelMappingButton> listME2;
            private ObservableCollection<SurfacePanelMappingButton> listME3;
            private ObservableCollection<SurfacePanelMappingButton> listMEPgmPst;
            private ObservableCollection<SurfacePanelMappingButton> listME50;
            private ObservableCollection<SurfacePanelMappingButton> listAux;

            /// <summary>
            /// Subscribe fills each list in ascending button order, so the button at index k has
            /// Number k + 1, as long as nothing reorders the collection afterwards.
            /// </summary>
            public ObservableCollection<SurfacePanelMappingButton> ListME1 { get { return listME1; } set { listME1 = value; } }
            public ObservableCollection<SurfacePanelMappingButton> ListME2 { get { return listME2; } set { listME2 = value; } }
            public ObservableCollection<SurfacePanelMappingButton> ListME3 { get { return listME3; } set { listME3 = value; } }
            public ObservableCollection<SurfacePanelMappingButton> ListMEPgmPst { get { return listMEPgmPst; } set { listMEPgmPst = value; } }
            public ObservableCollection<SurfacePanelMappingButton> ListME50 { get { return listME50; } set { listME50 = value; } }
            public ObservableCollection<SurfacePanelMappingButton> ListAux { get { return listAux; } set { listAux = value; } }
        }

        /// <summary>
        /// One holder per crossbar type that the constructor subscribes. Subscribe writes into
        /// these by name, so each must exist before its case runs.
        /// </summary>
        private CrossBarButtonItem crossBar35Button;
        private CrossBarButtonItem crossBar25Button;
        private CrossBarButtonItem crossBar15Button;

        // properties
        public CrossBarButtonItem CrossBar35Button { get { return crossBar35Button; } set { crossBar35Button = value; } }
        public CrossBarButtonItem CrossBar25Button { get { return crossBar25Button; } set { crossBar25Button = value; } }
        public CrossBarButtonItem CrossBar15Button { get { return crossBar15Button; } set { crossBar15Button = value; } }

        /// <summary>
        /// The holders are created first because Subscribe assigns lists through them. Subscribing
        /// before that would dereference a null holder and throw.
        /// </summary>
        public SurfacePanelMappingButtons()
        {
            crossBar35Button = new CrossBarButtonItem();
            crossBar25Button = new CrossBarButtonItem();
            crossBar15Button = new CrossBarButtonItem();

            // Each call builds 6 × 200 = 1200 SurfacePanelMappingButton objects, so construction
            // creates 3600 devices in total.
            Subscribe(E_CrossbarTypes.Crossbar_35_pin);
            Subscribe(E_CrossbarTypes.Crossbar_25_pin);
            Subscribe(E_CrossbarTypes.Crossbar_15_pin_std);            
        }

        /// <summary>
        /// Rebuilds all six lists of the chosen crossbar from scratch, dropping any lists and
        /// buttons from an earlier call. Any E_CrossbarTypes value other than the three handled
        /// cases matches no branch and changes nothing.
        /// </summary>
        public void Subscribe(E_CrossbarTypes xbar)
        {
            //enum's COUNT     = 200
            //  REMAPS_PER_BUTTON = 6

            switch (xbar)
            {
                case E_CrossbarTypes.Crossbar_35_pin:
                    // Fresh collections replace the old ones instead of clearing them. Code still
                    // holding a previous collection keeps seeing the old buttons and gets no
                    // change notifications for the new set.
                    crossBar35Button.ListME1 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar35Button.ListME2 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar35Button.ListME3 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar35Button.ListMEPgmPst = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar35Button.ListME50 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar35Button.ListAux = new ObservableCollection<SurfacePanelMappingButton>();

                    // Button numbers run from 1 to 200 inclusive. The list index j from 0 to 5
                    // selects which of the six lists receives each button.
                    for (int i = 1; i <= 200; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            // An enum formatted by String.Format prints its name, and "000"
                            // zero-pads the number. For j = 0 and i = 1 this gives
                            // "SurfacePanelButtonMap Crossbar_35_pin-0-001".
                            string label = String.Format("SurfacePanelButtonMap {0}-{1}-{2}", xbar, j, i.ToString("000"));
                            // The ID comes from button number, crossbar enum value and list index,
                            // so each (crossbar, list, button) triple yields a distinct offset
                            // while the bit fields stay apart.
                            SurfacePanelMappingButton buttonmap = new SurfacePanelMappingButton(label, GetMappingButtonID(i, (int)xbar, j));
                            // Number is set after construction because the constructor takes only
                            // the label and the offset.
                            buttonmap.Number = i;

                            switch (j)
                            {
                                case 0: crossBar35Button.ListME1.Add(buttonmap); break;
                                case 1: crossBar35Button.ListME2.Add(buttonmap); break;
                                case 2: crossBar35Button.ListME3.Add(buttonmap); break;
                                case 3: crossBar35Button.ListMEPgmPst.Add(buttonmap); break;
                                case 4: crossBar35Button.ListME50.Add(buttonmap); break;
                                case 5: crossBar35Button.ListAux.Add(buttonmap); break;
                            }
                        }
                    }
                    break;
                // Same steps as the 35-pin case, filling the 25-pin holder. Only the holder and
                // the enum value inside the label and the ID differ.
                case E_CrossbarTypes.Crossbar_25_pin:
                    crossBar25Button.ListME1 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar25Button.ListME2 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar25Button.ListME3 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar25Button.ListMEPgmPst = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar25Button.ListME50 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar25Button.ListAux = new ObservableCollection<SurfacePanelMappingButton>();

                    for (int i = 1; i <= 200; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            string label = String.Format("SurfacePanelButtonMap {0}-{1}-{2}", xbar, j, i.ToString("000"));
                            SurfacePanelMappingButton buttonmap = new SurfacePanelMappingButton(label, GetMappingButtonID(i, (int)xbar, j));
                            buttonmap.Number = i;

                            switch (j)
                            {
                                case 0: crossBar25Button.ListME1.Add(buttonmap); break;
                                case 1: crossBar25Button.ListME2.Add(buttonmap); break;
                                case 2: crossBar25Button.ListME3.Add(buttonmap); break;
                                case 3: crossBar25Button.ListMEPgmPst.Add(buttonmap); break;
                                case 4: crossBar25Button.ListME50.Add(buttonmap); break;
                                case 5: crossBar25Button.ListAux.Add(buttonmap); break;
                            }
                        }
                    }
                    break;
                // Same steps again for the 15-pin holder. The crossbar value packed into each ID
                // here is that of Crossbar_15_pin_std.
                case E_CrossbarTypes.Crossbar_15_pin_std:
                    crossBar15Button.ListME1 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar15Button.ListME2 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar15Button.ListME3 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar15Button.ListMEPgmPst = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar15Button.ListME50 = new ObservableCollection<SurfacePanelMappingButton>();
                    crossBar15Button.ListAux = new ObservableCollection<SurfacePanelMappingButton>();

                    for (int i = 1; i <= 200; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            string label = String.Format("SurfacePanelButtonMap {0}-{1}-{2}", xbar, j, i.ToString("000"));
                            SurfacePanelMappingButton buttonmap = new SurfacePanelMappingButton(label, GetMappingButtonID(i, (int)xbar, j));
                            buttonmap.Number = i;

                            switch (j)
                            {
                                case 0: crossBar15Button.ListME1.Add(buttonmap); break;
                                case 1: crossBar15Button.ListME2.Add(buttonmap); break;
                                case 2: crossBar15Button.ListME3.Add(buttonmap); break;
                                case 3: crossBar15Button.ListMEPgmPst.Add(buttonmap); break;
                                case 4: crossBar15Button.ListME50.Add(buttonmap); break;
                                case 5: crossBar15Button.ListAux.Add(buttonmap); break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Packs the three inputs into bit fields: button number from bit 12 up, crossbar in bits 8
        /// to 11, list index in bits 4 to 7, and bits 0 to 3 always zero. Fields stay disjoint only
        /// while crossBar and meNumber are below 16, because larger values carry into the next
        /// field. For example, button 3, list index 2 and crossbar value c give 12288 + 256c + 32.
        /// Button 200 alone contributes 819200.
        /// </summary>
        public int GetMappingButtonID(int buttonNumber, int crossBar, int meNumber)
        {
            return (buttonNumber << 12) + (int)(crossBar << 8) + (int)(meNumber << 4);
        }
    }

    //----------------------------------------------------------------------
    public class SurfacePanelMappingButton : CplParameters.DeviceBase
    {
        /// <summary>
        /// The low and high values match the 1 to 200 range that Subscribe loops over.
        /// </summary>
        private enum eButtonNum
        {
            kButtonLow = 1,
            kButtonHigh = 200,
            kLastUnShifted = 35,
            kFirstShifted = 36,
        }//eButtonNum

        /// <summary>
        /// The 1-based button number assigned by Subscribe. It has no default beyond 0 until set.
        /// </summary>
        private int number;
        public int Number { get { return number; } set { number = value; } }

        /// <summary>
        /// The device ID is kOldCRP shifted by the packed offset from GetMappingButtonID, so every
        /// mapping button sits at its own E_DID above kOldCRP. Internal access limits construction
        /// to this assembly.
        /// </summary>
        internal SurfacePanelMappingButton(string Name, int offset)
            : base(Name, (E_DID)((int)E_DID.kOldCRP + offset))
        {
        }
        /// <summary>
        /// Each access looks up the kButtonAssignmentID entry in the inherited State rather than
        /// caching it.
        /// </summary>
        public IProperty ButtonAssignmentID { get { return State[E_PID.kButtonAssignmentID]; } }
        public IProperty ButtonSourceID { get { return State[E_PID.kButtonSourceID]; } }
    }

    /// <summary>
    /// A device that can hold child SurfaceMEBus devices in a list. Each child adds its own copy of
    /// the same crossbar and key preference properties.
    /// </summary>
    public class SurfaceMEBus : CplParameters.DeviceBase
    {
        // Properties
        private System.Collections.ObjectModel.ObservableCollection<SurfaceMEBus> bus;

        /// <summary>
        /// Exposes the same collection that AddSurfaceMEBus appends to. The property has no setter,
        /// so callers can change its contents but cannot replace it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SurfaceMEBus> Bus { get { return bus; } }

        public SurfaceMEBus(string Name, E_DID DID)
            : base(Name, DID)
        {
            // Any exception while creating the collection is logged through LogNut instead of
            // propagating, so construction itself does not fail on it.
            try
            {
                bus = new System.Collections.ObjectModel.ObservableCollection<SurfaceMEBus>();
            }
            catch (System.Exception e)
            {
                LogNut.LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Appends to the end of the list with no check for null or duplicates, so the same child
        /// can appear more than once.
        /// </summary>
        public void AddSurfaceMEBus(SurfaceMEBus mebus)
        {
            bus.Add(mebus);
        }

        /// <summary>
        /// These getters read State by E_PID on every access and return whatever IProperty the base
        /// device holds for that key.
        /// </summary>
        public IProperty CrossbarSourceDoubleClickAction { get { return State[E_PID.kCrossbarSourceDoubleClickAction]; } }
        public IProperty CrossbarSourceDoubleClickTogglesShiftState { get { return State[E_PID.kCrossbarSourceDoubleClickTogglesShiftState]; } }
        public IProperty KeyButtonAutoTransEnables { get { return State[E_PID.kKeyButtonAutoTransEnables]; } }
        public IProperty PanelLatchMode { get { return State[E_PID.kPanelLatchMode]; } }
        public IProperty ShiftBusPrefsOn { get { return State[E_PID.kShiftBusPrefsOn]; } }
    }

    //----------------------------------------------------------------------
    public class SurfaceAuxPanel : CplParameters.DeviceBase
    {
        /// <summary>
        /// Every instance uses the fixed E_DID kSurfaceAuxPanel, so all aux panels built here share
        /// one device ID. Construction is internal to this assembly.
        /// </summary>
        internal SurfaceAuxPanel(string Name)
            : base(Name, E_DID.kSurfaceAuxPanel)
        {
        }

        public IProperty CrossbarSourceDoubleClickAction { get { return State[E_PID.kCrossbarSourceDoubleClickAction]; } }
        public IProperty CrossbarSourceDoubleClickTogglesShiftState { get { return State[E_PID.kCrossbarSourceDoubleClickTogglesShiftState]; } }
    }

    //---------------------------------------------------------------------
    public class KeyDropPreference : CplParameters.DeviceBase
    {        
        /// <summary>
        /// Name and device ID pass straight to DeviceBase, so the caller decides which E_DID this
        /// preference addresses.
        /// </summary>
        public KeyDropPreference(string Name, E_DID DID)
            : base(Name, DID)
        { }

        public IProperty KeyToDrop { get { return State[E_PID.kKeyToDrop]; } }
    }

    public class SuiteProfileForDevice : CplParameters.DeviceBase
    {        
        /// <summary>
        /// Like KeyDropPreference, the E_DID is supplied by the caller. Every command sent below
        /// targets that DID.
        /// </summary>
        public SuiteProfileForDevice(string Name, E_DID DID)
            : base(Name, DID)
        {   
        }  

        public IProperty SafeTitleOn { get { return State[E_PID.kSafeTitleOn]; } }
        public IProperty MultiPvwMode { get { return State[E_PID.kMultiPvwMode]; } }
        public IProperty SafeActionOn { get { return State[E_PID.kSafeActionOn]; } }
        public IProperty SafeCenterOn { get { return State[E_PID.kSafeCenterOn]; } }
        public IProperty SafeScreenUnitGridOn { get { return State[E_PID.kSafeScreenUnitGridOn]; } }
        public IProperty Safe43TitleOn { get { return State[E_PID.kSafe43TitleOn]; } }
        public IProperty Safe43ActionOn { get { return State[E_PID.kSafe43ActionOn]; } }
        public IProperty SafeUserLinesOn { get { return State[E_PID.kSafeUserLinesOn]; } }

        public IProperty MePreviewMode { get { return State[E_PID.kMePreviewMode]; } }
        public IProperty MaskInhibit { get { return State[E_PID.kMaskInhibit]; } }
        public IProperty MaskForce { get { return State[E_PID.kMaskForce]; } }

        public IProperty MaskDimAllKeysOn { get { return State[E_PID.kMaskDimAllKeysOn]; } }
        public IProperty IsolatedHoldToPvwOn { get { return State[E_PID.kIsolatedHoldToPvwOn]; } }


        /// <summary>
        /// These four values are the ones SafeTitleSetToDefault sets to 0.
        /// </summary>
        public IProperty SafeAreaLeft { get { return State[E_PID.kSafeAreaLeft]; } }
        public IProperty SafeAreaRight { get { return State[E_PID.kSafeAreaRight]; } }
        public IProperty SafeAreaTop { get { return State[E_PID.kSafeAreaTop]; } } 
        public IProperty SafeAreaBottom { get { return State[E_PID.kSafeAreaBottom]; } }

        /// <summary>
        /// The two values CrosshairSetToDefault resets.
        /// </summary>
        public IProperty SafeUserLineHorizontal { get { return State[E_PID.kSafeUserLineHorizontal]; } }
        public IProperty SafeUserLineVertical { get { return State[E_PID.kSafeUserLineVertical]; } }

        public IProperty EMemLevel { get { return State[E_PID.kEMemLevel]; } }
        public IProperty DeviceName { get { return State[E_PID.kDeviceName]; } } 

        /// <summary>
        /// Sends four separate SetFloat commands, each setting one safe-area edge of this device to
        /// the static value 0, in the order left, right, top, bottom. Nothing here changes the
        /// local IProperty values directly.
        /// </summary>
        public void SafeTitleSetToDefault()
        {
            CplClient.CPLProvider.Instance.Command.SetFloat(E_PID.kSafeAreaLeft, DID, E_Cpl2SetType.kSetToStaticVal, 0);
            CplClient.CPLProvider.Instance.Command.SetFloat(E_PID.kSafeAreaRight, DID, E_Cpl2SetType.kSetToStaticVal, 0);
            CplClient.CPLProvider.Instance.Command.SetFloat(E_PID.kSafeAreaTop, DID, E_Cpl2SetType.kSetToStaticVal, 0);
            CplClient.CPLProvider.Instance.Command.SetFloat(E_PID.kSafeAreaBottom, DID, E_Cpl2SetType.kSetToStaticVal, 0);
        }

        /// <summary>
        /// Sends the horizontal and vertical user-line values as static 0, one command each,
        /// addressed to this device's DID.
        /// </summary>
        public void CrosshairSetToDefault()
        {
            CplClient.CPLProvider.Instance.Command.SetFloat(E_PID.kSafeUserLineHorizontal, DID, E_Cpl2SetType.kSetToStaticVal, 0);
            CplClient.CPLProvider.Instance.Command.SetFloat(E_PID.kSafeUserLineVertical, DID, E_Cpl2SetType.kSetToStaticVal, 0);
        }
    }

    /// <summary>
    /// Sends copy, swap and undo requests between two devices as events addressed to this device.
    /// The Busy property reads back its state.
    /// </summary>
    public class CopySwap : CplParameters.DeviceBase
    {
        public CopySwap(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        //---------------------------------------------------------
        public IProperty Busy { get { return State[E_PID.kBusy]; } }

        /// <summary>
        /// All three actions build the same kind of item, differing only in the command byte. They
        /// send it as a kCopySwap event to this device's DID with the same constant 25.
        /// </summary>
        public void Copy(E_DID srcDevice, E_DID destDevice, int option)
        {
            CopySwapItem item = CreateCopySwapItem(E_CopySwapAction.kCopySwapCmd_Copy, srcDevice, destDevice, option);
            CplClient.CPLProvider.Instance.Command.SetEventCopySwap(E_EID.kCopySwap, DID, item, (short)25);
        }

        public void Swap(E_DID srcDevice, E_DID destDevice, int option)
        {
            CopySwapItem item = CreateCopySwapItem(E_CopySwapAction.kCopySwapCmd_Swap, srcDevice, destDevice, option);
            CplClient.CPLProvider.Instance.Command.SetEventCopySwap(E_EID.kCopySwap, DID, item, (short)25);
        }

        public void Undo(E_DID srcDevice, E_DID destDevice, int option)
        {
            CopySwapItem item = CreateCopySwapItem(E_CopySwapAction.kCopySwapCmd_Undo, srcDevice, destDevice, option);
            CplClient.CPLProvider.Instance.Command.SetEventCopySwap(E_EID.kCopySwap, DID, item, (short)25);
        }

        /// <summary>
        /// Fills the command structure that the three actions send, converting every multi-byte
        /// field to network (big-endian) byte order.
        /// </summary>
        private CopySwapItem CreateCopySwapItem(E_CopySwapAction action, E_DID srcDevice, E_DID destDevice, int option)
        {
            CopySwapItem item = new CopySwapItem();
            item.nFormat = 0; // 0 = iCopySwapCmdStruct, 1 = WindowCopySwapCmdStruct
            // Convert.ToByte throws OverflowException if the action's underlying value lies
            // outside 0 to 255. As a single byte it needs no reordering.
            item.nCommand = Convert.ToByte(action); // See enum of E_CopySwapAction
            // Convert.ToInt16 throws OverflowException for options outside -32768 to 32767. On a
            // little-endian host an option of 1 (0x0001) is stored as 0x0100, which reads as 256
            // locally.
            item.nOption = IPAddress.HostToNetworkOrder(Convert.ToInt16(option));
            // The 32-bit device IDs are reordered the same way. On a little-endian host 0x00000001
            // becomes 0x01000000.
            item.lSrcDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(srcDevice)); // Source DynDevID value
            item.lDestDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(destDevice)); // Dest DynDevID value
            item.SrcSourceID = 0; // unused
            item.DestSourceID = 0; // unused
            return item;
        }
    }
}
