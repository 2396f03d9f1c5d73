// Stand-in for the native UCPP library: Module1's functions for connections, clients, servers and listeners.
// A connection carries subscribe, unsubscribe, state value, function call and status messages over TCP
// (frames in UcppLink.cs); listeners accept on 127.0.0.1 only.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Stubs.Ucpp;

public static unsafe partial class Module1
{
    /// <summary>UCPPConnection(ETransport): not connected yet.</summary>
    public static UCPPConnection* UCPPConnection_ctor(UCPPConnection* connection, ETransport transport)
    {
        connection->Link = 0;
        connection->Transport = transport;
        connection->SendMode = EConnMode.kConnModeDontCare;
        connection->ReceiveMode = EConnMode.kConnModeDontCare;
        connection->WindowSize = 0;
        return connection;
    }

    /// <summary>
    /// UCPPConnection::Connect: opens the link to host:port for the client and tells the peer this side is
    /// connected; the client hears of the peer's status through its callback. False when the peer cannot be
    /// reached; this library carries the stream transport (TCP) only.
    /// </summary>
    public static bool UCPPConnection_Connect(UCPPConnection* connection, sbyte* host, ushort port, UCPPClient* client)
    {
        if (connection->Transport != ETransport.kStream)
        {
            return false;
        }
        UCPPConnection_Disconnect(connection);
        TcpClient tcp = new TcpClient();
        try
        {
            tcp.Connect(Native.Text(host), port);
        }
        catch (SocketException)
        {
            tcp.Close();
            return false;
        }
        UcppLink link = new UcppLink(tcp) { Client = client };
        connection->Link = link.Handle;
        link.Start();
        link.Send('K', new byte[0], new[] { (byte)EConnStatus.kConnected });
        return true;
    }

    public static void UCPPConnection_Subscribe(UCPPConnection* connection, sbyte* id)
    {
        Open(connection).Send('S', Native.TextBytes(id), new byte[0]);
    }

    public static void UCPPConnection_Unsubscribe(UCPPConnection* connection, sbyte* id)
    {
        Open(connection).Send('U', Native.TextBytes(id), new byte[0]);
    }

    public static void UCPPConnection_CallFunctionId(UCPPConnection* connection, sbyte* id, ParameterList* parameters)
    {
        Open(connection).Send('C', Native.TextBytes(id), Native.Encode(parameters));
    }

    /// <summary>UCPPConnection::SetWindowSize: kept; TCP does the reliable transmission.</summary>
    public static bool UCPPConnection_SetWindowSize(UCPPConnection* connection, uint size)
    {
        connection->WindowSize = size;
        return true;
    }

    /// <summary>UCPPConnection::Disconnect: closes the link; the client or server hears kDisconnected.</summary>
    public static void UCPPConnection_Disconnect(UCPPConnection* connection)
    {
        (Handles.Get(connection->Link) as UcppLink)?.Close();
        connection->Link = 0;
    }

    /// <summary>UCPPConnection::GetPeerPort: 0 while not connected.</summary>
    public static ushort UCPPConnection_GetPeerPort(UCPPConnection* connection)
    {
        UcppLink link = Handles.Get(connection->Link) as UcppLink;
        return link != null ? link.PeerPort : (ushort)0;
    }

    /// <summary>UCPPConnection::SetServer: the server receives this link's subscriptions, calls and status.</summary>
    public static void UCPPConnection_SetServer(UCPPConnection* connection, IUCPPServer* server)
    {
        UcppLink link = Open(connection);
        link.Server = (UCPPServer*)server;
        UcppServerCore.Of(link.Server).Add(link);
    }

    /// <summary>UCPPConnection::SetSendMode: false for an unknown mode or one that mixes with the receive mode.</summary>
    public static bool UCPPConnection_SetSendMode(UCPPConnection* connection, EConnMode mode)
    {
        if (!Fits(mode, connection->ReceiveMode))
        {
            return false;
        }
        connection->SendMode = mode;
        return true;
    }

    /// <summary>UCPPConnection::SetReceiveMode: false for an unknown mode or one that mixes with the send mode.</summary>
    public static bool UCPPConnection_SetReceiveMode(UCPPConnection* connection, EConnMode mode)
    {
        if (!Fits(mode, connection->SendMode))
        {
            return false;
        }
        connection->ReceiveMode = mode;
        return true;
    }

    /// <summary>UCPPConnection::UpdateStatus: tells the peer this side's status.</summary>
    public static void UCPPConnection_UpdateStatus(UCPPConnection* connection, EConnStatus status)
    {
        Open(connection).Send('K', new byte[0], new[] { (byte)status });
    }

    /// <summary>UCPPConnection::Start: an accepted connection starts receiving.</summary>
    public static void UCPPConnection_Start(UCPPConnection* connection)
    {
        Open(connection).Start();
    }

    /// <summary>UCPPClient(): no callbacks yet.</summary>
    public static UCPPClient* UCPPClient_ctor(UCPPClient* client)
    {
        client->State = 0;
        client->ConnStatus.Callback = 0;
        return client;
    }

    /// <summary>Binds the client's state callback (id, value).</summary>
    public static void UCPPClient_SetStateHandler(UCPPClient* client, Delegate handler)
    {
        client->State = Handles.AddCallback(handler);
    }

    /// <summary>UCPPServer(): a server with no callbacks and no connections.</summary>
    public static UCPPServer* UCPPServer_ctor(UCPPServer* server)
    {
        server->Interface.Server = Handles.Add(new UcppServerCore());
        server->Subscribe.Callback = 0;
        server->Unsubscribe.Callback = 0;
        server->Call.Callback = 0;
        server->ConnStatus.Callback = 0;
        return server;
    }

    public static void SubscribeSlot_SetHandler(SubscribeSlot* slot, Delegate handler)
    {
        slot->Callback = Handles.AddCallback(handler);
    }

    public static void UnsubscribeSlot_SetHandler(UnsubscribeSlot* slot, Delegate handler)
    {
        slot->Callback = Handles.AddCallback(handler);
    }

    public static void CallSlot_SetHandler(CallSlot* slot, Delegate handler)
    {
        slot->Callback = Handles.AddCallback(handler);
    }

    public static void ConnStatusSlot_SetHandler(ConnStatusSlot* slot, Delegate handler)
    {
        slot->Callback = Handles.AddCallback(handler);
    }

    /// <summary>Sends a state value to every connection of the server with a subscription that covers the id.</summary>
    public static void UCPPServer_UpdateState(UCPPServer* server, sbyte* id, ParameterValue* value)
    {
        byte[] idBytes = Native.TextBytes(id);
        byte[] body = Native.Encode(value);
        foreach (UcppLink link in UcppServerCore.Of(server).Links())
        {
            if (link.IsSubscribed(idBytes))
            {
                link.Send('V', idBytes, body);
            }
        }
    }

    /// <summary>Binds the connector's callback, which receives each accepted connection.</summary>
    public static void UCPPConnector_SetConnectionHandler(UCPPConnector* connector, Delegate handler)
    {
        connector->Connection = Handles.AddCallback(handler);
    }

    /// <summary>UCPPListener::Start: listens on 127.0.0.1 and writes the port it got back.</summary>
    public static void UCPPListener_Start(UCPPListener* listener)
    {
        TcpListener tcp = new TcpListener(IPAddress.Loopback, listener->Port);
        tcp.Start();
        listener->Port = (ushort)((IPEndPoint)tcp.LocalEndpoint).Port;
        listener->Listener = Handles.Add(tcp);
        IntPtr connector = (IntPtr)listener->Connector;
        new Thread(() => Accept(tcp, connector)) { IsBackground = true, Name = "UCPP listener" }.Start();
    }

    public static void UCPPListener_Stop(UCPPListener* listener)
    {
        (Handles.Get(listener->Listener) as TcpListener)?.Stop();
        Handles.Free(listener->Listener);
        listener->Listener = 0;
    }

    private static void Accept(TcpListener tcp, IntPtr connectorAddress)
    {
        UCPPConnector* connector = (UCPPConnector*)connectorAddress;
        while (true)
        {
            TcpClient accepted;
            try
            {
                accepted = tcp.AcceptTcpClient();
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                return;
            }
            UCPPConnection* connection = UCPPConnection_ctor((UCPPConnection*)Native.Alloc(sizeof(UCPPConnection)), ETransport.kStream);
            connection->Link = new UcppLink(accepted).Handle;
            IntPtr code = Handles.Code(connector->Connection);
            if (code != IntPtr.Zero)
            {
                ((delegate* unmanaged[Stdcall]<UCPPConnection*, void>)code)(connection);
            }
        }
    }

    /// <summary>The open link of a connection.</summary>
    private static UcppLink Open(UCPPConnection* connection)
    {
        UcppLink link = Handles.Get(connection->Link) as UcppLink;
        if (link == null)
        {
            throw new InvalidOperationException("The UCPP connection is not connected.");
        }
        return link;
    }

    /// <summary>A known mode that is DontCare, or equal to the other direction's mode unless that is DontCare.</summary>
    private static bool Fits(EConnMode mode, EConnMode other)
    {
        bool known = mode == EConnMode.kConnModeReliable || mode == EConnMode.kConnModeRealtime || mode == EConnMode.kConnModeDontCare;
        return known && (mode == EConnMode.kConnModeDontCare || other == EConnMode.kConnModeDontCare || mode == other);
    }
}
