/*
 * Carries what subscription code hands to handlers when a parameter or a list item changes.
 * EventNameEventArgs is the one class here derived from EventArgs, and it exposes the PID, the DID
 * and the new value as public fields. Each of the other classes pairs one list item with an
 * E_ListItemStatusStates code. Its constructor creates the item up front so the raising code can
 * write into it, and it leaves Status for the raiser to set. The list classes differ only in the
 * item type they hold.
 */
using System;

namespace CplClient
{
    /// <summary>
    /// A parameter change: the PID and DID that changed and the new value. Value is a public
    /// field because CPLSubscription passes it as an out argument.
    /// </summary>
    public class EventNameEventArgs : EventArgs
    {
        /// <summary>
        /// Left unassigned, PID and DID read as 0, the enum default, whether or not either enum has
        /// a member with that value.
        /// </summary>
        public E_PID PID;
        public E_DID DID;
        /// <summary>
        /// Typed object, so a value-type reading arrives boxed and a handler must unbox it to the
        /// exact stored type; for example, (long)e.Value on a boxed int throws
        /// InvalidCastException.
        /// </summary>
        public object Value;
    }

    /// <summary>
    /// The list event args below each carry one item and its status. The constructor supplies an
    /// empty item, because CPLListSubscription's Raise methods fill Item field by field.
    /// </summary>
    public class KeyChainEventArgs
    {
        private KeyChainItem m_Item;
        /// <summary>
        /// The constructor never sets this, so it starts at 0, a value E_ListItemStatusStates
        /// doesn't name because its members begin at 1.
        /// </summary>
        private E_ListItemStatusStates m_Status;

        /// <summary>
        /// Item is set right after construction, but the public setter accepts any value, so a
        /// later caller can still replace it, including with null where the item type allows that.
        /// </summary>
        public KeyChainEventArgs()
        {
            Item = new KeyChainItem();
        }

        public KeyChainItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class MacroNamesEventArgs
    {
        private MacroNamesItem m_Item;
        private E_ListItemStatusStates m_Status;

        public MacroNamesEventArgs()
        {
            Item = new MacroNamesItem();
        }

        public MacroNamesItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class SourceRulesEventArgs
    {
        /// <summary>
        /// Holds a SourceRulesElement, not a type ending in Item; the class name and the item name
        /// differ, so find the args class by its Item type.
        /// </summary>
        private SourceRulesElement m_Item;
        private E_ListItemStatusStates m_Status;

        public SourceRulesEventArgs()
        {
            Item = new SourceRulesElement();
        }

        public SourceRulesElement Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class SourceRulesPatternEventArgs
    {
        private SourceRulesPatternItem m_Item;
        private E_ListItemStatusStates m_Status;

        public SourceRulesPatternEventArgs()
        {
            Item = new SourceRulesPatternItem();
        }

        public SourceRulesPatternItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class ExtDevEventItemEventArgs
    {
        private ExtDevEventItem m_Item;
        private E_ListItemStatusStates m_Status;

        public ExtDevEventItemEventArgs()
        {
            Item = new ExtDevEventItem();
        }

        public ExtDevEventItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class ImageMetaItemEventArgs
    {
        private ImageMetaItem m_Item;
        private E_ListItemStatusStates m_Status;

        public ImageMetaItemEventArgs()
        {
            Item = new ImageMetaItem();
        }

        public ImageMetaItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class JobItemEventArgs
    {
        private JobItem m_Item;
        private E_ListItemStatusStates m_Status;

        public JobItemEventArgs()
        {
            Item = new JobItem();
        }

        public JobItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class KfListItemEventArgs
    {
        private KfListItem m_Item;
        private E_ListItemStatusStates m_Status;

        public KfListItemEventArgs()
        {
            Item = new KfListItem();
        }

        public KfListItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class ListItemEventArgs
    {
        private ListItem m_Item;
        private E_ListItemStatusStates m_Status;

        public ListItemEventArgs()
        {
            Item = new ListItem();
        }

        public ListItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class PhysicalResourceItemEventArgs
    {
        private PhysicalResourceItem m_Item;
        private E_ListItemStatusStates m_Status;

        public PhysicalResourceItemEventArgs()
        {
            Item = new PhysicalResourceItem();
        }

        public PhysicalResourceItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class ResourceAllocateItemEventArgs
    {
        private ResourceAllocateItem m_Item;
        private E_ListItemStatusStates m_Status;

        public ResourceAllocateItemEventArgs()
        {
            Item = new ResourceAllocateItem();
        }

        public ResourceAllocateItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class RtrSrcAndExtDevItemEventArgs
    {
        private RtrSrcAndExtDevItem m_Item;
        private E_ListItemStatusStates m_Status;

        public RtrSrcAndExtDevItemEventArgs()
        {
            Item = new RtrSrcAndExtDevItem();
        }

        public RtrSrcAndExtDevItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class SoftwareOptItemMisEventArgs
    {
        private SoftwareOptItemMis m_Item;
        private E_ListItemStatusStates m_Status;

        public SoftwareOptItemMisEventArgs()
        {
            Item = new SoftwareOptItemMis();
        }

        public SoftwareOptItemMis Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class SourceAliasItemEventArgs
    {
        private SourceAliasItem m_Item;
        private E_ListItemStatusStates m_Status;

        public SourceAliasItemEventArgs()
        {
            Item = new SourceAliasItem();
        }

        public SourceAliasItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class SourceAliasIconEventArgs
    {
        private SourceAliasIconItem m_Item;
        private E_ListItemStatusStates m_Status;

        public SourceAliasIconEventArgs()
        {
            Item = new SourceAliasIconItem();
        }

        public SourceAliasIconItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    public class SourceAliasSourceColorEventArgs
    {
        /// <summary>
        /// The field type is SourceAliasPanelDisplayItem even though the class is named for source
        /// colors; the two source alias args classes above hold other item types.
        /// </summary>
        private SourceAliasPanelDisplayItem m_Item;
        private E_ListItemStatusStates m_Status;

        public SourceAliasSourceColorEventArgs()
        {
            Item = new SourceAliasPanelDisplayItem();
        }

        /// <summary>
        /// Getter and setter read and write m_Item directly, with no check or notification, as in
        /// every list args class in this file.
        /// </summary>
        public SourceAliasPanelDisplayItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }
}
