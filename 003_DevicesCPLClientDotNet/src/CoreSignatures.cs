// Placeholder signatures of the CPL client core; replaced by the core (branch core).
// Only the shapes 001_CplClient calls, so that the item and event-args classes can be compile-checked.
// Every body throws NotImplementedException.
using System;
using CplClient;

namespace Devices.CPLClientDotNet
{
	public class CPLClient
	{
		public CPLClient(string name) { throw new NotImplementedException(); }

		public CPLCommand Command { get { throw new NotImplementedException(); } }

		public CPLSubscription CreateSubscription() { throw new NotImplementedException(); }
		public CPLListSubscription CreateListSubscription() { throw new NotImplementedException(); }
		public bool Connect(string address, int port) { throw new NotImplementedException(); }
		public bool Connect(string address, int port, int sourcePort) { throw new NotImplementedException(); }
		public int SetStatusHandle(int hWnd) { throw new NotImplementedException(); }
		public double Scale(E_PID pid, E_DID did) { throw new NotImplementedException(); }
		public short Load(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file, UInt16 returnId) { throw new NotImplementedException(); }
		public short LoadReg(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file, UInt32 levels, UInt16 beginReg, UInt16 endReg, short offsetReg, UInt16 returnId) { throw new NotImplementedException(); }
		public short Save(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file, UInt16 returnId) { throw new NotImplementedException(); }
		public short SaveReg(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file, UInt32 levels, UInt16 beginReg, UInt16 endReg, UInt16 returnId) { throw new NotImplementedException(); }
		public void Close() { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }
	}

	public class CPLCommand
	{
		public short GetBool(E_PID pid, E_DID did, out bool value) { throw new NotImplementedException(); }
		public short GetFloat(E_PID pid, E_DID did, out float value) { throw new NotImplementedException(); }
		public short GetInt16(E_PID pid, E_DID did, out Int16 value) { throw new NotImplementedException(); }
		public short GetInt32(E_PID pid, E_DID did, out Int32 value) { throw new NotImplementedException(); }
		public short GetpChar(E_PID pid, E_DID did, out String value) { throw new NotImplementedException(); }
		public short GetUInt16(E_PID pid, E_DID did, out UInt16 value) { throw new NotImplementedException(); }
		public short GetUInt32(E_PID pid, E_DID did, out UInt32 value) { throw new NotImplementedException(); }
		public short SetBool(E_PID pid, E_DID did, E_Cpl2SetType setType, bool value) { throw new NotImplementedException(); }
		public short SetFloat(E_PID pid, E_DID did, E_Cpl2SetType setType, float value) { throw new NotImplementedException(); }
		public short SetInt16(E_PID pid, E_DID did, E_Cpl2SetType setType, Int16 value) { throw new NotImplementedException(); }
		public short SetInt32(E_PID pid, E_DID did, E_Cpl2SetType setType, Int32 value) { throw new NotImplementedException(); }
		public short SetpChar(E_PID pid, E_DID did, E_Cpl2SetType setType, String value) { throw new NotImplementedException(); }
		public short SetUInt16(E_PID pid, E_DID did, E_Cpl2SetType setType, Int16 value) { throw new NotImplementedException(); }
		public short SetUInt16(E_PID pid, E_DID did, E_Cpl2SetType setType, UInt16 value) { throw new NotImplementedException(); }
		public short SetUInt32(E_PID pid, E_DID did, E_Cpl2SetType setType, Int32 value) { throw new NotImplementedException(); }
		public short SetUInt32(E_PID pid, E_DID did, E_Cpl2SetType setType, UInt32 value) { throw new NotImplementedException(); }
		public short SetEvent(E_EID eid, E_DID did, object data, Int16 nSize) { throw new NotImplementedException(); }
		public short SetEventCopySwap(E_EID eid, E_DID did, CopySwapItem item, Int16 nSize) { throw new NotImplementedException(); }
	}

	public class CPLSubscription
	{
		public delegate void ReceiveEventHandler(object sender, EventNameEventArgs e);
		public event ReceiveEventHandler Receive;

		public void Subscribe(E_PID pid, E_DID did, E_SubscribeFlags flags) { throw new NotImplementedException(); }
		public void Unsubscribe() { throw new NotImplementedException(); }
		public void Destroy() { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }
	}

	public class CPLListSubscription
	{
		public event EventHandler<BkdChainEventArgs> ReceivedBkdChainEvent;
		public event EventHandler<BusLinkingEventArgs> ReceivedBusLinkingEvent;
		public event EventHandler<EngSourceEventArgs> ReceivedEngSourceEvent;
		public event EventHandler<CameraSourceEventArgs> ReceivedCameraSourceEvent;
		public event EventHandler<DefinableSubLevelItemEventArgs> ReceiveDefinableSubLevelEvent;
		public event EventHandler<EMEMNamesEventArgs> ReceivedEMEMNamesEvent;
		public event EventHandler<KeyChainEventArgs> ReceivedKeyChainEvent;
		public event EventHandler<MacroNamesEventArgs> ReceivedMacroNamesEvent;
		public event EventHandler<SourceRulesEventArgs> ReceivedSourceRulesEvent;
		public event EventHandler<SourceRulesPatternEventArgs> ReceivedSourceRulesPatternEvent;
		public event EventHandler<ExtDevEventItemEventArgs> ReceiveExtDevEventItemEvent;
		public event EventHandler<ImageMetaItemEventArgs> ReceiveImageMetaEvent;
		public event EventHandler<JobItemEventArgs> ReceiveJobItemEvent;
		public event EventHandler<KfListItemEventArgs> ReceiveKfEvent;
		public event EventHandler<ListItemEventArgs> ReceiveListItemEvent;
		public event EventHandler<PhysicalResourceItemEventArgs> ReceivePhysicalResourceEvent;
		public event EventHandler<ResourceAllocateItemEventArgs> ReceiveResourceAllocateEvent;
		public event EventHandler<RtrSrcAndExtDevItemEventArgs> ReceiveRtrSrcAndExtDevEvent;
		public event EventHandler<SoftwareOptItemMisEventArgs> ReceiveSoftwareOptMisEvent;
		public event EventHandler<SourceAliasItemEventArgs> ReceiveSourceAliasEvent;
		public event EventHandler<SourceAdjustItemEventArgs> ReceiveSourceAdjustEvent;
		public event EventHandler<SourceAliasIconEventArgs> ReceiveSourceAliasIconEvent;
		public event EventHandler<SourceAliasSourceColorEventArgs> ReceiveSourceAliasSourceColorEvent;
		public event EventHandler<SubLevelListItemEventArgs> ReceiveSubLevelEvent;
		public event EventHandler<SuiteDesiredDevItemEventArgs> ReceiveSuiteDesiredDevItemEvent;
		public event EventHandler<UInt32ItemEventArgs> ReceiveUInt32ItemEvent;
		public event EventHandler<SuitePhysItemEventArgs> ReceiveSuitePhysEvent;
		public event EventHandler<VersionItemEventArgs> ReceiveVersionEvent;
		public event EventHandler<AcquireMEEventArgs> ReceivedAcquireMEEvent;
		public event EventHandler<DPMItemEventArgs> ReceiveDPMItemEvent;
		public event EventHandler<NameIntItemEventArgs> ReceiveNameIntItemEvent;
		public event EventHandler<SourceMemoryLearnedItemEventArgs> ReceiveSourceMemoryLearnedItemEvent;

		public void Subscribe(E_LID lid, UInt16 listNumber, E_DID did, E_SubscribeFlags flags) { throw new NotImplementedException(); }
		public void Unsubscribe() { throw new NotImplementedException(); }
		public void Destroy() { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }

		public void SetBusLinkingDefinedLinksItem(E_DID did, E_LID lid, UInt16 listNumber, BusLinkingItem item) { throw new NotImplementedException(); }
		public void SetCameraSourceItem(E_DID did, E_LID lid, UInt16 listNumber, CameraSourceItem item) { throw new NotImplementedException(); }
		public void SetEMEMNamesItem(E_DID did, E_LID lid, UInt16 listNumber, EMEMNamesItem item) { throw new NotImplementedException(); }
		public void SetEventList(E_DID did, E_LID lid, UInt16 listNumber, ExtDevEventItem item) { throw new NotImplementedException(); }
		public void SetImageMetadata(E_DID did, E_LID lid, UInt16 listNumber, ImageMetaItem item) { throw new NotImplementedException(); }
		public void SetJobItem(E_DID did, E_LID lid, UInt16 listNumber, JobItem item) { throw new NotImplementedException(); }
		public void SetMacroNamesItem(E_DID did, E_LID lid, UInt16 listNumber, MacroNamesItem item) { throw new NotImplementedException(); }
		public void SetRtrExtDevItem(E_DID did, E_LID lid, UInt16 listNumber, RtrSrcAndExtDevItem item) { throw new NotImplementedException(); }
		public void SetSourceAliasItem(E_DID did, E_LID lid, UInt16 listNumber, SourceAliasItem item) { throw new NotImplementedException(); }
		public void SetMuViewerInputItem(E_DID did, E_LID lid, UInt16 listNumber, MuViewerInputItem item) { throw new NotImplementedException(); }
		public void SetSourceAliasPanelDisplayItem(E_DID did, E_LID lid, UInt16 listNumber, SourceAliasPanelDisplayItem item) { throw new NotImplementedException(); }
		public void SetSourceAdjustItem(E_DID did, E_LID lid, UInt16 listNumber, SourceAdjustItem item) { throw new NotImplementedException(); }
		public void SetSourceRulesItem(E_DID did, E_LID lid, UInt16 listNumber, SourceRulesElement item) { throw new NotImplementedException(); }
		public void SetSourceRulesPatternItem(E_DID did, E_LID lid, UInt16 listNumber, SourceRulesPatternItem item) { throw new NotImplementedException(); }
		public void SetSuiteDesiredDevItem(E_DID did, E_LID lid, UInt16 listNumber, SuiteDesiredDevItem item) { throw new NotImplementedException(); }
		public void SetUInt32Item(E_DID did, E_LID lid, UInt16 listNumber, UInt32Item item) { throw new NotImplementedException(); }
		public void SetEngSourceListItem(E_DID did, E_LID lid, UInt16 listNumber, EngSourceItem item) { throw new NotImplementedException(); }
	}
}
