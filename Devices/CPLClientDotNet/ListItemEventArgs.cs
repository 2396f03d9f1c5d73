// Event arguments of the list events of CPLListSubscription, in the style of ListItem.cs:
// Status starts at 0 and Item stays null until the sender assigns it.
using System;
using CplClient;

namespace Devices.CPLClientDotNet
{
	/// <summary>
	/// holds the event arguments for the background chain list change event
	/// </summary>
	public class BkdChainEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		BkdChainItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// background chain item
		/// </summary>
		public BkdChainItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the bus linking list change event
	/// </summary>
	public class BusLinkingEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		BusLinkingItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// bus linking item
		/// </summary>
		public BusLinkingItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the engineering source list change event
	/// </summary>
	public class EngSourceEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		EngSourceItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// engineering source item
		/// </summary>
		public EngSourceItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the camera source list change event
	/// </summary>
	public class CameraSourceEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		CameraSourceItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// camera source item
		/// </summary>
		public CameraSourceItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the E-MEM names list change event
	/// </summary>
	public class EMEMNamesEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		EMEMNamesItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// E-MEM names item
		/// </summary>
		public EMEMNamesItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the key chain list change event
	/// </summary>
	public class KeyChainEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		KeyChainItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// key chain item
		/// </summary>
		public KeyChainItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the macro names list change event
	/// </summary>
	public class MacroNamesEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		MacroNamesItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// macro names item
		/// </summary>
		public MacroNamesItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source rules list change event
	/// </summary>
	public class SourceRulesEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		SourceRulesElement	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// source rules item
		/// </summary>
		public SourceRulesElement Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source rules pattern list change event
	/// </summary>
	public class SourceRulesPatternEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		SourceRulesPatternItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// source rules pattern item
		/// </summary>
		public SourceRulesPatternItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the external device event list change event
	/// </summary>
	public class ExtDevEventItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		ExtDevEventItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// external device event item
		/// </summary>
		public ExtDevEventItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the job list change event
	/// </summary>
	public class JobItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		JobItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// job item
		/// </summary>
		public JobItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the physical resource list change event
	/// </summary>
	public class PhysicalResourceItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		PhysicalResourceItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// physical resource item
		/// </summary>
		public PhysicalResourceItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the resource allocation list change event
	/// </summary>
	public class ResourceAllocateItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		ResourceAllocateItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// resource allocation item
		/// </summary>
		public ResourceAllocateItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the unsigned integer list change event
	/// </summary>
	public class UInt32ItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		UInt32Item	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// unsigned integer item
		/// </summary>
		public UInt32Item Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the acquire ME list change event
	/// </summary>
	public class AcquireMEEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		AcquireMEItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// acquire ME item
		/// </summary>
		public AcquireMEItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the DPM list change event
	/// </summary>
	public class DPMItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		DPMItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// DPM item
		/// </summary>
		public DPMItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the name and integer list change event
	/// </summary>
	public class NameIntItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		NameIntItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// name and integer item
		/// </summary>
		public NameIntItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the source memory learned list change event
	/// </summary>
	public class SourceMemoryLearnedItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		SrcMemoryLearnedItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// source memory learned item
		/// </summary>
		public SrcMemoryLearnedItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}

	/// <summary>
	/// holds the event arguments for the MuViewer input list change event
	/// </summary>
	public class MuViewerInputItemEventArgs : EventArgs
	{
		E_ListItemStatusStates	status;
		MuViewerInputItem	item;

		#region Properties

		/// <summary>
		/// item status states
		/// </summary>
		public E_ListItemStatusStates Status
		{
			set{status = value;}
			get{return status;}
		}

		/// <summary>
		/// MuViewer input item
		/// </summary>
		public MuViewerInputItem Item
		{
			set{item = value;}
			get{return item;}
		}
		#endregion
	}
}
