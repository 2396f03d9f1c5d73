/*
 * Bundles one SourceAdjustItem with a status; the constructor supplies a fresh item, and Status
 * starts at the enum's default value.
 */
namespace CplClient
{
	public class SourceAdjustItemEventArgs
	{
		private SourceAdjustItem item;
		private E_ListItemStatusStates status;
		public SourceAdjustItemEventArgs ()
		{
			Item = new SourceAdjustItem();
		}
		public SourceAdjustItem Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
