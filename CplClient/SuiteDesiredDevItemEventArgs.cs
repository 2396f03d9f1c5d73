/*
 * Wraps one SuiteDesiredDevItem with a status; the constructor allocates the item, so a fresh
 * instance never exposes a null Item.
 */
namespace CplClient
{
	public class SuiteDesiredDevItemEventArgs
	{
		private SuiteDesiredDevItem item;
		private E_ListItemStatusStates status;
		public SuiteDesiredDevItemEventArgs ()
		{
			Item = new SuiteDesiredDevItem();
		}
		public SuiteDesiredDevItem Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
