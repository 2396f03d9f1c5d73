/*
 * Builds lists of EMemHolder devices, one ObservableCollection per device family, and each holder
 * pairs a display name with a computed device ID. Subscribe runs one builder per family, and each
 * builder clears its collection before refilling it, so a rerun rebuilds the list instead of
 * appending to it. Most IDs are baseDID plus a family base, an offset and an index. The
 * image-store, P-Bus, router-suite, MatchDef and SetDef IDs instead start from CPLDeviceIdEncoder
 * or CPLHelper results. Some list sizes and one numbering choice come from Frame.Instance (aux bus
 * count, image-store output count, system model), so Frame.Instance must be ready before
 * construction.
 */
using System;
using CplClient;
using Devices.CPLClientDotNet;
using Devices.CPLClientDotNet;
using Devices.CplParameters;
using LogNut;
using System.Collections.ObjectModel;


namespace Devices
{
    /// <summary>
    /// Owns sixteen collections, filled by the sixteen builders that Subscribe calls.
    /// </summary>
    public class EMemPrefs
    {
        #region variables
        //  all Built-In_EMEMS start at 1,677,721,600
        private E_DID baseDID = (E_DID)1677721600;

        /// <summary>
        /// Each collection field is created once here and afterwards only cleared and refilled,
        /// never reassigned, so references handed out by the properties below stay valid across
        /// later Subscribe calls.
        /// </summary>
        private ObservableCollection<EMemHolder> me = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> auxVVK = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> bkgdGen = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> macroMgr = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> machine = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> pBus = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> cue = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> gpiOutput = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> stillStoreOutput = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> matchDef = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> setDef = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> dve = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> routerSuite = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> eDPMExtLevelProxy = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> busLink = new ObservableCollection<EMemHolder>();
        private ObservableCollection<EMemHolder> cameraSource = new ObservableCollection<EMemHolder>();

        #endregion

        #region EMems
        /// <summary>
        /// An exception from any builder is logged here and ends Subscribe at that point, so on
        /// first construction the families after it in Subscribe's order stay empty.
        /// </summary>
        internal EMemPrefs(string Name)
        {
            try
            {
                Subscribe();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

        }

        /// <summary>
        /// Being public, this can run again, and because every builder clears first, a second call
        /// replaces the holders instead of duplicating them. Here an exception reaches the caller,
        /// unlike in the constructor.
        /// </summary>
        public void Subscribe()
        {
            subscribeToAuxVVK();
            subscribeToBkgdGen();
            subscribeToDVE();
            subscribeToGPIOutput();
            subscribeToMachine();
            subscribeToMacroMgr();
            subscribeToMatchDef();
            subscribeToME();
            subscribeToRouterSuite();
            subscribeToSetDef();
            InitializeToImageStoreOutput();
            subscribeToPBus();
            subscribeToCue();
            subscribeToEDPMExtLevelProxy();
            subscribeToBusLink();
            subscribeToCameraSource();
        }

        

        /// <summary>
        /// Makes 32 holders, EMEM_GPIOut0 to EMEM_GPIOut31, with IDs of baseDID + 0x3D0000 + 0x100
        /// + i; for example, i = 5 gives baseDID + 0x3D0105.
        /// </summary>
        private void subscribeToGPIOutput()
        {
            gpiOutput.Clear();
            int didBase = 0x3D0000;
            int offset = 0x100;
            for (int i = 0; i < 32; i++)
            {
                E_DID did = (E_DID)((int)baseDID + didBase + offset + i);
                String name = String.Format("EMEM_GPIOut{0}", i);
                gpiOutput.Add(new EMemHolder(name, did));
            }
        }

        /// <summary>
        /// Encodes one image-store ID, then picks the numbering scheme by system model: both
        /// Kayenne models use the interleaved table and every other model the sequential one.
        /// Either path adds NumberOfImageStoreOutput holders, numbered from 1.
        /// </summary>
        private void InitializeToImageStoreOutput()
        {
            stillStoreOutput.Clear();
            var emenImageStoreDID = (E_DID)(int)CPLDeviceIdEncoder.Encode(eImageStoreChannelType.FillKey, eImageStoreOutputType.Full, eEMemLevel.Fabric);
            if (Frame.Instance.SystemModel == E_SystemModel.PH_SYSTEM_KAYENNE ||
                Frame.Instance.SystemModel == E_SystemModel.PH_SYSTEM_KAYENNE_6M)
            {
                InitializeToKayenneImageStoreOutput(emenImageStoreDID);
            }
            else
            {
                InitializeToEnchiladaImageStoreOuput(emenImageStoreDID);
            }
        }

        private void InitializeToKayenneImageStoreOutput(E_DID imageStoreDID)
        {
            // For a non-negative value, dividing by 256 drops the low eight bits of the encoded
            // ID. The sum below then adds baseDID, 0x100 and the per-output code.
            int ImageStoreDID = (int)imageStoreDID / (1 << 8);
            var offset = 0x100;
            for (var i = 1; i <= Frame.Instance.ImageStore.NumberOfImageStoreOutput; i++)
            {
                int didOutputNumber = 0x000000;
                // Outputs alternate between two code ranges: odd outputs take 0x11, 0x12 and 0x13,
                // and even outputs take 0x21, 0x22 and 0x23, so output 4 gets 0x22. An index above
                // 6 leaves the code at 0.
                switch (i)
                {
                    case 1:
                        didOutputNumber = 0x11;
                        break;
                    case 2:
                        didOutputNumber = 0x21;
                        break;
                    case 3:
                        didOutputNumber = 0x12;
                        break;
                    case 4:
                        didOutputNumber = 0x22;
                        break;
                    case 5:
                        didOutputNumber = 0x13;
                        break;
                    case 6:
                        didOutputNumber = 0x23;
                        break;
                }

                var did = (E_DID)((int)baseDID + ImageStoreDID + offset + didOutputNumber);
                String name = String.Format("EMEM_StillStoreOut{0}", i);
                stillStoreOutput.Add(new EMemHolder(name, did));
            }
        }

        private void InitializeToEnchiladaImageStoreOuput(E_DID imageStoreDID)
        {
            // Reduces the encoded ID the same way as the Kayenne path.
            int ImageStoreDID = (int)imageStoreDID / (1 << 8);
            var offset = 0x100;
            for (var i = 1; i <= Frame.Instance.ImageStore.NumberOfImageStoreOutput; i++)
            {
                int didOutputNumber = 0x000000;
                // Codes run in sequence as 0x10 + i, so output 10 gets 0x1A; an index above 10
                // leaves the code at 0.
                switch (i)
                {
                    case 1:
                        didOutputNumber = 0x11;
                        break;
                    case 2:
                        didOutputNumber = 0x12;
                        break;
                    case 3:
                        didOutputNumber = 0x13;
                        break;
                    case 4:
                        didOutputNumber = 0x14;
                        break;
                    case 5:
                        didOutputNumber = 0x15;
                        break;
                    case 6:
                        didOutputNumber = 0x16;
                        break;
                    case 7:
                        didOutputNumber = 0x17;
                        break;
                    case 8:
                        didOutputNumber = 0x18;
                        break;
                    case 9:
                        didOutputNumber = 0x19;
                        break;
                    case 10:
                        didOutputNumber = 0x1A;
                        break;
                }

                var did = (E_DID)((int)baseDID + ImageStoreDID + offset + didOutputNumber);
                String name = String.Format("EMEM_StillStoreOut{0}", i);
                stillStoreOutput.Add(new EMemHolder(name, did));
            }
        }

        /// <summary>
        /// Makes one holder per aux bus, numbered from 0, with the ID for bus i at baseDID +
        /// 0x180100 + i. When NumberOfAuxBusses is zero, the collection stays empty.
        /// </summary>
        private void subscribeToAuxVVK()
        {
            auxVVK.Clear();
            int didBase = 0x180000;
            int offset = 0x100;
            for (int i = 0; i < Frame.Instance.NumberOfAuxBusses; i++)
            {
                E_DID did = (E_DID)((int)baseDID + didBase + offset + i);
                String name = String.Format("EMEM_AuxVVK{0}", i);
                auxVVK.Add(new EMemHolder(name, did));
            }
        }

        /// <summary>
        /// Makes a single holder whose ID comes from two encoding steps. First the MatchDef kind
        /// and suite level are encoded to a raw number; then that number is reinterpreted as a
        /// SuiteProfileDeviceIDType value and encoded again. Unlike most families, it adds no
        /// baseDID.
        /// </summary>
        private void subscribeToMatchDef()
        {
            matchDef.Clear();
            uint deviceid = CPLDeviceIdEncoder.Encode(eMatchDefEmem.MatchDef, eEMemLevel.Suite);
            var DID = (E_DID)CPLDeviceIdEncoder.Encode((SuiteProfileDeviceIDType)Enum.ToObject(typeof(SuiteProfileDeviceIDType), deviceid));
            var name = String.Format("EMEM_MatchDef");
            matchDef.Add(new EMemHolder(name, DID));
        }

        /// <summary>
        /// Uses the same two-step encoding as subscribeToMatchDef, with the SetDef kind.
        /// </summary>
        private void subscribeToSetDef()
        {
            setDef.Clear();
            uint deviceid = CPLDeviceIdEncoder.Encode(eSetDefEmem.SetDef, eEMemLevel.Suite);
            var DID = (E_DID)CPLDeviceIdEncoder.Encode((SuiteProfileDeviceIDType)Enum.ToObject(typeof(SuiteProfileDeviceIDType), deviceid));
            var name = String.Format("EMEM_SetDef");
            setDef.Add(new EMemHolder(name, DID));
        }

        /// <summary>
        /// Makes five holders, EMEM_ME0 to EMEM_ME4, at baseDID + 0x020010 through baseDID +
        /// 0x020014.
        /// </summary>
        private void subscribeToME()
        {
            me.Clear();
            int didBase = 0x020000;
            int offset = 0x010;
            for (int i = 0; i < 5; i++)
            {
                E_DID did = (E_DID)((int)baseDID + didBase + offset + i);
                String name = String.Format("EMEM_ME{0}", i);
                me.Add(new EMemHolder(name, did));
            }
        }
        /// <summary>
        /// Makes two holders at consecutive IDs, baseDID + 0x3F0010 and baseDID + 0x3F0011.
        /// </summary>
        private void subscribeToDVE()
        {
            dve.Clear();
            int didBase = 0x3F0000;
            int offset = 0x010;
            E_DID did1 = (E_DID)((int)baseDID + didBase + offset);
            dve.Add(new EMemHolder("EMEM_DVE0", did1));
            E_DID did2 = (E_DID)((int)baseDID + didBase + offset + 1);
            dve.Add(new EMemHolder("EMEM_DVE1", did2));
        }

        /// <summary>
        /// Makes 32 holders numbered 1 to 32, spaced 0x10 apart with 2 added to each. Machine 1 is
        /// baseDID + 0x3E1012, and machine 32 is baseDID + 0x3E1202, since 32 times 0x10 is 0x200.
        /// </summary>
        private void subscribeToMachine()
        {
            machine.Clear();
            int didID = 0x2;
            int diDBase = 0x3E0000;
            int offset = 0x1000;
            for (int i = 1; i <= 32; i++)
            {
                E_DID did = (E_DID)((int)baseDID + diDBase + offset + i * 0x10 + didID);
                String name = String.Format("EMEM_Machine{0}", i);
                machine.Add(new EMemHolder(name, did));
            }
        }

        /// <summary>
        /// Makes two holders at baseDID + 0x130010 and baseDID + 0x130011.
        /// </summary>
        private void subscribeToBkgdGen()
        {
            bkgdGen.Clear();
            int didBase = 0x130000;
            int offset = 0x10;

            E_DID did1 = (E_DID)((int)baseDID + didBase + offset);
            bkgdGen.Add(new EMemHolder("EMEM_BkgdGen0", did1));

            E_DID did2 = (E_DID)((int)baseDID + didBase + offset + 1);
            bkgdGen.Add(new EMemHolder("EMEM_BkgdGen1", did2));
        }

        /// <summary>
        /// The division shifts the fabric-level router-suite ID down eight bits, then 0x10 is
        /// added; did1 adds nothing.
        /// </summary>
        private void subscribeToRouterSuite()
        {
            routerSuite.Clear();
            var deviceId = CPLHelper.EncodeDIDRouterSuite(eEMemLevel.Fabric);
            int didBase = (int)deviceId / (1 << 8);
            int offset = 0x10;
            int did1 = 0x0;
            E_DID did = (E_DID)((int)baseDID + didBase + offset + did1);
            routerSuite.Add(new EMemHolder("EMEM_RouterSuite", did));
        }

        /// <summary>
        /// Makes a single holder at baseDID + 0x771000.
        /// </summary>
        private void subscribeToMacroMgr()
        {
            macroMgr.Clear();
            int didBase = 0x770000;
            E_DID DID = (E_DID)((int)baseDID + didBase + 0x1000);
            macroMgr.Add(new EMemHolder("EMEM_MacroManager", DID));
        }

        /// <summary>
        /// Each of the 24 encoded P-Bus IDs is unpacked and repacked. Bits 12 to 15 give the ME
        /// index and bits 0 to 3 the P-Bus index, and the new ID is baseDID + 0x600010 + P-Bus
        /// index + ME index times 0x1000. For example, an encoded ID ending in 0x2007 yields ME 2,
        /// P-Bus 7 and baseDID + 0x602017. All other encoded bits are dropped.
        /// </summary>
        private void subscribeToPBus()
        {
            pBus.Clear();
            int didBase = 0x600000;
            int offset = 0x10;
            for (int i = 0; i < 24; i++)
            {
                E_DID DID = (E_DID)CPLDeviceIdEncoder.Encode((ePBus2NumberType)i, eEMemLevel.Fabric);
                int iMEIndex = ((int)DID >> 12) & 0x0F;
                int iPBusIndex = (int)DID & 0x0F;
                E_DID did = (E_DID)((int)baseDID + didBase + offset + iPBusIndex + iMEIndex * (1 << 12));
                String name = String.Format("EMEM_PBus{0}", i);
                pBus.Add(new EMemHolder(name, did));
            }
        }

        private void subscribeToCue()
        {
            cue.Clear();
            // The constant is brought into range in two steps. The division by 256 is exact and
            // gives -7471104, and the mask keeps the low 24 bits of its two's-complement form,
            // 0x8E0000. Both holders are named EMEM_Cue and get baseDID + 0x8E0001 and baseDID +
            // 0x8E0101.
            int didBase = -1912602624;
            didBase = didBase / 256;
            didBase = didBase & 0x0FFFFFF;
            int offset = 0x100;
            for (int i = 0; i < 2; i++)
            {
                E_DID did = (E_DID)((int)baseDID + didBase + 1 + offset * i);
                String name = String.Format("EMEM_Cue");
                cue.Add(new EMemHolder(name, did));
            }
        }

        private void subscribeToEDPMExtLevelProxy()
        {
            eDPMExtLevelProxy.Clear();
            // Masking keeps the low 24 bits of the negative constant, 0x9B0000, so the two holders
            // land at baseDID + 0x9B001A and baseDID + 0x9B011A.
            int didBase = -6619136;
            didBase = didBase & 0x0FFFFFF;
            int offset = 0x1A;
            for (int i = 0; i <= 1; i++)
            {
                E_DID did = (E_DID)((int)baseDID + didBase + offset + i * 0x100);
                String name = String.Format("EMEM_EDPMExtLevelProxy{0}", i);
                eDPMExtLevelProxy.Add(new EMemHolder(name, did));
            }
        }

        private void subscribeToBusLink()
        {
            busLink.Clear();
            // The mask turns -6684672 into 0x9A0000, which puts the one holder at baseDID +
            // 0x9A0100.
            int didBase = -6684672;
            didBase = didBase & 0x0FFFFFF;
            int offset = 0x100;

            E_DID DID = (E_DID)((int)baseDID + didBase + offset);
            String name = String.Format("EMEM_BusLink");
            busLink.Add(new EMemHolder(name, DID));
        }

        private void subscribeToCameraSource()
        {
            cameraSource.Clear();
            // The mask turns -6488064 into 0x9D0000, which puts the one holder at baseDID +
            // 0x9D0010.
            int didBase = -6488064;
            didBase = didBase & 0x0FFFFFF;
            int offset = 0x010;

            E_DID DID = (E_DID)((int)baseDID + didBase + offset);
            String name = String.Format("EMEM_CameraSource");
            cameraSource.Add(new EMemHolder(name, DID));
        }

        /// <summary>
        /// These getters return the live collections, which Subscribe clears and refills in place,
        /// so bound views see each rebuild through the collections' change notifications.
        /// </summary>
        public ObservableCollection<EMemHolder> ME
        {
            get { return me; }
        }
        public ObservableCollection<EMemHolder> AuxVVK
        {
            get { return auxVVK; }
        }
        public ObservableCollection<EMemHolder> BkgGen
        {
            get { return bkgdGen; }
        }
        public ObservableCollection<EMemHolder> GPIOutput
        {
            get { return gpiOutput; }
        }
        public ObservableCollection<EMemHolder> StillStoreOutput
        {
            get { return stillStoreOutput; }
        }
        public ObservableCollection<EMemHolder> MatchDef
        {
            get { return matchDef; }
        }
        public ObservableCollection<EMemHolder> SetDef
        {
            get { return setDef; }
        }
        public ObservableCollection<EMemHolder> DVE
        {
            get { return dve; }
        }
        public ObservableCollection<EMemHolder> Machine
        {
            get { return machine; }
        }
        public ObservableCollection<EMemHolder> RouterSuite
        {
            get { return routerSuite; }
        }
        public ObservableCollection<EMemHolder> MacroManager
        {
            get { return macroMgr; }
        }
        public ObservableCollection<EMemHolder> PBus
        {
            get { return pBus; }
        }
        public ObservableCollection<EMemHolder> Cue
        {
            get { return cue; }
        }
        public ObservableCollection<EMemHolder> EDPMExtLevelProxy
        {
            get { return eDPMExtLevelProxy; }
        }
        public ObservableCollection<EMemHolder> BusLink
        {
            get { return busLink; }
        }
        public ObservableCollection<EMemHolder> CameraSource
        {
            get { return cameraSource; }
        }

        #endregion
    }
    /// <summary>
    /// A device built from a name and a computed ID, whose two properties read the EMEM level and
    /// the device name from its State by PID.
    /// </summary>
    public class EMemHolder : DeviceBase
    {
        internal EMemHolder(string Name, E_DID DID)
            : base(Name, DID)
        {
        }
        public IProperty EMemLevel
        {
            get { return State[E_PID.PID_EMEM_LEVEL_PID]; }
        }
        public IProperty DeviceName
        {
            get { return State[E_PID.PID_DEVICE_NAME]; }
        }

    }
    /// <summary>
    /// Matches EMemHolder in shape, with the same constructor and the same two State lookups.
    /// </summary>
    public class EMemHolder2 : DeviceBase
    {
        internal EMemHolder2(string Name, E_DID DID)
            : base(Name, DID)
        {
        }
        public IProperty EMemLevel
        {
            get { return State[E_PID.PID_EMEM_LEVEL_PID]; }
        }
        public IProperty DeviceName
        {
            get { return State[E_PID.PID_DEVICE_NAME]; }
        }
    }
}
