/*
 * Models one eDPM unit as a MixEffectBase. The constructor builds a fixed tree of channels,
 * partitions, complex wipe generators, wipe, T/E, global T/E and keyer paths, plus the primary and
 * secondary transition-wipe and colour matte trees. Each device ID comes either from parsing a
 * composed enum member name or from parsing a number built from the low four bits of this unit's
 * DID. A presence handler listens to system-wide properties and recomputes
 * isEnabledPresentProperty. Callers attach Type and Hold listeners to every path with the Assign
 * methods and detach them with the Unassign methods; each change folds all path values into one
 * aggregated Type or Hold.
 */
using System;
using System.Collections.Generic;

namespace Devices
{
    public class eDPM : MixEffectBase
    {
        /// <summary>
        /// Holds the six channels added by CreateChannels during construction; the Channel property
        /// exposes this same collection.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<eDPMChannel> channel;

        /// <summary>
        /// Aggregated path type written only by UpdateMixEffectPathType: the shared type when every
        /// path reports the same value from 1 to 4, otherwise 0.
        /// </summary>
        protected Devices.CplParameters.DeviceProperty _Type = new Devices.CplParameters.DeviceProperty("Type", unchecked((CplClient.E_SuiteIDType)(-1)));

        /// <summary>
        /// Selection flag set to false in the constructor and changed only through ChangeIsChecked
        /// and SetIsChecked.
        /// </summary>
        protected Devices.CplParameters.DeviceProperty _IsChecked = new Devices.CplParameters.DeviceProperty("IsChecked", unchecked((CplClient.E_SuiteIDType)(-1)));

        /// <summary>
        /// Aggregated hold value written only by UpdateMixEffectPathHold, with the same
        /// all-paths-agree rule as _Type.
        /// </summary>
        protected Devices.CplParameters.DeviceProperty _Hold = new Devices.CplParameters.DeviceProperty("Hold", unchecked((CplClient.E_SuiteIDType)(-1)));

        private Devices.MasterEMemLevel masterEMEM;

        /// <summary>
        /// These four lists record the path Type properties that
        /// AssignTypePropertyChangedEventHandler subscribed to, so the Unassign method can detach
        /// exactly those handlers and then clear the lists.
        /// </summary>
        private List<Devices.CplParameters.DeviceProperty> dpWipe;
        private List<Devices.CplParameters.DeviceProperty> dpTE;
        private List<Devices.CplParameters.DeviceProperty> dpGlobalTE;
        private List<Devices.CplParameters.DeviceProperty> dpKeyer;

        /// <summary>
        /// Counterparts of the Type lists for the path Hold properties, filled by
        /// AssignHoldPropertyChangedEventHandler and emptied by
        /// UnassignHoldPropertyChangedEventHandler.
        /// </summary>
        private List<Devices.CplParameters.DeviceProperty> dpWipeHold;
        private List<Devices.CplParameters.DeviceProperty> dpTEHold;
        private List<Devices.CplParameters.DeviceProperty> dpGlobalTEHold;
        private List<Devices.CplParameters.DeviceProperty> dpKeyerHold;

        public System.Collections.ObjectModel.ObservableCollection<Devices.eDPMChannel> Channel
        {
            get
            {
                return this.channel;
            }
        }

        public Devices.IProperty Type
        {
            get
            {
                return this._Type;
            }
        }

        public Devices.IProperty HoldSet
        {
            get
            {
                return this._Hold;
            }
        }

        public Devices.IProperty IsChecked
        {
            get
            {
                return this._IsChecked;
            }
        }

        /// <summary>
        /// Two mattes, one per partition, each bound to that partition's first transition-wipe DID;
        /// filled by the constructor.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Devices.Matte> PartitionTransWipe
        {
            get
            {
                return this._partitiontranswipe;
            }
        }

        /// <summary>
        /// Two TransPartition entries, "Primary Wipe" and "Secondary Wipe", each holding two mattes
        /// with two wipe-generator children.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Devices.MixEffectBase.TransPartition> PriSecPartition
        {
            get
            {
                return this.prisecpartition;
            }
        }

        /// <summary>
        /// Two TransPartition entries, primary and secondary, each holding two MatteGen groups
        /// whose mattes carry the per-generator colour entries.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Devices.MixEffectBase.TransPartition> PriSecClrPartition
        {
            get
            {
                return this.prisecclrpartition;
            }
        }

        public Devices.MasterEMemLevel MasterEMEMLevel
        {
            get
            {
                return this.masterEMEM;
            }
        }

        public eDPM(string Name, CplClient.E_DID DID)
            : base(Name, DID, true)
        {
            ((System.ComponentModel.INotifyPropertyChanged)(((object)(Frame.Instance.Surface_Global.WhatSuiteAmI)))).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnWhatSuiteAmIPropertyChanged);
            // The presence subscriptions run before the collections below are created;
            // OnDevPresentPropertyChanged does not touch those collections.
            this.SubscribeToEDPMMEAcquireList();
            this.SubscribeToDevPresent(DID);
            // Every collection must exist before the Create calls below, because each of those
            // methods adds straight into one of them.
            this.channel = new System.Collections.ObjectModel.ObservableCollection<Devices.eDPMChannel>();
            this._partitions = new System.Collections.ObjectModel.ObservableCollection<Devices.Partition>();
            this._complexwipegenerators = new System.Collections.ObjectModel.ObservableCollection<Devices.ComplexWipeGenerator>();
            this._wipePath = new System.Collections.ObjectModel.ObservableCollection<Devices.MEWipePath>();
            this._tePath = new System.Collections.ObjectModel.ObservableCollection<Devices.METEPath>();
            this._globalTEPath = new System.Collections.ObjectModel.ObservableCollection<Devices.MEGlobalTEPath>();
            this._edpmKeyerPath = new System.Collections.ObjectModel.ObservableCollection<Devices.eDPMKeyerPath>();
            this.prisecpartition = new System.Collections.ObjectModel.ObservableCollection<Devices.MixEffectBase.TransPartition>();
            this.prisecclrpartition = new System.Collections.ObjectModel.ObservableCollection<Devices.MixEffectBase.TransPartition>();
            this._partitiontranswipe = new System.Collections.ObjectModel.ObservableCollection<Devices.Matte>();
            this.masterEMEM = new Devices.MasterEMemLevel("EDPMMasterEMEMLevel", CplClient.E_DID.kDIDEDPMMasterEMEMLevel);

            // The counts passed here fix the structure: six channels and four complex wipe
            // generators. The partition and path methods use their own fixed counts.
            this.CreateChannels(6);
            this.CreatePartitions();
            this.CreateComplexWipeGenerators(4);
            this.CreateWipePath();
            this.CreateTEPath();
            this.CreateGlobalTEPath();
            this.CreateKeyerPath();

            // The handler bookkeeping lists start empty; they fill only when a caller runs the
            // Assign methods.
            this.dpWipe = new List<Devices.CplParameters.DeviceProperty>();
            this.dpTE = new List<Devices.CplParameters.DeviceProperty>();
            this.dpGlobalTE = new List<Devices.CplParameters.DeviceProperty>();
            this.dpKeyer = new List<Devices.CplParameters.DeviceProperty>();

            this.dpWipeHold = new List<Devices.CplParameters.DeviceProperty>();
            this.dpTEHold = new List<Devices.CplParameters.DeviceProperty>();
            this.dpGlobalTEHold = new List<Devices.CplParameters.DeviceProperty>();
            this.dpKeyerHold = new List<Devices.CplParameters.DeviceProperty>();

            this._IsChecked.ModifyProperty(false);

            // Enum.Parse throws ArgumentException when a composed name is not an E_DID member, so
            // a failure anywhere in this constructor aborts construction of the whole unit.
            CplClient.E_DID spriimmedPrimSubMenuDID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition1", 1));
            CplClient.E_DID spriimmedSecSubMenuDID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition2", 1));
            String spriimmedPrimMenuName = String.Format("EDPM {0} Pri", 1);
            String spriimmedSecMenuName = String.Format("EDPM {0} Sec", 1);

            // Each partition gets two top-level mattes that share the same name and DID. The first
            // collects the Trans1 wipe generators and the Clr one collects the Trans2 generators.
            Matte MEPartition1 = new Matte(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            Matte MEPartition2 = new Matte(spriimmedSecMenuName, spriimmedSecSubMenuDID);

            Matte MEPartition1Clr = new Matte(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            Matte MEPartition2Clr = new Matte(spriimmedSecMenuName, spriimmedSecSubMenuDID);

            int numPartitions = 2;

            //Primary and Secondary wipe menus
            for (int i = 1; i <= numPartitions; i++)
            {
                string transWipeDIDPrim = String.Format("kDIDEDPM{0}Partition{1}Trans1", 1, i);
                string transWipeDIDSec = String.Format("kDIDEDPM{0}Partition{1}Trans2", 1, i);

                for (int j = 1; j <= numPartitions; j++)
                {
                    CplClient.E_DID transWipeGenDIDPrim = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("{0}WipeGen{1}", transWipeDIDPrim, j));
                    CplClient.E_DID transWipeGenDIDSec = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("{0}WipeGen{1}", transWipeDIDSec, j));

                    if (i == 1)
                    {
                        MEPartition1.AddMatteTrans(new Matte("Pri Trans Wipe 1", transWipeGenDIDPrim));
                        MEPartition1Clr.AddMatteTrans(new Matte("Pri Trans Wipe 2", transWipeGenDIDSec));
                    }

                    else if (i == 2)
                    {
                        MEPartition2.AddMatteTrans(new Matte("Sec Trans Wipe 1", transWipeGenDIDPrim));
                        MEPartition2Clr.AddMatteTrans(new Matte("Sec Trans Wipe 2", transWipeGenDIDSec));
                    }

                }
            }


            // Both transitions take the same base constant as their DID and differ only in name
            // and contents; primary holds partition 1's mattes and secondary holds partition 2's.
            TransPartition prisecMETransition = new TransPartition("Primary Wipe", (CplClient.E_DID)CplClient.E_Constants.kConstEDPM1Base);
            TransPartition prisecMEClrTransition = new TransPartition("Secondary Wipe", (CplClient.E_DID)CplClient.E_Constants.kConstEDPM1Base);
            prisecMETransition.AddWipePartition(MEPartition1);
            prisecMETransition.AddWipePartition(MEPartition1Clr);
            prisecMEClrTransition.AddWipePartition(MEPartition2);
            prisecMEClrTransition.AddWipePartition(MEPartition2Clr);
            this.prisecpartition.Add(prisecMETransition);
            this.prisecpartition.Add(prisecMEClrTransition);

            // These are the TransWipe1 DIDs of each partition; the TransWipe2 entries are not
            // included in PartitionTransWipe.
            CplClient.E_DID spriimmedPrimTransistion = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition1TransWipe1", 1));
            CplClient.E_DID spriimmedSecTransistion = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition2TransWipe1", 1));

            Matte PartitionTranstionWipe1 = new Matte(String.Format("ME {0} Partition 1 Trans Wipe", 1), spriimmedPrimTransistion);
            Matte PartitionTranstionWipe2 = new Matte(String.Format("ME {0} Partition 2 Trans Wipe", 1), spriimmedSecTransistion);

            this._partitiontranswipe.Add(PartitionTranstionWipe1);
            this._partitiontranswipe.Add(PartitionTranstionWipe2);

            // Eight colour holders, one per partition, transition wipe and generator. Each gets
            // two colour mattes in the triple loop below.
            Matte transPriWipe1Gen1 = new Matte(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            Matte transPriWipe1Gen2 = new Matte(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            Matte transPriWipe2Gen1 = new Matte(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            Matte transPriWipe2Gen2 = new Matte(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            Matte transSecWipe1Gen1 = new Matte(spriimmedSecMenuName, spriimmedSecSubMenuDID);
            Matte transSecWipe1Gen2 = new Matte(spriimmedSecMenuName, spriimmedSecSubMenuDID);
            Matte transSecWipe2Gen1 = new Matte(spriimmedSecMenuName, spriimmedSecSubMenuDID);
            Matte transSecWipe2Gen2 = new Matte(spriimmedSecMenuName, spriimmedSecSubMenuDID);

            // Over i (partition), j (transition wipe) and k (colour), each iteration parses two
            // names. For example, i = 2, j = 1, k = 2 gives
            // kDIDEDPM1Partition2TransWipe1Gen1Color2 for transSecWipe1Gen1 and the Gen2 variant
            // for transSecWipe1Gen2. That makes sixteen parsed colour DIDs in total.
            for (int i = 1; i <= numPartitions; i++)
            {
                // Both prefixes are the same string; the generator number appended below is what
                // separates the Gen1 and Gen2 names.
                string p1TransWipe = String.Format("kDIDEDPM{0}Partition{1}", 1, i);
                string p2TransWipe = String.Format("kDIDEDPM{0}Partition{1}", 1, i);

                for (int j = 1; j <= numPartitions; j++)
                {
                    string transWipeGen1 = String.Format("{0}TransWipe{1}Gen1", p1TransWipe, j);
                    string transWipeGen2 = String.Format("{0}TransWipe{1}Gen2", p2TransWipe, j);

                    for (int k = 1; k <= numPartitions; k++)
                    {

                        CplClient.E_DID p1Color = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("{0}Color{1}", transWipeGen1, k));
                        CplClient.E_DID p2Color = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("{0}Color{1}", transWipeGen2, k));

                        if (i == 1)
                        {
                            if (j == 1)
                            {
                                transPriWipe1Gen1.AddColors(new Matte("Pri Trans 1 Wipe Gen 1", p1Color));
                                transPriWipe1Gen2.AddColors(new Matte("Pri Trans 1 Wipe Gen 2", p2Color));
                            }

                            else if (j == 2)
                            {
                                transPriWipe2Gen1.AddColors(new Matte("Pri Trans 2 Wipe Gen 1", p1Color));
                                transPriWipe2Gen2.AddColors(new Matte("Pri Trans 2 Wipe Gen 2", p2Color));
                            }
                        }

                        else if (i == 2)
                        {
                            if (j == 1)
                            {
                                transSecWipe1Gen1.AddColors(new Matte("Sec Trans 1 Wipe Gen 1", p1Color));
                                transSecWipe1Gen2.AddColors(new Matte("Sec Trans 1 Wipe Gen 2", p2Color));
                            }

                            else if (j == 2)
                            {
                                transSecWipe2Gen1.AddColors(new Matte("Sec Trans 2 Wipe Gen 1", p1Color));
                                transSecWipe2Gen2.AddColors(new Matte("Sec Trans 2 Wipe Gen 2", p2Color));
                            }
                        }
                    }
                }
            }

            // Regroups the colour holders by transition wipe: each MatteGen pairs the Gen1 and
            // Gen2 holders of one wipe, and each TransPartition takes its two wipes.
            TransPartition prisecMEClip = new TransPartition("Primary Wipe", (CplClient.E_DID)CplClient.E_Constants.kConstEDPM1Base);
            TransPartition prisecMEClrClip = new TransPartition("Secondary Wipe", (CplClient.E_DID)CplClient.E_Constants.kConstEDPM1Base);

            MatteGen pri1Wipe = new MatteGen(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            MatteGen pri2Wipe = new MatteGen(spriimmedPrimMenuName, spriimmedPrimSubMenuDID);
            MatteGen sec1Wipe = new MatteGen(spriimmedSecMenuName, spriimmedSecSubMenuDID);
            MatteGen sec2Wipe = new MatteGen(spriimmedSecMenuName, spriimmedSecSubMenuDID);

            pri1Wipe.AddPartition(transPriWipe1Gen1);
            pri1Wipe.AddPartition(transPriWipe1Gen2);
            pri2Wipe.AddPartition(transPriWipe2Gen1);
            pri2Wipe.AddPartition(transPriWipe2Gen2);

            sec1Wipe.AddPartition(transSecWipe1Gen1);
            sec1Wipe.AddPartition(transSecWipe1Gen2);
            sec2Wipe.AddPartition(transSecWipe2Gen1);
            sec2Wipe.AddPartition(transSecWipe2Gen2);

            prisecMEClip.AddTransPartition(pri1Wipe);
            prisecMEClip.AddTransPartition(pri2Wipe);

            prisecMEClrClip.AddTransPartition(sec1Wipe);
            prisecMEClrClip.AddTransPartition(sec2Wipe);

            this.prisecclrpartition.Add(prisecMEClip);
            this.prisecclrpartition.Add(prisecMEClrClip);
        }

        /// <summary>
        /// Only the unit whose DID is kDIDEDPM1Base subscribes. For any other DID, nothing here
        /// ever updates isEnabledPresentProperty. Each property read must be a DeviceProperty,
        /// since a null from the as cast would make the += throw.
        /// </summary>
        private void SubscribeToDevPresent(CplClient.E_DID did)
        {
            if (did == CplClient.E_DID.kDIDEDPM1Base)
            {
                Devices.CplParameters.DeviceProperty prop = Frame.Instance.Sys_Global.PhysicalEDPM1Present as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDevPresentPropertyChanged);

                Devices.CplParameters.DeviceProperty edpm = this.IsEnabled as Devices.CplParameters.DeviceProperty;
                edpm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDevPresentPropertyChanged);

                Devices.CplParameters.DeviceProperty sys = Frame.Instance.Sys_Global.SystemActiveEDPMs as Devices.CplParameters.DeviceProperty;
                sys.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDevPresentPropertyChanged);

                Devices.CplParameters.DeviceProperty prop1 = Frame.Instance.Sys_Global.LogicalEDPMAcquiredSuite1 as Devices.CplParameters.DeviceProperty;
                prop1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDevPresentPropertyChanged);

                Devices.CplParameters.DeviceProperty prop2 = Frame.Instance.Sys_Global.LogicalEDPMAcquiredSuite2 as Devices.CplParameters.DeviceProperty;
                prop2.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDevPresentPropertyChanged);

                Devices.CplParameters.DeviceProperty prop3 = Frame.Instance.SystemSwitcher_Global.SystemModel as Devices.CplParameters.DeviceProperty;
                prop3.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDevPresentPropertyChanged);
            }
        }

        /// <summary>
        /// Recomputes whether the unit counts as enabled and present, whichever subscribed property
        /// fired; the sender and the event arguments are ignored.
        /// </summary>
        private void OnDevPresentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Dns lookups or enum conversions can throw here; the catch only logs, so
                // isEnabledPresentProperty keeps its previous value in that case.
                String tmpRemoteIp = this.GetLocalIp();
                String tmpFrameIp = this.GetFrameIp();
                // When the frame address is loopback, equals this host's first IPv4 address, or
                // the system model is unset, control falls through to the final line and presence
                // becomes true.
                if (tmpFrameIp != "127.0.0.1" && tmpFrameIp != tmpRemoteIp && null != Frame.Instance.SystemSwitcher_Global.SystemModel.Property)
                {
                    CplClient.E_SystemModel tmpModelType = (CplClient.E_SystemModel)System.Enum.ToObject(typeof(CplClient.E_SystemModel), Frame.Instance.SystemSwitcher_Global.SystemModel.Property);
                    // On these two system models, presence is purely physical presence and enabled
                    // state. If either value is null, the property is left unchanged.
                    if ((CplClient.E_SystemModel.kSystemModelSD1_4P2M == tmpModelType) || (CplClient.E_SystemModel.kSystemModelSD2_4P2M == tmpModelType))
                    {
                        if (null != Frame.Instance.Sys_Global.PhysicalEDPM1Present.Property && null != this.IsEnabled.Property)
                        {
                            bool tmpIsEnabled = Convert.ToBoolean(this.IsEnabled.Property);
                            bool tmpIsPhysicalPresentEDPM1 = Convert.ToBoolean(Frame.Instance.Sys_Global.PhysicalEDPM1Present.Property);
                            if ((tmpIsPhysicalPresentEDPM1) && (tmpIsEnabled))
                            {
                                this.isEnabledPresentProperty.ModifyProperty(true);
                                return;
                            }
                            this.isEnabledPresentProperty.ModifyProperty(false);
                        }
                        return;
                    }

                    // Otherwise the number of active units decides the result. A count other than
                    // 0, 1 or 2 leaves the property unchanged.
                    if ((null != Frame.Instance.Sys_Global.SystemActiveEDPMs) && (null != this.IsEnabled.Property))
                    {
                        bool tmpIsEnabled = Convert.ToBoolean(this.IsEnabled.Property);

                        short tmpActiveEDPMs = Convert.ToInt16(Frame.Instance.Sys_Global.SystemActiveEDPMs.Property);
                        // This is a direct unboxing cast, so a Property that is not a boxed int
                        // throws InvalidCastException, which lands in the catch.
                        int whatSuiteAmI = (int)Frame.Instance.Surface_Global.WhatSuiteAmI.Property;

                        bool tmpIsLogicalPresentEDPM1Suite1 = Convert.ToBoolean(Frame.Instance.Sys_Global.LogicalEDPMAcquiredSuite1.Property);
                        bool tmpIsLogicalPresentEDPM1Suite2 = Convert.ToBoolean(Frame.Instance.Sys_Global.LogicalEDPMAcquiredSuite2.Property);
                        switch (tmpActiveEDPMs)
                        {
                            case 0:
                                this.isEnabledPresentProperty.ModifyProperty(false);
                                return;
                            // With one active unit: if neither suite has acquired it, it is
                            // present. Otherwise it is present only if this surface's suite holds
                            // it, with suite 0 reading the Suite1 flag and any other value the
                            // Suite2 flag. For example, whatSuiteAmI 1 with only Suite1 acquiring
                            // gives false.
                            case 1:
                                {
                                    if ((false == tmpIsLogicalPresentEDPM1Suite1) && (false == tmpIsLogicalPresentEDPM1Suite2))
                                    {
                                        this.isEnabledPresentProperty.ModifyProperty(true);
                                        return;
                                    }
                                    this.isEnabledPresentProperty.ModifyProperty((0 == whatSuiteAmI ? tmpIsLogicalPresentEDPM1Suite1 : tmpIsLogicalPresentEDPM1Suite2));
                                    return;
                                }
                            case 2:
                                {
                                    this.isEnabledPresentProperty.ModifyProperty(true);
                                    return;
                                }
                        }

                    }
                    return;
                }
                this.isEnabledPresentProperty.ModifyProperty(true);
            }

            catch (System.Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        private String GetFrameIp()
        {
            return CsLib.GvRegistry.FrameIPAddress;
        }

        /// <summary>
        /// Resolves this machine's own host name and returns the first IPv4 address in the list, or
        /// an empty string when none is IPv4. An empty result never equals a non-empty frame
        /// address.
        /// </summary>
        protected String GetLocalIp()
        {
            System.Net.IPHostEntry host;
            String localIP = "";
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                    break;
                }
            }
            return localIP;
        }

        /// <summary>
        /// Keeps the low four bits of the DID and adds the channel index shifted left by four. With
        /// a low nibble of 1, channels 1 to 6 get 17, 33, 49, 65, 81 and 97. Enum.Parse accepts
        /// these numeric strings even if they name no member.
        /// </summary>
        public void CreateChannels(int numEDPMChannel)
        {
            long edpmBasecid = (int)DID & 0x0f;
            for (int i = 1; i <= numEDPMChannel; ++i)
            {
                long utilNumDID = edpmBasecid + (i << 4);
                CplClient.E_DID utilNumInternalDID = (CplClient.E_DID)System.Enum.Parse(typeof(CplClient.E_DID), utilNumDID.ToString());
                String mixerChannelName = String.Format("EDPM1Channel{0}", i);
                // The bus DID always uses the EDPM1 names, whatever this unit's DID is.
                CplClient.E_DID mixerBusChannelDID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM1Channel{0}", i));

                channel.Add(new eDPMChannel(mixerChannelName, mixerBusChannelDID, utilNumInternalDID));
            }
        }

        /// <summary>
        /// Builds two partitions, each with a Program and a CleanFeed output and two transition
        /// wipes, and passes each a derived DID. Partition 2's derived DID is 16 above partition
        /// 1's, matching the shift-by-four spacing used for the channels.
        /// </summary>
        public void CreatePartitions()
        {
            CplClient.E_DID partition1DID = (CplClient.E_DID)System.Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition1", 1));
            CplClient.E_DID partition2DID = (CplClient.E_DID)System.Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition2", 1));

            long edpmBasecid = (int)DID & 0x0f;
            Partition edpmPartition1 = new Partition("EDPM1Partition1", partition1DID, (CplClient.E_DID)edpmBasecid);
            Partition edpmPartition2 = new Partition("EDPM1Partition2", partition2DID, (CplClient.E_DID)(edpmBasecid + 16));

            PGMOutput patrition1Pri = new PGMOutput("PGM Out Pri Program", CplClient.E_DID.kDIDEDPM1Partition1ProgramUcppBitmask);
            PGMOutput patrition1PriClean = new PGMOutput("PGM Out Pri CleanFeed", CplClient.E_DID.kDIDEDPM1Partition1CleanFeedOutputUcppBitmask);

            PGMOutput patrition2Sec = new PGMOutput("PGM Out Sec Program", CplClient.E_DID.kDIDEDPM1Partition2ProgramUcppBitmask);
            PGMOutput patrition2SecClean = new PGMOutput("PGM Out Sec CleanFeed", CplClient.E_DID.kDIDEDPM1Partition2CleanFeedOutputUcppBitmask);

            edpmPartition1.AddPGMOutput(patrition1Pri);
            edpmPartition1.AddPGMOutput(patrition1PriClean);
            edpmPartition2.AddPGMOutput(patrition2Sec);
            edpmPartition2.AddPGMOutput(patrition2SecClean);

            // Adds TransWipe1 and TransWipe2 to each partition; the names are empty and only the
            // parsed DIDs tell the entries apart.
            int numOfStaticPartitionTransitionWipes = 2;
            for (int i = 1; i <= numOfStaticPartitionTransitionWipes; i++)
            {
                CplClient.E_DID transWipeDID1 = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition1TransWipe{1}", 1, i));
                CplClient.E_DID transWipeDID2 = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM{0}Partition2TransWipe{1}", 1, i));

                edpmPartition1.AddPartitionTransitionWipe(new PartitionTransitionWipe("", transWipeDID1));
                edpmPartition2.AddPartitionTransitionWipe(new PartitionTransitionWipe("", transWipeDID2));
            }

            this._partitions.Add(edpmPartition1);
            this._partitions.Add(edpmPartition2);
        }

        /// <summary>
        /// Adds one generator per index from 1 to NumComplexWipes, resolving
        /// kDIDEDPM1ComplexWipe{i} by name. A count above the defined members makes Enum.Parse
        /// throw.
        /// </summary>
        public void CreateComplexWipeGenerators(int NumComplexWipes)
        {
            for (int i = 1; i <= NumComplexWipes; i++)
            {
                string instanceName = String.Format("EDPM1ComplexWipe{0}", i);
                CplClient.E_DID newComplexWipeGeneratorDidOffset = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), String.Format("kDIDEDPM1ComplexWipe{0}", i));
                this._complexwipegenerators.Add(new ComplexWipeGenerator(instanceName, newComplexWipeGeneratorDidOffset));
            }
        }

        /// <summary>
        /// The loop runs from 12 to 15 but uses only i - 12, so the paths are numbered 0 to 3.
        /// </summary>
        public void CreateWipePath()
        {
            // four Wipe paths
            String pathInstancename;
   

            long basecid = (int)DID & 0x0f;
            
            for (int i = 12; i <= 15; i++)
            {
                pathInstancename = String.Format("EDPM{0}WipePath{1}", basecid, (i - 12));

                // Each path is spaced 16 apart above the fixed 0x52000000 offset plus the low
                // nibble. With a low nibble of 1, path 2 gets 0x52000000 + 1 + 32.
                long pathcid = 0x52000000 + basecid + ((i - 12) << 4);
                CplClient.E_DID pathDid = (CplClient.E_DID) Enum.Parse(typeof (CplClient.E_DID), pathcid.ToString());

                MEWipePath edpmWipePath = new MEWipePath(pathInstancename, pathDid);
                this._wipePath.Add(edpmWipePath);
            }
        }

        /// <summary>
        /// Builds six T/E paths numbered 0 to 5. Their DIDs are the low nibble plus index × 16,
        /// with no fixed offset, so T/E path 0 gets the bare low-nibble value.
        /// </summary>
        public void CreateTEPath()
        {
            // six T/E paths
            String pathInstancename;

            long basecid = (int)DID & 0x0f;

            for (int i = 18; i <= 23; i++)
            {
                pathInstancename = String.Format("EDPM{0}TEPath{1}", basecid, (i - 18));

                long pathcid =  basecid + ((i - 18) << 4);
                CplClient.E_DID pathDid = (CplClient.E_DID) Enum.Parse(typeof (CplClient.E_DID), pathcid.ToString());

                METEPath edpmTEPath = new METEPath(pathInstancename, pathDid);
                this._tePath.Add(edpmTEPath);
            }
        }

        /// <summary>
        /// Builds two global T/E paths numbered 0 and 1 with the same offset formula as the T/E
        /// paths, so index n yields the same numeric DID in both.
        /// </summary>
        public void CreateGlobalTEPath()
        {
            // two Global T/E paths
            String pathInstancename;
            
            long basecid = (int)DID & 0x0f;

            for (int i = 16; i <= 17; i++)
            {
                pathInstancename = String.Format("EDPM{0}GlobalTEPath{1}", basecid, (i - 16));

                long pathcid = basecid + ((i - 16) << 4);
                CplClient.E_DID pathDid = (CplClient.E_DID) Enum.Parse(typeof (CplClient.E_DID), pathcid.ToString());

                MEGlobalTEPath edpmGlobalTEPath = new MEGlobalTEPath(pathInstancename, pathDid);
                this._globalTEPath.Add(edpmGlobalTEPath);
            }
        }

        /// <summary>
        /// Builds six keyer paths numbered 0 to 5 with the same nibble-plus-index × 16 DIDs. Each
        /// path also receives this unit, so the keyer path can reach back into it.
        /// </summary>
        public void CreateKeyerPath()
        {
            String pathInstancename;
      
            long basecid = (int)DID & 0x0f;

            for (int i = 4; i <= 9; i++)
            {
                pathInstancename = String.Format("EDPM{0}KeyerPath{1}", basecid, (i - 4));

                long pathcid = basecid + ((i - 4) << 4);
                CplClient.E_DID pathDid = (CplClient.E_DID) Enum.Parse(typeof (CplClient.E_DID), pathcid.ToString());

                eDPMKeyerPath edpmKeyerPath = new eDPMKeyerPath(pathInstancename, pathDid, this);
                this._edpmKeyerPath.Add(edpmKeyerPath);
            }
        }

        /// <summary>
        /// Subscribes OnTypePathChanged to every path's Type and records each property so the
        /// Unassign method can reverse it. Calling this twice without unassigning subscribes and
        /// records each property twice.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            Devices.CplParameters.DeviceProperty prop;
            foreach (Devices.MEWipePath path in _wipePath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                // Only the path's own Type property is kept; a Type that is not a DeviceProperty
                // would make the subscription below throw.
                prop = path.Type as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
                this.dpWipe.Add(prop);
            }

            foreach (Devices.METEPath path in _tePath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Type as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
                this.dpTE.Add(prop);
            }

            foreach (Devices.MEGlobalTEPath path in _globalTEPath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Type as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
                this.dpGlobalTE.Add(prop);
            }

            foreach (Devices.eDPMKeyerPath path in _edpmKeyerPath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Type as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
                this.dpKeyer.Add(prop);
            }
        }

        /// <summary>
        /// The Hold counterpart of AssignTypePropertyChangedEventHandler, over the same four path
        /// collections and in the same order.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            Devices.CplParameters.DeviceProperty prop;
            foreach (Devices.MEWipePath path in _wipePath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Hold as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
                this.dpWipeHold.Add(prop);
            }

            foreach (Devices.METEPath path in _tePath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Hold as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
                this.dpTEHold.Add(prop);
            }

            foreach (Devices.MEGlobalTEPath path in _globalTEPath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Hold as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
                this.dpGlobalTEHold.Add(prop);
            }

            foreach (Devices.eDPMKeyerPath path in _edpmKeyerPath)
            {
                prop = new Devices.CplParameters.DeviceProperty(String.Empty, null);
                prop = path.Hold as Devices.CplParameters.DeviceProperty;
                prop.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
                this.dpKeyerHold.Add(prop);
            }
        }


        /// <summary>
        /// Delegate removal matches on target and method, so a freshly built handler detaches the
        /// one added earlier. Each recorded entry removes one subscription, which also undoes a
        /// duplicate Assign.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            foreach (Devices.CplParameters.DeviceProperty prop in dpWipe)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
            }

            foreach (Devices.CplParameters.DeviceProperty prop in dpTE)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
            }

            foreach (Devices.CplParameters.DeviceProperty prop in dpGlobalTE)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
            }

            foreach (Devices.CplParameters.DeviceProperty prop in dpKeyer)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnTypePathChanged);
            }

            // Clearing after detaching keeps the lists in step with the live subscriptions, so a
            // later Assign starts from an empty record.
            this.dpWipe.Clear();
            this.dpTE.Clear();
            this.dpGlobalTE.Clear();
            this.dpKeyer.Clear();
        }

        /// <summary>
        /// Mirrors UnassignTypePropertyChangedEventHandler for the Hold subscriptions and lists.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            foreach (Devices.CplParameters.DeviceProperty prop in dpWipeHold)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
            }

            foreach (Devices.CplParameters.DeviceProperty prop in dpTEHold)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
            }

            foreach (Devices.CplParameters.DeviceProperty prop in dpGlobalTEHold)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
            }

            foreach (Devices.CplParameters.DeviceProperty prop in dpKeyerHold)
            {
                prop.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnHoldPathChanged);
            }

            this.dpWipeHold.Clear();
            this.dpTEHold.Clear();
            this.dpGlobalTEHold.Clear();
            this.dpKeyerHold.Clear();
        }

        /// <summary>
        /// Any path's Type change triggers a full recomputation rather than a per-path update.
        /// Failures, including an empty path list, are only logged.
        /// </summary>
        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                this.UpdateMixEffectPathType();
            }
            catch (System.Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                this.UpdateMixEffectPathHold();
            }
            catch (System.Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Collects one flag per path, ANDs the flags together, and decodes the result. Paths with
        /// types 3, 3 and 3 give 4 &amp; 4 &amp; 4 = 4, which decodes to 3. Types 3 and 1 give 4
        /// &amp; 1 = 0, which decodes to 0.
        /// </summary>
        private void UpdateMixEffectPathType()
        {
            List<int> pathType = new List<int>();

            // The base-class MEAvatar value picks the path set. At 0, keyer, wipe, global T/E and
            // T/E paths are combined; otherwise keyer paths and the base class's _tranPath
            // collection are combined.
            if (Convert.ToInt32(MEAvatar.Property) == 0)
            {
                foreach (Devices.eDPMKeyerPath path in _edpmKeyerPath)
                {
                    pathType.Add(this.EncodeBinary(Convert.ToInt32(path.Type.Property)));
                }

                foreach (Devices.MEWipePath path in _wipePath)
                {
                    pathType.Add(this.EncodeBinary(Convert.ToInt32(path.Type.Property)));
                }

                foreach (Devices.MEGlobalTEPath path in _globalTEPath)
                {
                    pathType.Add(this.EncodeBinary(Convert.ToInt32(path.Type.Property)));
                }

                foreach (Devices.METEPath path in _tePath)
                {
                    pathType.Add(this.EncodeBinary(Convert.ToInt32(path.Type.Property)));
                }
            }
            else
            {
                foreach (Devices.eDPMKeyerPath path in _edpmKeyerPath)
                {
                    pathType.Add(this.EncodeBinary(Convert.ToInt32(path.Type.Property)));
                }

                foreach (Devices.METranPath path in _tranPath)
                {
                    pathType.Add(this.EncodeBinary(Convert.ToInt32(path.Type.Property)));
                }
            }

            {
                // An empty list makes pathType[0] throw ArgumentOutOfRangeException, which the
                // caller logs. The first element is ANDed again in the loop, which leaves it
                // unchanged.
                int result = pathType[0];

                foreach (int x in pathType)
                {
                    result &= x;
                }

                _Type.ModifyProperty(this.DecodeBinary(result));
            }
        }

        /// <summary>
        /// Same fold as UpdateMixEffectPathType over the Hold values: the result is the shared hold
        /// value only when every selected path holds the same value from 1 to 4.
        /// </summary>
        private void UpdateMixEffectPathHold()
        {
            List<int> pathHold = new List<int>();

            if (Convert.ToInt32(MEAvatar.Property) == 0)
            {
                foreach (Devices.eDPMKeyerPath path in _edpmKeyerPath)
                {
                    pathHold.Add(this.EncodeBinary(Convert.ToInt32(path.Hold.Property)));
                }

                foreach (Devices.MEWipePath path in _wipePath)
                {
                    pathHold.Add(this.EncodeBinary(Convert.ToInt32(path.Hold.Property)));
                }

                foreach (Devices.MEGlobalTEPath path in _globalTEPath)
                {
                    pathHold.Add(this.EncodeBinary(Convert.ToInt32(path.Hold.Property)));
                }

                foreach (Devices.METEPath path in _tePath)
                {
                    pathHold.Add(this.EncodeBinary(Convert.ToInt32(path.Hold.Property)));
                }
            }
            else
            {
                foreach (Devices.eDPMKeyerPath path in _edpmKeyerPath)
                {
                    pathHold.Add(this.EncodeBinary(Convert.ToInt32(path.Hold.Property)));
                }

                foreach (Devices.METranPath path in _tranPath)
                {
                    pathHold.Add(this.EncodeBinary(Convert.ToInt32(path.Hold.Property)));
                }
            }

            {
                // An empty list throws here and is logged by OnHoldPathChanged, leaving _Hold
                // unchanged.
                int result = pathHold[0];

                foreach (int x in pathHold)
                {
                    result &= x;
                }
                _Hold.ModifyProperty(this.DecodeBinary(result));

            }


        }

        /// <summary>
        /// Maps each valid value to its own bit so that an AND of several flags stays nonzero only
        /// when all flags are equal. Any value outside 1 to 4 maps to 0 and forces the combined
        /// result to 0.
        /// </summary>
        private int EncodeBinary(int type)
        {
            int temp = type;

            switch (temp)
            {
                case 1: return 1;   // ME Box = 1, Mix Effect path = 1
                case 2: return 2;   // ME Downstream Key = 2, Mix Effect path = 2
                case 3: return 4;   // ME Keyer = 3, Mix Effect path = 4
                case 4: return 8;   // ME Pvm = 4, Mix Effect path = 8
                default: return 0;
            }
        }

        /// <summary>
        /// Inverse of EncodeBinary. A zero or mixed-bit input, which means disagreement or an
        /// unknown value, yields 0.
        /// </summary>
        private int DecodeBinary(int type)
        {
            int temp = type;

            switch (temp)
            {
                case 1: return 1;   // ME Box = 1, Mix Effect path = 1
                case 2: return 2;   // ME Downstream Key = 2, Mix Effect path = 2
                case 4: return 3;   // ME Keyer = 3, Mix Effect path = 4
                case 8: return 4;   // ME Pvm = 4, Mix Effect path = 8
                default: return 0;
            }
        }

        /// <summary>
        /// Flips the flag and returns the new value. A null Property converts to false, so the
        /// first toggle from an unset state sets it to true.
        /// </summary>
        public bool ChangeIsChecked()
        {
            if (Convert.ToBoolean(this._IsChecked.Property))
            {
                this._IsChecked.ModifyProperty(false);
                return false;
            }

            this._IsChecked.ModifyProperty(true);
            return true;
        }

        public void SetIsChecked(bool isChecked)
        {
            this._IsChecked.ModifyProperty(isChecked);
        }
    }
}
