// Stand-in for the hardware control panel, the UCPP peer of the panel links: it keeps the panel's state
// values, answers a subscription with the value it has and sends every later change to the subscribers,
// reports its connection status to each controller that connects, and records the function calls it
// receives. No panel logic. It is a responder on the UCPP library stand-in (stubs/Ucpp) and listens on
// 127.0.0.1. A subscription with ranges ("ME[me:0-4].KEY[key:1-6].ROTATION") gets every value it covers.
// Runs in-process for tests (port 0: a free port), and as `Stubs.exe panel <port> [file]`, printing a line
// for each function call it receives ("call <id> <name>=<value> ..."). The file's lines are
//   <id> <type> <text>
// one initial state value each, type int, float, bool or string (the text of a string is the rest of the
// line, and may be empty); # starts a comment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
            server = Module1.UCPPServer_ctor((UCPPServer*)Module1.@new((uint)sizeof(UCPPServer)));
            Module1.SubscribeSlot_SetHandler(&server->Subscribe, new SubscribeHandler(OnSubscribe));
            Module1.CallSlot_SetHandler(&server->Call, new CallHandler(OnCall));

            UCPPConnector* connector = (UCPPConnector*)Module1.@new((uint)sizeof(UCPPConnector));
            Module1.UCPPConnector_SetConnectionHandler(connector, new ConnectionHandler(OnConnection));
            listener = (UCPPListener*)Module1.@new((uint)sizeof(UCPPListener));
            listener->Port = port;
            listener->Listener = 0;
            listener->Connector = connector;
        }

        /// <summary>Where a line is printed for each function call received (Run: standard output); null: nowhere.</summary>
        public TextWriter Out { get; set; }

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
            Module1.UCPPListener_Start(listener);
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
                    Module1.UCPPConnection_Disconnect((UCPPConnection*)connection);
                }
            }
        }

        /// <summary>Reads a file of initial state values (format at the top of this file).</summary>
        public void Load(string file)
        {
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                string text = parts.Length > 2 ? parts[2] : "";
                switch (parts.Length > 1 ? parts[1] : "")
                {
                    case "int":
                        SetState(parts[0], int.Parse(text, CultureInfo.InvariantCulture));
                        break;
                    case "float":
                        SetState(parts[0], float.Parse(text, CultureInfo.InvariantCulture));
                        break;
                    case "bool":
                        SetState(parts[0], bool.Parse(text));
                        break;
                    case "string":
                        SetState(parts[0], text);
                        break;
                    default:
                        throw new FormatException("unknown line in " + file + ": " + line);
                }
            }
        }

        /// <summary>Stubs.exe panel &lt;port&gt; [file]: runs until the process is ended.</summary>
        public static int Run(string[] args)
        {
            ushort port;
            if (args.Length < 2 || args.Length > 3 || !ushort.TryParse(args[1], out port))
            {
                Console.Error.WriteLine("usage: Stubs.exe panel <port> [initial-states-file]");
                return 2;
            }
            ControlPanel panel = new ControlPanel(port) { Out = Console.Out };
            if (args.Length > 2)
            {
                panel.Load(args[2]);
            }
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
            Module1.UCPPConnection_SetServer(connection, (IUCPPServer*)server);
            Module1.UCPPConnection_Start(connection);
            Module1.UCPPConnection_UpdateStatus(connection, EConnStatus.kConnected);
        }

        private void OnSubscribe(string id)
        {
            lock (state)
            {
                foreach (KeyValuePair<string, object> covered in state.Where(s => UcppLink.Covers(id, s.Key)).ToList())
                {
                    SendState(covered.Key, covered.Value);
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
            Out?.WriteLine(string.Join(" ", new[] { "call", id }.Concat(named.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }

        private void SendState(string sid, object value)
        {
            ParameterValue* native = Module1.ParameterValue_ctor((ParameterValue*)Module1.@new((uint)sizeof(ParameterValue)));
            if (value is int)
            {
                Module1.ParameterValue_ctor(native, (int)value);
            }
            else if (value is float)
            {
                Module1.ParameterValue_ctor(native, (float)value);
            }
            else if (value is bool)
            {
                Module1.ParameterValue_ctor(native, (bool)value);
            }
            else if (value is string)
            {
                IntPtr text = Marshal.StringToHGlobalAnsi((string)value);
                Module1.ParameterValue_ctor(native, (sbyte*)text);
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
