// Stand-in for the native UCPP library: one open connection over TCP, and the responder side's list of them.
// Frame: [kind byte][u16 id length][id bytes][u32 body length][body], little-endian. Kinds: 'S' subscribe,
// 'U' unsubscribe, 'V' state value (body: binary value), 'C' function call (body: binary list),
// 'K' connection status (body: one byte, EConnStatus). A subscribed id may carry ranges (see Covers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs.Ucpp
{
    internal sealed unsafe class UcppLink
    {
        private static readonly Regex Range = new Regex(@"\[[^\]:]+:(\d{1,9})-(\d{1,9})\]");
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private readonly object statusLock = new object();
        private readonly HashSet<string> subscriptions = new HashSet<string>();
        private EConnStatus reported = EConnStatus.kDisconnected;
        private int closed;

        public readonly int Handle;
        public readonly ushort PeerPort;
        /// <summary>Set on the controller side: receives state values and the status.</summary>
        public UCPPClient* Client;
        /// <summary>Set on the responder side: receives subscriptions, calls and the status.</summary>
        public UCPPServer* Server;

        public UcppLink(TcpClient tcp)
        {
            this.tcp = tcp;
            stream = tcp.GetStream();
            PeerPort = (ushort)((IPEndPoint)tcp.Client.RemoteEndPoint).Port;
            Handle = Handles.Add(this);
        }

        public void Start()
        {
            new Thread(Read) { IsBackground = true, Name = "UCPP link" }.Start();
        }

        public bool IsSubscribed(byte[] id)
        {
            lock (subscriptions)
            {
                string text = Encoding.UTF8.GetString(id);
                return subscriptions.Any(subscribed => Covers(subscribed, text));
            }
        }

        /// <summary>
        /// Whether a subscribed id covers an id: the same id, or one where each "[name:a-b]" part of the subscribed
        /// id stands for a number from a to b ("ME[me:0-4].KEY[key:1-6].ROTATION" covers "ME2.KEY3.ROTATION").
        /// </summary>
        public static bool Covers(string subscribed, string id)
        {
            MatchCollection ranges = Range.Matches(subscribed);
            string pattern = "^";
            int at = 0;
            foreach (Match range in ranges)
            {
                pattern += Regex.Escape(subscribed.Substring(at, range.Index - at)) + @"(\d{1,9})";
                at = range.Index + range.Length;
            }
            Match match = Regex.Match(id, pattern + Regex.Escape(subscribed.Substring(at)) + @"\z");
            for (int i = 0; match.Success && i < ranges.Count; i++)
            {
                int number = int.Parse(match.Groups[i + 1].Value);
                if (number < int.Parse(ranges[i].Groups[1].Value) || number > int.Parse(ranges[i].Groups[2].Value))
                {
                    return false;
                }
            }
            return match.Success;
        }

        /// <summary>Sends one frame; a link whose peer is gone is closed.</summary>
        public void Send(char kind, byte[] id, byte[] body)
        {
            byte[] frame = new byte[7 + id.Length + body.Length];
            frame[0] = (byte)kind;
            BitConverter.GetBytes((ushort)id.Length).CopyTo(frame, 1);
            id.CopyTo(frame, 3);
            BitConverter.GetBytes(body.Length).CopyTo(frame, 3 + id.Length);
            body.CopyTo(frame, 7 + id.Length);
            try
            {
                lock (sendLock)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException)
            {
                Close();
            }
            catch (ObjectDisposedException)
            {
                // closed meanwhile
            }
        }

        /// <summary>Closes the socket once and reports the disconnection.</summary>
        public void Close()
        {
            if (Interlocked.Exchange(ref closed, 1) != 0)
            {
                return;
            }
            tcp.Close();
            Handles.Free(Handle);
            if (Server != null)
            {
                UcppServerCore.Of(Server).Remove(this);
            }
            Report(EConnStatus.kDisconnected);
        }

        private void Read()
        {
            try
            {
                BinaryReader reader = new BinaryReader(stream);
                while (true)
                {
                    char kind = (char)reader.ReadByte();
                    int idLength = reader.ReadUInt16();
                    byte[] id = reader.ReadBytes(idLength);
                    int bodyLength = id.Length == idLength ? reader.ReadInt32() : -1;
                    byte[] body = bodyLength >= 0 ? reader.ReadBytes(bodyLength) : null;
                    if (body == null || body.Length != bodyLength)
                    {
                        break;
                    }
                    Dispatch(kind, id, body);
                }
            }
            catch (IOException)
            {
                // the peer closed the connection
            }
            catch (ObjectDisposedException)
            {
                // closed on this side
            }
            Close();
        }

        private void Dispatch(char kind, byte[] id, byte[] body)
        {
            byte[] idText = new byte[id.Length + 1];
            id.CopyTo(idText, 0);
            fixed (byte* idPointer = idText)
            fixed (byte* data = body)
            {
                sbyte* text = (sbyte*)idPointer;
                switch (kind)
                {
                    case 'K':
                        if (body.Length == 1)
                        {
                            Report((EConnStatus)body[0]);
                        }
                        break;
                    case 'V':
                        IntPtr state = Client != null ? Handles.Code(Client->State) : IntPtr.Zero;
                        if (state != IntPtr.Zero)
                        {
                            // The receiver keeps the value.
                            ParameterValue* value = Native.NewValue();
                            if (Native.Decode(value, data, body.Length) > 0)
                            {
                                ((delegate* unmanaged[Stdcall]<sbyte*, ParameterValue*, void>)state)(text, value);
                            }
                        }
                        break;
                    case 'S':
                    case 'U':
                        lock (subscriptions)
                        {
                            if (kind == 'S')
                            {
                                subscriptions.Add(Encoding.UTF8.GetString(id));
                            }
                            else
                            {
                                subscriptions.Remove(Encoding.UTF8.GetString(id));
                            }
                        }
                        IntPtr subscription = Server == null ? IntPtr.Zero
                            : Handles.Code(kind == 'S' ? Server->Subscribe.Callback : Server->Unsubscribe.Callback);
                        if (subscription != IntPtr.Zero)
                        {
                            ((delegate* unmanaged[Stdcall]<sbyte*, void>)subscription)(text);
                        }
                        break;
                    case 'C':
                        IntPtr call = Server != null ? Handles.Code(Server->Call.Callback) : IntPtr.Zero;
                        if (call != IntPtr.Zero)
                        {
                            // The receiver keeps the list.
                            ParameterList* list = Module1.ParameterList_ctor((ParameterList*)Native.Alloc(sizeof(ParameterList)));
                            if (body.Length == 0 || Native.Decode(list, data, body.Length) > 0)
                            {
                                ((delegate* unmanaged[Stdcall]<sbyte*, ParameterList*, void>)call)(text, list);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>Passes a change of status to the client or the server of this link.</summary>
        private void Report(EConnStatus status)
        {
            lock (statusLock)
            {
                if (status == reported)
                {
                    return;
                }
                reported = status;
            }
            IntPtr code = Client != null ? Handles.Code(Client->ConnStatus.Callback)
                : Server != null ? Handles.Code(Server->ConnStatus.Callback) : IntPtr.Zero;
            if (code != IntPtr.Zero)
            {
                ((delegate* unmanaged[Stdcall]<EConnStatus, void>)code)(status);
            }
        }
    }

    /// <summary>The responder side of a UCPPServer: its open links, to send state values to their subscribers.</summary>
    internal sealed unsafe class UcppServerCore
    {
        private readonly List<UcppLink> links = new List<UcppLink>();

        public static UcppServerCore Of(UCPPServer* server)
        {
            return (UcppServerCore)Handles.Get(server->Interface.Server);
        }

        public void Add(UcppLink link)
        {
            lock (links)
            {
                links.Add(link);
            }
        }

        public void Remove(UcppLink link)
        {
            lock (links)
            {
                links.Remove(link);
            }
        }

        public List<UcppLink> Links()
        {
            lock (links)
            {
                return new List<UcppLink>(links);
            }
        }
    }
}
