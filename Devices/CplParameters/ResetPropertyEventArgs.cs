/*
 * Carries the subscribe flags to use when a property is reset to event handlers.
 */
using System;
using CplClient;

namespace Devices.CplParameters
{
    public class ResetPropertyEventArgs : EventArgs
    {
        public E_SubscribeFlags Flag { get; private set; }

        public ResetPropertyEventArgs(E_SubscribeFlags flag)
        {
            Flag = flag;
        }
    }
}
