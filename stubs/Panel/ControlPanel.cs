// Stand-in for the hardware control panel, the UCPP peer of the panel links: it keeps the panel's state
// values, answers a subscription with the value it has and sends every later change to the subscribers,
// reports its connection status to each controller that connects, and records the function calls it
// receives. No panel logic. It is a responder on the UCPP library stand-in (stubs/Ucpp) and listens on
// 127.0.0.1. Runs as `Stubs.exe panel <port>`, and in-process for tests (port 0: a free port).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Stubs.Ucpp;

namespace Stubs.Panel
{
    /// <summary>A function call the panel received: its id and its named parameters, in order.</summary>
    public sealed class PanelCall
    {
        public PanelCall(string id, IList<KeyValuePair<string, object>> parameters)
        {
            Id = id;
            Parameters = parameters;
        }

        public string Id { get; }

        public IList<KeyValuePair<string, object>> Parameters { get; }
    }

    public sealed unsafe class ControlPanel : IDisposable
    {
        private delegate void ConnectionHandler(UCPPConnection* connection);

        private delegate void SubscribeHandler(string id);

        private delegate void CallHandler(string id, ParameterList* parameters);

        private readonly Dictionary<string, object> state = new Dictionary<string, object>();
        private readonly List<PanelCall> calls = new List<PanelCall>();
        private readonly List<IntPtr> connections = new List<IntPtr>();
        private readonly UCPPServer* server;
        private readonly UCPPListener* listener;

        public ControlPanel(ushort port)
        {
            server = Module1.rk((UCPPServer*)Module1.@new((uint)sizeof(UCPPServer)));
            Module1.rp(&server->Subscribe, new SubscribeHandler(OnSubscribe));
            Module1.rx(&server->Call, new CallHandler(OnCall));

            UCPPConnector* connector = (UCPPConnector*)Module1.@new((uint)sizeof(UCPPConnector));
            Module1.UCPPConnector_SetConnectionHandler(connector, new ConnectionHandler(OnConnection));
            listener = (UCPPListener*)Module1.@new((uint)sizeof(UCPPListener));
            listener->Port = port;
            listener->Listener = 0;
            listener->Connector = connector;
        }

        /// <summary>The port it listens on (the one it got, after Start).</summary>
        public ushort Port => listener->Port;

        /// <summary>The function calls received so far, oldest first.</summary>
        public IList<PanelCall> Calls
        {
            get
            {
                lock (calls)
                {
                    return calls.ToArray();
                }
            }
        }

        public void Start()
        {
            Module1.ye(listener);
        }

        /// <summary>Keeps a state value (int, float, bool or string) and sends it to its subscribers.</summary>
        public void SetState(string sid, object value)
        {
            lock (state)
            {
                state[sid] = value;
                SendState(sid, value);
            }
        }

        public void Dispose()
        {
            Module1.UCPPListener_Stop(listener);
            lock (connections)
            {
                foreach (IntPtr connection in connections)
                {
                    Module1.xz((UCPPConnection*)connection);
                }
            }
        }

        /// <summary>Stubs.exe panel &lt;port&gt;: runs until the process is ended.</summary>
        public static int Run(string[] args)
        {
            ushort port;
            if (args.Length != 2 || !ushort.TryParse(args[1], out port))
            {
                Console.Error.WriteLine("usage: Stubs.exe panel <port>");
                return 2;
            }
            ControlPanel panel = new ControlPanel(port);
            panel.Start();
            Console.WriteLine("panel listening on 127.0.0.1:" + panel.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private void OnConnection(UCPPConnection* connection)
        {
            lock (connections)
            {
                connections.Add((IntPtr)connection);
            }
            Module1.xv(connection, (IUCPPServer*)server);
            Module1.xm(connection);
            Module1.xn(connection, EConnStatus.kConnected);
        }

        private void OnSubscribe(string id)
        {
            lock (state)
            {
                object value;
                if (state.TryGetValue(id, out value))
                {
                    SendState(id, value);
                }
            }
        }

        private void OnCall(string id, ParameterList* parameters)
        {
            List<KeyValuePair<string, object>> named = new List<KeyValuePair<string, object>>();
            for (int i = 0; i < parameters->Count; i++)
            {
                named.Add(new KeyValuePair<string, object>(Native.Text(parameters->Entries[i].Name), ValueOf(parameters->Entries[i].Value)));
            }
            Native.ClearList(parameters);
            Module1.delete(parameters);
            lock (calls)
            {
                calls.Add(new PanelCall(id, named));
            }
        }

        private void SendState(string sid, object value)
        {
            ParameterValue* native = Module1.xi((ParameterValue*)Module1.@new((uint)sizeof(ParameterValue)));
            if (value is int)
            {
                Module1.xi(native, (int)value);
            }
            else if (value is float)
            {
                Module1.xi(native, (float)value);
            }
            else if (value is bool)
            {
                Module1.xi(native, (bool)value);
            }
            else if (value is string)
            {
                IntPtr text = Marshal.StringToHGlobalAnsi((string)value);
                Module1.xi(native, (sbyte*)text);
                Marshal.FreeHGlobal(text);
            }
            IntPtr id = Marshal.StringToHGlobalAnsi(sid);
            Module1.UCPPServer_UpdateState(server, (sbyte*)id, native);
            Marshal.FreeHGlobal(id);
            Native.FreeValue(native);
        }

        private static object ValueOf(ParameterValue* value)
        {
            switch ((char)value->Type)
            {
                case 'I':
                    return value->Int;
                case 'F':
                    return value->Float;
                case 'B':
                    return value->Boolean;
                case 'S':
                    return Native.Text(value->Text);
                default:
                    return null;
            }
        }
    }
}
