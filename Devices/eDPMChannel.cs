/*
 * Builds one eDPM keyer channel by creating its keyer sub-devices (DPM, keystore, wipes, masks,
 * matte partitions, sublevels, sublevel enables and resizer) into the KeyerBase fields and this
 * class's own sublevel fields. Each sub-device DID comes either from arithmetic on the channel and
 * index values returned by CPLHelper.GetKeyerID, from CPLHelper encoders, or from parsing an E_DID
 * member name built as a string. The constructor must create the three matte collections before it
 * calls CreateMattePartition, which only appends to them. The four clear-work-buffer methods send
 * the same event with a one-byte selector, and every failure is logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using CplClient;
using System.Windows;
using System.Collections.ObjectModel;
using LogNut;
using Devices;
using Devices.Shared;
using Devices.CplParameters;
using System.Windows.Threading;

using SwitcherMenuShared;

namespace Devices
{
    /// ==============================================================================================================
    /// 
    /// classEDPMChannel
    /// 	
    /// Description:
    ///     	This class represents a KeyerBase derived class used to control a E-DPM-100 device
    /// 	
    /// ==============================================================================================================

    public class eDPMChannel : KeyerBase
    {
        /// <summary>
        /// The three SubLevel fields are assigned only near the end of the constructor, so they
        /// stay null if any earlier step throws.
        /// </summary>
        private SubLevel keysublevels;
        private SubLevel keyerWipesublevels;
        private SubLevel tranEngSublevels;
        /// <summary>
        /// Enable counterparts of the sublevels, keyed by E_KeyerPIDID values instead of the
        /// encoders used for the sublevels.
        /// </summary>
        private SubLevelEnable keySublevelsEnable;
        private SubLevelEnable keyerWipeSublevelsEnable;
        private SubLevelEnable tranEngSublevelsEnable;

        #region Public Properties
        /// <summary>
        /// This property returns the current keySublevels object
        /// </summary>
        public SubLevel KeySublevels
        {
            get { return keysublevels; }
        }

        /// <summary>
        /// This property returns the current KeyerWipeSublevels object
        /// </summary>
        public SubLevel KeyerWipeSublevels
        {
            get { return keyerWipesublevels; }
        }
        /// <summary>
        /// This property returns the current transform engine SubLevel object
        /// </summary>
        public SubLevel TranEngSublevels
        {
            get { return tranEngSublevels; }
        }
        /// <summary>
        /// This property returns the current KeySublevelsEnable object
        /// </summary>
        public SubLevelEnable KeySublevelsEnable
        {
            get { return keySublevelsEnable; }
        }
        ///<summary>
        ///This property returns the current KeyerWipeSublevelsEnable object
        ///</summary>
        public SubLevelEnable KeyerWipeSublevelsEnable
        {
            get { return keyerWipeSublevelsEnable; }
        }
        /// <summary>
        /// This property returns the current TranEngSublevelsEnable object
        /// </summary>
        public SubLevelEnable TranEngSublevelsEnable
        {
            get { return tranEngSublevelsEnable; }
        }
        #endregion

        /// <summary>
        /// Summary          : Constructor of the eDPMChannel class.
        /// Pre-condition    : None 
        /// Post-condition   : A new instance of the eDPMChannel class has been created.
        /// </summary>
        /// <param name="Name">A string containing the device's name</param>
        /// <param name="DID">The DID of the device</param>  
        public eDPMChannel(string Name, E_DID DID, E_DID pathDID)
            :
            base(Name, DID)
        {
            try
            {
                // Ix and Chan are filled from the second and first out parameters of GetKeyerID
                // and feed all later DID arithmetic.
                int Ix;
                int Chan;

                CPLHelper.GetKeyerID(DID, out Chan, out Ix);
                // Worked example: Chan = 1 and Ix = 2 give 0x0A000000 + 1 + 32 = 0x0A000021, so
                // each index step moves the DID by 16.
                int dpmDID = 0x0A000000 + Chan + (Ix * 16);

                /// This is enchilada only - Setup GEN_SETUP control DPM
                _dpm = new DPM(METype.Keyer, DID, State);

                _partitions = new List<KeyerBase.KeyerPartition>();
                _keystore = new KeyerKeyStore(DID, State);
                _wipe = new Wipe(Name, DID);
                _videosources = new DeviceSources(DID, State);
                _videoprocessor = new VideoProcessor(DID, State);
                _colorcorrector = new ColorCorrector(DID, State);
                _pou = new PointOfUse(DID, State);
                _shadow = new KeyerShadow(DID, State);

                ///Mask
                _mask = new KeyerMask(DID, State);
                // Exactly two mask partitions: Force at dpmDID and Inhibit 256 above it, e.g.
                // 0x0A000021 and 0x0A000121 for the example above.
                _mpartition = new ObservableCollection<MaskPartition>();
                _mpartition.Add(new MaskPartition("Force Partition", (E_DID)dpmDID));
                _mpartition.Add(new MaskPartition("Inhibit Partition", (E_DID)(dpmDID + 256)));

                // AutoSetup
                _autosetup = new KeyerAutoSetup(DID, State);

                ///EffectsSend
                _efxsend = new MEEFXSend(DID, State);

                ///MatteColor
                _mattepartition = new ObservableCollection<Keyer_Partition>();
                _washgenpartition = new ObservableCollection<Keyer_Partition>();
                _mattecolorpartition = new ObservableCollection<Keyer_Partition>();
                // Must run after the three collections above exist, because CreateMattePartition
                // adds to them without creating them.
                CreateMattePartition();

                // Two keyer partitions, j = 0 and j = 1, each encoded from the same Ix and Chan.
                for (int j = 0; j < 2; j++)
                {
                    _partitions.Add(new KeyerPartition(CPLHelper.DIDEncoder(14, 0, j, Ix, Chan)));
                }

                int id1, id3;

                // id1 and id3 receive the same values as Chan and Ix, so id3 here equals Ix.
                CPLHelper.GetKeyerID(DID, out id1, out id3);

                _keyerWipe = new ObservableCollection<KeyerWipe>();

                // The loop bound is the integer value of kKeyerWipeGen2, so wipes are numbered 1
                // through that value inclusive.
                int maxnumwipe = Convert.ToInt32(E_KeyerWipeGen.kKeyerWipeGen2);
                for (int i = 1; i < maxnumwipe + 1; i++)
                {
                    // Names are 1-based on the channel: id3 = 0 and i = 1 give
                    // "kDIDEDPM1Channel1Wipe1".
                    string didStr = string.Format("kDIDEDPM1Channel{0}Wipe{1}", id3 + 1, i);
                    // Enum.Parse throws if no E_DID member has this name; the outer catch then
                    // logs it and every field assigned after this point stays unset.
                    E_DID OutputKeyerWipeDID = (E_DID)Enum.Parse(typeof(E_DID), didStr);
                    _keyerWipe.Add(new KeyerWipe(didStr, OutputKeyerWipeDID));
                    didStr = null;
                }

                _enchiladaKeyerWipe = new ObservableCollection<Wipe>();

                // Builds Wipe objects from the same parsed DIDs as the KeyerWipe loop, so both
                // collections address identical devices in the same order.
                for (int i = 1; i < maxnumwipe + 1; i++)
                {
                    string didStr = string.Format("kDIDEDPM1Channel{0}Wipe{1}", id3 + 1, i);
                    E_DID OutputKeyerWipeDID = (E_DID)Enum.Parse(typeof(E_DID), didStr);
                    _enchiladaKeyerWipe.Add(new Wipe(didStr, OutputKeyerWipeDID));
                    didStr = null;
                }


                E_DID SubDid;
                SubDid = CPLHelper.EncodeKeyWipeSubLevelID(Ix, 10);

                // The key sublevel DID is the channel DID offset by 256, replacing the value
                // computed on the previous line.
                SubDid = (E_DID)((int)(DID + 256));
                keysublevels = new SubLevel("Key Sublevel " + Name, SubDid);

                // Keyer wipe and transform engine sublevels are both encoded from Ix with the same
                // second argument, 10, but through different encoders.
                SubDid = CPLHelper.EncodeKeyWipeSubLevelID(Ix, 10);
                keyerWipesublevels = new SubLevel("Keyer Wipe Sublevel " + Name, SubDid);

                SubDid = CPLHelper.EncodeiDPMSubLevelID(Ix, 10);
                tranEngSublevels = new SubLevel("Tranform Engine Sublevel " + Name, SubDid);

                // Each enable DID combines Ix with the integer value of its E_KeyerPIDID member.
                SubDid = CPLHelper.EncodeSubLevelEnableDID(Ix, (int)E_KeyerPIDID.kDIDKeyerPIDSubLevelEnable);
                keySublevelsEnable = new SubLevelEnable("Key SubLevelEnable " + Name, SubDid);

                SubDid = CPLHelper.EncodeSubLevelEnableDID(Ix, (int)E_KeyerPIDID.kDIDKeyerPIDKeyerWipeSubLevelEnable);
                keyerWipeSublevelsEnable = new SubLevelEnable("Keyer Wipe SubLevelEnable " + Name, SubDid);

                SubDid = CPLHelper.EncodeSubLevelEnableDID(Ix, (int)E_KeyerPIDID.kDIDKeyerPIDiDPMSubLevelEnable);
                tranEngSublevelsEnable = new SubLevelEnable("Tranform Engine SublevelsEnable " + Name, SubDid);

                // Computed as long so the negative base plus the path DID cannot overflow int;
                // pathDID 0 yields -1358954496.
                long eDPMResizerInstance = -1358954496L + (int)pathDID;
                _resizer = new Resizer(DID, State, eDPMResizerInstance);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a caller may receive a partly built channel whose
                // later fields are null.
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// This method is used to create the matte partitions for eDPM.
        /// </summary>
        public void CreateMattePartition()
        {
            int id1, id3;   
            // Only id3 is used for names below; adding 1 turns it into the 1-based channel number
            // the E_DID member names use.
            CPLHelper.GetKeyerID(DID, out id1, out id3);
            id1 = id1 + 1;
            id3 = id3 + 1;

            // w = 0 builds the two "Matte" partitions and w = 1 the two "WashGen" partitions, each
            // numbered 1 and 2.
            for (int w = 0; w < 2; w++)
            {
                ///1 - Base 2 - Wash 
                string classification = "";
                if (w == 0)
                {
                    classification = "Matte";
                }
                if (w == 1)
                {
                    classification = "WashGen";
                }

                // For id3 = 1 and w = 0 this parses "kDIDEDPM1Channel1Matte1" and
                // "kDIDEDPM1Channel1Matte2"; a missing name throws ArgumentException to the
                // caller.
                E_DID OutputMattePartitionDID1 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDEDPM1Channel{0}{1}1", id3, classification));
                E_DID OutputMattePartitionDID2 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDEDPM1Channel{0}{1}2", id3, classification));

                String Name1 = "Matte EDPM Channel " + id3 + " " + classification + "1";
                String Name2 = "Matte EDPM Channel " + id3 + " " + classification + "2";
                // The classification string decides the target collection, so _mattepartition and
                // _washgenpartition each gain two entries per call; calling again appends
                // duplicates.
                if (classification == "Matte")
                {
                    _mattepartition.Add(new Keyer_Partition(Name1, OutputMattePartitionDID1));
                    _mattepartition.Add(new Keyer_Partition(Name2, OutputMattePartitionDID2));
                }
                if (classification == "WashGen")
                {
                    _washgenpartition.Add(new Keyer_Partition(Name1, OutputMattePartitionDID1));
                    _washgenpartition.Add(new Keyer_Partition(Name2, OutputMattePartitionDID2));
                }
            }

            // Both color matte partitions share the plain channel DID and differ only by name and
            // by the mattes added below.
            Keyer_Partition colormatte1 = new Keyer_Partition("MasterKeyerMatteColorPart1", (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDEDPM1Channel{0}", id3)));
            Keyer_Partition colormatte2 = new Keyer_Partition("MasterKeyerMatteColorPart2", (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDEDPM1Channel{0}", id3)));

            int max_number = 2;
            // j = 1 adds the Base mattes and j = 2 the Wash mattes, so each partition ends with
            // two Matte objects.
            for (int j = 1; j <= max_number; j++)
            {
                //1 - Base 2 - Wash 
                string classification = "";
                if (j == 1)
                {
                    classification = "Base";
                }
                if (j == 2)
                {
                    classification = "Wash";
                }
                E_DID OutputColorMatteDID1 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDEDPM1Channel{0}MatteColor{1}Part1", id3, classification));
                E_DID OutputColorMatteDID2 = (E_DID)Enum.Parse(typeof(E_DID), string.Format("kDIDEDPM1Channel{0}MatteColor{1}Part2", id3, classification));

                string Name1 = "Matte EDPM Channel " + id3 + " Color " + classification + " Part1";
                string Name2 = "Matte EDPM Channel " + id3 + " Color " + classification + " Part2";

                // Part1 DIDs go only to colormatte1 and Part2 DIDs only to colormatte2, e.g.
                // "kDIDEDPM1Channel1MatteColorBasePart1" into the first.
                colormatte1.AddMatte(new Matte(Name1, OutputColorMatteDID1));
                colormatte2.AddMatte(new Matte(Name2, OutputColorMatteDID2));
            }
            _mattecolorpartition.Add(colormatte1);
            _mattecolorpartition.Add(colormatte2);
        }

        ///<summary>
        ///Clear Work Buffer (WB) Transform Engine Transform and Parameters.
        ///</summary>
        public void ClearWBTransformEngineAllParameters()
        {
            try
            {

                // Convert.ToByte throws OverflowException if the selector's value exceeds 255,
                // which the catch below logs instead of sending.
                byte[] payload = new byte[1] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_AllParameters) };
                // All four clear methods share this event ID; only the single payload byte tells
                // the device what to clear.
                SendEvent(E_EID.kDEVICE_CLEAR_WORK_BUFFER_EID, payload, (short)payload.Length);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        ///<summary>
        ///Clear Work Buffer (WB) Transform Engine Transform Only.
        ///</summary>
        public void ClearWBTransformEngineTransformsOnly()
        {
            try
            {

                byte[] payload = new byte[1] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_TransformsOnly) };
                SendEvent(E_EID.kDEVICE_CLEAR_WORK_BUFFER_EID, payload, (short)payload.Length);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        ///<summary>
        ///Clear Work Buffer (WB) Resizer Transform Engine Transform and Parameters.
        ///</summary>
        public void ClearWBResizerTransformEngineAllParameters()
        {
            try
            {

                byte[] payload = new byte[1] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_AllParameters) };
                SendEvent(E_EID.kDEVICE_CLEAR_WORK_BUFFER_EID, payload, (short)payload.Length);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        ///<summary>
        ///Clear Work Buffer (WB) Resizer Tranform Engine Transform Only.
        ///</summary>
        public void ClearWBResizerTransformEngineTransformsOnly()
        {
            try
            {

                byte[] payload = new byte[1] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_TransformsOnly) };
                SendEvent(E_EID.kDEVICE_CLEAR_WORK_BUFFER_EID, payload, (short)payload.Length);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

    }
}
