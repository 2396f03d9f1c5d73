/*
 * Builds the client-side model of bus linking. The model has one device that sends link-change
 * events, a list object that subscribes to link data, one device per linkable slave bus and one
 * device per aux-bus name. The constructor fills the slave-bus collection first, then the aux-name
 * collection, then creates the BusLinking device and the ListMultipleBusLinking, both with the
 * same fixed device id. Each slave-bus id comes from CPLDeviceIdEncoder.Encode with the source bus
 * type and a bus index, and the set of busses depends on Frame.Instance counts. Each build step
 * catches and logs its own exceptions, so a failure leaves a partly filled collection or a null
 * field and raises no error.
 */
using System;
using System.Collections.ObjectModel;
using CplClient;
using Devices.CPLClientDotNet;
using CPLCommand = CplClient.CPLCommand;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    public class MultipleBusLinking
    {
        #region Inner Class

        /// <summary>
        /// Device that exposes only the aux bus name, read from its own State. CreateBusLinkAuxName
        /// creates each one with an empty display name.
        /// </summary>
        public class BusLinkAuxName : DeviceBase
        {
            internal BusLinkAuxName(string Name, E_DID DID)
                : base(Name, DID)
            {

            }

            #region Properties

            public IProperty AuxBusName
            {
                get { return State[E_PID.kAux1BusNameSid]; }
            }

            #endregion
        }

        /// <summary>
        /// One device per linkable source bus. Each property indexes this device's State by a
        /// bus-linking property id, and the nested SlaveBusses collection starts null.
        /// </summary>
        public class SlaveBus : DeviceBase
        {
            ObservableCollection<SlaveBus> slaveBusses = null;

            internal SlaveBus(string Name, E_DID DID)
                : base(Name, DID)
            {

            }

            public ObservableCollection<SlaveBus> SlaveBusses
            {
                get { return slaveBusses; }
                set { slaveBusses = value; }
            }

            #region SlaveBus Definition

            public IProperty InhibitAllLinks
            {
                get { return State[E_PID.kBusInhibitAllLinksSid]; }
            }

            public IProperty IsLinkEnabled
            {
                get { return State[E_PID.kBusIsLinkEnabledSid]; }
            }

            public IProperty DoesBusHoldInhibitBusLinking
            {
                get { return State[E_PID.kBusDoesBusHoldInhibitBusLinkingSid]; }
            }

            public IProperty LinkableBusStatus
            {
                get { return State[E_PID.kBusLinkableBusStatusSid]; }
            }

            public IProperty BusLinkingError
            {
                get { return State[E_PID.kBusBusLinkingErrorSid]; }
            }

            public IProperty MasterBus
            {
                get { return State[E_PID.kBusMasterBusSid]; }
            }

            public IProperty SubstitutionTable
            {
                get { return State[E_PID.kBusSubstitutionTableSid]; }
            }

            #endregion
        }

        /// <summary>
        /// Device that reads three bus-linking properties from its State and sends the two
        /// link-change events through the shared CPLProvider command.
        /// </summary>
        public class BusLinking : DeviceBase
        {
            internal BusLinking(string Name, E_DID DID)
                : base(Name, DID)
            {

            }

            #region BusLinking Definition
            public IProperty InhibitAllLinks
            {
                get { return State[E_PID.kBusLinkingInhibitAllLinksSid]; }
            }

            public IProperty DoesBusHoldInhibitBusLinking
            {
                get { return State[E_PID.kBusLinkingDoesBusHoldInhibitBusLinkingSid]; }
            }

            public IProperty BusLinkingError
            {
                get { return State[E_PID.kBusLinkingBusLinkingErrorSid]; }
            }



            /// <summary>
            /// The byte image is passed as the event payload for this device's DID, with its length
            /// cast to short. A null array throws at .Length before anything is sent.
            /// </summary>
            public void ChangeSourceLink(byte[] eventData)
            {
                // This event is used to change the state of the bus links by setting a byte image of the links.
                CPLCommand command = CPLProvider.Instance.Command;

                command.SetEvent(E_EID.kBusLinkingChangeSourceLinkEid, DID, eventData,
                                 (short) eventData.Length);
            }

            /// <summary>
            /// Sent the same way as ChangeSourceLink but with the table-name event id; the caller
            /// builds the payload bytes.
            /// </summary>
            public void ChangeSourceTableName(byte[] eventData)
            {
                //set the name of a slave bus. This function allows the bus link matrix to be updated with new names. 
                //It assumes that the bus link matrix is currently in a named table configuration. 
                //If the current table configuration is unnamed, this call will change the current table configuration into a named configuration.

                CPLCommand command = CPLProvider.Instance.Command;

                command.SetEvent(E_EID.kBusLinkingChangeSourceTableNameEid, DID, eventData,
                                 (short) eventData.Length);
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Fixed device id shared by busLink and multipleBusLinkingList, so both address the same
        /// device.
        /// </summary>
        private const E_DID BusLinkingDid = unchecked((E_DID)(-1711276032));

        /// <summary>
        /// Holds only the last aux-name device created in the loop; auxBusLinkName holds all of
        /// them.
        /// </summary>
        private BusLinkAuxName busLinkName;

        private ObservableCollection<BusLinkAuxName> auxBusLinkName;
        private BusLinking busLink = null;
        private ListMultipleBusLinking multipleBusLinkingList;

        private ObservableCollection<SlaveBus> slaveBusses = null;

        public ObservableCollection<BusLinkAuxName> AuxBusLinkName
        {
            get { return auxBusLinkName; }
            set { auxBusLinkName = value; }
        }

        public BusLinking BusLink
        {
            get { return busLink; }
            set { busLink = value; }
        }

        /// <summary>
        /// Read-only; the constructor sets it, and it stays null if construction throws before that
        /// point.
        /// </summary>
        public ListMultipleBusLinking MultipleBusLinkingList
        {
            get { return multipleBusLinkingList; }
        }

        /// <summary>
        /// Order matters only in that the collections are built before the link device and list. A
        /// failure inside CreateSlaveBusses or CreateBusLinkAuxName is caught there, so
        /// construction continues.
        /// </summary>
        public MultipleBusLinking()
        {
            try
            {
                CreateSlaveBusses();
                CreateBusLinkAuxName();

                busLink = new BusLinking("Bus Linking", BusLinkingDid);
                multipleBusLinkingList = new ListMultipleBusLinking(E_LID.kOS500MultipleBusLinkingListLid,
                                                                    BusLinkingDid,
                                                                    E_SubscribeFlags.kRequestSubscribeFlag);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        public ObservableCollection<SlaveBus> SlaveBusses
        {
            get { return slaveBusses; }
            set { slaveBusses = value; }
        }

        /// <summary>
        /// Replaces slaveBusses with a new collection on each call. It adds the aux busses first,
        /// then for each of five banks six keys, A, B, optionally C and D, UT1 and UT2, and finally
        /// the EDPM channels.
        /// </summary>
        public void CreateSlaveBusses()
        {
            try
            {
                slaveBusses = new ObservableCollection<SlaveBus>();

                // ii carries the bus index. In the aux loop it counts up from 0, so with 4 aux
                // busses "Aux 1" to "Aux 4" get indices 0 to 3.
                int ii = 0;

                //Create All Aux Busses
                for (int jj = 1; jj <= Frame.Instance.NumberOfAuxBusses; jj++)
                {
                    string nameAuxBus = string.Format("Aux {0}", jj);
                    E_DID did =
                        (E_DID)
                        CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii++);
                    slaveBusses.Add(new SlaveBus(nameAuxBus, did));
                }


                // kk 1 to 3 give ME1 to ME3, kk 4 gives PGM and kk 5 gives ME4. Banks are
                // therefore added in the order ME1, ME2, ME3, PGM, ME4.
                for (int kk = 1; kk <= 5; kk++)
                {
                    //Name the busses on the basis of PGM, ME1 to ME4
                    string nameMEBankBus = string.Empty;
                    if (kk == 4) //PGM
                    {
                        nameMEBankBus = "PGM";
                    }
                    else if (kk == 5) //ME4 is treated as PST
                    {
                        nameMEBankBus = string.Format("ME{0}", kk - 1);
                    }
                    else
                    {
                        nameMEBankBus = string.Format("ME{0}", kk); //ME1 - ME3
                    }

                    //Create ME Keys
                    for (int ll = 1; ll <= 6; ll++)
                    {
                        // The index is looked up by enum member name, so kk 4 and ll 2 give
                        // "kBusPGMKey2". A missing name makes Enum.Parse throw, which stops the
                        // whole build at this point with the collection partly filled.
                        ii =
                            (int)
                            Enum.Parse(typeof (E_Buses),
                                       string.Format("kBus{0}Key{1}", nameMEBankBus, ll));
                        // Display name for the same key, e.g. "PGM Key2".
                        string nameMEBankBusKey = string.Format("{0} Key{1}", nameMEBankBus, ll);
                        E_DID did =
                            (E_DID)
                            CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                        slaveBusses.Add(new SlaveBus(nameMEBankBusKey, did));
                    }


                    //Create ME A
                    ii =
                        (int)Enum.Parse(typeof (E_Buses), string.Format("kBus{0}A", nameMEBankBus));
                    string strBus = string.Format("{0} A", nameMEBankBus);
                    E_DID id =
                        (E_DID)
                        CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                    slaveBusses.Add(new SlaveBus(strBus, id));

                    //Create ME B
                    ii =
                        (int)Enum.Parse(typeof (E_Buses), string.Format("kBus{0}B", nameMEBankBus));
                    strBus = string.Format("{0} B", nameMEBankBus);
                    id =
                        (E_DID)
                        CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                    slaveBusses.Add(new SlaveBus(strBus, id));

                    //Create ME 704 Busses
                    if (Frame.Instance.NumberOfBackground == (int)E_BackgroundInputs.k704)
                    {
                        //Create ME C
                        ii =
                            (int)Enum.Parse(typeof (E_Buses), string.Format("kBus{0}C", nameMEBankBus));
                        // C and D are added only when the frame's background count equals k704.
                        // They sit between B and UT1 in the collection.
                        strBus = string.Format("{0} C", nameMEBankBus);
                        id =
                       (E_DID)
                       CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                        slaveBusses.Add(new SlaveBus(strBus, id));

                        //Create ME D
                        ii =
                            (int)Enum.Parse(typeof (E_Buses), string.Format("kBus{0}D", nameMEBankBus));
                        strBus = string.Format("{0} D", nameMEBankBus);
                        id =
                            (E_DID)
                            CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                        slaveBusses.Add(new SlaveBus(strBus, id));
                    }

                    //Create ME UT1
                    ii =
                        (int)Enum.Parse(typeof (E_Buses), string.Format("kBus{0}UT1", nameMEBankBus));
                    // The display name uses "U1" while the enum member uses "UT1"; UT2 below
                    // follows the same pattern.
                    strBus = string.Format("{0} U1", nameMEBankBus);
                    id =
                        (E_DID)
                        CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                    slaveBusses.Add(new SlaveBus(strBus, id));


                    //Create ME UT2
                    ii =
                        (int)Enum.Parse(typeof (E_Buses), string.Format("kBus{0}UT2", nameMEBankBus));
                    strBus = string.Format("{0} U2", nameMEBankBus);
                    id =
                        (E_DID)
                        CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii);
                    slaveBusses.Add(new SlaveBus(strBus, id));
                }

                //EDPM Busses
                ii = 156; //156 is First Index of EDPM Busses
                // ii restarts at 156 whatever the earlier loops left in it, so channel n gets
                // index 155 + n. For example Ch1 gets 156 and Ch2 gets 157.
                for (int kk = 0; kk < Frame.Instance.NumberOfEDPMChannel; kk++)
                {
                    string strBus = string.Format("Ch{0}", kk + 1);
                    E_DID id =
                        (E_DID)
                        CPLDeviceIdEncoder.Encode(eBusLinkingBusType.kBusLinkingBusTypeSource, (eBus)ii++);
                    slaveBusses.Add(new SlaveBus(strBus, id));
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; slaveBusses keeps every bus added before the failure.
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Creates one name device per aux bus, with device ids that run consecutively from
        /// kAux1BusNameStringSourceDid.
        /// </summary>
        private void CreateBusLinkAuxName()
        {
            try
            {
                auxBusLinkName = new ObservableCollection<BusLinkAuxName>();

                for (int kk = 0; kk < Frame.Instance.NumberOfAuxBusses; kk++)
                {
                    // The device id is the base id plus the loop index, so the third aux bus gets
                    // the base id + 2.
                    E_DID id = (E_DID)
                               ((int)E_DID.kAux1BusNameStringSourceDid + kk);
                    busLinkName = new BusLinkAuxName(string.Empty, id);
                    auxBusLinkName.Add(busLinkName);
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
    }
}
