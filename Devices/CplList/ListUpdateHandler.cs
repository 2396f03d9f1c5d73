using CplClient;

using System;
using System.Collections.Generic;

namespace Devices.CplList
{
    /// <summary>
    /// This is a container class for call back methods used by
    /// CPLListSubscription.  This makes it so that a CPLListSubscription
    /// implementation can switch on the update method.  Call backs are Action
    /// delegates rather than Func<E_ListStatus, item> delegates since CPL list
    /// events are unnecessary to list functionality.
    /// </summary>
    class ListUpdateHandler<TCPLListItem>
    {
        /// <summary>
        /// ListUpdateHandler routes each list status to the matching observer method.
        /// </summary>
        private IListObserver<TCPLListItem> observer;

        /// <summary>
        /// Set our observer, and set receiveevent for all callbacks.
        /// </summary>
        
        public void SetObserver(IListObserver<TCPLListItem> observer)
        {
            this.observer = observer;

            // All five statuses are routed, including delete. A call to SetObserver replaces any
            // routes set up for an earlier observer.
            receiveEventActions[E_ListItemStatusStates.CPL_ITEM_BEGINLIST] = observer.ProcessClearListEvent;
            receiveEventActions[E_ListItemStatusStates.CPL_ITEM_NEW] = observer.ProcessNewItemEvent;
            receiveEventActions[E_ListItemStatusStates.CPL_ITEM_MODIFY] = observer.ProcessModifyItemEvent;
            receiveEventActions[E_ListItemStatusStates.CPL_ITEM_DELETE] = observer.ProcessDeleteItemEvent;
            receiveEventActions[E_ListItemStatusStates.CPL_ITEM_ENDLIST] = observer.ProcessListCompleteEvent;
        }

        /// <summary>
        /// Our call backs can be changed/modified in the future.
        /// </summary>
        
        private Dictionary<E_ListItemStatusStates, Action<TCPLListItem>> receiveEventActions
            = new Dictionary<E_ListItemStatusStates, Action<TCPLListItem>>();

        /// <summary>
        /// Statuses with no registered route are dropped without error, which includes every status
        /// before SetObserver has been called.
        /// </summary>
        public void ProcessUpdate(E_ListItemStatusStates status, TCPLListItem item)
        {
            Action<TCPLListItem> action;
            if (receiveEventActions.TryGetValue(status, out action))
            {
                action(item);
            }
        }

    }
}
