/*
 * Couples one SuitePhysItem with a status; a new instance already holds an empty item and the
 * enum's default status.
 */
namespace CplClient
{
	public class SuitePhysItemEventArgs
	{
		private SuitePhysItem item;
		private E_ListItemStatusStates status;
		public SuitePhysItemEventArgs ()
		{
			Item = new SuitePhysItem();
		}
		public SuitePhysItem Item {
			get { return item; }
			set { item = value; }
		}
		public E_ListItemStatusStates Status {
			get { return status; }
			set { status = value; }
		}
	}
}
