/*
 * Pairs one UInt32Item with a status; the constructor creates the item, so Value starts at zero.
 */
namespace CplClient
{
	public class UInt32ItemEventArgs
	{
		private UInt32Item item;
		private E_ListItemStatusStates status;
		public UInt32ItemEventArgs ()
		{
			Item = new UInt32Item();
		}
		public UInt32Item Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
