/*
 * Lets a caller subscribe to lists of the frame, write items back, and receive pushed items as
 * typed events, all on one SubscriptionSlot. Subscribe hands the slot a ListSubscribe body. Every
 * Set*Item method ends in SetItem, which reads the item's header properties by reflection and
 * sends a ListSet message directly through the client. Incoming items enter at Deliver, which
 * looks up the event name in EventOfList, builds that event's argument type by reflection, fills
 * its Status and Item, and leaves the raising of the event to the slot under the delivery id. The
 * table, the event fields and the argument classes' Status and Item properties are matched by name
 * at run time, so they must stay in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CplClient;
using LogNut;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// Subscriptions to lists of the frame. Subscribe receives the whole list (begin, one new item each,
    /// end); each Set*Item sends an add, modify or delete (item status 1, 2, 3), which the frame echoes
    /// to every subscriber of the list, followed by end. Deliveries come as the one event of the list's
    /// kind, after the calling method has returned, in order, posted to the SynchronizationContext
    /// current at creation (or on the client's delivery thread when there was none).
    /// </summary>
    public class CPLListSubscription : IDisposable
    {
        /// <summary>
        /// These must stay field-like events: Deliver reads each one's private delegate field by
        /// the event's name, so giving an event custom add/remove accessors would make that field
        /// lookup return null.
        /// </summary>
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
        public event EventHandler<MuViewerInputItemEventArgs> ReceiveMuViewerInputItemEvent;

        /// <summary>The event each list raises (its kind), by list id.</summary>
        static readonly Dictionary<E_LID, string> EventOfList = new Dictionary<E_LID, string>
        {
            { E_LID.kLIDDestinationName, nameof(ReceiveListItemEvent) },
            { E_LID.LID_MAIN, nameof(ReceiveListItemEvent) },
            { E_LID.kLIDListScalarSetting, nameof(ReceiveUInt32ItemEvent) },
            { E_LID.kLIDMatPNames, nameof(ReceivedEMEMNamesEvent) },
            { E_LID.kLIDPanelConnections, nameof(ReceiveVersionEvent) },
            { E_LID.kLIDJobs, nameof(ReceiveJobItemEvent) },
            { E_LID.kLIDRoutableExternalDevices, nameof(ReceiveRtrSrcAndExtDevEvent) },
            { E_LID.kLIDListSuiteDesiredDevices, nameof(ReceiveSuiteDesiredDevItemEvent) },
            { E_LID.DL_SUITE_DESIRED_DEV, nameof(ReceiveSuiteDesiredDevItemEvent) },
            { E_LID.DL_SUITE_PHYS_TO_LOGICAL_DIDS, nameof(ReceiveSuitePhysEvent) },
            { E_LID.kLIDListSuiteResourceAllocation, nameof(ReceiveResourceAllocateEvent) },
            { E_LID.eToggleControl, nameof(ReceiveResourceAllocateEvent) },
            { E_LID.kLIDListPhysicalResource, nameof(ReceivePhysicalResourceEvent) },
            { E_LID.PHYSICALRESOURCE, nameof(ReceivePhysicalResourceEvent) },
            { E_LID.kLIDListSourceAliasNames, nameof(ReceiveSourceAliasEvent) },
            { E_LID.SourceAlias, nameof(ReceiveSourceAliasEvent) },
            { E_LID.kLIDListSourceAliasSourceColors, nameof(ReceiveSourceAliasSourceColorEvent) },
            { E_LID.kLIDListSourceAdjust, nameof(ReceiveSourceAdjustEvent) },
            { E_LID.kLIDListCameraSource, nameof(ReceivedCameraSourceEvent) },
            { E_LID.kLIDListAuxBusMapping, nameof(ReceivedEngSourceEvent) },
            { E_LID.kLIDListMacroName, nameof(ReceivedMacroNamesEvent) },
            { E_LID.kLIDListAcquireME, nameof(ReceivedAcquireMEEvent) },
            { E_LID.kLIDListDirectPlaybackDevice, nameof(ReceiveDPMItemEvent) },
            { E_LID.kLIDListKeyChain, nameof(ReceivedKeyChainEvent) },
            { E_LID.kLIDListBkgdChain, nameof(ReceivedBkdChainEvent) },
            { E_LID.kLIDListDestinationNameforSuites, nameof(ReceiveNameIntItemEvent) },
            { E_LID.kLIDSoftwareOptions, nameof(ReceiveSoftwareOptMisEvent) },
            { E_LID.DwStillMgr, nameof(ReceiveImageMetaEvent) },
            { E_LID.LID_ImageStoreItem, nameof(ReceiveImageMetaEvent) },
            { E_LID.kEventListingsList, nameof(ReceiveExtDevEventItemEvent) },
            { E_LID.LID_Ext_Dev_Event_List, nameof(ReceiveExtDevEventItemEvent) },
            { E_LID.kMSEGOverlaySublevelList, nameof(ReceiveSubLevelEvent) },
            { E_LID.kMSEGDefinableSublevelList, nameof(ReceiveDefinableSubLevelEvent) },
            { E_LID.kLID_SourceMemory_Learned, nameof(ReceiveSourceMemoryLearnedItemEvent) },
            { E_LID.CPL_LID_SourceRules, nameof(ReceivedSourceRulesEvent) },
            { E_LID.CPL_LID_SourceRulesPatterns, nameof(ReceivedSourceRulesPatternEvent) },
            { E_LID.kOS500MultipleBusLinkingListLid, nameof(ReceivedBusLinkingEvent) },
            { E_LID.ActiveList, nameof(ReceiveKfEvent) },
            { E_LID.LID_KEYFRAME_DATA, nameof(ReceiveKfEvent) },
            { E_LID.kProjKFsTimelineCoordList, nameof(ReceiveKfEvent) },
        };

        /// <summary>
        /// Used only by SetItem, which sends its message directly rather than through the slot.
        /// </summary>
        readonly CPLClient client;
        /// <summary>
        /// Created with this instance as owner; it carries the subscribe requests, the unsubscribe
        /// and the posting of deliveries.
        /// </summary>
        readonly SubscriptionSlot slot;

        internal CPLListSubscription(CPLClient client)
        {
            this.client = client;
            slot = new SubscriptionSlot(client, this);
        }

        /// <summary>Asks the frame for the whole list and its later changes (the flags are not used).</summary>
        public void Subscribe(E_LID LID, UInt16 listNumber, E_DID DID, E_SubscribeFlags flags)
        {
            // Wire order is LID, DID, then list number, which differs from the parameter order
            // (LID, listNumber, DID); each is written as a 4-byte int, so the UInt16 list number
            // is widened. The CplOp comment puts the subscription id ahead of these fields, and
            // this lambda does not write it.
            slot.Subscribe(CplOp.ListSubscribe, w =>
            {
                w.Write((int)LID);
                w.Write((int)DID);
                w.Write((int)listNumber);
            });
        }

        /// <summary>Drops every list of this subscription; nothing more is delivered. Can be repeated, from any thread.</summary>
        public void Unsubscribe()
        {
            slot.Unsubscribe();
        }

        public void Destroy()
        {
            Unsubscribe();
        }

        /// <summary>
        /// Dispose and Destroy do only what Unsubscribe does, so a using block ends delivery and
        /// later calls are harmless.
        /// </summary>
        public void Dispose()
        {
            Unsubscribe();
        }

        /// <summary>
        /// Each typed setter only fixes the item's type at compile time; all go through SetItem,
        /// which does not check that the item's type matches the list's kind.
        /// </summary>
        public short SetBusLinkingDefinedLinksItem(E_DID DID, E_LID LID, UInt16 listNumber, BusLinkingItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetCameraSourceItem(E_DID DID, E_LID LID, UInt16 listNumber, CameraSourceItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetEMEMNamesItem(E_DID DID, E_LID LID, UInt16 listNumber, EMEMNamesItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetEventList(E_DID DID, E_LID LID, UInt16 listNumber, ExtDevEventItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetImageMetadata(E_DID DID, E_LID LID, UInt16 listNumber, ImageMetaItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetJobItem(E_DID DID, E_LID LID, UInt16 listNumber, JobItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetMacroNamesItem(E_DID DID, E_LID LID, UInt16 listNumber, MacroNamesItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetRtrExtDevItem(E_DID DID, E_LID LID, UInt16 listNumber, RtrSrcAndExtDevItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetSourceAliasItem(E_DID DID, E_LID LID, UInt16 listNumber, SourceAliasItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetMuViewerInputItem(E_DID DID, E_LID LID, UInt16 listNumber, MuViewerInputItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetSourceAliasPanelDisplayItem(E_DID DID, E_LID LID, UInt16 listNumber, SourceAliasPanelDisplayItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetSourceAdjustItem(E_DID DID, E_LID LID, UInt16 listNumber, SourceAdjustItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetSourceRulesItem(E_DID DID, E_LID LID, UInt16 listNumber, SourceRulesElement item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetSourceRulesPatternItem(E_DID DID, E_LID LID, UInt16 listNumber, SourceRulesPatternItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetSuiteDesiredDevItem(E_DID DID, E_LID LID, UInt16 listNumber, SuiteDesiredDevItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetUInt32Item(E_DID DID, E_LID LID, UInt16 listNumber, UInt32Item item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        public short SetEngSourceListItem(E_DID DID, E_LID LID, UInt16 listNumber, EngSourceItem item)
        {
            return SetItem(DID, LID, listNumber, item);
        }

        /// <summary>Sends the item with its status (add: 1, modify: 2, delete: 3) and handle; 0, or -1 with no connection.</summary>
        short SetItem(E_DID did, E_LID lid, UInt16 listNumber, object item)
        {
            // Header yields 0 when the item has no such property or it is null, so such an item is
            // sent with status 0 and handle 0. An enum status of modify (2) converts to 2; a value
            // above 65535 or below 0 makes Convert throw OverflowException before anything is
            // sent.
            ushort status = Convert.ToUInt16(Header(item, "ItemStatus"));
            uint handle = Convert.ToUInt32(Header(item, "ItemHandle"));
            // Send's true becomes 0 and false becomes -1. No subscription id goes into a ListSet
            // message, so echoes reach this object only through its own list subscriptions.
            return client.Send(CplWire.Message(CplOp.ListSet, w =>
            {
                w.Write((int)lid);
                w.Write((int)did);
                w.Write((int)listNumber);
                w.Write(status);
                w.Write(handle);
                // WriteItem leaves out the four header properties, so status and handle travel
                // only in the fixed fields written just above.
                CplWire.WriteItem(w, item);
            })) ? (short)0 : (short)-1;
        }

        /// <summary>
        /// A list item pushed by the frame (on the reader thread), with its status, handle and the next
        /// item's handle: raised later as the list's event. Begin and end carry no item data.
        /// </summary>
        internal void Deliver(int id, E_LID lid, ushort status, uint handle, uint next, BinaryReader data)
        {
            // A list missing from the table is logged and dropped, and its data is left unread.
            if (!EventOfList.TryGetValue(lid, out string eventName))
            {
                LogManager.LogError("CPLListSubscription: no event for list " + lid);
                return;
            }
            // The event's generic argument gives the args class; for example kLIDJobs maps to
            // ReceiveJobItemEvent and so to JobItemEventArgs. Activator needs that class to have a
            // public parameterless constructor.
            Type argsType = GetType().GetEvent(eventName).EventHandlerType.GetGenericArguments()[0];
            object args = Activator.CreateInstance(argsType);
            PropertyInfo statusProperty = argsType.GetProperty("Status");
            // Enum.ToObject requires Status to be an enum type; status 2 becomes whichever member
            // has value 2, even if no member is named for it.
            statusProperty.SetValue(args, Enum.ToObject(statusProperty.PropertyType, status));
            // Begin and end messages leave the reader at the end of its stream, so Item keeps its
            // default and handlers see only Status. This relies on data being positioned just past
            // the header fields.
            if (data.BaseStream.Position < data.BaseStream.Length)
            {
                PropertyInfo itemProperty = argsType.GetProperty("Item");
                object item = CplWire.ReadItem(data, itemProperty.PropertyType);
                // These values are not in the item data, because WriteItem excludes them, so they
                // are restored here. The next handle fills both NewDataHandle and NextItemHandle.
                // SetHeader converts each value to the property's type, so a handle too large for
                // a narrower property throws OverflowException.
                SetHeader(item, "ItemHandle", handle);
                SetHeader(item, "ItemStatus", status);
                SetHeader(item, "NewDataHandle", next);
                SetHeader(item, "NextItemHandle", next);
                itemProperty.SetValue(args, item);
            }
            // The field is found now, but its value is read inside the posted action, so handlers
            // added or removed before the post runs are taken into account.
            FieldInfo handlersField = typeof(CPLListSubscription).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
            // The args object is built here on the reader thread and shared by every handler; the
            // slot decides when and on which thread the action runs.
            slot.Post(id, () =>
            {
                var handlers = (Delegate)handlersField.GetValue(this);
                if (handlers == null)
                    return;
                // Handlers run one at a time so that one throwing does not stop the rest.
                // DynamicInvoke wraps a handler's exception in TargetInvocationException, whose
                // inner exception is logged; exceptions of other types are not caught here.
                foreach (Delegate handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler.DynamicInvoke(this, args);
                    }
                    catch (TargetInvocationException ex)
                    {
                        LogManager.LogException("in CPLListSubscription." + eventName + ", list " + lid, ex.InnerException);
                    }
                }
            });
        }

        static object Header(object item, string name)
        {
            // Returns a boxed int 0 when the property is absent or its value is null, leaving
            // SetItem to convert it.
            return item.GetType().GetProperty(name)?.GetValue(item) ?? 0;
        }

        static void SetHeader(object item, string name, object value)
        {
            PropertyInfo property = item.GetType().GetProperty(name);
            // A missing or read-only header property is skipped without notice, so item classes
            // may define any subset of the four.
            if (property != null && property.CanWrite)
                property.SetValue(item, Convert.ChangeType(value, property.PropertyType));
        }
    }
}
