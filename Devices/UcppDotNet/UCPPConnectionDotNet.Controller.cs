using System;
using System.Runtime.InteropServices;

using UCPPConnection_t = global::UCPPConnection;

namespace Devices.UcppDotNet
{
    public partial class UCPPConnectionDotNet
    {
        /// <summary>
        /// Initializes a new connection, not connected yet, that will use the given transport.
        /// </summary>
        /// <param name="transport">Transport of the connection</param>
        public unsafe UCPPConnectionDotNet(ETransportDotNet transport)
        {
            UCPPConnection_t* memory = (UCPPConnection_t*)Module1.@new((uint)sizeof(UCPPConnection_t));
            bool constructed = false;
            try
            {
                this.ucppConnection = memory != null ? Module1.UCPPConnection_ctor(memory, (ETransport)transport) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
        }

        /// <summary>
        /// Connects to a responder as the given client, which then receives the states and the connection status.
        /// </summary>
        /// <param name="host">Address of the responder</param>
        /// <param name="port">Port of the responder</param>
        /// <param name="client">Client that receives the states and the connection status</param>
        /// <returns>TRUE when the connection is open, FALSE when the responder could not be reached</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Connect(String host, UInt16 port, UCPPClientDotNet client)
        {
            sbyte* hostPtr = Helper.ToUnmanagedString(host);
            try
            {
                return Module1.UCPPConnection_Connect(this.ucppConnection, hostPtr, port, client.GetUCPPClient());
            }
            finally
            {
                Module1.delete(hostPtr);
            }
        }

        /// <summary>
        /// Subscribes to a state of the responder; its value and later changes arrive as UpdateState of the client.
        /// </summary>
        /// <param name="id">State ID</param>
        public unsafe void Subscribe(String id)
        {
            sbyte* idPtr = Helper.ToUnmanagedString(id);
            try
            {
                Module1.UCPPConnection_Subscribe(this.ucppConnection, idPtr);
            }
            finally
            {
                Module1.delete(idPtr);
            }
        }

        /// <summary>
        /// Ends a subscription to a state of the responder.
        /// </summary>
        /// <param name="id">State ID</param>
        public unsafe void Unsubscribe(String id)
        {
            sbyte* idPtr = Helper.ToUnmanagedString(id);
            try
            {
                Module1.UCPPConnection_Unsubscribe(this.ucppConnection, idPtr);
            }
            finally
            {
                Module1.delete(idPtr);
            }
        }

        /// <summary>
        /// Calls a function of the responder.
        /// </summary>
        /// <param name="id">Function ID</param>
        /// <param name="parameters">Parameters of the call</param>
        public unsafe void CallFunctionId(String id, ParameterListDotNet parameters)
        {
            sbyte* idPtr = Helper.ToUnmanagedString(id);
            try
            {
                Module1.UCPPConnection_CallFunctionId(this.ucppConnection, idPtr, parameters.GetParameterList());
            }
            finally
            {
                Module1.delete(idPtr);
            }
        }
    }
}
