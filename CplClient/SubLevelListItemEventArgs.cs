/*
 * Pairs one SubLevelListItem with a status; construction creates an item, so Item is non-null
 * unless a caller assigns null.
 */
namespace CplClient
{
	public class SubLevelListItemEventArgs
	{
		private SubLevelListItem item;
		private E_ListItemStatusStates status;
		public SubLevelListItemEventArgs ()
		{
			Item = new SubLevelListItem();
		}
		public SubLevelListItem Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
