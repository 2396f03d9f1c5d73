using System;
using System.Runtime.InteropServices;

using UCPPConnection_t = global::UCPPConnection;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// The UCPPConnection class manages the connection between UCPP components.
    /// </summary>
    public partial class UCPPConnectionDotNet
    {
        /// <summary>
        /// Borrowed native connection from the connector callback; this wrapper never frees it.
        /// </summary>
        private unsafe UCPPConnection_t* ucppConnection;

        internal unsafe UCPPConnectionDotNet(UCPPConnection_t* connection) {
            this.ucppConnection = connection; 
        }

        /// <summary>
        /// Sets the window size to use for reliable transmission.
        /// </summary>
        /// <param name="size">Size of the window</param>
        /// <returns>TRUE</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetWindowSize(UInt32 size) {
            // Bool return is marshalled as a one-byte native bool.
            return Module1.UCPPConnection_SetWindowSize(this.ucppConnection, size); 
        }


        /// <summary>
        /// Disconnects from connection. This should not be used unless the user wants to update the state of the Connection. 
        /// <p>The ~UCPPConnection method already calls this.</p>
        /// </summary>
        public unsafe void Disconnect() {
            // The native destructor already disconnects, so call this only to change state early.
            Module1.UCPPConnection_Disconnect(this.ucppConnection); 
        }


        /// <summary>
        /// Gets the port number of a peer.
        /// </summary>
        /// <returns>The port number of a peer.</returns>
        public unsafe UInt16 GetPeerPort() {
            // Returns the peer's port as reported by the native connection.
            return Module1.UCPPConnection_GetPeerPort(this.ucppConnection); 
        }


        /// <summary>
        /// Sets the server which handles requests for the listed responders
        /// 
        /// Posible combinations of connection mode and transport
        /// <para>ConnModeReliable, StreamTransport</para>
        /// <para>ConnModeRealtime, StreamTransport</para>
        /// 
        /// <para>ConnModeReliable, DatagramTransport</para>
        /// <para>ConnModeRealtime, DatagramTransport</para>
        ///
        /// Each connection mode can be used in only one direction.
        ///  
        /// <para>Mixed mode connections are not supported by the current reference implementation.</para>
        /// </summary>
        /// <param name="serverDotNet">Server to handle requests.</param>
        public unsafe void SetServer(UCPPServerDotNet serverDotNet) {
            // The server's native pointer is cast to the IUCPPServer interface; the server must
            // outlive this connection.
            Module1.UCPPConnection_SetServer(this.ucppConnection, (IUCPPServer*)serverDotNet.GetUCPPServer()); 
        }



        /// <summary>
        /// Sets the connection mode for this side of the connection.
        /// 
        /// Posible combinations of connection mode and transport
        /// <para>ConnModeReliable, StreamTransport</para>
        /// <para>ConnModeRealtime, StreamTransport</para>
        /// 
        /// <para>ConnModeReliable, DatagramTransport</para>
        /// <para>ConnModeRealtime, DatagramTransport</para>
        ///
        /// Each connection mode can be used in only one direction.
        ///  
        /// <para>Mixed mode connections are not supported by the current reference implementation.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetSendMode(EConnModeDotNet mode) {
            // Cast by value: EConnModeDotNet and EConnMode must share the character codes 'T', 'R'
            // and 'D'.
            return Module1.UCPPConnection_SetSendMode(this.ucppConnection, (EConnMode)mode);
        }


        /// <summary>
        /// Sets the connection mode for this side of the connection.
        /// 
        /// Posible combinations of connection mode and transport
        /// <para>ConnModeReliable, StreamTransport</para>
        /// <para>ConnModeRealtime, StreamTransport</para>
        /// 
        /// <para>ConnModeReliable, DatagramTransport</para>
        /// <para>ConnModeRealtime, DatagramTransport</para>
        ///
        /// Each connection mode can be used in only one direction.
        ///  
        /// <para>Mixed mode connections are not supported by the current reference implementation.</para>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetReceiveMode(EConnModeDotNet mode)
        {
            // Same by-value enum cast as SetSendMode; this one sets the receive direction.
            return Module1.UCPPConnection_SetReceiveMode(this.ucppConnection, (EConnMode)mode);
        }

        /// <summary>
        /// Updates the status for this side of the connection.
        /// Do not call before Start() has been called.
        /// </summary>
        public unsafe void UpdateStatus(EConnStatusDotNet status) {
            // By-value cast: kConnected is 0 and kDisconnected is 1 in both enums.
            Module1.UCPPConnection_UpdateStatus(this.ucppConnection, (EConnStatus)status);
        }


        /// <summary>
        /// Starts the connection. 
        /// <p>No other methods of this object should be called afterwards.</p>
        /// </summary>
        public unsafe void Start() {
            // After Start, no other method of this object should be called.
            Module1.UCPPConnection_Start(this.ucppConnection); 
        }

        internal unsafe UCPPConnection_t* GetUCPPConnection() {
            return ucppConnection;
        }
    }

}
