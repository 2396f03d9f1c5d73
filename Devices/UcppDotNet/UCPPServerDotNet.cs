using System;
using System.Runtime.CompilerServices;
using System.Security;

using UCPPServer_t = global::UCPPServer;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// This class manages the list of managed responder objects.
    /// </summary>
    public partial class UCPPServerDotNet
    {
        #region Delegate Handlers and Events
        /// <summary>
        /// Represents a method called when the controller subscribe to a responder object.
        /// </summary>
        /// <param name="id">id</param>
        public delegate void SubscribeHandler(String id);

        /// <summary>
        /// Multicast delegate behind Subscribe; it changes only inside the synchronized accessors.
        /// </summary>
        private SubscribeHandler subscribeHandler;

        /// <summary>
        /// Occurs when the controller subscribes to a responder object.
        /// </summary>
        public event SubscribeHandler Subscribe
        {
            // Synchronized accessors lock this instance while the delegate is combined.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.subscribeHandler = (SubscribeHandler)Delegate.Combine(this.subscribeHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.subscribeHandler = (SubscribeHandler)Delegate.Remove(this.subscribeHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        protected void raise_Subscribe(String value0)
        {
            // A snapshot prevents a race with removal.
            SubscribeHandler subscribe = this.subscribeHandler;
            if (subscribe != null)
            {
                subscribe(value0);
            }
        }

        /// <summary>
        /// Represents a method called when the controller unsubscribes from a responder object.
        /// </summary>
        /// <param name="id">id</param>
        public delegate void UnsubscribeHandler(String id);

        private UnsubscribeHandler unsubscribeHandler;

        /// <summary>
        /// Occurs when the controller unsubscribes from a responder object.
        /// </summary>
        public event UnsubscribeHandler Unsubscribe
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.unsubscribeHandler = (UnsubscribeHandler)Delegate.Combine(this.unsubscribeHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.unsubscribeHandler = (UnsubscribeHandler)Delegate.Remove(this.unsubscribeHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        protected void raise_Unsubscribe(String value0)
        {
            // A snapshot prevents a race with removal.
            UnsubscribeHandler unsubscribe = this.unsubscribeHandler;
            if (unsubscribe != null)
            {
                unsubscribe(value0);
            }
        }

        /// <summary>
        /// Represents a method called when the controller calls a responder object method.
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="e">e</param>
        public delegate void CallHandler(String id, ParameterListDotNet e);

        private CallHandler callHandler;

        /// <summary>
        /// Occurs when the controller calls a responder object method.
        /// </summary>
        public event CallHandler Call
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.callHandler = (CallHandler)Delegate.Combine(this.callHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.callHandler = (CallHandler)Delegate.Remove(this.callHandler, value);
            }
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="value0">value0</param>
        /// <param name="value1">value1</param>
        protected void raise_Call(String value0, ParameterListDotNet value1)
        {
            // Snapshot before the call; the list is passed through unchanged.
            CallHandler call = this.callHandler;
            if (call != null)
            {
                call(value0, value1);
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
            // Snapshot before the call.
            ConnStatusHandler connStatus = this.connStatusHandler;
            if (connStatus != null)
            {
                connStatus(value0);
            }
        }
        #endregion

        /// <summary>
        /// Native server; its callback slots sit at byte offsets 4, 8, 12 and 16 of the 20-byte
        /// object.
        /// </summary>
        private unsafe UCPPServer_t* ucppServer;

        /// <summary>
        /// Initializes a new empty instance of the UCPPServer class. 
        /// Responder objects need to be added explicitly using AddResponder().
        ///</summary>
        public unsafe UCPPServerDotNet()
        {
            UCPPServer_t* server;

            // The 20-byte size must match the native server layout that the offsets below depend
            // on.
            UCPPServer_t* memory = (UCPPServer_t*)Module1.@new(20u);
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    server = Module1.UCPPServer_ctor(memory);
                    constructed = true;
                }
                else
                {
                    server = null;
                    constructed = true;
                }
            }
            finally
            {
                // Frees the block only when construction threw; the null-allocation path already
                // set the flag.
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }

            // If allocation returned null, this is null and the offset writes below would go
            // through a null-based address.
            this.ucppServer = server;
            // These delegates are held only in locals; nothing shown keeps them alive after the
            // constructor returns.
            ReceiveSubscribeHandler receiveSubscribeHandler = new ReceiveSubscribeHandler(this.OnReceiveSubscribe);
            ReceiveUnsubscribeHandler receiveUnsubscribeHandler = new ReceiveUnsubscribeHandler(this.OnReceiveUnsubscribe);
            ReceiveCallHandler receiveCallHandler = new ReceiveCallHandler(this.OnReceiveCall);
            ReceiveConnStatusHandler receiveConnStatusHandler = new ReceiveConnStatusHandler(this.OnReceiveConnStatus);
            // Offsets 4, 8, 12 and 16 are the subscribe, unsubscribe, call and connection-status
            // slots; each binder takes the matching slot type.
            Module1.SubscribeSlot_SetHandler((SubscribeSlot*)((byte*)this.ucppServer + 4), receiveSubscribeHandler);
            Module1.UnsubscribeSlot_SetHandler((UnsubscribeSlot*)((byte*)this.ucppServer + 8), receiveUnsubscribeHandler);
            Module1.CallSlot_SetHandler((CallSlot*)((byte*)this.ucppServer + 12), receiveCallHandler);
            Module1.ConnStatusSlot_SetHandler((ConnStatusSlot*)((byte*)this.ucppServer + 16), receiveConnStatusHandler);
        }

        internal unsafe UCPPServer_t* GetUCPPServer() {
            return this.ucppServer;
        }

        /// <summary>
        /// Native subscribe callback passed on to the public event.
        /// </summary>
        private void OnReceiveSubscribe(String id)
        {
            SubscribeHandler subscribe = this.subscribeHandler;
            if (subscribe != null)
            {
                subscribe(id);
            }
        }

        private void OnReceiveUnsubscribe(String id)
        {
            UnsubscribeHandler unsubscribe = this.unsubscribeHandler;
            if (unsubscribe != null)
            {
                unsubscribe(id);
            }
        }


        /// <summary>
        /// By-value cast between the native and .NET status enums.
        /// </summary>
        private void OnReceiveConnStatus(EConnStatus e)
        {
            ConnStatusHandler connStatus = this.connStatusHandler;
            if (connStatus != null)
            {
                connStatus((EConnStatusDotNet)e);
            }
        }
    }
}
