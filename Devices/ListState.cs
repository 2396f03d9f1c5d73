/*
 * Keeps one item list per list ID in a dictionary, read and written through the indexer. Reading
 * an ID that was never stored returns null instead of throwing. Writing an ID that is already
 * present replaces its list.
 */
using System.Collections.Generic;
using CplClient;

namespace Devices
{
    /// <summary>
    /// This object holds a dictionary of item lists that.
    /// </summary>
    public class ListState
    {
        private Dictionary<E_LID, IItemList> state;

        public ListState()
        {
            state = new Dictionary<E_LID, IItemList>();
        }

        public IItemList this[E_LID lid]
        {
            get { return GetList(lid); }
            set { SetList(lid, value); }
        }

        private IItemList GetList(E_LID lid)
        {
            IItemList ret = null;
            this.state.TryGetValue(lid, out ret);
            return ret;
        }

        private void SetList(E_LID lid, IItemList list)
        {
            this.state[lid] = list;
        }

    }
}
