/*
 * Pairs one VersionItem with a status; the constructor creates the item, so its strings start
 * null.
 */
namespace CplClient
{
	public class VersionItemEventArgs
	{
		private VersionItem item;
		private E_ListItemStatusStates status;
		public VersionItemEventArgs ()
		{
			Item = new VersionItem();
		}
		public VersionItem Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
