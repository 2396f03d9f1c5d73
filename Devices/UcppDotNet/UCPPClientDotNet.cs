using System;
using System.Runtime.CompilerServices;
using System.Security;

using UCPPClient_t = global::UCPPClient;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// Client-side wrapper that passes native trigger, state and connection-status callbacks to
    /// .NET events.
    /// </summary>
    public partial class UCPPClientDotNet
    {
        /// <summary>
        /// Represents a method called when the controller changes the value of a responder's parameter.
        /// </summary>
        /// <param name="e">e</param>
        public delegate void TriggerHandler(ParameterValueDotNet e);

        private TriggerHandler triggerHandler;

        /// <summary>
        /// Occurs when the controller changes the value of a responder's parameter.
        /// </summary>
        public event TriggerHandler Trigger
        {
            // Synchronized accessors lock the instance, so concurrent subscribe and unsubscribe
            // calls do not lose handlers.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.triggerHandler = (TriggerHandler)Delegate.Combine(this.triggerHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.triggerHandler = (TriggerHandler)Delegate.Remove(this.triggerHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        protected void raise_Trigger(ParameterValueDotNet value0)
        {
            // Copies the delegate to a local first, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            TriggerHandler trigger = this.triggerHandler;
            if (trigger != null)
            {
                trigger(value0);
            }
        }

        /// <summary>
        /// Represents a method called when a state is received.
        /// </summary>
        /// <param name="e">e</param>
        public delegate void UpdateStateHandler(ParameterValueDotNet e);

        private UpdateStateHandler updateStateHandler;

        /// <summary>
        /// Occurs when a state is received.
        /// </summary>
        public event UpdateStateHandler UpdateState
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.updateStateHandler = (UpdateStateHandler)Delegate.Combine(this.updateStateHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.updateStateHandler = (UpdateStateHandler)Delegate.Remove(this.updateStateHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        protected void raise_UpdateState(ParameterValueDotNet value0)
        {
            // A local snapshot guards against the field being cleared between the null check and
            // the invoke.
            UpdateStateHandler updateState = this.updateStateHandler;
            if (updateState != null)
            {
                updateState(value0);
            }
        }

        /// <summary>
        /// Represents a method called when the connection status has changed.
        /// </summary>
        /// <param name="e">e</param>
        public delegate void ConnStatusHandler(EConnStatusDotNet e);

        private ConnStatusHandler connStatusHandler;

        /// <summary>
        /// Occurs when the connection status has changed.
        /// </summary>
        public event ConnStatusHandler ConnStatus
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.connStatusHandler = (ConnStatusHandler)Delegate.Combine(this.connStatusHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.connStatusHandler = (ConnStatusHandler)Delegate.Remove(this.connStatusHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        protected void raise_ConnStatus(EConnStatusDotNet value0)
        {
            // The snapshot guards the invoke against concurrent removal.
            ConnStatusHandler connStatus = this.connStatusHandler;
            if (connStatus != null)
            {
                connStatus(value0);
            }
        }

        /// <summary>
        /// Native client; nothing shown here assigns it, so it stays null unless set elsewhere in
        /// this partial class.
        /// </summary>
        private unsafe UCPPClient_t* ucppClient;

        internal unsafe UCPPClient_t* GetUCPPClient() {
            return ucppClient; 
        }

        /// <summary>
        /// Native callback target; it casts the status through the shared int values of the two
        /// enums.
        /// </summary>
        private void OnReceiveConnStatus(EConnStatus e)
        {
            ConnStatusHandler connStatus = this.connStatusHandler;
            if (connStatus != null)
            {
                // The cast keeps the numeric value, so EConnStatusDotNet must keep the same
                // numbering as EConnStatus.
                connStatus((EConnStatusDotNet)e);
            }
        }
    }

}
