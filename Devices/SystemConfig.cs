/*
 * System configuration device: most members read settings such as names, test pattern signals,
 * reference and crop positions, image store counts and clip store options from State. A few
 * methods send events back to the device. ExtDevEnable forwards caller bytes as event 160, and
 * both refresh methods send event 158 carrying a two-byte device code put through
 * CPLHelper.SwapByteOrder. None of these methods catch exceptions, so conversion or sending errors
 * are not handled here.
 */
using System;
using System.Text;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SystemConfig : DeviceBase
    {
        /// <summary>
        /// Name and DID come from the caller; the base DeviceState creation is used, unlike
        /// SystemConfig_Global, which shares global state.
        /// </summary>
        public SystemConfig(String Name, E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// Each getter indexes State with a SystemConfigProperties key on every call; nothing is
        /// cached in this class.
        /// </summary>
        public IProperty ServerControlEnable { get { return State[SystemConfigProperties.ServerControlEnable]; } }
        public IProperty MultiSuiteOn { get { return State[SystemConfigProperties.MultiSuiteOn]; } }
        public IProperty FrameName { get { return State[SystemConfigProperties.FrameName]; } }
        public IProperty ImageStoreName { get { return State[SystemConfigProperties.ImageStoreName]; } }
        public IProperty SuiteName { get { return State[SystemConfigProperties.SuiteName]; } }
        /// <summary>
        /// Two test patterns, each with a separate top and bottom signal.
        /// </summary>
        public IProperty TestPatternTopSignal { get { return State[SystemConfigProperties.TestPatternTopSignal]; } }
        public IProperty TestPatternBottomSignal { get { return State[SystemConfigProperties.TestPatternBottomSignal]; } }
        public IProperty TestPattern2TopSignal { get { return State[SystemConfigProperties.TestPattern2TopSignal]; } }
        public IProperty TestPattern2BottomSignal { get { return State[SystemConfigProperties.TestPattern2BottomSignal]; } }
        public IProperty EICLoginRestrictedAccessOn { get { return State[SystemConfigProperties.EICLoginRestrictedAccessOn]; } }
        /// <summary>
        /// Reference offsets and input choices; the diagnostic offsets further down share names
        /// with Sys and SystemSwitcher but use this class's keys.
        /// </summary>
        public IProperty ReferenceHorizontalOffset { get { return State[SystemConfigProperties.ReferenceHorizontalOffset]; } }
        public IProperty ReferenceVerticalOffset { get { return State[SystemConfigProperties.ReferenceVerticalOffset]; } }
        public IProperty ReferenceInputNumber { get { return State[SystemConfigProperties.ReferenceInputNumber]; } }
        public IProperty AnalyzerSourceInputNumber { get { return State[SystemConfigProperties.AnalyzerSourceInputNumber]; } }
        public IProperty ForcedVideoScan { get { return State[SystemConfigProperties.ForcedVideoScan]; } }
        public IProperty ReferenceInput { get { return State[SystemConfigProperties.ReferenceInput]; } }
        public IProperty DiagnosticHorizontalOffset { get { return State[SystemConfigProperties.DiagnosticHorizontalOffset]; } }
        public IProperty DiagnosticVerticalOffset { get { return State[SystemConfigProperties.DiagnosticVerticalOffset]; } }
        public IProperty DiagnosticTimingAnalyzer { get { return State[SystemConfigProperties.DiagnosticTimingAnalyzer]; } }
        public IProperty Definition { get { return State[SystemConfigProperties.Definition]; } }
        public IProperty PanelName { get { return State[SystemConfigProperties.PanelName]; } }
        public IProperty NumberOfEngSrcConfigurable { get { return State[SystemConfigProperties.NumberOfEngSrcConfigurable]; } }
        public IProperty NumberOfEngSrcFixed { get { return State[SystemConfigProperties.NumberOfEngSrcFixed]; } }
        public IProperty NumberOfAliasesConfigurable { get { return State[SystemConfigProperties.NumberOfAliasesConfigurable]; } }
        public IProperty NumberOfAliasesFixed { get { return State[SystemConfigProperties.NumberOfAliasesFixed]; } }
        public IProperty NumberOfAuxBuses { get { return State[SystemConfigProperties.NumberOfAuxBuses]; } }
        /// <summary>
        /// Acquired image store blocks are split per suite, with separate totals for unacquired and
        /// all memory blocks.
        /// </summary>
        public IProperty NumberOfImageStoreSuite1BlocksAquired { get { return State[SystemConfigProperties.NumberOfImageStoreSuite1BlocksAquired]; } }
        public IProperty NumberOfImageStoreSuite2BlocksAquired { get { return State[SystemConfigProperties.NumberOfImageStoreSuite2BlocksAquired]; } }
        public IProperty NumberOfImageStoreMemoryBlockUnAcquired { get { return State[SystemConfigProperties.NumberOfImageStoreMemoryBlockUnAcquired]; } }
        public IProperty NumberOfImageStoreMemoryBlocks { get { return State[SystemConfigProperties.NumberOfImageStoreMemoryBlocks]; } }
        public IProperty NumberOfImageStoreInput { get { return State[SystemConfigProperties.NumberOfImageStoreInput]; } }
        public IProperty NumberOfImageStoreOuput { get { return State[SystemConfigProperties.NumberOfImageStoreOuput]; } }
        public IProperty ImageStoreMaxClipLength { get { return State[SystemConfigProperties.ImageStoreMaxClipLength]; } }
        public IProperty VideoAspect { get { return State[SystemConfigProperties.VideoAspect]; } }
        public IProperty VideoMatteGenLimiter { get { return State[SystemConfigProperties.VideoMatteGenLimiter]; } }
        public IProperty VideoSettingsSelectAncDataOn { get { return State[SystemConfigProperties.VideoSettingsSelectAncDataOn]; } }
        public IProperty VideoFieldDominance { get { return State[SystemConfigProperties.VideoFieldDominance]; } }
        /// <summary>
        /// Two crop sets: one for 16:9 production and one without the suffix, each with top,
        /// bottom, right and left positions.
        /// </summary>
        public IProperty ProductionCropTopPos16by9 { get { return State[SystemConfigProperties.ProductionCropTopPos16by9]; } }
        public IProperty ProductionCropBottomPos16by9 { get { return State[SystemConfigProperties.ProductionCropBottomPos16by9]; } }
        public IProperty ProductionCropRightPos16by9 { get { return State[SystemConfigProperties.ProductionCropRightPos16by9]; } }
        public IProperty ProductionCropLeftPos16by9 { get { return State[SystemConfigProperties.ProductionCropLeftPos16by9]; } }
        public IProperty ProductionCropTopPos { get { return State[SystemConfigProperties.ProductionCropTopPos]; } }
        public IProperty ProductionCropBottomPos { get { return State[SystemConfigProperties.ProductionCropBottomPos]; } }
        public IProperty ProductionCropRightPos { get { return State[SystemConfigProperties.ProductionCropRightPos]; } }
        public IProperty ProductionCropLeftPos { get { return State[SystemConfigProperties.ProductionCropLeftPos]; } }
        public IProperty FrameVideoMode { get { return State[SystemConfigProperties.FrameVideoMode]; } }
        public IProperty SyncVideoMode { get { return State[SystemConfigProperties.SyncVideoMode]; } }
        public IProperty SyncMatchedToVideo { get { return State[SystemConfigProperties.SyncMatchedToVideo]; } }
        /// <summary>
        /// C2ip gateway address and its enable flag as held in State.
        /// </summary>
        public IProperty C2ipGatewayAddress { get { return State[SystemConfigProperties.C2ipGatewayAddress]; } }
        public IProperty C2ipGatewayEnable { get { return State[SystemConfigProperties.C2ipGatewayEnable]; } }

        /// <summary>
        /// Forwards the caller's bytes unchanged as event 160, with their length cast to Int16; a
        /// null array fails on Length before anything is sent.
        /// </summary>
        public void ExtDevEnable(byte[] eventData)
        {
            SendEvent((E_EID)160, eventData, (Int16)eventData.Length);
        }
        
        public IProperty ClipStoreIPAddress { get { return State[SystemConfigProperties.ClipStoreIPAddress]; } }

        /// <summary>
        /// Same request as ExtDevicesRefreshLists, with the device number fixed to the
        /// CLIPSTORE_CLIP_RECORDER value of E_SrcMachineServer.
        /// </summary>
        public void ClipStoreRefreshLists()
        {
            UInt16 cmdCode = Convert.ToUInt16((int)E_SrcMachineServer.CLIPSTORE_CLIP_RECORDER);
            // BitConverter writes the two bytes in host order, for example code 5 gives {0x05,
            // 0x00} on a little-endian host; SwapByteOrder is then applied over indices 0 to 1
            // before sending.
            byte[] cmdData = BitConverter.GetBytes(cmdCode);
            CPLHelper.SwapByteOrder(ref cmdData, 0, cmdData.Length - 1);
            SendEvent((E_EID)158, cmdData, (Int16)cmdData.Length);
        }

        /// <summary>
        /// Sends event 158 with devNumber as a two-byte code, built the same way as in
        /// ClipStoreRefreshLists.
        /// </summary>
        public void ExtDevicesRefreshLists(int devNumber)
        {
            // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, and
            // nothing catches it, so the call fails before sending.
            UInt16 cmdCode = Convert.ToUInt16(devNumber);
            byte[] cmdData = BitConverter.GetBytes(cmdCode);
            CPLHelper.SwapByteOrder(ref cmdData, 0, cmdData.Length - 1);
            SendEvent((E_EID)158, cmdData, (Int16)cmdData.Length);
        }

        /// <summary>
        /// Clip store input format, timecode source and record mode settings.
        /// </summary>
        public IProperty ClipStoreInputLineRate { get { return State[SystemConfigProperties.ClipStoreInputLineRate]; } }
        public IProperty ClipStoreInputAspectRatio { get { return State[SystemConfigProperties.ClipStoreInputAspectRatio]; } }
        public IProperty ClipStoreTimecodeSource { get { return State[SystemConfigProperties.ClipStoreTimecodeSource]; } }
        public IProperty ClipStoreRecMode { get { return State[SystemConfigProperties.ClipStoreRecMode]; } }
    }
}
