/*
 * Callbacks that an observer of a typed list implements, one for each kind of event: clear, new
 * item, modify, delete and list complete.
 */
#pragma warning disable 0168
using System.Runtime.CompilerServices;

namespace Devices.CplList
{
    internal interface IListObserver<TCPLListItem>
    {
        void ProcessClearListEvent(TCPLListItem value);
        void ProcessNewItemEvent(TCPLListItem value);
        void ProcessModifyItemEvent(TCPLListItem value);
        void ProcessDeleteItemEvent(TCPLListItem value);
        void ProcessListCompleteEvent(TCPLListItem value);
    }
}
#pragma warning restore 0168
