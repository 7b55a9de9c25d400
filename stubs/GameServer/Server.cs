// Stand-in for the game's server: TCP frames in SocketImpl's format and an HTTP proxy responder, both on loopback.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MELVANIA.Net;

namespace GameServer
{
    /// <summary>
    /// Listens for the game on 127.0.0.1: frames on Port (int32 length of what follows, int16 type, int32 command id, body,
    /// big-endian) and HTTP proxy requests on HttpPort. It has no game logic: whoever drives it sends the answers.
    /// </summary>
    public class Server
    {
        /// <summary>The frame port; with 0 given, the port picked by Start.</summary>
        public int Port { get; private set; }

        /// <summary>The HTTP proxy port; with 0 given, the port picked by Start.</summary>
        public int HttpPort { get; private set; }

        /// <summary>Each frame received, heartbeats included, on the connection's thread.</summary>
        public event Action<Frame> Received;

        /// <summary>Connections, closed connections and HTTP requests, one line each.</summary>
        public event Action<string> Log;

        private TcpListener gameListener;
        private TcpListener httpListener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly List<Frame> frames = new List<Frame>();
        private readonly Dictionary<string, string> bodies = new Dictionary<string, string>();

        public Server(int port, int httpPort)
        {
            Port = port;
            HttpPort = httpPort;
        }

        public void Start()
        {
            gameListener = new TcpListener(IPAddress.Loopback, Port);
            gameListener.Start();
            Port = ((IPEndPoint)gameListener.LocalEndpoint).Port;
            httpListener = new TcpListener(IPAddress.Loopback, HttpPort);
            httpListener.Start();
            HttpPort = ((IPEndPoint)httpListener.LocalEndpoint).Port;
            Run(AcceptGame);
            Run(AcceptHttp);
        }

        public void Stop()
        {
            gameListener.Stop();
            httpListener.Stop();
            Disconnect();
        }

        /// <summary>Closes every game connection; the listener stays open, so the game can reconnect.</summary>
        public void Disconnect()
        {
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        /// <summary>
        /// Sends one frame to every connected client; the body is the fields written one after another by ByteBuffer
        /// (short, int, long, float, double, string). Returns how many clients it went to.
        /// </summary>
        public int Send(short type, int cmd, params object[] fields)
        {
            ByteBuffer body = ByteBuffer.AllocateObjects(fields);
            ByteBuffer all = ByteBuffer.Allocate(4 + 2 + 4 + body.Length);
            all.WriteInt(2 + 4 + body.Length);
            all.WriteShort(type);
            all.WriteInt(cmd);
            if (body.Length > 0)
            {
                all.WriteBytes(body.Buffer);
            }
            byte[] bytes = all.Buffer;
            lock (clients)
            {
                foreach (TcpClient client in clients.ToArray())
                {
                    try
                    {
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                    catch (Exception)
                    {
                        client.Close();
                        clients.Remove(client);
                    }
                }
                return clients.Count;
            }
        }

        /// <summary>
        /// Takes the first frame with that command id received and not yet taken, waiting for it up to timeoutMs
        /// (-1: no limit). Null when none came in time.
        /// </summary>
        public Frame WaitFor(int cmd, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (frames)
            {
                while (true)
                {
                    Frame frame = frames.Find(f => f.Cmd == cmd);
                    if (frame != null)
                    {
                        frames.Remove(frame);
                        return frame;
                    }
                    if (timeoutMs < 0)
                    {
                        Monitor.Wait(frames);
                    }
                    else
                    {
                        int left = timeoutMs - (int)watch.ElapsedMilliseconds;
                        if (left <= 0)
                        {
                            return null;
                        }
                        Monitor.Wait(frames, left);
                    }
                }
            }
        }

        /// <summary>Forgets the frames received and not yet taken.</summary>
        public void ClearFrames()
        {
            lock (frames)
            {
                frames.Clear();
            }
        }

        /// <summary>The body answered to a GET of that path ("/player/info" or "/player/info?accountId=1").</summary>
        public void SetHttp(string path, string body)
        {
            lock (bodies)
            {
                bodies[path] = body;
            }
        }

        private void Run(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Say(string line)
        {
            Action<string> log = Log;
            if (log != null)
            {
                log(line);
            }
        }

        private void AcceptGame()
        {
            try
            {
                while (true)
                {
                    TcpClient client = gameListener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    Say("connected " + client.Client.RemoteEndPoint);
                    Run(() => ReadGame(client));
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        private void ReadGame(TcpClient client)
        {
            string name = client.Client.RemoteEndPoint.ToString();
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    byte[] lengthBytes = ReadFully(stream, 4);
                    if (lengthBytes == null)
                    {
                        break;
                    }
                    ByteBuffer lengthBuffer = ByteBuffer.Allocate(4);
                    lengthBuffer.WriteBytes(lengthBytes);
                    int totalLen = lengthBuffer.ReadInt();
                    byte[] rest = ReadFully(stream, totalLen);
                    if (rest == null)
                    {
                        break;
                    }
                    ByteBuffer head = ByteBuffer.Allocate(totalLen);
                    head.WriteBytes(rest);
                    short type = head.ReadShort();
                    int cmd = head.ReadInt();
                    byte[] body = new byte[totalLen - 6];
                    Array.Copy(rest, 6, body, 0, body.Length);
                    Frame frame = new Frame(type, cmd, body);
                    Action<Frame> received = Received;
                    if (received != null)
                    {
                        received(frame);
                    }
                    lock (frames)
                    {
                        frames.Add(frame);
                        Monitor.PulseAll(frames);
                    }
                }
            }
            catch (Exception)
            {
                // the connection went away
            }
            lock (clients)
            {
                clients.Remove(client);
            }
            client.Close();
            Say("closed " + name);
        }

        /// <summary>Exactly count bytes, or null when the connection ends first.</summary>
        private static byte[] ReadFully(Stream stream, int count)
        {
            byte[] bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(bytes, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return bytes;
        }

        private void AcceptHttp()
        {
            try
            {
                while (true)
                {
                    TcpClient client = httpListener.AcceptTcpClient();
                    Run(() => AnswerHttp(client));
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        /// <summary>
        /// One request, one answer, then the connection closes. A proxy request names the whole URL
        /// ("GET http://host/path?query HTTP/1.1"); the host is ignored.
        /// </summary>
        private void AnswerHttp(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    if (requestLine == null)
                    {
                        return;
                    }
                    string header;
                    do
                    {
                        header = reader.ReadLine();
                    } while (!string.IsNullOrEmpty(header));

                    string[] parts = requestLine.Split(' ');
                    string path = parts.Length > 1 ? parts[1] : "/";
                    int scheme = path.IndexOf("://");
                    if (scheme >= 0)
                    {
                        int slash = path.IndexOf('/', scheme + 3);
                        path = slash < 0 ? "/" : path.Substring(slash);
                    }
                    int query = path.IndexOf('?');
                    string pathAlone = query < 0 ? path : path.Substring(0, query);

                    string body;
                    bool found;
                    lock (bodies)
                    {
                        found = bodies.TryGetValue(path, out body) || bodies.TryGetValue(pathAlone, out body);
                    }
                    byte[] content = Encoding.UTF8.GetBytes(found ? body : "Not Found");
                    string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\n"
                        + "Content-Type: text/plain; charset=utf-8\r\n"
                        + "Content-Length: " + content.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(content, 0, content.Length);
                    Say("http " + requestLine + " -> " + (found ? 200 : 404));
                }
            }
            catch (Exception)
            {
                // the client went away
            }
        }
    }
}
