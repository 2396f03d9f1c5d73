/*
 * Pairs one EngSourceItem with an E_ListItemStatusStates value; the constructor creates an empty
 * item, so Item starts non-null.
 */
namespace CplClient
{
	public class EngSourceEventArgs
	{
		private EngSourceItem item;
		private E_ListItemStatusStates status;
		public EngSourceEventArgs ()
		{
			Item = new EngSourceItem();
		}
		public EngSourceItem Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
