// Stand-in for the native UCPP library (the control-panel link) that Devices.UcppDotNet wraps: its native types.
// They live in the global namespace, as the wrapper names them (global::ParameterValue, ...), and are plain
// unmanaged structs in memory from Module1.@new. A callback slot holds a handle of Stubs.Ucpp.Callbacks;
// UCPPConnection, IUCPPServer and UCPPListener hold a handle of the managed object that does their work.
using System.Runtime.InteropServices;

/// <summary>EConnMode: the character codes of EConnModeDotNet.</summary>
public enum EConnMode : int
{
    kConnModeRealtime = 'T',
    kConnModeReliable = 'R',
    kConnModeDontCare = 'D',
}

/// <summary>EConnStatus: the values of EConnStatusDotNet.</summary>
public enum EConnStatus : int
{
    kConnected = 0,
    kDisconnected = 1,
}

/// <summary>ETransport: the values of ETransportDotNet.</summary>
public enum ETransport : int
{
    kDatagram = 0,
    kStream = 1,
}

/// <summary>One typed value; Type is 'N' (invalid), 'F', 'B', 'I' or 'S'. Fits the wrapper's 44 bytes.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ParameterValue
{
    public sbyte Type;
    public int Int;
    public float Float;
    public bool Boolean;
    /// <summary>Own copy of the text of an 'S' value, NUL-terminated.</summary>
    public sbyte* Text;
}

/// <summary>One named value of a parameter list; the list owns the name and the value.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ParameterListEntry
{
    public sbyte* Name;
    public ParameterValue* Value;
}

/// <summary>An ordered list of named values. Fits the wrapper's 16 bytes.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ParameterList
{
    public int Count;
    public int Capacity;
    public ParameterListEntry* Entries;
}

/// <summary>Callback slot: controller subscribed to a responder.</summary>
public struct SubscribeSlot { public int Callback; }

/// <summary>Callback slot: controller unsubscribed.</summary>
public struct UnsubscribeSlot { public int Callback; }

/// <summary>Callback slot: controller called a responder function.</summary>
public struct CallSlot { public int Callback; }

/// <summary>Callback slot: connection status changed.</summary>
public struct ConnStatusSlot { public int Callback; }

/// <summary>The interface part of a server that a connection hands requests to.</summary>
public struct IUCPPServer { public int Server; }

/// <summary>Responder side: 20 bytes, callback slots at 4, 8, 12 and 16 as the wrapper writes them.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct UCPPServer
{
    public IUCPPServer Interface;
    public SubscribeSlot Subscribe;
    public UnsubscribeSlot Unsubscribe;
    public CallSlot Call;
    public ConnStatusSlot ConnStatus;
}

/// <summary>Controller side: receives state values and the connection status.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct UCPPClient
{
    public int State;
    public ConnStatusSlot ConnStatus;
}

/// <summary>One connection; Link is the handle of its open link, 0 while not connected.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct UCPPConnection
{
    public int Link;
    public ETransport Transport;
    public EConnMode SendMode;
    public EConnMode ReceiveMode;
    public uint WindowSize;
}

/// <summary>Hands each accepted connection to its callback.</summary>
public struct UCPPConnector { public int Connection; }

/// <summary>Listens on 127.0.0.1:Port (0: a free port, written back by Start) for connections.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct UCPPListener
{
    public ushort Port;
    public int Listener;
    public UCPPConnector* Connector;
}
