/*
 * Event payload pairing a MuViewerInputItem with a list-item status. The constructor fills Item
 * with a new empty item, while Status keeps the enum's zero value until set.
 */
namespace CplClient
{
	/// <summary>
	/// Summary description for MuViewerInputItemEventArgs.
	/// </summary>
	public class MuViewerInputItemEventArgs
	{
		#region Class members
		private MuViewerInputItem item;
		private E_ListItemStatusStates status;
		#endregion

		#region Class properities
		public MuViewerInputItem Item
		{
			get {return item;}
			set {item = value;}
		}
		public E_ListItemStatusStates Status
		{
			get {return status;}
			set {status = value;}
		}
		#endregion

		public MuViewerInputItemEventArgs()
		{
			Item = new MuViewerInputItem();
		}
	}
}
