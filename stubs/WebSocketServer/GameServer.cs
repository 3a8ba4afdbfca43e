// Stand-in for the game's web-socket server: listens on 127.0.0.1 (on a free port, or the one it is given) and answers the game's requests in the
// frames of 004_Facebook/src/WSMessage.cs. A request is a header frame (its first byte the method id), a count frame
// and that many argument frames. A reply is OK ([2]), Error ([1] and one text frame) or Multipart ([3], [count] and
// that many frames). Methods: 1 save upload (user id, serializer version, type name, save bytes, time stamp), kept
// per user; 2 delete user id; 3 check game-center id (Multipart: [NoMatch = 0], or [Match = 1] and the stored save);
// 0x64 a settings version file (text) and 0x65 a settings file (bytes), read from the folder it is given.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public sealed class StoredSave
    {
        public string UserID;
        public byte SerializerVersion;
        public string TypeName;
        public byte[] Data;
        public string TimeStamp;
    }

    public sealed class GameServer : IDisposable
    {
        public const byte ClassBackup = 1, DeleteUserID = 2, CheckGCID = 3, ReadUTF8Data = 0x64, ReadBinaryData = 0x65;
        const byte Error = 1, OK = 2, Multipart = 3, NoMatch = 0, Match = 1;

        readonly TcpListener listener;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly string settingsFolder;

        /// <summary>Saves by user id.</summary>
        public readonly ConcurrentDictionary<string, StoredSave> Saves = new ConcurrentDictionary<string, StoredSave>();

        /// <summary>Every request answered, in order: its method id and its arguments.</summary>
        public readonly ConcurrentQueue<KeyValuePair<byte, byte[][]>> Requests = new ConcurrentQueue<KeyValuePair<byte, byte[][]>>();

        /// <summary>Listens on the given port, or on a free one when it is 0.</summary>
        public GameServer(string settingsFolder = null, int port = 0)
        {
            this.settingsFolder = settingsFolder;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public int Port { get; private set; }

        /// <summary>The address without its port, as the game's settings entry holds it.</summary>
        public string Host { get { return "ws://127.0.0.1"; } }

        public string Url { get { return Host + ":" + Port; } }

        public void Dispose()
        {
            cancel.Cancel();
            listener.Stop();
        }

        async Task AcceptLoop()
        {
            while (!cancel.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(cancel.Token); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    if (!await Handshake(stream)) return;
                    using (WebSocket socket = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30)))
                    {
                        while (socket.State == WebSocketState.Open)
                        {
                            byte[] header = await Receive(socket);
                            if (header == null) return;
                            byte[] count = await Receive(socket);
                            if (count == null) return;
                            byte[][] args = new byte[count.Length > 0 ? count[0] : 0][];
                            for (int i = 0; i < args.Length; i++)
                                if ((args[i] = await Receive(socket)) == null) return;
                            Requests.Enqueue(new KeyValuePair<byte, byte[][]>(header.Length > 0 ? header[0] : (byte)0, args));
                            foreach (KeyValuePair<byte[], bool> frame in Answer(header.Length > 0 ? header[0] : (byte)0, args))
                                await socket.SendAsync(frame.Key, frame.Value ? WebSocketMessageType.Text : WebSocketMessageType.Binary, true, cancel.Token);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Reads the HTTP upgrade request and answers it with 101 Switching Protocols.</summary>
        static async Task<bool> Handshake(NetworkStream stream)
        {
            List<byte> request = new List<byte>();
            byte[] one = new byte[1];
            while (request.Count < 16384)
            {
                if (await stream.ReadAsync(one, 0, 1) == 0) return false;
                request.Add(one[0]);
                int n = request.Count;
                if (n >= 4 && request[n - 4] == '\r' && request[n - 3] == '\n' && request[n - 2] == '\r' && request[n - 1] == '\n') break;
            }
            string key = null;
            foreach (string line in Encoding.ASCII.GetString(request.ToArray()).Split("\r\n"))
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
            if (key == null) return false;
            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            await stream.WriteAsync(response, 0, response.Length);
            return true;
        }

        /// <summary>One whole message, or null when the client closes.</summary>
        async Task<byte[]> Receive(WebSocket socket)
        {
            MemoryStream message = new MemoryStream();
            byte[] buffer = new byte[16384];
            while (true)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), cancel.Token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                    return null;
                }
                message.Write(buffer, 0, result.Count);
                if (result.EndOfMessage) return message.ToArray();
            }
        }

        /// <summary>The reply frames, each with whether it is sent as text.</summary>
        List<KeyValuePair<byte[], bool>> Answer(byte method, byte[][] args)
        {
            switch (method)
            {
                case ClassBackup:
                    if (args.Length < 5) return Fail("save upload needs 5 arguments");
                    string user = Text(args[0]);
                    Saves[user] = new StoredSave { UserID = user, SerializerVersion = args[1].Length > 0 ? args[1][0] : (byte)0, TypeName = Text(args[2]), Data = args[3], TimeStamp = Text(args[4]) };
                    return Reply(OK);
                case DeleteUserID:
                    if (args.Length < 1) return Fail("delete needs a user id");
                    StoredSave removed;
                    Saves.TryRemove(Text(args[0]), out removed);
                    return Reply(OK);
                case CheckGCID:
                    if (args.Length < 1) return Fail("check needs a user id");
                    StoredSave save;
                    if (!Saves.TryGetValue(Text(args[0]), out save))
                        return Reply(Multipart, new byte[] { 1 }, new byte[] { NoMatch });
                    return Reply(Multipart, new byte[] { 2 }, new byte[] { Match }, save.Data);
                case ReadUTF8Data:
                case ReadBinaryData:
                    string path = settingsFolder == null || args.Length < 1 ? null : Path.Combine(settingsFolder, Path.GetFileName(Text(args[0])));
                    if (path == null || !File.Exists(path)) return Fail("no such file");
                    List<KeyValuePair<byte[], bool>> frames = Reply(Multipart, new byte[] { 1 });
                    frames.Add(new KeyValuePair<byte[], bool>(File.ReadAllBytes(path), method == ReadUTF8Data));
                    return frames;
            }
            return Fail("unknown method " + method);
        }

        static List<KeyValuePair<byte[], bool>> Reply(byte code, params byte[][] frames)
        {
            List<KeyValuePair<byte[], bool>> reply = new List<KeyValuePair<byte[], bool>> { new KeyValuePair<byte[], bool>(new byte[] { code }, false) };
            foreach (byte[] frame in frames)
                reply.Add(new KeyValuePair<byte[], bool>(frame, false));
            return reply;
        }

        static List<KeyValuePair<byte[], bool>> Fail(string message)
        {
            List<KeyValuePair<byte[], bool>> reply = Reply(Error);
            reply.Add(new KeyValuePair<byte[], bool>(Encoding.UTF8.GetBytes(message), true));
            return reply;
        }

        static string Text(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
