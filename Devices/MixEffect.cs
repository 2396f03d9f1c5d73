/*
 * Builds the object model of one mix/effect unit and keeps two summary properties in step with its
 * many paths. The constructor takes the unit's numeric ids from its DID and fills every child
 * collection through the Create methods: keyers, backgrounds, program outputs, partitions with
 * their wipe and colour mattes, complex wipe generators, six kinds of path, key chains and a
 * background chain. Most device ids are the low four bits of DID plus a per-item index shifted
 * left by four, parsed back into E_DID; guids come from CPLDeviceIdEncoder. After the paths exist,
 * the Assign methods subscribe to each path's Type and Hold properties, and each change reruns a
 * reduction that writes the value shared by all paths, or 0, into _Type or _Hold. The Unassign
 * methods undo those subscriptions using the lists the Assign methods fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Devices.CPLClientDotNet;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    /// <summary>
    /// One mix/effect unit; the collections it fills are inherited from MixEffectBase, and this
    /// class adds the path-type, hold and checked-state summaries.
    /// </summary>
    public class MixEffect : MixEffectBase
    {
        /// <summary>
        /// Type properties of each path group, one list per group, filled by
        /// AssignTypePropertyChangedEventHandler so that UnassignTypePropertyChangedEventHandler
        /// can detach exactly the instances it subscribed to and then clear the list.
        /// </summary>
        private List<DeviceProperty> dpABU;
        private List<DeviceProperty> dpWipe;
        private List<DeviceProperty> dpTE;
        private List<DeviceProperty> dpGlobalTE;
        private List<DeviceProperty> dpTran;
        private List<DeviceProperty> dpKeyer;
        
        /// <summary>
        /// Hold counterparts of the lists above, filled by AssignHoldPropertyChangedEventHandler
        /// and emptied by UnassignHoldPropertyChangedEventHandler.
        /// </summary>
        private List<DeviceProperty> dpABUHold;
        private List<DeviceProperty> dpWipeHold;
        private List<DeviceProperty> dpTEHold;
        private List<DeviceProperty> dpGlobalTEHold;
        private List<DeviceProperty> dpTranHold;
        private List<DeviceProperty> dpKeyerHold;

        /// <summary>
        /// Two mattes, primary then secondary partition, added by CreatePartitions; the collection
        /// stays empty if construction fails before that call.
        /// </summary>
        public ObservableCollection<Matte> PartitionTransWipe
        {
            get { return _partitiontranswipe; }
        }
        /// <summary>
        /// Primary and secondary TransPartition, each holding two wipe mattes whose ids are fixed
        /// bases plus the zero-based ME number, built at the end of CreatePartitions.
        /// </summary>
        public ObservableCollection<TransPartition> PriSecTransWipe
        {
            get { return prisectranswipe; }
        }
        /// <summary>
        /// Primary and secondary wipe partitions, each holding two mattes that in turn hold the two
        /// generator mattes of one transition wipe.
        /// </summary>
        public ObservableCollection<TransPartition> PriSecPartition
        {
            get { return prisecpartition; }
        }
        /// <summary>
        /// Primary and secondary colour partitions: each holds two MatteGen objects, one per
        /// transition wipe, and each MatteGen holds the two colour mattes of that wipe's
        /// generators.
        /// </summary>
        public ObservableCollection<TransPartition> PriSecClrPartition
        {
            get { return prisecclrpartition; }
        }
        /// <summary>
        /// Summary of all counted path types, recomputed by UpdateMixEffectPathType: the common
        /// type value when every counted path agrees, otherwise 0.
        /// </summary>
        public IProperty Type
        {
            get { return _Type; }
        }
        /// <summary>
        /// Summary of all counted path holds, recomputed by UpdateMixEffectPathHold with the same
        /// all-agree-or-0 rule as Type.
        /// </summary>
        public IProperty HoldSet
        {
            get { return _Hold; }
        }
        /// <summary>
        /// Checked state that ChangeIsChecked toggles and SetIsChecked overwrites; the constructor
        /// starts it at false.
        /// </summary>
        public IProperty IsChecked
        {
            get { return _IsChecked; }
        }
        /// <summary>
        /// All three summary properties are built with the same suite-id value, -1 cast to
        /// E_SuiteIDType.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", (CplClient.E_SuiteIDType)(-1));
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (CplClient.E_SuiteIDType)(-1));
        protected DeviceProperty _Hold = new DeviceProperty("Hold", (CplClient.E_SuiteIDType)(-1));
        
        /// <summary>
        /// The order of the Create calls matters: CreatePartitions reads _pgmoutputs, so
        /// CreatePGMOutputs has to run first. The whole body sits in one try block, so an exception
        /// is logged and the object is still returned, with every step after the failing one
        /// skipped and its fields left unset.
        /// </summary>
        public MixEffect(string Name, CplClient.E_DID DID)
            :base(Name, DID, true)
        {
            try
            {
                (Frame.Instance.Surface_Global.WhatSuiteAmI as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
                SubscribeToMEAcquireList();
                int meId, keyerId;
                // meId is the zero-based ME number used by most of the Create methods below;
                // keyerId is not used here.
                CPLHelper.GetKeyerID(DID, out meId, out keyerId);

                // Base id for the two wash-colour mattes, offset by the ME number; for meId 2 it
                // gives 0x0C001042.
                int BWDID = 0x0C001040 + meId;

                _keyers = new ObservableCollection<IKeyer>();
                _complexwipegenerators = new ObservableCollection<ComplexWipeGenerator>();
                _bkgds = new ObservableCollection<IBkgd>();
                _pgmoutputs = new ObservableCollection<PGMOutput>();
                _partitions = new ObservableCollection<Partition>();
                prisecpartition = new ObservableCollection<TransPartition>();
                prisecclrpartition = new ObservableCollection<TransPartition>();
                _partitiontranswipe = new ObservableCollection<Matte>();
                prisectranswipe = new ObservableCollection<TransPartition>();
                _abuPath = new ObservableCollection<MEABUPath>();
                _wipePath = new ObservableCollection<MEWipePath>();
                _tePath = new ObservableCollection<METEPath>();
                _globalTEPath = new ObservableCollection<MEGlobalTEPath>();
                _tranPath = new ObservableCollection<METranPath>();
                _keyerPath = new ObservableCollection<MEKeyerPath>();
                keyChain = new ObservableCollection<KeyChain>();

                washcolortranspartition = new ObservableCollection<Matte>();
                washcolortranspartition.Add(new Matte("Wash Color Trans 0", (CplClient.E_DID)BWDID));
                // The second wash-colour matte sits 256 above the first, so for meId 2 the pair is
                // 0x0C001042 and 0x0C001142.
                washcolortranspartition.Add(new Matte("Wash Color Trans 1", (CplClient.E_DID)(BWDID+256)));
                // Keyers are built from meId, while most later Create methods read DID again
                // through CPLHelper or its low four bits.
                CreateKeyers(meId);
                CreateBackgrounds(Frame.Instance.NumberOfBackground);
                CreatePGMOutputs();
                CreatePartitions();
                // Four complex wipe generators per unit, numbered 1 to 4 in their names.
                CreateComplexWipeGenerator(4);
                CreateABUPath(Frame.Instance.NumberOfBackground);
                CreateWipePath();
                CreateTEPath();
                CreateGlobalTEPath();
                CreateTranPath();
                CreateKeyerPath();
                // Six key chains, one per keyer created by CreateKeyers.
                CreateKeyChain(6);
                CreateBkdChain();

                // The subscription lists are only created here, after all paths exist, so the
                // Assign and Unassign methods may only be called once the constructor has finished
                // without error.
                dpABU = new List<DeviceProperty>();
                dpWipe = new List<DeviceProperty>();
                dpTE = new List<DeviceProperty>();
                dpGlobalTE = new List<DeviceProperty>();
                dpTran = new List<DeviceProperty>();
                dpKeyer = new List<DeviceProperty>();

                dpABUHold = new List<DeviceProperty>();
                dpWipeHold = new List<DeviceProperty>();
                dpTEHold = new List<DeviceProperty>();
                dpGlobalTEHold = new List<DeviceProperty>();
                dpTranHold = new List<DeviceProperty>();
                dpKeyerHold = new List<DeviceProperty>();

                // Starts unchecked, so ChangeIsChecked's first call sets true.
                _IsChecked.ModifyProperty(false);
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Adds six keyers to _keyers, each with a device id from DID's low four bits and a guid
        /// encoded from the logical ME id and keyer index.
        /// </summary>
        public void CreateKeyers(int meId)
        {
            // Only the low four bits of DID are kept; for a DID ending in hex 2 the base is 2.
            long deviceidbase = ((int)DID) & 0x0000000F;
            string name;
            eLogicalMEId meidLogical = (eLogicalMEId)meId;
            // The loop bound is inclusive, so keyer indices 0 to 5 give six keyers.
            for (KeyerIDType i = 0; (int)i <= 5; ++i)
            {
                // The keyer index is shifted into the next four bits: base 2 and index 3 give 2 +
                // 48 = 50.
                long did = deviceidbase + (((int)i) << 4);
                // Enum.Parse accepts a numeric string and converts it to E_DID, so the computed
                // number becomes the device id.
                CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
                // The ME number in the name is the zero-based meId, since meidLogical is not
                // incremented here.
                name = String.Format("ME{0}Keyer{1}", (int)meidLogical, (int)i + 1); //Keyer id is 0 based in CPL, so add 1 here

                // AirEdit_None selects the plain keyer guid for this ME and keyer index.
                CplClient.E_DID guid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, eEMemLevel.AirEdit_None);

                _keyers.Add(new Keyer((string)name, guid, deviceid));
                name = null;
            }
        }
        /// <summary>
        /// Adds numBkgds backgrounds, using the same low-nibble-plus-index layout for device ids as
        /// CreateKeyers.
        /// </summary>
        public void CreateBackgrounds(int numBkgds)
        {
            string name;
            CplClient.E_DID guid;
            int meid, keyerid;
            CPLHelper.GetKeyerID(DID, out meid, out keyerid);
            long idbase = ((int)DID) & 0x0000000F;
            eLogicalMEId meidLogical = (eLogicalMEId)meid;
            // meidLogical is taken before the increment, so the encoder gets the zero-based id
            // while the name shows the one-based one: raw 1 gives names starting "ME2Bkgd".
            meid++; //Logical id is 1 based

            for (BkgdIDType i = 0; (int)i < numBkgds; ++i)
            {
                // Background i gets base + i × 16; with base 1 and three backgrounds the ids are
                // 1, 17 and 33.
                long deviceid = idbase + (((int)i) << 4);
                CplClient.E_DID did = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), deviceid.ToString());

                name = String.Format("ME{0}Bkgd{1}", meid, (int)i+1);  //Bkgd id is 0 based in CPL, so add 1 here
                guid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, eEMemLevel.AirEdit_None);

                // Bkgd also receives its own index i, alongside the name and both ids.
                _bkgds.Add(new Bkgd(i, (string)name, guid, did));
                name = null;
            }
        }

        /// <summary>
        /// Adds four program outputs, A to D, all encoded on the primary partition;
        /// CreatePartitions relies on A and B being at positions 0 and 1.
        /// </summary>
        public void CreatePGMOutputs()
        {
            int meid, keyerid;
            CPLHelper.GetKeyerID(DID, out meid, out keyerid);
            eLogicalMEId meidLogical = (eLogicalMEId)meid;

            CplClient.E_DID guida = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, eMEPGMOutputType.A);
            CplClient.E_DID guidb = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, eMEPGMOutputType.B);
            CplClient.E_DID guidc = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, eMEPGMOutputType.C);
            CplClient.E_DID guidd = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, eMEPGMOutputType.D);

            PGMOutput pgma = new PGMOutput("PGM Out A", guida);
            PGMOutput pgmb = new PGMOutput("PGM Out B", guidb);
            PGMOutput pgmc = new PGMOutput("PGM Out C", guidc);
            PGMOutput pgmd = new PGMOutput("PGM Out D", guidd);

            _pgmoutputs.Add(pgma);
            _pgmoutputs.Add(pgmb);
            _pgmoutputs.Add(pgmc);
            _pgmoutputs.Add(pgmd);
        }
        /// <summary>
        /// Builds the primary and secondary partitions with their outputs, user transitions and
        /// partition wipes, and fills the four wipe-related collections exposed above. All the
        /// containers are created from meid and DID, so calling it again adds a second set rather
        /// than replacing the first.
        /// </summary>
        public void CreatePartitions()
        {
            int meid, keyerid;
            CPLHelper.GetKeyerID(DID, out meid, out keyerid);

            eLogicalMEId meidLogical = (eLogicalMEId)meid;
            // From here on meid is one-based; it drives the display names and the fixed-base wipe
            // ids further down.
            meid++; //Logical id is 1 based
            CplClient.E_DID priguid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, eEMemLevel.AirEdit_None);
            CplClient.E_DID secguid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Secondary, eEMemLevel.AirEdit_None);

            string pri, sec;
            // The one-based ids 4 and 5 get special labels; a raw meId of 3 therefore becomes
            // "P-P", 4 becomes "M/E 50", and others read "M/E n".
            if (meid == 4)
            {
                pri = "P-P Pri";
                sec = "P-P Sec";
            }
            else if (meid == 5)
            {
                pri = "M/E 50 Pri";
                sec = "M/E 50 Sec";
            }
            else
            {
                pri = String.Format("M/E {0} Pri", meid);
                sec = String.Format("M/E {0} Sec", meid);
            }

            // The secondary partition's device id is the primary one plus 16, so a low nibble of 2
            // gives 2 and 18.
            long priDIDnum = ((int)DID) & 0x0000000F;
            long secDIDnum = priDIDnum + 0x00000010;
            CplClient.E_DID priDID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), priDIDnum.ToString());
            CplClient.E_DID secDID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), secDIDnum.ToString());

            Partition priPartition = new Partition(pri, priguid, priDID);
            Partition secPartition = new Partition(sec, secguid, secDID);

            // The primary partition shares the A and B objects already held in _pgmoutputs, so
            // changes through either reference affect the same instance.
            priPartition.AddPGMOutput(_pgmoutputs[0]);
            priPartition.AddPGMOutput(_pgmoutputs[1]);
            // The secondary partition gets two new PGMOutput objects, encoded on the secondary
            // partition with output types C and D; they are not added to _pgmoutputs.
            CplClient.E_DID guidb = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Secondary, eMEPGMOutputType.C);
            CplClient.E_DID guidd = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Secondary, eMEPGMOutputType.D);
            PGMOutput pgmb = new PGMOutput("PGM Out B", guidb);
            PGMOutput pgmd = new PGMOutput("PGM Out D", guidd);
            secPartition.AddPGMOutput(pgmb);
            secPartition.AddPGMOutput(pgmd);

            // Six user transitions per partition, encoded by partition and transition index, all
            // labelled "Mix thru Video".
            for (eUserTransID i = 0; (int)i < 6; ++i)
            {
                CplClient.E_DID prigt = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, i);
                CplClient.E_DID secgt = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Secondary, i);
                priPartition.AddUserTransition(new UserTransition("Mix thru Video", prigt));
                secPartition.AddUserTransition(new UserTransition("Mix thru Video", secgt));
            }

            // Wipe 1 and wipe 2 containers per partition; they share the partition's name and guid
            // and differ only in the mattes added below.
            Matte priTransWipe1 = new Matte(pri, priguid);
            Matte secTransWipe1 = new Matte(sec, secguid);

            Matte priTransWipe2 = new Matte(pri, priguid);
            Matte secTransWipe2 = new Matte(sec, secguid);

            // Two partitions by two generators: each pass adds one generator matte to wipe 1 and
            // one to wipe 2 of the current partition, so every container ends with two.
            for (eMEPartitionType i = 0; (int)i < 2; i++)
            {
                for (eTransWipeGenType j = 0; (int)j < 2; j++)
                {
                    CplClient.E_DID mattewipe1 = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, eTransWipe.One, j);
                    CplClient.E_DID mattewipe2 = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, eTransWipe.Two, j);

                    if (i == eMEPartitionType.Primary)
                    {
                        priTransWipe1.AddMatteTrans(new Matte("Pri Trans Wipe 1", mattewipe1));
                        priTransWipe2.AddMatteTrans(new Matte("Pri Trans Wipe 2", mattewipe2));
                    }
                    else if (i == eMEPartitionType.Secondary)
                    {
                        secTransWipe1.AddMatteTrans(new Matte("Sec Trans Wipe 1", mattewipe1));
                        secTransWipe2.AddMatteTrans(new Matte("Sec Trans Wipe 2", mattewipe2));
                    }
                }
            }

            // The primary and secondary wrappers carry fixed ids that do not depend on this unit's
            // ME number.
            TransPartition priwipe = new TransPartition("Primary Wipe", (CplClient.E_DID)(0x02000000));
            TransPartition secwipe = new TransPartition("Secondary Wipe", (CplClient.E_DID)(0x02000001));

            priwipe.AddWipePartition(priTransWipe1);
            priwipe.AddWipePartition(priTransWipe2);
            secwipe.AddWipePartition(secTransWipe1);
            secwipe.AddWipePartition(secTransWipe2);

            prisecpartition.Add(priwipe);
            prisecpartition.Add(secwipe);

            // Both partition wipe mattes are encoded with transition wipe One only.
            CplClient.E_DID priPartitionWipeGuid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, eTransWipe.One);
            CplClient.E_DID secPartitionWipeGuid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Secondary, eTransWipe.One);
            Matte priPartitionWipe = new Matte(String.Format("ME {0} Partition 1 Trans Wipe", meid), priPartitionWipeGuid);
            Matte secPartitionWipe = new Matte(String.Format("ME {0} Partition 2 Trans Wipe", meid), secPartitionWipeGuid);
            _partitiontranswipe.Add(priPartitionWipe);
            _partitiontranswipe.Add(secPartitionWipe);

            // Eight colour containers: partition × transition wipe × generator.
            Matte priTrans1Gen1Color = new Matte(pri, priguid);
            Matte priTrans1Gen2Color = new Matte(pri, priguid);
            Matte priTrans2Gen1Color = new Matte(pri, priguid);
            Matte priTrans2Gen2Color = new Matte(pri, priguid);

            Matte secTrans1Gen1Color = new Matte(sec, secguid);
            Matte secTrans1Gen2Color = new Matte(sec, secguid);
            Matte secTrans2Gen1Color = new Matte(sec, secguid);
            Matte secTrans2Gen2Color = new Matte(sec, secguid);

            for (eMEPartitionType i = 0; (int)i < 2; i++)
            {
                for (eTransWipe j = 0; (int)j < 2; j++)
                {
                    // Two colour indices per pass, so each of the eight containers receives two
                    // colour mattes; for the primary partition and wipe Two, priTrans2Gen1Color
                    // gets both generator 1 colours.
                    for (ColorIDType k = 0; (int)k < 2; k++)
                    {
                        CplClient.E_DID color1 = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, j, eTransWipeGenType.One, k);
                        CplClient.E_DID color2 = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, j, eTransWipeGenType.Two, k);

                        if (i == eMEPartitionType.Primary)
                        {
                            if (j == eTransWipe.One)
                            {
                                priTrans1Gen1Color.AddColors(new Matte("Pri Trans 1 Wipe Gen 1", color1));
                                priTrans1Gen2Color.AddColors(new Matte("Pri Trans 1 Wipe Gen 2", color2));
                            }
                            else if (j == eTransWipe.Two)
                            {
                                priTrans2Gen1Color.AddColors(new Matte("Pri Trans 2 Wipe Gen 1", color1));
                                priTrans2Gen2Color.AddColors(new Matte("Pri Trans 2 Wipe Gen 2", color2));
                            }
                        }
                        else if (i == eMEPartitionType.Secondary)
                        {
                            if (j == eTransWipe.One)
                            {
                                secTrans1Gen1Color.AddColors(new Matte("Sec Trans 1 Wipe Gen 1", color1));
                                secTrans1Gen2Color.AddColors(new Matte("Sec Trans 1 Wipe Gen 2", color2));
                            }
                            else if (j == eTransWipe.Two)
                            {
                                secTrans2Gen1Color.AddColors(new Matte("Sec Trans 2 Wipe Gen 1", color1));
                                secTrans2Gen2Color.AddColors(new Matte("Sec Trans 2 Wipe Gen 2", color2));
                            }
                        }
                    }
                }
            }

            // These use the same fixed ids as priwipe and secwipe but are separate objects placed
            // in prisecclrpartition.
            TransPartition priclrwipe = new TransPartition("Primary Wipe", (CplClient.E_DID)(0x02000000));
            TransPartition secclrwipe = new TransPartition("Secondary Wipe", (CplClient.E_DID)(0x02000001));

            // Each MatteGen groups the generator 1 and generator 2 colour containers of one
            // transition wipe.
            MatteGen priTransWipe1MatteGen = new MatteGen(pri, priguid);
            MatteGen priTransWipe2MatteGen = new MatteGen(pri, priguid);

            MatteGen secTransWipe1MatteGen = new MatteGen(sec, secguid);
            MatteGen secTransWipe2MatteGen = new MatteGen(sec, secguid);

            priTransWipe1MatteGen.AddPartition(priTrans1Gen1Color);
            priTransWipe1MatteGen.AddPartition(priTrans1Gen2Color);
            priTransWipe2MatteGen.AddPartition(priTrans2Gen1Color);
            priTransWipe2MatteGen.AddPartition(priTrans2Gen2Color);
            secTransWipe1MatteGen.AddPartition(secTrans1Gen1Color);
            secTransWipe1MatteGen.AddPartition(secTrans1Gen2Color);
            secTransWipe2MatteGen.AddPartition(secTrans2Gen1Color);
            secTransWipe2MatteGen.AddPartition(secTrans2Gen2Color);

            priclrwipe.AddTransPartition(priTransWipe1MatteGen);
            priclrwipe.AddTransPartition(priTransWipe2MatteGen);
            secclrwipe.AddTransPartition(secTransWipe1MatteGen);
            secclrwipe.AddTransPartition(secTransWipe2MatteGen);

            prisecclrpartition.Add(priclrwipe);
            prisecclrpartition.Add(secclrwipe);

            // Two partition transition wipes per partition, one per transition wipe index, with
            // empty names.
            for (eTransWipe i = 0; (int)i < 2; ++i)
            {
                CplClient.E_DID wipe1gt = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Primary, i);
                CplClient.E_DID wipe2gt = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, eMEPartitionType.Secondary, i);

                priPartition.AddPartitionTransitionWipe(new PartitionTransitionWipe("", wipe1gt));
                secPartition.AddPartitionTransitionWipe(new PartitionTransitionWipe("", wipe2gt));
            }

            // The partitions are added only after all their outputs, transitions and wipes are
            // attached, so nothing reading _partitions sees a half-built partition.
            _partitions.Add(priPartition);
            _partitions.Add(secPartition);

            // meid is one-based here, so meid - 1 restores the zero-based number: raw 2 gives
            // 0x31000002, 0x31000102, 0x31000012 and 0x31000112.
            Matte priTranswipe1 = new Matte("Primary Wipe 1", (CplClient.E_DID)(0x31000000 + ((int)meid - 1)));
            Matte priTranswipe2 = new Matte("Primary Wipe 2", (CplClient.E_DID)(0x31000100 + ((int)meid - 1)));
            Matte secTranswipe1 = new Matte("Secondary Wipe 1", (CplClient.E_DID)(0x31000010 + ((int)meid - 1)));
            Matte secTranswipe2 = new Matte("Secondary Wipe 2", (CplClient.E_DID)(0x31000110 + ((int)meid - 1)));

            // These wrapper ids are the bare bases, independent of the ME number.
            TransPartition pritranswipe = new TransPartition("Primary Wipe", (CplClient.E_DID)(0x31000000));
            TransPartition sectranswipe = new TransPartition("Secondary Wipe", (CplClient.E_DID)(0x31000100));

            pritranswipe.AddWipePartition(priTranswipe1);
            pritranswipe.AddWipePartition(priTranswipe2);
            sectranswipe.AddWipePartition(secTranswipe1);
            sectranswipe.AddWipePartition(secTranswipe2);

            prisectranswipe.Add(pritranswipe);
            prisectranswipe.Add(sectranswipe);

            pri = null;
            sec = null;
        }
        /// <summary>
        /// Adds numComplexWipes generators named with the one-based ME number and one-based
        /// generator index, with guids from the zero-based ids.
        /// </summary>
        public void CreateComplexWipeGenerator(int numComplexWipes)
        {
            string name;
            CplClient.E_DID guid;
            int meid, keyerid;
            CPLHelper.GetKeyerID(DID, out meid, out keyerid);
            eLogicalMEId meidLogical = (eLogicalMEId)meid;
            meid++; //Logical id is 1 based

            for (WipeGenIDType i = 0; (int)i < numComplexWipes; ++i)
            {
                name = String.Format("ME{0}ComplexWipe{1}", meid, (int)i + 1);  //Complex wipe id is 0 based in CPL, so add 1 here
                guid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, i, eEMemLevel.AirEdit_None);
                _complexwipegenerators.Add(new ComplexWipeGenerator(name, guid));
                name = null;
            }
        }
        /// <summary>
        /// Adds six ABU paths in the order A, B, U1, U2, C, D; numBkgds is not read, so the count
        /// is fixed.
        /// </summary>
        public void CreateABUPath(int numBkgds)
        {
            long did;
            long ccBase = ((int)DID) & 0x0000000F;
            // Here the logical ME id passed to the encoder is the low four bits of DID itself, not
            // the id from CPLHelper that the other Create methods use.
            eLogicalMEId meidLogical = (eLogicalMEId)((int)ccBase);

            // The same BKG_ME1 path constants are used for every unit; the ME is carried only by
            // meidLogical.
            CplClient.E_DID devPathAA = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, ePathGroupMEVideoProc.BKG_ME1_a);
            CplClient.E_DID devPathAB = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, ePathGroupMEVideoProc.BKG_ME1_b);
            CplClient.E_DID devPathAC = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, ePathGroupMEVideoProc.BKG_ME1_c);
            CplClient.E_DID devPathAD = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, ePathGroupMEVideoProc.BKG_ME1_d);
            CplClient.E_DID devPathU1 = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, ePathGroupMEVideoProc.BKG_ME1_ABU1A);
            CplClient.E_DID devPathU2 = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(meidLogical, ePathGroupMEVideoProc.BKG_ME1_ABU1B);

            // Names and device ids both use the low four bits; offsets are 0, 16, 64, 80, 32 and
            // 48 in list order, so with base 1 the ids are 1, 17, 65, 81, 33 and 49.
            string name = String.Format("ME{0}A", ccBase);
            did = ccBase;
            CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
            MEABUPath meA = new MEABUPath(name, devPathAA, deviceid);
            _abuPath.Add(meA);
            name = null;
            
            name = String.Format("ME{0}B", ccBase);
            did = ccBase + 0x00000010;
            deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
            MEABUPath meB = new MEABUPath(name, devPathAB, deviceid);
            _abuPath.Add(meB);
            name = null;

            name = String.Format("ME{0}U1", ccBase);
            did = ccBase + 0x00000040;
            deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
            MEABUPath meU1 = new MEABUPath(name, devPathU1, deviceid);
            _abuPath.Add(meU1);
            name = null;

            name = String.Format("ME{0}U2", ccBase);
            did = ccBase + 0x00000050;
            deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
            MEABUPath meU2 = new MEABUPath(name, devPathU2, deviceid);
            _abuPath.Add(meU2);
            name = null;

            name = String.Format("ME{0}C", ccBase);
            did = ccBase + 0x00000020;
            deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
            MEABUPath meC = new MEABUPath(name, devPathAC, deviceid);
            _abuPath.Add(meC);
            name = null;

            name = String.Format("ME{0}D", ccBase);
            did = ccBase + 0x00000030;
            deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
            MEABUPath meD = new MEABUPath(name, devPathAD, deviceid);
            _abuPath.Add(meD);
            name = null;
        }
        /// <summary>
        /// Adds four wipe paths; the loop counts 12 to 15 but only i - 12, the indices 0 to 3,
        /// appears in names and ids.
        /// </summary>
        public void CreateWipePath()
        {
            string name;
            long did, pathidBase = ((int)DID) & 0x0000000F;

            for (int i = 12; i <= 15; ++i)
            {
                name = String.Format("ME{0}WipePath{1}", pathidBase, i - 12);
                // The base is ORed into a fixed high prefix before the index shift is added: base
                // 3 and index 2 give 0x52000023.
                did = (0x52000000 | pathidBase) + ((i - 12) << 4);
                CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
                MEWipePath mw = new MEWipePath(name, deviceid);
                _wipePath.Add(mw);
                name = null;
            }
        }
        /// <summary>
        /// Adds six TE paths with indices 0 to 5 and device ids base + index × 16; the loop values
        /// 18 to 23 only set the count.
        /// </summary>
        public void CreateTEPath()
        {
            string name;
            long did, pathidBase = ((int)DID) & 0x0000000F;
            for (int i = 18; i <= 23; ++i)
            {
                name = String.Format("ME{0}TEPath{1}", pathidBase, i - 18);
                did = pathidBase + ((i - 18) << 4);
                CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
                METEPath mt = new METEPath(name, deviceid);
                _tePath.Add(mt);
                name = null;
            }
        }
        /// <summary>
        /// Adds two global TE paths with indices 0 and 1, laid out like the TE paths.
        /// </summary>
        public void CreateGlobalTEPath()
        {
            string name;
            long did, pathidBase = ((int)DID) & 0x0000000F;
            for (int i = 16; i <= 17; ++i)
            {
                name = String.Format("ME{0}GlobalTEPath{1}", pathidBase, i - 16);
                did = pathidBase + ((i - 16) << 4);
                CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
                MEGlobalTEPath mgt = new MEGlobalTEPath(name, deviceid);
                _globalTEPath.Add(mgt);
                name = null;
            }
        }
        /// <summary>
        /// Adds two transition paths; each receives this unit so it can refer back to it.
        /// </summary>
        public void CreateTranPath()
        {
            string name;
            long did, pathidBase = ((int)DID) & 0x0000000F;
            for (int i = 10; i <= 11; ++i)
            {
                name = String.Format("ME{0}TranPath{1}", pathidBase, i - 10);
                did = pathidBase + ((i - 10) << 4);
                CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
                METranPath mtr = new METranPath(name, deviceid, this);
                _tranPath.Add(mtr);
                name = null;
            }
        }
        /// <summary>
        /// Adds six keyer paths with indices 0 to 5; like the transition paths, each receives this
        /// unit.
        /// </summary>
        public void CreateKeyerPath()
        {
            string name;
            long did, pathidBase = ((int)DID) & 0x0000000F;
            for (int i = 4; i <= 9; ++i)
            {
                name = String.Format("ME{0}KeyerPath{1}", pathidBase, i - 4);
                did = pathidBase + ((i - 4) << 4);
                CplClient.E_DID deviceid = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), did.ToString());
                MEKeyerPath mk = new MEKeyerPath(name, deviceid, this);
                _keyerPath.Add(mk);
                name = null;
            }
        }
        /// <summary>
        /// Adds numKeyers key chains named with one-based ME and keyer numbers.
        /// </summary>
        public void CreateKeyChain(int numKeyers)
        {
            string name;
            CplClient.E_DID guid;

            int meid, keyerid;
            CPLHelper.GetKeyerID(DID, out meid, out keyerid);

            eLogicalMEId meidLogical = (eLogicalMEId)meid;

            for (int i = 0; i < numKeyers; ++i)
            {
                name = string.Format("ME{0}Keyer{1}Chain", meid + 1, i + 1);

                // The keyer guid is first read as a suite-profile id and then passed to a second
                // Encode overload, which yields the key chain's guid.
                SuiteProfileDeviceIDType syncid = (SuiteProfileDeviceIDType)CPLDeviceIdEncoder.Encode(meidLogical, (KeyerIDType)i, eEMemLevel.AirEdit_None);

                guid = (CplClient.E_DID)CPLDeviceIdEncoder.Encode(syncid);

                keyChain.Add(new KeyChain(name, guid));
                name = null;
            }
        }
        /// <summary>
        /// Creates the single background chain, replacing any previous bkdChain.
        /// </summary>
        public void CreateBkdChain()
        {
            string name;
            CplClient.E_DID guid;

            int meid;
            CPLHelper.GetMEID(DID, out meid);

            name = string.Format("ME{0}BackgroundChain", meid + 1);

            // The guid is a fixed base plus the zero-based ME id from GetMEID; ME 2 gives
            // 0x64020002.
            guid = (CplClient.E_DID)(0x64020000 + meid);

            bkdChain = new BkdChain(name, guid);
            name = null;
        }
        /// <summary>
        /// Subscribes OnHoldPathChanged to the Hold property of every path in all six groups and
        /// records each property so it can be detached later. Call it once per
        /// UnassignHoldPropertyChangedEventHandler; a second call adds a second subscription and
        /// list entry per property, and the summary is then recomputed twice per change.
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            foreach (MEABUPath mea in _abuPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                // The placeholder built on the line above is replaced at once by the path's own
                // Hold property, which is what the handler must attach to.
                dp = mea.Hold as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);

                dpABUHold.Add(dp);
            }
            foreach (MEWipePath mw in _wipePath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mw.Hold as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);

                dpWipeHold.Add(dp);
            }
            foreach (METEPath mt in _tePath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mt.Hold as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);

                dpTEHold.Add(dp);
            }
            foreach (MEGlobalTEPath mgt in _globalTEPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mgt.Hold as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);

                dpGlobalTEHold.Add(dp);
            }
            foreach (METranPath mtr in _tranPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mtr.Hold as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);

                dpTranHold.Add(dp);
            }
            foreach (MEKeyerPath mk in _keyerPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mk.Hold as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);

                dpKeyerHold.Add(dp);
            }
        }
        /// <summary>
        /// Subscribes OnTypePathChanged to the Type property of every path in all six groups,
        /// recording each property as the Hold version does; the same one-call-per-unassign pairing
        /// applies.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            foreach (MEABUPath mea in _abuPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mea.Type as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);

                dpABU.Add(dp);
            }
            foreach (MEWipePath mw in _wipePath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mw.Type as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);

                dpWipe.Add(dp);
            }
            foreach (METEPath mt in _tePath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mt.Type as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);

                dpTE.Add(dp);
            }
            foreach (MEGlobalTEPath mgt in _globalTEPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mgt.Type as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);

                dpGlobalTE.Add(dp);
            }
            foreach (METranPath mtr in _tranPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mtr.Type as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);

                dpTran.Add(dp);
            }
            foreach (MEKeyerPath mk in _keyerPath)
            {
                DeviceProperty dp = new DeviceProperty(string.Empty, null);
                dp = mk.Type as DeviceProperty;
                dp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);

                dpKeyer.Add(dp);
            }
        }
        /// <summary>
        /// Detaches OnTypePathChanged from every recorded Type property, then empties the lists so
        /// a later Assign starts fresh.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            foreach (DeviceProperty dp in dpABU)
            {
                // Delegate removal matches by target and method, so this new delegate removes the
                // one added in AssignTypePropertyChangedEventHandler.
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            }
            foreach (DeviceProperty dp in dpWipe)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            }
            foreach (DeviceProperty dp in dpTE)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            }
            foreach (DeviceProperty dp in dpGlobalTE)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            }
            foreach (DeviceProperty dp in dpTran)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            }
            foreach (DeviceProperty dp in dpKeyer)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            }
            // The lists are cleared only after every property has been detached; clearing first
            // would lose the references needed to unsubscribe.
            dpABU.Clear();
            dpWipe.Clear();
            dpTE.Clear();
            dpGlobalTE.Clear();
            dpTran.Clear();
            dpKeyer.Clear();
        }
        /// <summary>
        /// Detaches OnHoldPathChanged from every recorded Hold property and then empties the Hold
        /// lists, mirroring the Type version.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            foreach (DeviceProperty dp in dpABUHold)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            }
            foreach (DeviceProperty dp in dpWipeHold)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            }
            foreach (DeviceProperty dp in dpTEHold)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            }
            foreach (DeviceProperty dp in dpGlobalTEHold)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            }
            foreach (DeviceProperty dp in dpTranHold)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            }
            foreach (DeviceProperty dp in dpKeyerHold)
            {
                dp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            }

            dpABUHold.Clear();
            dpWipeHold.Clear();
            dpTEHold.Clear();
            dpGlobalTEHold.Clear();
            dpTranHold.Clear();
            dpKeyerHold.Clear();
        }

        /// <summary>
        /// Runs on any change of a subscribed Type property, whichever path raised it, and rebuilds
        /// the whole summary; errors are logged so one bad value does not escape into the
        /// property's change notification.
        /// </summary>
        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMixEffectPathType();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Hold counterpart of OnTypePathChanged, rebuilding the hold summary and logging any
        /// error.
        /// </summary>
        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMixEffectPathHold();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Reduces the Type values of the counted paths to one summary in _Type: each value becomes
        /// a one-bit flag, all flags are ANDed, and the result is decoded back. The ABU paths
        /// always come first in the list, and CreateABUPath adds six of them, so types[0] exists
        /// once construction has completed.
        /// </summary>
        private void UpdateMixEffectPathType()
        {
            List<int> types = new List<int>();

            // When MEAvatar is 0 all six path groups count; otherwise only ABU, keyer and
            // transition paths do, so wipe and TE paths cannot affect the summary.
            if (Convert.ToInt32(MEAvatar.Property) == 0)
            {
                foreach (MEABUPath mea in _abuPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mea.Type.Property)));
                }
                foreach (MEKeyerPath mk in _keyerPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mk.Type.Property)));
                }
                foreach (METranPath mtr in _tranPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mtr.Type.Property)));
                }
                foreach (MEWipePath mw in _wipePath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mw.Type.Property)));
                }
                foreach (MEGlobalTEPath mgt in _globalTEPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mgt.Type.Property)));
                }
                foreach (METEPath mt in _tePath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mt.Type.Property)));
                }
            }
            else
            {
                // Reduced set: wipe, global TE and TE paths are left out of the comparison.
                foreach (MEABUPath mea in _abuPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mea.Type.Property)));
                }
                foreach (MEKeyerPath mk in _keyerPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mk.Type.Property)));
                }
                foreach (METranPath mtr in _tranPath)
                {
                    types.Add(EncodeBinary(Convert.ToInt32(mtr.Type.Property)));
                }
            }
            {
                // Starting from the first flag and ANDing all flags keeps a bit only if every path
                // has it: types all 3 give flags 4 & 4 = 4, decoded to 3; one path at 2 gives 4 &
                // 2 = 0, decoded to 0.
                int temp = types[0];
                foreach (int type in types)
                {
                    temp = temp & type;
                }

                // ModifyProperty stores the decoded value, so listeners see 1 to 4 when all paths
                // agree and 0 when they differ or any value is outside 1 to 4.
                _Type.ModifyProperty(DecodeBinary(temp));
            }
        }
        /// <summary>
        /// Same reduction as UpdateMixEffectPathType, applied to Hold values and written into
        /// _Hold.
        /// </summary>
        private void UpdateMixEffectPathHold()
        {
            List<int> holds = new List<int>();

            if (Convert.ToInt32(MEAvatar.Property) == 0)
            {
                foreach (MEABUPath mea in _abuPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mea.Hold.Property)));
                }
                foreach (MEKeyerPath mk in _keyerPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mk.Hold.Property)));
                }
                foreach (METranPath mtr in _tranPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mtr.Hold.Property)));
                }
                foreach (MEWipePath mw in _wipePath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mw.Hold.Property)));
                }
                foreach (MEGlobalTEPath mgt in _globalTEPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mgt.Hold.Property)));
                }
                foreach (METEPath mt in _tePath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mt.Hold.Property)));
                }
            }
            else
            {
                foreach (MEABUPath mea in _abuPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mea.Hold.Property)));
                }
                foreach (MEKeyerPath mk in _keyerPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mk.Hold.Property)));
                }
                foreach (METranPath mtr in _tranPath)
                {
                    holds.Add(EncodeBinary(Convert.ToInt32(mtr.Hold.Property)));
                }
            }
            {
                // With holds 1, 1 and 4 the flags are 1, 1 and 8, their AND is 0, and the summary
                // decodes to 0.
                int temp = holds[0];
                foreach (int hold in holds)
                {
                    temp = temp & hold;
                }

                _Hold.ModifyProperty(DecodeBinary(temp));
            }
        }
        /// <summary>
        /// Maps the values 1 to 4 to the single bits 1, 2, 4 and 8 so an AND can test agreement;
        /// every other value maps to 0, which forces the combined result to 0.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch(type)
            { 
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 4;
                case 4:
                    return 8;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Inverse of EncodeBinary for single bits: 1, 2, 4 and 8 give 1 to 4, and 0 or any mixed
        /// value gives 0.
        /// </summary>
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 4:
                    return 3;
                case 8:
                    return 4;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Flips the checked state and returns the new value: from false it stores and returns
        /// true, from true it stores and returns false.
        /// </summary>
        public bool ChangeIsChecked()
        {
            if (Convert.ToBoolean(_IsChecked.Property))
            {
                _IsChecked.ModifyProperty(false); 
                return false;
            }
            else
            {
                _IsChecked.ModifyProperty(true);
                return true;
            }
        }
        /// <summary>
        /// Overwrites the checked state directly, without reading the previous value.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
    }
}
