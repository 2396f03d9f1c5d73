/*
 * Wraps a list-subscription object from the Devices.CPLClientDotNet library so that the rest of
 * the program uses only CplClient's own item and event-argument types. Incoming data flows one
 * way. AddHandlers hooks a private relay method onto each library event. Each relay builds a fresh
 * CplClient args object, copies Status and the item's fields across, and raises the matching
 * public event with this wrapper as sender. Outgoing data flows the other way: each Set method
 * copies a CplClient item into a new library item and forwards it with the caller's list
 * coordinates, while Subscribe, Unsubscribe, Destroy and Dispose pass straight through. A
 * parameterless constructor gives an inert design-time instance, and every public method apart
 * from the event accessors checks _isDesignTime first, so that instance never touches the library.
 */
using System;

namespace CplClient
{
    public class CPLListSubscription : IDisposable
    {
        /// <summary>
        /// The library object that this class wraps. It is null only for a design-time instance. It
        /// is set once in the wrapping constructor and never reassigned, and AddHandlers,
        /// RemoveHandlers, the finalizer and every forwarding method read it.
        /// </summary>
        Devices.CPLClientDotNet.CPLListSubscription mCplListSubscription = null;
        /// <summary>
        /// True only when the parameterless constructor ran, and never changed afterwards. It is
        /// the one gate that keeps the forwarding methods and the finalizer away from
        /// mCplListSubscription, which is null in that case.
        /// </summary>
        private bool _isDesignTime;

        #region Events
        /// <summary>
        /// Signature for subscribers of ReceivedBkdChainEvent. Like every event in this region, it
        /// is declared with explicit add and remove accessors over a private delegate field rather
        /// than as a field-like event, and the matching relay method reads that private field
        /// directly to raise it.
        /// </summary>
        public delegate void ReceivedBkdChainEventHandler(object sender, BkdChainEventArgs e);
        /// <summary>
        /// Holds the combined invocation list, and null means no subscribers. Only the accessors
        /// below write it, always through Interlocked.CompareExchange, so a plain read elsewhere
        /// always sees one complete list.
        /// </summary>
        private ReceivedBkdChainEventHandler receivedBkdChainEvent;
        public event ReceivedBkdChainEventHandler ReceivedBkdChainEvent
        {
            // Lock-free add. Delegates are immutable, so Delegate.Combine builds a new list, and
            // CompareExchange installs it only if the field still holds the list this pass started
            // from. CompareExchange returns what the field actually held, and if that differs,
            // another thread got in first and the loop retries from that value. Example: the field
            // is null and threads A and B both read null. B swaps in [B] and gets null back, so it
            // stops. A's swap fails and returns [B], so A loops, combines to [B, A] and succeeds.
            add
            {
                var oldEvent = receivedBkdChainEvent;
                ReceivedBkdChainEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    // Combining with a null current list yields value itself, so the first
                    // subscriber becomes the whole list. A null value yields the current list
                    // unchanged, and the swap then succeeds on the first pass. Adding the same
                    // handler twice puts it in the list twice, and it then runs twice on each
                    // raise.
                    ReceivedBkdChainEventHandler tmpEvent = (ReceivedBkdChainEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedBkdChainEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            // Lock-free remove, using the same retry loop as add. Delegate.Remove drops the last
            // occurrence of value from the list. When value is absent, the list comes back
            // unchanged and the swap succeeds at once. Removing the only handler yields null,
            // which the relay treats as having no subscribers.
            remove
            {
                var oldEvent = receivedBkdChainEvent;
                ReceivedBkdChainEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedBkdChainEventHandler tmpEvent = (ReceivedBkdChainEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedBkdChainEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// Raised by RaiseReceivedBusLinkingEvent whenever the library's ReceivedBusLinkingEvent
        /// fires. The args carry DefinedLink, SubstitutionTable and SubstitutionTableName alongside
        /// the common handle fields, and SetBusLinkingDefinedLinksItem writes the same field set
        /// back to the library.
        /// </summary>
        public delegate void ReceivedBusLinkingEventHandler(object sender, BusLinkingEventArgs e);
        private ReceivedBusLinkingEventHandler receivedBusLinkingEvent;
        public event ReceivedBusLinkingEventHandler ReceivedBusLinkingEvent
        {
            add
            {
                var oldEvent = receivedBusLinkingEvent;
                ReceivedBusLinkingEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedBusLinkingEventHandler tmpEvent = (ReceivedBusLinkingEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedBusLinkingEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedBusLinkingEvent;
                ReceivedBusLinkingEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedBusLinkingEventHandler tmpEvent = (ReceivedBusLinkingEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedBusLinkingEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// Fed by RaiseReceivedCameraSourceEvent from the library's ReceivedCameraSourceEvent. Its
        /// item is the camera record, holding identity, head type, connection, the three tally
        /// colours, ND filter, scene file and video mode, and SetCameraSourceItem sends the
        /// identical field set in the other direction.
        /// </summary>
        public delegate void ReceivedCameraSourceEventHandler(object sender, CameraSourceEventArgs e);
        private ReceivedCameraSourceEventHandler receivedCameraSourceEvent;
        public event ReceivedCameraSourceEventHandler ReceivedCameraSourceEvent
        {
            add
            {
                var oldEvent = receivedCameraSourceEvent;
                ReceivedCameraSourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedCameraSourceEventHandler tmpEvent = (ReceivedCameraSourceEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedCameraSourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedCameraSourceEvent;
                ReceivedCameraSourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedCameraSourceEventHandler tmpEvent = (ReceivedCameraSourceEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedCameraSourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }


        /// <summary>
        /// Fed by RaiseReceiveDefinableSubLevelEvent. The public name uses "Receive" rather than
        /// "Received", and the library event has the same spelling. The payload holds SubLevelState
        /// on top of the sub-level fields that ReceiveSubLevelEvent carries. This class has no Set
        /// method for this item type.
        /// </summary>
        public delegate void ReceiveDefinableSubLevelEventHandler(object sender, DefinableSubLevelItemEventArgs e);
        private ReceiveDefinableSubLevelEventHandler receiveDefinableSubLevelEvent;
        public event ReceiveDefinableSubLevelEventHandler ReceiveDefinableSubLevelEvent
        {
            add
            {
                var oldEvent = receiveDefinableSubLevelEvent;
                ReceiveDefinableSubLevelEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveDefinableSubLevelEventHandler tmpEvent = (ReceiveDefinableSubLevelEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveDefinableSubLevelEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveDefinableSubLevelEvent;
                ReceiveDefinableSubLevelEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveDefinableSubLevelEventHandler tmpEvent = (ReceiveDefinableSubLevelEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveDefinableSubLevelEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceivedEMEMNamesEvent. This item type chains with NextItemHandle rather
        /// than NewDataHandle. SetEMEMNamesItem writes the same eight fields back, including the
        /// lower-case eMEMName, eMEMComment and isValid members, whose names are kept as they
        /// stand.
        /// </summary>
        public delegate void ReceivedEMEMNamesEventHandler(object sender, EMEMNamesEventArgs e);
        private ReceivedEMEMNamesEventHandler receivedEMEMNamesEvent;
        public event ReceivedEMEMNamesEventHandler ReceivedEMEMNamesEvent
        {
            add
            {
                var oldEvent = receivedEMEMNamesEvent;
                ReceivedEMEMNamesEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedEMEMNamesEventHandler tmpEvent = (ReceivedEMEMNamesEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedEMEMNamesEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedEMEMNamesEvent;
                ReceivedEMEMNamesEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedEMEMNamesEventHandler tmpEvent = (ReceivedEMEMNamesEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedEMEMNamesEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceivedKeyChainEvent. Its item mirrors the one for ReceivedBkdChainEvent,
        /// with MEKeyerState in the place of MEBkdChainState. This class has no Set method for
        /// key-chain items, so the data only flows inward here.
        /// </summary>
        public delegate void ReceivedKeyChainEventHandler(object sender, KeyChainEventArgs e);
        private ReceivedKeyChainEventHandler receivedKeyChainEvent;
        public event ReceivedKeyChainEventHandler ReceivedKeyChainEvent
        {
            add
            {
                var oldEvent = receivedKeyChainEvent;
                ReceivedKeyChainEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedKeyChainEventHandler tmpEvent = (ReceivedKeyChainEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedKeyChainEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedKeyChainEvent;
                ReceivedKeyChainEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedKeyChainEventHandler tmpEvent = (ReceivedKeyChainEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedKeyChainEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceivedMacroNamesEvent with MacroID, name, panel name and comment per
        /// entry, chained by NextItemHandle. SetMacroNamesItem is the outgoing counterpart and
        /// writes the same eight fields.
        /// </summary>
        public delegate void ReceivedMacroNamesEventHandler(object sender, MacroNamesEventArgs e);
        private ReceivedMacroNamesEventHandler receivedMacroNamesEvent;
        public event ReceivedMacroNamesEventHandler ReceivedMacroNamesEvent
        {
            add
            {
                var oldEvent = receivedMacroNamesEvent;
                ReceivedMacroNamesEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedMacroNamesEventHandler tmpEvent = (ReceivedMacroNamesEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedMacroNamesEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedMacroNamesEvent;
                ReceivedMacroNamesEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedMacroNamesEventHandler tmpEvent = (ReceivedMacroNamesEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedMacroNamesEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceivedSourceRulesEvent with the RulesAr and SourceAliasID of one entry
        /// plus NextItemHandle. Its outgoing counterpart, SetSourceRulesItem, takes a
        /// SourceRulesElement rather than an item type named after this event.
        /// </summary>
        public delegate void ReceivedSourceRulesEventHandler(object sender, SourceRulesEventArgs e);
        private ReceivedSourceRulesEventHandler receivedSourceRulesEvent;
        public event ReceivedSourceRulesEventHandler ReceivedSourceRulesEvent
        {
            add
            {
                var oldEvent = receivedSourceRulesEvent;
                ReceivedSourceRulesEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedSourceRulesEventHandler tmpEvent = (ReceivedSourceRulesEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedSourceRulesEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedSourceRulesEvent;
                ReceivedSourceRulesEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedSourceRulesEventHandler tmpEvent = (ReceivedSourceRulesEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedSourceRulesEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceivedSourceRulesPatternEvent. The payload resembles the one for
        /// ReceivedSourceRulesEvent, but it uses NewDataHandle instead of NextItemHandle and adds
        /// PatternName. SetSourceRulesPatternItem writes the same seven fields back.
        /// </summary>
        public delegate void ReceivedSourceRulesPatternEventHandler(object sender, SourceRulesPatternEventArgs e);
        private ReceivedSourceRulesPatternEventHandler receivedSourceRulesPatternEvent;
        public event ReceivedSourceRulesPatternEventHandler ReceivedSourceRulesPatternEvent
        {
            add
            {
                var oldEvent = receivedSourceRulesPatternEvent;
                ReceivedSourceRulesPatternEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedSourceRulesPatternEventHandler tmpEvent = (ReceivedSourceRulesPatternEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedSourceRulesPatternEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivedSourceRulesPatternEvent;
                ReceivedSourceRulesPatternEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivedSourceRulesPatternEventHandler tmpEvent = (ReceivedSourceRulesPatternEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivedSourceRulesPatternEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveExtDevEventItemEvent with ClipName and MarkInPoint per entry. The
        /// outgoing counterpart is named SetEventList, not after this item type, which matters when
        /// searching for the write path.
        /// </summary>
        public delegate void ReceiveExtDevEventItemHandler(object sender, ExtDevEventItemEventArgs e);
        private ReceiveExtDevEventItemHandler receiveExtDevEventItemEvent;
        public event ReceiveExtDevEventItemHandler ReceiveExtDevEventItemEvent
        {
            add
            {
                var oldEvent = receiveExtDevEventItemEvent;
                ReceiveExtDevEventItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveExtDevEventItemHandler tmpEvent = (ReceiveExtDevEventItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveExtDevEventItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveExtDevEventItemEvent;
                ReceiveExtDevEventItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveExtDevEventItemHandler tmpEvent = (ReceiveExtDevEventItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveExtDevEventItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveImageMetaEvent with per-image metadata: ID, name, component and rate
        /// values, loop range, mark points, key settings and state. SetImageMetadata writes exactly
        /// the same twenty-two fields back.
        /// </summary>
        public delegate void ReceiveImageMetaEventHandler(object sender, ImageMetaItemEventArgs e);
        private ReceiveImageMetaEventHandler receiveImageMetaEvent;
        public event ReceiveImageMetaEventHandler ReceiveImageMetaEvent
        {
            add
            {
                var oldEvent = receiveImageMetaEvent;
                ReceiveImageMetaEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveImageMetaEventHandler tmpEvent = (ReceiveImageMetaEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveImageMetaEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveImageMetaEvent;
                ReceiveImageMetaEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveImageMetaEventHandler tmpEvent = (ReceiveImageMetaEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveImageMetaEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveJobItemEvent. Each item describes one job through its activity,
        /// state, progress, source and target image IDs, path, user and description, alongside the
        /// common handle fields. SetJobItem sends job items the other way.
        /// </summary>
        public delegate void ReceiveJobItemHandler(object sender, JobItemEventArgs e);
        private ReceiveJobItemHandler receiveJobItemEvent;
        public event ReceiveJobItemHandler ReceiveJobItemEvent
        {
            add
            {
                var oldEvent = receiveJobItemEvent;
                ReceiveJobItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveJobItemHandler tmpEvent = (ReceiveJobItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveJobItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveJobItemEvent;
                ReceiveJobItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveJobItemHandler tmpEvent = (ReceiveJobItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveJobItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveKfEvent. Beyond the handle fields, the payload carries KfDelegated,
        /// KfTime, Level, SubLevel and Pause. This class offers no Set method for this item type.
        /// </summary>
        public delegate void ReceiveKfEventHandler(object sender, KfListItemEventArgs e);
        private ReceiveKfEventHandler receiveKfEvent;
        public event ReceiveKfEventHandler ReceiveKfEvent
        {
            add
            {
                var oldEvent = receiveKfEvent;
                ReceiveKfEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveKfEventHandler tmpEvent = (ReceiveKfEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveKfEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveKfEvent;
                ReceiveKfEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveKfEventHandler tmpEvent = (ReceiveKfEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveKfEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveListItemEvent. It is the most generic payload here, holding a single
        /// Value plus the handle fields, and this class has no Set method for it.
        /// </summary>
        public delegate void ReceiveListItemHandler(object sender, ListItemEventArgs e);
        private ReceiveListItemHandler receiveListItemEvent;
        public event ReceiveListItemHandler ReceiveListItemEvent
        {
            add
            {
                var oldEvent = receiveListItemEvent;
                ReceiveListItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveListItemHandler tmpEvent = (ReceiveListItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveListItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveListItemEvent;
                ReceiveListItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveListItemHandler tmpEvent = (ReceiveListItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveListItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceivePhysicalResourceEvent with ResourceID, ResourceState, DeviceID and
        /// ResourceName. It is receive-only in this class.
        /// </summary>
        public delegate void ReceivePhysicalResourceEventHandler(object sender, PhysicalResourceItemEventArgs e);
        private ReceivePhysicalResourceEventHandler receivePhysicalResourceEvent;
        public event ReceivePhysicalResourceEventHandler ReceivePhysicalResourceEvent
        {
            add
            {
                var oldEvent = receivePhysicalResourceEvent;
                ReceivePhysicalResourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivePhysicalResourceEventHandler tmpEvent = (ReceivePhysicalResourceEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivePhysicalResourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receivePhysicalResourceEvent;
                ReceivePhysicalResourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceivePhysicalResourceEventHandler tmpEvent = (ReceivePhysicalResourceEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receivePhysicalResourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveResourceAllocateEvent. Each item holds MeId, Part, Allocation,
        /// Assigned, IsME50 and KeyerIsAssigned. There is no Set method for it here.
        /// </summary>
        public delegate void ReceiveResourceAllocateEventHandler(object sender, ResourceAllocateItemEventArgs e);
        private ReceiveResourceAllocateEventHandler receiveResourceAllocateEvent;
        public event ReceiveResourceAllocateEventHandler ReceiveResourceAllocateEvent
        {
            add
            {
                var oldEvent = receiveResourceAllocateEvent;
                ReceiveResourceAllocateEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveResourceAllocateEventHandler tmpEvent = (ReceiveResourceAllocateEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveResourceAllocateEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveResourceAllocateEvent;
                ReceiveResourceAllocateEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveResourceAllocateEventHandler tmpEvent = (ReceiveResourceAllocateEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveResourceAllocateEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveRtrSrcAndExtDevEvent with ValidRtrSrc, ExtDevID, ExtDevType and
        /// RtrSrcName. SetRtrExtDevItem writes the same eight fields back under a shorter method
        /// name.
        /// </summary>
        public delegate void ReceiveRtrSrcAndExtDevHandler(object sender, RtrSrcAndExtDevItemEventArgs e);
        private ReceiveRtrSrcAndExtDevHandler receiveRtrSrcAndExtDevEvent;
        public event ReceiveRtrSrcAndExtDevHandler ReceiveRtrSrcAndExtDevEvent
        {
            add
            {
                var oldEvent = receiveRtrSrcAndExtDevEvent;
                ReceiveRtrSrcAndExtDevHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveRtrSrcAndExtDevHandler tmpEvent = (ReceiveRtrSrcAndExtDevHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveRtrSrcAndExtDevEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveRtrSrcAndExtDevEvent;
                ReceiveRtrSrcAndExtDevHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveRtrSrcAndExtDevHandler tmpEvent = (ReceiveRtrSrcAndExtDevHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveRtrSrcAndExtDevEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveSoftwareOptMisEvent. Its item is the widest in this class, at
        /// forty-two fields of option flags, counts, codes and dates, and it is receive-only here.
        /// </summary>
        public delegate void ReceiveSoftwareOptMisEventHandler(object sender, SoftwareOptItemMisEventArgs e);
        private ReceiveSoftwareOptMisEventHandler receiveSoftwareOptMisEvent;
        public event ReceiveSoftwareOptMisEventHandler ReceiveSoftwareOptMisEvent
        {
            add
            {
                var oldEvent = receiveSoftwareOptMisEvent;
                ReceiveSoftwareOptMisEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSoftwareOptMisEventHandler tmpEvent = (ReceiveSoftwareOptMisEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSoftwareOptMisEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSoftwareOptMisEvent;
                ReceiveSoftwareOptMisEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSoftwareOptMisEventHandler tmpEvent = (ReceiveSoftwareOptMisEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSoftwareOptMisEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveSourceAliasEvent with alias, engineering-source and key-source IDs
        /// and names, the machine ID and IsConfigurable. SetSourceAliasItem writes the same fifteen
        /// fields back.
        /// </summary>
        public delegate void ReceiveSourceAliasEventHandler(object sender, SourceAliasItemEventArgs e);
        private ReceiveSourceAliasEventHandler receiveSourceAliasEvent;
        public event ReceiveSourceAliasEventHandler ReceiveSourceAliasEvent
        {
            add
            {
                var oldEvent = receiveSourceAliasEvent;
                ReceiveSourceAliasEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAliasEventHandler tmpEvent = (ReceiveSourceAliasEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAliasEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSourceAliasEvent;
                ReceiveSourceAliasEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAliasEventHandler tmpEvent = (ReceiveSourceAliasEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAliasEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveSourceAdjustEvent with per-alias enable flags and the gain, lift,
        /// gamma and offset values for each colour and luma/chroma component. SetSourceAdjustItem
        /// mirrors all twenty-six fields.
        /// </summary>
        public delegate void ReceiveSourceAdjustEventHandler(object sender, SourceAdjustItemEventArgs e);
        private ReceiveSourceAdjustEventHandler receiveSourceAdjustEvent;
        public event ReceiveSourceAdjustEventHandler ReceiveSourceAdjustEvent
        {
            add
            {
                var oldEvent = receiveSourceAdjustEvent;
                ReceiveSourceAdjustEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAdjustEventHandler tmpEvent = (ReceiveSourceAdjustEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAdjustEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSourceAdjustEvent;
                ReceiveSourceAdjustEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAdjustEventHandler tmpEvent = (ReceiveSourceAdjustEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAdjustEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveSourceAliasIconEvent. Beyond the handle fields, each item carries
        /// only SourceAliasID and SourceAliasColor.
        /// </summary>
        public delegate void ReceiveSourceAliasIconEventHandler(object sender, SourceAliasIconEventArgs e);
        private ReceiveSourceAliasIconEventHandler receiveSourceAliasIconEvent;
        public event ReceiveSourceAliasIconEventHandler ReceiveSourceAliasIconEvent
        {
            add
            {
                var oldEvent = receiveSourceAliasIconEvent;
                ReceiveSourceAliasIconEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAliasIconEventHandler tmpEvent = (ReceiveSourceAliasIconEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAliasIconEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSourceAliasIconEvent;
                ReceiveSourceAliasIconEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAliasIconEventHandler tmpEvent = (ReceiveSourceAliasIconEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAliasIconEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }


        /// <summary>
        /// Fed by RaiseReceiveSourceAliasSourceColorEvent. It carries the icon event's fields plus
        /// Invert. The write direction uses a differently named type, SourceAliasPanelDisplayItem,
        /// with the same seven fields.
        /// </summary>
        public delegate void ReceiveSourceAliasSourceColorEventHandler(object sender, SourceAliasSourceColorEventArgs e);
        private ReceiveSourceAliasSourceColorEventHandler receiveSourceAliasSourceColorEvent;
        public event ReceiveSourceAliasSourceColorEventHandler ReceiveSourceAliasSourceColorEvent
        {
            add
            {
                var oldEvent = receiveSourceAliasSourceColorEvent;
                ReceiveSourceAliasSourceColorEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAliasSourceColorEventHandler tmpEvent = (ReceiveSourceAliasSourceColorEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAliasSourceColorEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSourceAliasSourceColorEvent;
                ReceiveSourceAliasSourceColorEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceAliasSourceColorEventHandler tmpEvent = (ReceiveSourceAliasSourceColorEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceAliasSourceColorEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        
        /// <summary>
        /// Fed by RaiseReceiveSubLevelEvent with SubLevelType, SubLevelID and EMemLevel. It is
        /// receive-only in this class. Compare ReceiveDefinableSubLevelEvent, which also carries a
        /// state field.
        /// </summary>
        public delegate void ReceiveSubLevelEventHandler(object sender, SubLevelListItemEventArgs e);
        private ReceiveSubLevelEventHandler receiveSubLevelEvent;
        public event ReceiveSubLevelEventHandler ReceiveSubLevelEvent
        {
            add
            {
                var oldEvent = receiveSubLevelEvent;
                ReceiveSubLevelEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSubLevelEventHandler tmpEvent = (ReceiveSubLevelEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSubLevelEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSubLevelEvent;
                ReceiveSubLevelEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSubLevelEventHandler tmpEvent = (ReceiveSubLevelEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSubLevelEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveSuiteDesiredDevItemEvent with LogicalDID and IsDesired per entry.
        /// SetSuiteDesiredDevItem writes the same six fields back.
        /// </summary>
        public delegate void ReceiveSuiteDesiredDevItemHandler(object sender, SuiteDesiredDevItemEventArgs e);
        private ReceiveSuiteDesiredDevItemHandler receiveSuiteDesiredDevItemEvent;
        public event ReceiveSuiteDesiredDevItemHandler ReceiveSuiteDesiredDevItemEvent
        {
            add
            {
                var oldEvent = receiveSuiteDesiredDevItemEvent;
                ReceiveSuiteDesiredDevItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSuiteDesiredDevItemHandler tmpEvent = (ReceiveSuiteDesiredDevItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSuiteDesiredDevItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSuiteDesiredDevItemEvent;
                ReceiveSuiteDesiredDevItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSuiteDesiredDevItemHandler tmpEvent = (ReceiveSuiteDesiredDevItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSuiteDesiredDevItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveUInt32ItemEvent with a single Value per entry. SetUInt32Item is its
        /// counterpart.
        /// </summary>
        public delegate void ReceiveUInt32ItemHandler(object sender, UInt32ItemEventArgs e);
        private ReceiveUInt32ItemHandler receiveUInt32ItemEvent;
        public event ReceiveUInt32ItemHandler ReceiveUInt32ItemEvent
        {
            add
            {
                var oldEvent = receiveUInt32ItemEvent;
                ReceiveUInt32ItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveUInt32ItemHandler tmpEvent = (ReceiveUInt32ItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveUInt32ItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveUInt32ItemEvent;
                ReceiveUInt32ItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveUInt32ItemHandler tmpEvent = (ReceiveUInt32ItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveUInt32ItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveSuitePhysEvent with PhysicalDID, LogicalDID and AcquireState per
        /// entry, chained by NextItemHandle. It is receive-only here.
        /// </summary>
        public delegate void ReceiveSuitePhysEventHandler(object sender, SuitePhysItemEventArgs e);
        private ReceiveSuitePhysEventHandler receiveSuitePhysEvent;
        public event ReceiveSuitePhysEventHandler ReceiveSuitePhysEvent
        {
            add
            {
                var oldEvent = receiveSuitePhysEvent;
                ReceiveSuitePhysEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSuitePhysEventHandler tmpEvent = (ReceiveSuitePhysEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSuitePhysEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSuitePhysEvent;
                ReceiveSuitePhysEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSuitePhysEventHandler tmpEvent = (ReceiveSuitePhysEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSuitePhysEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        
        /// <summary>
        /// Fed by RaiseReceiveVersionEvent with software version, build date and time stamp, and
        /// the control point's name, type, ID, status, network settings and CPU board details. It
        /// is receive-only here.
        /// </summary>
        public delegate void ReceiveVersionEventHandler(object sender, VersionItemEventArgs e);
        private ReceiveVersionEventHandler receiveVersionEvent;
        public event ReceiveVersionEventHandler ReceiveVersionEvent
        {
            add
            {
                var oldEvent = receiveVersionEvent;
                ReceiveVersionEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveVersionEventHandler tmpEvent = (ReceiveVersionEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveVersionEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveVersionEvent;
                ReceiveVersionEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveVersionEventHandler tmpEvent = (ReceiveVersionEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveVersionEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        
        /// <summary>
        /// Fed by RaiseReceiveEngSourceEvent, which is attached to the library's
        /// ReceivedEngSourceEvent. SetEngSourceItem writes the same twenty-five fields back through
        /// the library's SetEngSourceListItem.
        /// </summary>
        public delegate void ReceiveEngSourceEventHandler(object sender, EngSourceEventArgs e);
        private ReceiveEngSourceEventHandler receiveEngSourceEvent;
        public event ReceiveEngSourceEventHandler ReceiveEngSourceEvent
        {
            add
            {
                var oldEvent = receiveEngSourceEvent;
                ReceiveEngSourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveEngSourceEventHandler tmpEvent = (ReceiveEngSourceEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveEngSourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveEngSourceEvent;
                ReceiveEngSourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveEngSourceEventHandler tmpEvent = (ReceiveEngSourceEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveEngSourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// The public name says AcquireSource, but the feed is the library's ReceivedAcquireMEEvent
        /// through RaiseReceiveAcquireMEEvent, and the args type is AcquireMEEventArgs.
        /// </summary>
        public delegate void ReceiveAcquireSourceEventHandler(object sender, AcquireMEEventArgs e);
        private ReceiveAcquireSourceEventHandler receiveAcquireSourceEvent;
        public event ReceiveAcquireSourceEventHandler ReceiveAcquireSourceEvent
        {
            add
            {
                var oldEvent = receiveAcquireSourceEvent;
                ReceiveAcquireSourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveAcquireSourceEventHandler tmpEvent = (ReceiveAcquireSourceEventHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveAcquireSourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveAcquireSourceEvent;
                ReceiveAcquireSourceEventHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveAcquireSourceEventHandler tmpEvent = (ReceiveAcquireSourceEventHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveAcquireSourceEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// Fed by RaiseReceiveDPMItemEvent with DpmID and the installed and in-use flags. It is
        /// receive-only in this class.
        /// </summary>
        public delegate void ReceiveDPMItemHandler(object sender, DPMItemEventArgs e);
        private ReceiveDPMItemHandler receiveDPMItemEvent;
        public event ReceiveDPMItemHandler ReceiveDPMItemEvent
        {
            add
            {
                var oldEvent = receiveDPMItemEvent;
                ReceiveDPMItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveDPMItemHandler tmpEvent = (ReceiveDPMItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveDPMItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveDPMItemEvent;
                ReceiveDPMItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveDPMItemHandler tmpEvent = (ReceiveDPMItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveDPMItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }

        /// <summary>
        /// Fed by RaiseReceiveNameIntItemEvent with a Name, an IntValue and a Flag per entry. It is
        /// receive-only here.
        /// </summary>
        public delegate void ReceiveNameIntItemHandler(object sender, NameIntItemEventArgs e);
        private ReceiveNameIntItemHandler receiveNameIntItemEvent;
        public event ReceiveNameIntItemHandler ReceiveNameIntItemEvent
        {
            add
            {
                var oldEvent = receiveNameIntItemEvent;
                ReceiveNameIntItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveNameIntItemHandler tmpEvent = (ReceiveNameIntItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveNameIntItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveNameIntItemEvent;
                ReceiveNameIntItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveNameIntItemHandler tmpEvent = (ReceiveNameIntItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveNameIntItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        

        /// <summary>
        /// Fed by RaiseReceiveSourceMemoryLearnedItemEvent with SourceID and Learned per entry. It
        /// is receive-only here.
        /// </summary>
        public delegate void ReceiveSourceMemoryLearnedItemHandler(object sender, SourceMemoryLearnedItemEventArgs e);
        private ReceiveSourceMemoryLearnedItemHandler receiveSourceMemoryLearnedItemEvent;
        public event ReceiveSourceMemoryLearnedItemHandler ReceiveSourceMemoryLearnedItemEvent
        {
            add
            {
                var oldEvent = receiveSourceMemoryLearnedItemEvent;
                ReceiveSourceMemoryLearnedItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceMemoryLearnedItemHandler tmpEvent = (ReceiveSourceMemoryLearnedItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceMemoryLearnedItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveSourceMemoryLearnedItemEvent;
                ReceiveSourceMemoryLearnedItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveSourceMemoryLearnedItemHandler tmpEvent = (ReceiveSourceMemoryLearnedItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveSourceMemoryLearnedItemEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }



        /// <summary>
        /// Fed by RaiseReceiveMuViewerInputItemEvent. The backing field below is named
        /// receiveMuViewerInputItemHandlerEvent, which breaks the naming pattern of the other
        /// fields, so search for that name when tracing this event.
        /// </summary>
        public delegate void ReceiveMuViewerInputItemHandler(object sender, MuViewerInputItemEventArgs e);
        private ReceiveMuViewerInputItemHandler receiveMuViewerInputItemHandlerEvent;
        public event ReceiveMuViewerInputItemHandler ReceiveMuViewerInputItemEvent
        {
            add
            {
                var oldEvent = receiveMuViewerInputItemHandlerEvent;
                ReceiveMuViewerInputItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveMuViewerInputItemHandler tmpEvent = (ReceiveMuViewerInputItemHandler)Delegate.Combine(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveMuViewerInputItemHandlerEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
            remove
            {
                var oldEvent = receiveMuViewerInputItemHandlerEvent;
                ReceiveMuViewerInputItemHandler newEvent;
                do
                {
                    newEvent = oldEvent;
                    ReceiveMuViewerInputItemHandler tmpEvent = (ReceiveMuViewerInputItemHandler)Delegate.Remove(newEvent, value);
                    oldEvent = System.Threading.Interlocked.CompareExchange(ref receiveMuViewerInputItemHandlerEvent, tmpEvent, newEvent);
                } while (oldEvent != newEvent);
            }
        }
        #endregion
        
        /// <summary>
        /// Wraps a library subscription that the caller has already created. From here on, this
        /// wrapper drives that object's teardown through Destroy, Dispose and its finalizer. The
        /// library object must be stored before AddHandlers runs, because AddHandlers subscribes to
        /// that object's events.
        /// </summary>
        internal CPLListSubscription(Devices.CPLClientDotNet.CPLListSubscription CplListSub)
        {
            _isDesignTime = false;
            mCplListSubscription = CplListSub;

            // After this call the library events hold delegates that point at this wrapper's relay
            // methods, so each library event reaches this wrapper's subscribers until
            // RemoveHandlers runs.
            AddHandlers();
        }


        /// <summary>
        /// Builds an inert instance with no library object. Callers can still attach to the public
        /// events, but nothing ever raises them because AddHandlers is not called. Set, Subscribe,
        /// Unsubscribe, Destroy, Dispose and the finalizer all return without doing anything.
        /// </summary>
        internal CPLListSubscription()
        {
            _isDesignTime = true;
        }

        /// <summary>
        /// Runs on the finalizer thread. It does nothing at design time. For a wrapping instance it
        /// detaches the relays and then destroys the library object, all inside one try block so
        /// that nothing escapes.
        /// </summary>
        ~CPLListSubscription()
        {
            if (!_isDesignTime)
            {
                try
                {
                    // Detaching comes first so that library events stop being relayed to this
                    // wrapper's subscribers before and during the library Destroy call.
                    RemoveHandlers();

                    // destroy
                    if (mCplListSubscription != null)
                    {
                        // Goes through the public Destroy, which checks _isDesignTime again before
                        // calling the library's Destroy.
                        Destroy();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from detaching or destroying is logged and swallowed. An
                    // unhandled exception on the finalizer thread would end the process.
                    LogNut.LogManager.LogException("in CPLListSubscription finalizer", ex);
                }
            }
        }

        /// <summary>
        /// Attaches one relay to each of the thirty-three library events, matching the thirty-three
        /// public events above one for one. Only the wrapping constructor calls it. A second call
        /// would attach every relay twice, and each public event would then fire twice per library
        /// event.
        /// </summary>
        private void AddHandlers()
        {
            mCplListSubscription.ReceivedBkdChainEvent += RaiseReceivedBkdChainEvent;
            mCplListSubscription.ReceivedBusLinkingEvent += RaiseReceivedBusLinkingEvent;
            // EngSource is out of declaration order here, and in RemoveHandlers it sits in another
            // position again. Order does not matter, but every += here needs a matching -= in
            // RemoveHandlers.
            mCplListSubscription.ReceivedEngSourceEvent += RaiseReceiveEngSourceEvent;
            mCplListSubscription.ReceivedCameraSourceEvent += RaiseReceivedCameraSourceEvent;
            mCplListSubscription.ReceiveDefinableSubLevelEvent += RaiseReceiveDefinableSubLevelEvent;
            mCplListSubscription.ReceivedEMEMNamesEvent += RaiseReceivedEMEMNamesEvent;
            mCplListSubscription.ReceivedKeyChainEvent += RaiseReceivedKeyChainEvent;
            mCplListSubscription.ReceivedMacroNamesEvent += RaiseReceivedMacroNamesEvent;
            mCplListSubscription.ReceivedSourceRulesEvent += RaiseReceivedSourceRulesEvent;
            mCplListSubscription.ReceivedSourceRulesPatternEvent += RaiseReceivedSourceRulesPatternEvent;
            mCplListSubscription.ReceiveExtDevEventItemEvent += RaiseReceiveExtDevEventItemEvent;
            mCplListSubscription.ReceiveImageMetaEvent += RaiseReceiveImageMetaEvent;
            mCplListSubscription.ReceiveJobItemEvent += RaiseReceiveJobItemEvent;
            mCplListSubscription.ReceiveKfEvent += RaiseReceiveKfEvent;
            mCplListSubscription.ReceiveListItemEvent += RaiseReceiveListItemEvent;
            mCplListSubscription.ReceivePhysicalResourceEvent += RaiseReceivePhysicalResourceEvent;
            mCplListSubscription.ReceiveResourceAllocateEvent += RaiseReceiveResourceAllocateEvent;
            mCplListSubscription.ReceiveRtrSrcAndExtDevEvent += RaiseReceiveRtrSrcAndExtDevEvent;
            mCplListSubscription.ReceiveSoftwareOptMisEvent += RaiseReceiveSoftwareOptMisEvent;
            mCplListSubscription.ReceiveSourceAliasEvent += RaiseReceiveSourceAliasEvent;
            mCplListSubscription.ReceiveSourceAdjustEvent+=RaiseReceiveSourceAdjustEvent;
            mCplListSubscription.ReceiveSourceAliasIconEvent += RaiseReceiveSourceAliasIconEvent;
            mCplListSubscription.ReceiveSourceAliasSourceColorEvent += RaiseReceiveSourceAliasSourceColorEvent;
            mCplListSubscription.ReceiveSubLevelEvent += RaiseReceiveSubLevelEvent;
            mCplListSubscription.ReceiveSuiteDesiredDevItemEvent += RaiseReceiveSuiteDesiredDevItemEvent;
            mCplListSubscription.ReceiveUInt32ItemEvent += RaiseReceiveUInt32ItemEvent;
            mCplListSubscription.ReceiveSuitePhysEvent += RaiseReceiveSuitePhysEvent;
            mCplListSubscription.ReceiveVersionEvent += RaiseReceiveVersionEvent;
            // Library name ReceivedAcquireMEEvent, public name ReceiveAcquireSourceEvent. The
            // relay between them is RaiseReceiveAcquireMEEvent.
            mCplListSubscription.ReceivedAcquireMEEvent += RaiseReceiveAcquireMEEvent;
            mCplListSubscription.ReceiveDPMItemEvent += RaiseReceiveDPMItemEvent;
            mCplListSubscription.ReceiveNameIntItemEvent += RaiseReceiveNameIntItemEvent;
            mCplListSubscription.ReceiveSourceMemoryLearnedItemEvent += RaiseReceiveSourceMemoryLearnedItemEvent;
            mCplListSubscription.ReceiveMuViewerInputItemEvent += RaiseReceiveMuViewerInputItemEvent;
        }

        /// <summary>
        /// Mirror of AddHandlers, with one -= for each += there, covering the same thirty-three
        /// events in a slightly different order. Only the finalizer calls it. Destroy and Dispose
        /// leave the relays attached.
        /// </summary>
        private void RemoveHandlers()
        {

            mCplListSubscription.ReceivedBkdChainEvent -= RaiseReceivedBkdChainEvent;
            mCplListSubscription.ReceivedEngSourceEvent -= RaiseReceiveEngSourceEvent;
            mCplListSubscription.ReceivedBusLinkingEvent -= RaiseReceivedBusLinkingEvent;
            mCplListSubscription.ReceivedCameraSourceEvent -= RaiseReceivedCameraSourceEvent;
            mCplListSubscription.ReceiveDefinableSubLevelEvent -= RaiseReceiveDefinableSubLevelEvent;
            mCplListSubscription.ReceivedEMEMNamesEvent -= RaiseReceivedEMEMNamesEvent;
            mCplListSubscription.ReceivedKeyChainEvent -= RaiseReceivedKeyChainEvent;
            mCplListSubscription.ReceivedMacroNamesEvent -= RaiseReceivedMacroNamesEvent;
            mCplListSubscription.ReceivedSourceRulesEvent -= RaiseReceivedSourceRulesEvent;
            mCplListSubscription.ReceivedSourceRulesPatternEvent -= RaiseReceivedSourceRulesPatternEvent;
            mCplListSubscription.ReceiveExtDevEventItemEvent -= RaiseReceiveExtDevEventItemEvent;
            mCplListSubscription.ReceiveImageMetaEvent -= RaiseReceiveImageMetaEvent;
            mCplListSubscription.ReceiveJobItemEvent -= RaiseReceiveJobItemEvent;
            mCplListSubscription.ReceiveKfEvent -= RaiseReceiveKfEvent;
            mCplListSubscription.ReceiveListItemEvent -= RaiseReceiveListItemEvent;
            mCplListSubscription.ReceivePhysicalResourceEvent -= RaiseReceivePhysicalResourceEvent;
            mCplListSubscription.ReceiveResourceAllocateEvent -= RaiseReceiveResourceAllocateEvent;
            mCplListSubscription.ReceiveRtrSrcAndExtDevEvent -= RaiseReceiveRtrSrcAndExtDevEvent;
            mCplListSubscription.ReceiveSoftwareOptMisEvent -= RaiseReceiveSoftwareOptMisEvent;
            mCplListSubscription.ReceiveSourceAliasEvent -= RaiseReceiveSourceAliasEvent;
            mCplListSubscription.ReceiveSourceAdjustEvent -= RaiseReceiveSourceAdjustEvent;
            mCplListSubscription.ReceiveSourceAliasIconEvent -= RaiseReceiveSourceAliasIconEvent;
            mCplListSubscription.ReceiveSourceAliasSourceColorEvent -= RaiseReceiveSourceAliasSourceColorEvent;
            mCplListSubscription.ReceiveSubLevelEvent -= RaiseReceiveSubLevelEvent;
            mCplListSubscription.ReceiveSuiteDesiredDevItemEvent -= RaiseReceiveSuiteDesiredDevItemEvent;
            mCplListSubscription.ReceiveUInt32ItemEvent -= RaiseReceiveUInt32ItemEvent;
            mCplListSubscription.ReceiveSuitePhysEvent -= RaiseReceiveSuitePhysEvent;
            mCplListSubscription.ReceiveVersionEvent -= RaiseReceiveVersionEvent;
            mCplListSubscription.ReceivedAcquireMEEvent -= RaiseReceiveAcquireMEEvent;
            mCplListSubscription.ReceiveDPMItemEvent -= RaiseReceiveDPMItemEvent;
            mCplListSubscription.ReceiveNameIntItemEvent -= RaiseReceiveNameIntItemEvent;
            mCplListSubscription.ReceiveSourceMemoryLearnedItemEvent -= RaiseReceiveSourceMemoryLearnedItemEvent;
            mCplListSubscription.ReceiveMuViewerInputItemEvent -= RaiseReceiveMuViewerInputItemEvent;

        }
        
        /// <summary>
        /// Relay for the library's ReceivedBkdChainEvent and the model that every Raise method
        /// below follows. It builds a fresh CplClient args object, copies across what the library
        /// args hold, and raises the public event with this wrapper as sender. The incoming sender
        /// is ignored, so subscribers never see the library object or its types.
        /// </summary>
        private void RaiseReceivedBkdChainEvent(object sender, Devices.CPLClientDotNet.BkdChainEventArgs e)
        {
            // The args object is created before the null test, so subscribers are called even when
            // e is null, and they then get only what the args constructor set. Writing
            // returnValue.Item members below with no check relies on that constructor supplying a
            // non-null Item.
            BkdChainEventArgs returnValue = new BkdChainEventArgs();
            if(e != null)
            {
                var item = e.Item;
                // A null Item leaves the copied item at its defaults, but Status is still copied
                // below. Status can therefore carry information when the item fields carry none.
                if(item != null)
                {
                    returnValue.Item.ChainID = item.ChainID;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.MEBkdChainState = item.MEBkdChainState;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                }

                // Status is copied outside the Item test. The only case in which it stays at its
                // default is a null e.
                returnValue.Status = e.Status;
            }
            // Copying the field to a local first means that a handler removed on another thread
            // between the test and the call cannot leave a null under the call. At worst the
            // just-removed handler runs once more.
            var handler = this.receivedBkdChainEvent;
            // Handlers run synchronously, in subscription order, on the thread that called this
            // relay. An exception from one of them propagates back to that caller and skips the
            // handlers after it.
            if (handler != null) handler(this, returnValue);
        }


        /// <summary>
        /// Same relay pattern for bus linking. It copies seven item fields, the handle fields plus
        /// DefinedLink, SubstitutionTable and SubstitutionTableName, which is exactly the set that
        /// SetBusLinkingDefinedLinksItem writes.
        /// </summary>
        private void RaiseReceivedBusLinkingEvent(object sender, Devices.CPLClientDotNet.BusLinkingEventArgs e)
        {
            BusLinkingEventArgs re = new BusLinkingEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    re.Item.DefinedLink = item.DefinedLink;
                    re.Item.ItemHandle = item.ItemHandle;
                    re.Item.ItemSize = item.ItemSize;
                    re.Item.ItemStatus = item.ItemStatus;
                    re.Item.NewDataHandle = item.NewDataHandle;
                    re.Item.SubstitutionTable = item.SubstitutionTable;
                    re.Item.SubstitutionTableName = item.SubstitutionTableName;
                }
                re.Status = e.Status;
            }
            var handler = this.receivedBusLinkingEvent;
            if (handler != null) handler(this, re);
        }

        
        /// <summary>
        /// Copies eight item fields. EMemLevel, SubLevelID, SubLevelState and SubLevelType are the
        /// ones specific to this type, and the rest are the common handle fields.
        /// </summary>
        private void RaiseReceiveDefinableSubLevelEvent(object sender, Devices.CPLClientDotNet.DefinableSubLevelItemEventArgs e)
        {
            DefinableSubLevelItemEventArgs returnValue = new DefinableSubLevelItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.EMemLevel = item.EMemLevel;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.SubLevelID = item.SubLevelID;
                    returnValue.Item.SubLevelState = item.SubLevelState;
                    returnValue.Item.SubLevelType = item.SubLevelType;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveDefinableSubLevelEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies nineteen item fields, the same ones that SetCameraSourceItem writes in the other
        /// direction. Every camera field this relay reads therefore has a way back to the library.
        /// </summary>
        private void RaiseReceivedCameraSourceEvent(object sender, Devices.CPLClientDotNet.CameraSourceEventArgs e)
        {
            CameraSourceEventArgs returnValue = new CameraSourceEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.AspectRatio = item.AspectRatio;
                    returnValue.Item.AutoBlackOn = item.AutoBlackOn;
                    returnValue.Item.AutoIrisOn = item.AutoIrisOn;
                    returnValue.Item.CameraID = item.CameraID;
                    returnValue.Item.CamName = item.CamName;
                    returnValue.Item.ColorBarsOn = item.ColorBarsOn;
                    returnValue.Item.HeadType = item.HeadType;
                    returnValue.Item.IsConnected = item.IsConnected;
                    returnValue.Item.NDfilter = item.NDfilter;
                    returnValue.Item.SceneFile = item.SceneFile;
                    returnValue.Item.SuiteID = item.SuiteID;
                    returnValue.Item.TallyGreen = item.TallyGreen;
                    returnValue.Item.TallyRed = item.TallyRed;
                    returnValue.Item.TallyYellow = item.TallyYellow;
                    returnValue.Item.VideoMode = item.VideoMode;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receivedCameraSourceEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies eight fields, chained by NextItemHandle. The lower-case members eMEMComment,
        /// eMEMName and isValid are copied under the same names on both sides.
        /// </summary>
        private void RaiseReceivedEMEMNamesEvent(object sender, Devices.CPLClientDotNet.EMEMNamesEventArgs e)
        {
            EMEMNamesEventArgs returnValue = new EMEMNamesEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.eMEMComment = item.eMEMComment;
                    returnValue.Item.eMEMName = item.eMEMName;
                    returnValue.Item.isValid = item.isValid;
                    returnValue.Item.RegisterID = item.RegisterID;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receivedEMEMNamesEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Identical in shape to the bkd-chain relay: six item fields, with MEKeyerState in the
        /// place of MEBkdChainState, and Status copied after the item block.
        /// </summary>
        private void RaiseReceivedKeyChainEvent(object sender, Devices.CPLClientDotNet.KeyChainEventArgs e)
        {
            KeyChainEventArgs returnValue = new KeyChainEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ChainID = item.ChainID;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.MEKeyerState = item.MEKeyerState;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                }

                returnValue.Status = e.Status;
            }
            var handler = this.receivedKeyChainEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies eight fields, the handle fields plus MacroID, macroName, macroPanelName and
        /// macroComment. The mixed capitalisation is the same on both types.
        /// </summary>
        private void RaiseReceivedMacroNamesEvent(object sender, Devices.CPLClientDotNet.MacroNamesEventArgs e)
        {
            MacroNamesEventArgs returnValue = new MacroNamesEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.macroComment = item.macroComment;
                    returnValue.Item.MacroID = item.MacroID;
                    returnValue.Item.macroName = item.macroName;
                    returnValue.Item.macroPanelName = item.macroPanelName;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receivedMacroNamesEvent;
            if (handler != null) handler(this, returnValue);

        }
        /// <summary>
        /// Copies six fields, with RulesAr and SourceAliasID beyond the handle fields. This type
        /// chains with NextItemHandle.
        /// </summary>
        private void RaiseReceivedSourceRulesEvent(object sender, Devices.CPLClientDotNet.SourceRulesEventArgs e)
        {
            SourceRulesEventArgs returnValue = new SourceRulesEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.RulesAr = item.RulesAr;
                    returnValue.Item.SourceAliasID = item.SourceAliasID;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receivedSourceRulesEvent;
            if (handler != null) handler(this, returnValue);
        }
            
        
        /// <summary>
        /// Copies seven fields. Unlike the plain source-rules relay it uses NewDataHandle and adds
        /// PatternName.
        /// </summary>
        private void RaiseReceivedSourceRulesPatternEvent(object sender, Devices.CPLClientDotNet.SourceRulesPatternEventArgs e)
        {
            SourceRulesPatternEventArgs returnValue = new SourceRulesPatternEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.RulesAr = item.RulesAr;
                    returnValue.Item.SourceAliasID = item.SourceAliasID;
                    returnValue.Item.PatternName = item.PatternName;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receivedSourceRulesPatternEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies six fields, with ClipName and MarkInPoint beyond the handle fields. SetEventList
        /// writes the same six back.
        /// </summary>
        private void RaiseReceiveExtDevEventItemEvent(object sender, Devices.CPLClientDotNet.ExtDevEventItemEventArgs e)
        {
            ExtDevEventItemEventArgs returnValue = new ExtDevEventItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ClipName = item.ClipName;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.MarkInPoint = item.MarkInPoint;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveExtDevEventItemEvent;
            if (handler != null) handler(this, returnValue);
        }


        
        /// <summary>
        /// Copies twenty-two fields covering image identity, rates, components, loop and mark
        /// points, key settings and state. The order of assignments differs from
        /// SetImageMetadata's, but the set of fields is the same.
        /// </summary>
        private void RaiseReceiveImageMetaEvent(object sender, Devices.CPLClientDotNet.ImageMetaItemEventArgs e)
        {
            ImageMetaItemEventArgs returnValue = new ImageMetaItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.AudioOffset = item.AudioOffset;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.ClipLength = item.ClipLength;
                    returnValue.Item.FenceSize = item.FenceSize;
                    returnValue.Item.FreezeMode = item.FreezeMode;
                    returnValue.Item.ImageComponents = item.ImageComponents;
                    returnValue.Item.ImageFrameRate = item.ImageFrameRate;
                    returnValue.Item.ImageID = item.ImageID;
                    returnValue.Item.ImageLineRate = item.ImageLineRate;
                    returnValue.Item.ImageName = item.ImageName;
                    returnValue.Item.KeyOffset = item.KeyOffset;
                    returnValue.Item.KeyShaped = item.KeyShaped;
                    returnValue.Item.LoopCount = item.LoopCount;
                    returnValue.Item.LoopFrom = item.LoopFrom;
                    returnValue.Item.LoopTo = item.LoopTo;
                    returnValue.Item.MarkIn = item.MarkIn;
                    returnValue.Item.MarkOut = item.MarkOut;
                    returnValue.Item.MarkThumb = item.MarkThumb;
                    returnValue.Item.State = item.State;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveImageMetaEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies seventeen job fields, among them Activity, State, Progress, Elements, Metadata,
        /// Path, User and Desc. The source and target image IDs are copied as FromImageID and
        /// ImageID.
        /// </summary>
        private void RaiseReceiveJobItemEvent(object sender, Devices.CPLClientDotNet.JobItemEventArgs e)
        {
            JobItemEventArgs returnValue = new JobItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.Activity = item.Activity;
                    returnValue.Item.ClipLength = item.ClipLength;
                    returnValue.Item.Desc = item.Desc;
                    returnValue.Item.Elements = item.Elements;
                    returnValue.Item.FrameRate = item.FrameRate;
                    returnValue.Item.FromImageID = item.FromImageID;
                    returnValue.Item.ImageID = item.ImageID;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.Metadata = item.Metadata;
                    returnValue.Item.Pass = item.Pass;
                    returnValue.Item.Path = item.Path;
                    returnValue.Item.Progress = item.Progress;
                    returnValue.Item.State = item.State;
                    returnValue.Item.User = item.User;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveJobItemEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies nine fields, with KfDelegated, KfTime, Level, SubLevel and Pause beyond the
        /// handle fields.
        /// </summary>
        private void RaiseReceiveKfEvent(object sender, Devices.CPLClientDotNet.KfListItemEventArgs e)
        {
            KfListItemEventArgs returnValue = new KfListItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.KfDelegated = item.KfDelegated;
                    returnValue.Item.KfTime = item.KfTime;
                    returnValue.Item.Level = item.Level;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.Pause = item.Pause;
                    returnValue.Item.SubLevel = item.SubLevel;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveKfEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies five fields, the handle fields plus Value.
        /// </summary>
        private void RaiseReceiveListItemEvent(object sender, Devices.CPLClientDotNet.ListItemEventArgs e)
        {
            ListItemEventArgs returnValue = new ListItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.Value = item.Value;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveListItemEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies eight fields, with ResourceID, ResourceState, DeviceID and ResourceName beyond
        /// the handle fields.
        /// </summary>
        private void RaiseReceivePhysicalResourceEvent(object sender, Devices.CPLClientDotNet.PhysicalResourceItemEventArgs e)
        {
            PhysicalResourceItemEventArgs returnValue = new PhysicalResourceItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.ResourceID = item.ResourceID;
                    returnValue.Item.ResourceState = item.ResourceState;
                    returnValue.Item.DeviceID = item.DeviceID;
                    returnValue.Item.ResourceName = item.ResourceName;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receivePhysicalResourceEvent;
            if (handler != null) handler(this, returnValue);
        }


        
        /// <summary>
        /// Copies ten fields, with MeId, Part, Allocation, Assigned, IsME50 and KeyerIsAssigned
        /// beyond the handle fields.
        /// </summary>
        private void RaiseReceiveResourceAllocateEvent(object sender, Devices.CPLClientDotNet.ResourceAllocateItemEventArgs e)
        {
            ResourceAllocateItemEventArgs returnValue = new ResourceAllocateItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.MeId = item.MeId;
                    returnValue.Item.Part = item.Part;
                    returnValue.Item.Allocation = item.Allocation;
                    returnValue.Item.Assigned = item.Assigned;
                    returnValue.Item.IsME50 = item.IsME50;
                    returnValue.Item.KeyerIsAssigned = item.KeyerIsAssigned;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveResourceAllocateEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies eight fields, with ValidRtrSrc, ExtDevID, ExtDevType and RtrSrcName beyond the
        /// handle fields, which is the same set that SetRtrExtDevItem writes.
        /// </summary>
        private void RaiseReceiveRtrSrcAndExtDevEvent(object sender, Devices.CPLClientDotNet.RtrSrcAndExtDevItemEventArgs e)
        {
            RtrSrcAndExtDevItemEventArgs returnValue = new RtrSrcAndExtDevItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.ValidRtrSrc = item.ValidRtrSrc;
                    returnValue.Item.ExtDevID = item.ExtDevID;
                    returnValue.Item.ExtDevType = item.ExtDevType;
                    returnValue.Item.RtrSrcName = item.RtrSrcName;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveRtrSrcAndExtDevEvent;
            if (handler != null) handler(this, returnValue);
        }


        
        /// <summary>
        /// Copies forty-two fields: the handle fields, then option flags, counts, authorisation
        /// code values, system ID, start and expiry dates and version number. A new option member
        /// on the library side reaches subscribers only if a line is added here.
        /// </summary>
        private void RaiseReceiveSoftwareOptMisEvent(object sender, Devices.CPLClientDotNet.SoftwareOptItemMisEventArgs e)
        {
            SoftwareOptItemMisEventArgs returnValue = new SoftwareOptItemMisEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.AMProtocol = item.AMProtocol;
                    returnValue.Item.Authcode = item.Authcode;
                    returnValue.Item.AuthCodeStatus = item.AuthCodeStatus;
                    returnValue.Item.AuthCodeType = item.AuthCodeType;
                    returnValue.Item.BetaOk = item.BetaOk;
                    returnValue.Item.CameraIntegrationEnable = item.CameraIntegrationEnable;
                    returnValue.Item.ChromaKeyCount = item.ChromaKeyCount;
                    returnValue.Item.ChromaKeyEnabled = item.ChromaKeyEnabled;
                    returnValue.Item.DaysToExpire = item.DaysToExpire;
                    returnValue.Item.Maintenance = item.Maintenance;
                    returnValue.Item.NetCentral = item.NetCentral;
                    returnValue.Item.SNMPEnabled = item.SNMPEnabled;
                    returnValue.Item.DoubleTakeEnabled = item.DoubleTakeEnabled;
                    returnValue.Item.FlexiKeyEnabled = item.FlexiKeyEnabled;
                    returnValue.Item.RGBColor = item.RGBColor;
                    returnValue.Item.IsMe50Enabled = item.IsMe50Enabled;
                    returnValue.Item.IseDPMEnabled = item.IseDPMEnabled;
                    returnValue.Item.SoftPanelEnabled = item.SoftPanelEnabled;
                    returnValue.Item.Kayn40Enabled = item.Kayn40Enabled;
                    returnValue.Item.NumOfiDPMChannels = item.NumOfiDPMChannels;
                    returnValue.Item.NumOfSetDefOutputs = item.NumOfSetDefOutputs;
                    returnValue.Item.NumOfMatchDefPairs = item.NumOfMatchDefPairs;
                    returnValue.Item.ImageStoreSizeGB = item.ImageStoreSizeGB;
                    returnValue.Item.NumOfFullMEsAllowed = item.NumOfFullMEsAllowed;
                    returnValue.Item.NumClipStoreInputs = item.NumClipStoreInputs;
                    returnValue.Item.EthernetTallyEnabled = item.EthernetTallyEnabled;
                    returnValue.Item.NumScalers = item.NumScalers;
                    returnValue.Item.ResizerEnabled = item.ResizerEnabled;
                    returnValue.Item.HD3G_1080pEnabled = item.HD3G_1080pEnabled;
                    returnValue.Item.ImageStoreClipsEnabled = item.ImageStoreClipsEnabled;
                    // The CplClient member is IsME90Enabled and the library member is ME90Enabled.
                    // The names differ, and the value is copied straight across.
                    returnValue.Item.IsME90Enabled = item.ME90Enabled;
                    returnValue.Item.NumOfeDPMAllowed = item.NumOfeDPMAllowed;
                    returnValue.Item.SystemID = item.SystemID;
                    returnValue.Item.StartDate = item.StartDate;
                    returnValue.Item.ExpiryDate = item.ExpiryDate;
                    returnValue.Item.VersionNo = item.VersionNo;
                    returnValue.Item.MeViewerEnabled = item.MeViewerEnabled;
                    returnValue.Item.MuViewerEnabled = item.MuViewerEnabled;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveSoftwareOptMisEvent;
            if (handler != null) handler(this, returnValue);
        }


        
        /// <summary>
        /// Copies fifteen fields: alias, engineering-source and key-source IDs and names, the
        /// machine ID, IsConfigurable, and the alias's nickname, module and menu names.
        /// </summary>
        private void RaiseReceiveSourceAliasEvent(object sender, Devices.CPLClientDotNet.SourceAliasItemEventArgs e)
        {
            SourceAliasItemEventArgs returnValue = new SourceAliasItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.SourceAliasID = item.SourceAliasID;
                    returnValue.Item.EngSourceID = item.EngSourceID;
                    returnValue.Item.LogicalMachineID = item.LogicalMachineID;
                    returnValue.Item.IsConfigurable = item.IsConfigurable;
                    returnValue.Item.SourceAliasNickname = item.SourceAliasNickname;
                    returnValue.Item.SourceAliasName = item.SourceAliasName;
                    returnValue.Item.EngSourceName = item.EngSourceName;
                    returnValue.Item.SourceAliasModuleName = item.SourceAliasModuleName;
                    returnValue.Item.SourceAliasMenuName = item.SourceAliasMenuName;
                    returnValue.Item.KeySourceID = item.KeySourceID;
                    returnValue.Item.KeySourceName = item.KeySourceName;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveSourceAliasEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies twenty-six fields: the enable flags, gain, lift and gamma for red, green and
        /// blue, and gain and offset for luma, Cb and Cr.
        /// </summary>
        private void RaiseReceiveSourceAdjustEvent(object sender, Devices.CPLClientDotNet.SourceAdjustItemEventArgs e)
        {
            SourceAdjustItemEventArgs returnValue = new SourceAdjustItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.SourceAliasID = item.SourceAliasID;
                    returnValue.Item.IsUncalibrated = item.IsUncalibrated;
                    returnValue.Item.IsEnabled = item.IsEnabled;
                    returnValue.Item.VideoProcEnabled = item.VideoProcEnabled;
                    returnValue.Item.RedEnabled = item.RedEnabled;
                    returnValue.Item.GrnEnabled = item.GrnEnabled;
                    returnValue.Item.BluEnabled = item.BluEnabled;
                    returnValue.Item.RedGain = item.RedGain;
                    returnValue.Item.RedLift = item.RedLift;
                    returnValue.Item.RedGamma = item.RedGamma;
                    returnValue.Item.GrnGain = item.GrnGain;
                    returnValue.Item.GrnLift = item.GrnLift;
                    returnValue.Item.GrnGamma = item.GrnGamma;
                    returnValue.Item.BluGain = item.BluGain;
                    returnValue.Item.BluLift = item.BluLift;
                    returnValue.Item.BluGamma = item.BluGamma;
                    returnValue.Item.LumaGain = item.LumaGain;
                    returnValue.Item.LumaOffset = item.LumaOffset;
                    returnValue.Item.CbGain = item.CbGain;
                    returnValue.Item.CbOffset = item.CbOffset;
                    returnValue.Item.CrGain = item.CrGain;
                    returnValue.Item.CrOffset = item.CrOffset;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveSourceAdjustEvent;
            if (handler != null) handler(this, returnValue);
        }
        

        /// <summary>
        /// Copies six fields, with SourceAliasID and SourceAliasColor beyond the handle fields.
        /// </summary>
        private void RaiseReceiveSourceAliasIconEvent(object sender, Devices.CPLClientDotNet.SourceAliasIconEventArgs e)
        {
            SourceAliasIconEventArgs returnValue = new SourceAliasIconEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.SourceAliasID = item.SourceAliasID;
                    returnValue.Item.SourceAliasColor = item.SourceAliasColor;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveSourceAliasIconEvent;
            if (handler != null) handler(this, returnValue);
        }

        /// <summary>
        /// Copies seven fields, the icon relay's six plus Invert. These match the fields that
        /// SetSourceAliasPanelDisplayItem writes.
        /// </summary>
        private void RaiseReceiveSourceAliasSourceColorEvent(object sender, Devices.CPLClientDotNet.SourceAliasSourceColorEventArgs e)
        {
            SourceAliasSourceColorEventArgs returnValue = new SourceAliasSourceColorEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.SourceAliasID = item.SourceAliasID;
                    returnValue.Item.SourceAliasColor = item.SourceAliasColor;
                    returnValue.Item.Invert = item.Invert;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveSourceAliasSourceColorEvent;
            if (handler != null) handler(this, returnValue);
        }


        /// <summary>
        /// Copies seven fields, with SubLevelType, SubLevelID and EMemLevel beyond the handle
        /// fields.
        /// </summary>
        private void RaiseReceiveSubLevelEvent(object sender, Devices.CPLClientDotNet.SubLevelListItemEventArgs e)
        {
            SubLevelListItemEventArgs returnValue = new SubLevelListItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.SubLevelType = item.SubLevelType;
                    returnValue.Item.SubLevelID = item.SubLevelID;
                    returnValue.Item.EMemLevel = item.EMemLevel;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveSubLevelEvent;
            if (handler != null) handler(this, returnValue);
        }

        
        /// <summary>
        /// Copies six fields, with LogicalDID and IsDesired beyond the handle fields.
        /// </summary>
        private void RaiseReceiveSuiteDesiredDevItemEvent(object sender, Devices.CPLClientDotNet.SuiteDesiredDevItemEventArgs e)
        {
            SuiteDesiredDevItemEventArgs returnValue = new SuiteDesiredDevItemEventArgs();
            if(e != null)
            {
                var item = e.Item;
                if(item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.LogicalDID = item.LogicalDID;
                    returnValue.Item.IsDesired = item.IsDesired;
                }
                returnValue.Status = e.Status;
            }
            if(this.receiveSuiteDesiredDevItemEvent != null)
            this.receiveSuiteDesiredDevItemEvent(this, returnValue);
        }

        
        /// <summary>
        /// Copies five fields, the handle fields plus Value.
        /// </summary>
        private void RaiseReceiveUInt32ItemEvent(object sender, Devices.CPLClientDotNet.UInt32ItemEventArgs e)
        {
            UInt32ItemEventArgs returnValue = new UInt32ItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.Value = item.Value;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveUInt32ItemEvent;
            if (handler != null) handler(this, returnValue);
        }


        
        /// <summary>
        /// Copies seven fields, with PhysicalDID, AcquireState and LogicalDID beyond the handle
        /// fields, chained by NextItemHandle.
        /// </summary>
        private void RaiseReceiveSuitePhysEvent(object sender, Devices.CPLClientDotNet.SuitePhysItemEventArgs e)
        {
            SuitePhysItemEventArgs returnValue = new SuitePhysItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.PhysicalDID = item.PhysicalDID;
                    returnValue.Item.AcquireState = item.AcquireState;
                    returnValue.Item.LogicalDID = item.LogicalDID;
                }
                returnValue.Status = e.Status;
            }
            if(this.receiveSuitePhysEvent != null)
                this.receiveSuitePhysEvent(this, returnValue);
        }

        
        /// <summary>
        /// Copies sixteen fields describing software build and control point. Network settings are
        /// copied as they arrive, with no parsing.
        /// </summary>
        private void RaiseReceiveVersionEvent(object sender, Devices.CPLClientDotNet.VersionItemEventArgs e)
        {
            VersionItemEventArgs returnValue = new VersionItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NextItemHandle = item.NextItemHandle;
                    returnValue.Item.SWVersion = item.SWVersion;
                    returnValue.Item.BuildDate = item.BuildDate;
                    returnValue.Item.ControlPointName = item.ControlPointName;
                    returnValue.Item.BuildTimeStamp = item.BuildTimeStamp;
                    returnValue.Item.ControlPointType = item.ControlPointType;
                    returnValue.Item.ControlPointIPAddress = item.ControlPointIPAddress;
                    returnValue.Item.ControlPointStatus = item.ControlPointStatus;
                    returnValue.Item.DefaultGateway = item.DefaultGateway;
                    returnValue.Item.SubnetMask = item.SubnetMask;
                    returnValue.Item.CpuBoardVersion = item.CpuBoardVersion;
                    returnValue.Item.ControlPointId = item.ControlPointId;
                    returnValue.Item.CpuBoardID = item.CpuBoardID;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveVersionEvent;
            if (handler != null) handler(this, returnValue);
        }



        /// <summary>
        /// Copies twenty-five fields, the same set that SetEngSourceItem writes. These include the
        /// video and key crosspoints with their R variants, the key clip and timing values, and the
        /// router and camera source names.
        /// </summary>
        private void RaiseReceiveEngSourceEvent(object sender, Devices.CPLClientDotNet.EngSourceEventArgs e)
        {
            EngSourceEventArgs returnValue = new EngSourceEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.CameraID = item.CameraID;
                    returnValue.Item.CameraSrcName = item.CameraSrcName;
                    returnValue.Item.CameraStatus = item.CameraStatus;
                    returnValue.Item.DeviceType = item.DeviceType;
                    returnValue.Item.EngSourceID = item.EngSourceID;
                    returnValue.Item.EngSourceName = item.EngSourceName;
                    returnValue.Item.ExtDeviceConnected = item.ExtDeviceConnected;
                    returnValue.Item.IsConfigurable = item.IsConfigurable;
                    returnValue.Item.IsOnAir = item.IsOnAir;
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.KeyClipHi = item.KeyClipHi;
                    returnValue.Item.KeyClipLo = item.KeyClipLo;
                    returnValue.Item.KeyShaped = item.KeyShaped;
                    returnValue.Item.KeyTiming = item.KeyTiming;
                    returnValue.Item.KeyType = item.KeyType;
                    returnValue.Item.KeyXpt = item.KeyXpt;
                    returnValue.Item.KeyXptR = item.KeyXptR;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.ProfileID = item.ProfileID;
                    returnValue.Item.RouterSrcName = item.RouterSrcName;
                    returnValue.Item.SourceInputType = item.SourceInputType;
                    returnValue.Item.VideoXpt = item.VideoXpt;
                    returnValue.Item.VideoXptR = item.VideoXptR;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveEngSourceEvent;
            if (handler != null) handler(this, returnValue);
        }

        /// <summary>
        /// Copies seven fields for the library's AcquireME item into the public
        /// ReceiveAcquireSourceEvent.
        /// </summary>
        private void RaiseReceiveAcquireMEEvent(object sender, Devices.CPLClientDotNet.AcquireMEEventArgs e)
        {
            AcquireMEEventArgs returnValue = new AcquireMEEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    // The library member LogicalMeId (lower-case d) lands in LogicalMeID on the
                    // CplClient side.
                    returnValue.Item.LogicalMeID = item.LogicalMeId;
                    returnValue.Item.MEAvatar = item.MEAvatar;
                    returnValue.Item.KeyerCount = item.KeyerCount;
                    returnValue.Item.KeyerIncarnations = item.KeyerIncarnations;
                }
                returnValue.Status = e.Status;
            }
            var handler = this.receiveAcquireSourceEvent;
            if (handler != null) handler(this, returnValue);
        }

        /// <summary>
        /// Copies seven fields, with DpmID and two flags beyond the handle fields.
        /// </summary>
        private void RaiseReceiveDPMItemEvent(object sender, Devices.CPLClientDotNet.DPMItemEventArgs e)
        {
            DPMItemEventArgs returnValue = new DPMItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.DpmID = item.DpmID;
                    // The library's Installed and InUse map to IsInstalled and IsInUsed, spelled
                    // as they stand on the CplClient type.
                    returnValue.Item.IsInstalled = item.Installed;
                    returnValue.Item.IsInUsed = item.InUse;
                }

                returnValue.Status = e.Status;
            }
            var handler = this.receiveDPMItemEvent;
            if (handler != null) handler(this, returnValue);
        }

        /// <summary>
        /// Copies seven fields, with IntValue, Flag and Name beyond the handle fields.
        /// </summary>
        private void RaiseReceiveNameIntItemEvent(object sender, Devices.CPLClientDotNet.NameIntItemEventArgs e)
        {
            NameIntItemEventArgs returnValue = new NameIntItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.IntValue = item.IntValue;
                    returnValue.Item.Flag = item.Flag;
                    returnValue.Item.Name = item.Name;
                }

                returnValue.Status = e.Status;
            }
            var handler = this.receiveNameIntItemEvent;
            if (handler != null) handler(this, returnValue);
        }

        /// <summary>
        /// Copies the library's SourceMemoryLearned args into the application's args of the same name.
        /// </summary>
        private void RaiseReceiveSourceMemoryLearnedItemEvent(object sender, Devices.CPLClientDotNet.SourceMemoryLearnedItemEventArgs e)
        {
            // Copies six fields, with SourceID and Learned beyond the handle fields, and copies
            // Status as in every other relay.
            SourceMemoryLearnedItemEventArgs returnValue = new SourceMemoryLearnedItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.SourceID = item.SourceID;
                    returnValue.Item.Learned = item.Learned;
                    
                }

                returnValue.Status = e.Status;
            }
            var handler = this.receiveSourceMemoryLearnedItemEvent;
            if (handler != null) handler(this, returnValue);
        }


        /// <summary>
        /// Copies eight fields, with InputID, Origin, SrcAliasID and AuxBusID beyond the handle
        /// fields, which is the same set that SetMuViewerInputItem writes.
        /// </summary>
        private void RaiseReceiveMuViewerInputItemEvent(object sender, Devices.CPLClientDotNet.MuViewerInputItemEventArgs e)
        {
            MuViewerInputItemEventArgs returnValue = new MuViewerInputItemEventArgs();
            if (e != null)
            {
                var item = e.Item;
                if (item != null)
                {
                    returnValue.Item.ItemHandle = item.ItemHandle;
                    returnValue.Item.ItemSize = item.ItemSize;
                    returnValue.Item.ItemStatus = item.ItemStatus;
                    returnValue.Item.NewDataHandle = item.NewDataHandle;
                    returnValue.Item.InputID = item.InputID;
                    returnValue.Item.Origin = item.Origin;
                    returnValue.Item.SrcAliasID = item.SrcAliasID;
                    returnValue.Item.AuxBusID = item.AuxBusID;
                }

                returnValue.Status = e.Status;
            }
            // The backing field is named receiveMuViewerInputItemHandlerEvent, so the name here
            // does not follow the pattern of the other relays.
            var handler = this.receiveMuViewerInputItemHandlerEvent;
            if (handler != null) handler(this, returnValue);
        }

        ////Public Methods
        public void Destroy()
        {
            // Forwards to the library's Destroy for a wrapping instance and does nothing at design
            // time. It leaves the relays attached, and the finalizer calls Destroy again when this
            // object is collected, so the library object can receive Destroy twice.
            if(!_isDesignTime)
            mCplListSubscription.Destroy();
        }
        
        /// <summary>
        /// Forwards to the library's Dispose for a wrapping instance. It neither detaches the
        /// relays nor calls GC.SuppressFinalize, so the finalizer still runs RemoveHandlers and
        /// Destroy on the library object later.
        /// </summary>
        public void Dispose()
        {
            if (!_isDesignTime)
                mCplListSubscription.Dispose();
        }
        
        /// <summary>
        /// Write direction, the reverse of the relays. It builds a new library BusLinkingItem,
        /// copies seven fields into it, and forwards it with DID, LID and ListNumber unchanged. The
        /// item's members are read with no null test, so callers of a wrapping instance must pass a
        /// non-null item. At design time the item is never read.
        /// </summary>
        public void SetBusLinkingDefinedLinksItem(E_DID DID, E_LID LID, UInt16 ListNumber, BusLinkingItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.BusLinkingItem();
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.DefinedLink = item.DefinedLink;
                reItem.SubstitutionTable = item.SubstitutionTable;
                reItem.SubstitutionTableName = item.SubstitutionTableName;

                mCplListSubscription.SetBusLinkingDefinedLinksItem(DID, LID, ListNumber, reItem);
            }
        }


        
        /// <summary>
        /// Builds a library CameraSourceItem from the same nineteen fields that the camera relay
        /// copies, then forwards it with the caller's list coordinates. A null item throws on the
        /// first member read.
        /// </summary>
        public void SetCameraSourceItem(E_DID DID, E_LID LID, UInt16 ListNumber, CameraSourceItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.CameraSourceItem();
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.AspectRatio = item.AspectRatio;
                reItem.AutoBlackOn = item.AutoBlackOn;
                reItem.AutoIrisOn = item.AutoIrisOn;
                reItem.CameraID = item.CameraID;
                reItem.CamName = item.CamName;
                reItem.ColorBarsOn = item.ColorBarsOn;
                reItem.HeadType = item.HeadType;
                reItem.IsConnected = item.IsConnected;
                reItem.NDfilter = item.NDfilter;
                reItem.SceneFile = item.SceneFile;
                reItem.SuiteID = item.SuiteID;
                reItem.TallyGreen = item.TallyGreen;
                reItem.TallyRed = item.TallyRed;
                reItem.TallyYellow = item.TallyYellow;
                reItem.VideoMode = item.VideoMode;

                mCplListSubscription.SetCameraSourceItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the eight EMEM-name fields into a library item and forwards it. This type chains
        /// with NextItemHandle.
        /// </summary>
        public void SetEMEMNamesItem(E_DID DID, E_LID LID, UInt16 ListNumber, EMEMNamesItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.EMEMNamesItem();
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.eMEMComment = item.eMEMComment;
                reItem.eMEMName = item.eMEMName;
                reItem.isValid = item.isValid;
                reItem.RegisterID = item.RegisterID;

                mCplListSubscription.SetEMEMNamesItem(DID, LID, ListNumber, reItem);
            }
        }

        /// <summary>
        /// Despite its name, sends one external-device event item, with ClipName and MarkInPoint
        /// plus the handle fields, to the library's SetEventList.
        /// </summary>
        public void SetEventList(E_DID DID, E_LID LID, UInt16 ListNumber, ExtDevEventItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.ExtDevEventItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.ClipName = item.ClipName;
                reItem.MarkInPoint = item.MarkInPoint;

                mCplListSubscription.SetEventList(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the twenty-two image-metadata fields into a library item and forwards it with the
        /// caller's DID, LID and ListNumber.
        /// </summary>
        public void SetImageMetadata(E_DID DID, E_LID LID, UInt16 ListNumber, ImageMetaItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.ImageMetaItem();
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.ImageID = item.ImageID;
                reItem.ImageComponents = item.ImageComponents;
                reItem.ImageFrameRate = item.ImageFrameRate;
                reItem.ImageLineRate = item.ImageLineRate;
                reItem.FenceSize = item.FenceSize;
                reItem.FreezeMode = item.FreezeMode;
                reItem.KeyShaped = item.KeyShaped;
                reItem.State = item.State;
                reItem.AudioOffset = item.AudioOffset;
                reItem.ClipLength = item.ClipLength;
                reItem.ImageName = item.ImageName;
                reItem.KeyOffset = item.KeyOffset;
                reItem.LoopCount = item.LoopCount;
                reItem.LoopFrom = item.LoopFrom;
                reItem.LoopTo = item.LoopTo;
                reItem.MarkIn = item.MarkIn;
                reItem.MarkOut = item.MarkOut;
                reItem.MarkThumb = item.MarkThumb;

                mCplListSubscription.SetImageMetadata(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the job fields into a library JobItem and forwards it. Like every Set method
        /// here, it has no effect at design time and reads item without a null test.
        /// </summary>
        public void SetJobItem(E_DID DID, E_LID LID, UInt16 ListNumber, JobItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.JobItem();
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.ImageID = item.ImageID;
                reItem.FromImageID = item.FromImageID;
                reItem.Activity = item.Activity;
                reItem.State = item.State;
                reItem.LineRate = item.LineRate;
                reItem.FrameRate = item.FrameRate;
                reItem.Elements = item.Elements;
                reItem.Progress = item.Progress;
                reItem.Metadata = item.Metadata;
                reItem.ClipLength = item.ClipLength;
                reItem.Pass = item.Pass;
                reItem.Path = item.Path;
                reItem.User = item.User;
                reItem.Desc = item.Desc;

                mCplListSubscription.SetJobItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the eight macro-name fields into a library item and forwards it.
        /// </summary>
        public void SetMacroNamesItem(E_DID DID, E_LID LID, UInt16 ListNumber, MacroNamesItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.MacroNamesItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.MacroID = item.MacroID;
                reItem.macroName = item.macroName;
                reItem.macroPanelName = item.macroPanelName;
                reItem.macroComment = item.macroComment;

                mCplListSubscription.SetMacroNamesItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the eight router-source and external-device fields into a library item. The
        /// library method is also called SetRtrExtDevItem.
        /// </summary>
        public void SetRtrExtDevItem(E_DID DID, E_LID LID, UInt16 ListNumber, RtrSrcAndExtDevItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.RtrSrcAndExtDevItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.ValidRtrSrc = item.ValidRtrSrc;
                reItem.ExtDevID = item.ExtDevID;
                reItem.ExtDevType = item.ExtDevType;
                reItem.RtrSrcName = item.RtrSrcName;

                mCplListSubscription.SetRtrExtDevItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the fifteen source-alias fields into a library item and forwards it.
        /// </summary>
        public void SetSourceAliasItem(E_DID DID, E_LID LID, UInt16 ListNumber, SourceAliasItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.SourceAliasItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.SourceAliasID = item.SourceAliasID;
                reItem.EngSourceID = item.EngSourceID;
                reItem.EngSourceName = item.EngSourceName;
                reItem.KeySourceID = item.KeySourceID;
                reItem.LogicalMachineID = item.LogicalMachineID;
                reItem.KeySourceName = item.KeySourceName;
                reItem.SourceAliasMenuName = item.SourceAliasMenuName;
                reItem.SourceAliasModuleName = item.SourceAliasModuleName;
                reItem.SourceAliasName = item.SourceAliasName;
                reItem.SourceAliasNickname = item.SourceAliasNickname;
                reItem.IsConfigurable = item.IsConfigurable;

                mCplListSubscription.SetSourceAliasItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies the eight multiviewer-input fields into a library item and forwards it.
        /// </summary>
        public void SetMuViewerInputItem(E_DID DID, E_LID LID, UInt16 ListNumber, MuViewerInputItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.MuViewerInputItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.InputID = item.InputID;
                reItem.Origin = item.Origin;
                reItem.SrcAliasID = item.SrcAliasID;
                reItem.AuxBusID = item.AuxBusID;

                mCplListSubscription.SetMuViewerInputItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Carries the same seven fields as the source-alias source-colour relay, including Invert,
        /// but uses the SourceAliasPanelDisplayItem type on both sides.
        /// </summary>
        public void SetSourceAliasPanelDisplayItem(E_DID DID, E_LID LID, UInt16 ListNumber, SourceAliasPanelDisplayItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.SourceAliasPanelDisplayItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.SourceAliasID = item.SourceAliasID;
                reItem.SourceAliasColor = item.SourceAliasColor;
                reItem.Invert = item.Invert;

                mCplListSubscription.SetSourceAliasPanelDisplayItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies all twenty-six source-adjust fields into a library item and forwards it.
        /// </summary>
        public void SetSourceAdjustItem(E_DID DID, E_LID LID, UInt16 ListNumber, SourceAdjustItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.SourceAdjustItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.SourceAliasID = item.SourceAliasID;
                reItem.IsUncalibrated = item.IsUncalibrated;
                reItem.IsEnabled = item.IsEnabled;
                reItem.VideoProcEnabled = item.VideoProcEnabled;
                reItem.RedEnabled = item.RedEnabled;
                reItem.GrnEnabled = item.GrnEnabled;
                reItem.BluEnabled = item.BluEnabled;
                reItem.RedGain = item.RedGain;
                reItem.RedLift = item.RedLift;
                reItem.RedGamma = item.RedGamma;
                reItem.GrnGain = item.GrnGain;
                reItem.GrnLift = item.GrnLift;
                reItem.GrnGamma = item.GrnGamma;
                reItem.BluGain = item.BluGain;
                reItem.BluLift = item.BluLift;
                reItem.BluGamma = item.BluGamma;
                reItem.LumaGain = item.LumaGain;
                reItem.LumaOffset = item.LumaOffset;
                reItem.CbGain = item.CbGain;
                reItem.CbOffset = item.CbOffset;
                reItem.CrGain = item.CrGain;
                reItem.CrOffset = item.CrOffset;

                mCplListSubscription.SetSourceAdjustItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Takes a SourceRulesElement and copies six fields into a library SourceRulesElement. This
        /// is the outgoing counterpart of ReceivedSourceRulesEvent.
        /// </summary>
        public void SetSourceRulesItem(E_DID DID, E_LID LID, UInt16 ListNumber, SourceRulesElement item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.SourceRulesElement();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NextItemHandle = item.NextItemHandle;
                reItem.SourceAliasID = item.SourceAliasID;
                reItem.RulesAr = item.RulesAr;

                mCplListSubscription.SetSourceRulesItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies seven fields, including PatternName, into a library item and forwards it.
        /// </summary>
        public void SetSourceRulesPatternItem(E_DID DID, E_LID LID, UInt16 ListNumber, SourceRulesPatternItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.SourceRulesPatternItem();

                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.SourceAliasID = item.SourceAliasID;
                reItem.RulesAr = item.RulesAr;
                reItem.PatternName = item.PatternName;

                mCplListSubscription.SetSourceRulesPatternItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies six fields, with LogicalDID and IsDesired beyond the handle fields, into a
        /// library item and forwards it.
        /// </summary>
        public void SetSuiteDesiredDevItem(E_DID DID, E_LID LID, UInt16 ListNumber, SuiteDesiredDevItem item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.SuiteDesiredDevItem();
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.LogicalDID = item.LogicalDID;
                reItem.IsDesired = item.IsDesired;

                mCplListSubscription.SetSuiteDesiredDevItem(DID, LID, ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Copies five fields, with Value beyond the handle fields, into a library item and
        /// forwards it.
        /// </summary>
        public void SetUInt32Item(E_DID DID, E_LID LID, UInt16 ListNumber, UInt32Item item)
        {
            if (!_isDesignTime)
            {
                var reItem = new Devices.CPLClientDotNet.UInt32Item();
                
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.Value = item.Value;

                mCplListSubscription.SetUInt32Item(DID, LID, ListNumber, reItem);
            }
        }

        /// <summary>
        /// Copies the twenty-five engineering-source fields into a library item. The forwarding
        /// call targets a library method with a different name, SetEngSourceListItem.
        /// </summary>
        public void SetEngSourceItem(E_DID DID, E_LID LID, UInt16 ListNumber, EngSourceItem item)
        {
            if (!_isDesignTime)
            {
                Devices.CPLClientDotNet.EngSourceItem reItem = new Devices.CPLClientDotNet.EngSourceItem();
                reItem.CameraID = item.CameraID;
                reItem.CameraSrcName = item.CameraSrcName;
                reItem.CameraStatus = item.CameraStatus;
                reItem.DeviceType = item.DeviceType;
                reItem.EngSourceID = item.EngSourceID;
                reItem.EngSourceName = item.EngSourceName;
                reItem.ExtDeviceConnected = item.ExtDeviceConnected;
                reItem.IsConfigurable = item.IsConfigurable;
                reItem.IsOnAir = item.IsOnAir;
                reItem.ItemHandle = item.ItemHandle;
                reItem.ItemSize = item.ItemSize;
                reItem.ItemStatus = item.ItemStatus;
                reItem.KeyClipHi = item.KeyClipHi;
                reItem.KeyClipLo = item.KeyClipLo;
                reItem.KeyShaped = item.KeyShaped;
                reItem.KeyTiming = item.KeyTiming;
                reItem.KeyType = item.KeyType;
                reItem.KeyXpt = item.KeyXpt;
                reItem.KeyXptR = item.KeyXptR;
                reItem.NewDataHandle = item.NewDataHandle;
                reItem.ProfileID = item.ProfileID;
                reItem.RouterSrcName = item.RouterSrcName;
                reItem.SourceInputType = item.SourceInputType;
                reItem.VideoXpt = item.VideoXpt;
                reItem.VideoXptR = item.VideoXptR;

                // This is the one Set method whose library call name differs from its own name.
                mCplListSubscription.SetEngSourceListItem(DID, LID,ListNumber, reItem);
            }
        }
        
        /// <summary>
        /// Forwards to the library's Subscribe at runtime. The parameter order is LID, ListNumber,
        /// DID, flag, which differs from the Set methods' DID, LID, ListNumber order, so check
        /// argument positions when calling it.
        /// </summary>
        public void Subscribe(E_LID LID, UInt16 ListNumber, E_DID DID, E_SubscribeFlags flag)
        {
            if (!_isDesignTime)
                mCplListSubscription.Subscribe(LID, ListNumber, DID, flag);
        }
        
        /// <summary>
        /// Forwards to the library's Unsubscribe with no arguments. Unlike Subscribe, it takes no
        /// list coordinates.
        /// </summary>
        public void Unsubscribe()
        {
            if (!_isDesignTime)
                mCplListSubscription.Unsubscribe();
        }        
    }
}
