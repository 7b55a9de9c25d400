/*
 * Keeps one TCP connection to the host and port given to Init, reconnecting after drops, and
 * passes received bytes to an ISocketPackage. Connect starts two background threads. DoConnect
 * opens the socket, signals receiveEvent, then blocks on connectEvent. Receive waits on
 * receiveEvent and reads until the stream closes or fails. Either thread, or Send, reports the
 * loss through StateChanged and calls ReConnect, which sets connectEvent so DoConnect pauses five
 * seconds and connects again. The threads share client, netStream and the isConnecting and
 * isInitiative flags, and Disconnect sets isInitiative so the loops stop and errors go unreported.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Net;

namespace MELVANIA.Net {
    ///<summary>
    /// socket连接类实现
    /// *实现断线重连
    /// *线程接收消息
    ///</summary>
    class SocketCore  {

        /// <summary>
        /// param carries the retry count for RETRY_CONNECT and is null for every other report.
        /// </summary>
        public delegate void SocketStateChangeHandler(SocketState state, int code, string message, object param);

        public delegate void LogHandler(string log);

        public event SocketStateChangeHandler OnSocketStateChangeHandler;

        public event LogHandler OnLogHandler;

        private const int STATE_CODE_SUC = 1;

        private const int STATE_CODE_ERROR = -1;
        ///<summary>
        /// 重连时间（毫秒）
        ///</summary>
        private const int RETRY_CONNECT_TIME = 5000;
        ///<summary>
        /// 连接超时时间（毫秒）
        ///</summary>
        private const int TIME_OUT = 10000;

        private TcpClient client;

        private NetworkStream netStream;

        private IPAddress[] address;

        private string host;

        private int port;

        private SocketState socketState;

        /// <summary>
        /// Counts attempts since the last ReConnect; each retry passes the incremented value, so
        /// the first retry reports 1.
        /// </summary>
        private int retryCount;

        /// <summary>
        /// True from the start of a connect attempt until it succeeds, and left true when an
        /// attempt fails; while it is set, Send and Receive do not report a new disconnect and
        /// ReConnect does nothing.
        /// </summary>
        private bool isConnecting;

        /// <summary>
        /// Set only by Disconnect; once it is true, the connect loop ends, exceptions are not
        /// reported and ReConnect returns at once.
        /// </summary>
        private bool isInitiative;


        private object readLock = new object();

        private object connectLock = new object();


        private Thread connectThread;

        private Thread receiveThread;

        private ISocketPackage socketPackage;

        private bool keepAlive = true;

        /// <summary>
        /// Set by ReConnect to wake DoConnect from its wait after a successful connect; being
        /// auto-reset, one Set releases one wait.
        /// </summary>
        private EventWaitHandle connectEvent = new AutoResetEvent(false);

        /// <summary>
        /// Set by DoConnect after each successful connect, so Receive starts reading from the new
        /// stream.
        /// </summary>
        private EventWaitHandle receiveEvent = new AutoResetEvent(false);

        ///<summary>
        /// 构造函数
        ///</summary>
        public SocketCore(ISocketPackage socketPackage) {
            this.socketPackage = socketPackage;
        }


        ///<summary>
        /// 初始化端口和IP信息
        ///</summary>
        public void Init(string host, int port) {
            this.host = host;
            this.port = port;
        }

        ///<summary>
        /// 连接网络
        ///</summary>
        public void Connect() {
            // Both flags are reset so Connect can be called again after Disconnect, and new
            // threads are created each time.
            isInitiative = false;
            keepAlive = true;
            this.connectThread = new Thread(DoConnect);
            this.connectThread.IsBackground = true;
            this.connectThread.Priority = System.Threading.ThreadPriority.Highest;
            this.connectThread.Start();
            this.receiveThread = new Thread(Receive);
            this.receiveThread.IsBackground = true;
            this.receiveThread.Priority = System.Threading.ThreadPriority.Highest;
            this.receiveThread.Start();
        }

        private void ReConnect(string where) {
            lock (connectLock) {
                if (isInitiative) {
                    return;
                }
                if (isConnecting) {
                    return;
                }
                isConnecting = true;
                retryCount = 0;
                connectEvent.Set();
            }
        }




        private void DoConnect() {
			bool isRetry = false;
            while (!isInitiative) {
                try {
                    isConnecting = true;
					StateChanged(SocketState.CONNECTING);
                    ClearSocket();
                    if (socketPackage != null) {
                        socketPackage.Clear();
                    }

					// No RETRY_CONNECT is reported on the very first attempt; isRetry becomes true
					// after the first pass of the loop.
					if (isRetry) {
						StateChanged (SocketState.RETRY_CONNECT, STATE_CODE_ERROR, string.Empty, ++retryCount);
					}

					address = Dns.GetHostAddresses (host);

					if (address[0].AddressFamily == AddressFamily.InterNetworkV6)
					{
						Log("ipv6");
						client = new TcpClient(AddressFamily.InterNetworkV6);
					} else {
						Log("ipv4");
						client = new TcpClient(AddressFamily.InterNetwork);
					}

                    client.Connect(address, port);
					//设置发送超时时间
					client.SendTimeout = 3000;
					netStream = client.GetStream();
					netStream.WriteTimeout = 3000;
                    isConnecting = false;
                    StateChanged(SocketState.CONNECTED);
                    // Receive is released only now, once netStream is set; this thread then waits
                    // until ReConnect sets connectEvent.
                    receiveEvent.Set();
                    connectEvent.WaitOne();
                } catch (Exception e) {
                    if (isInitiative) {
                        return;
                    }
                    if (e is SocketException) {
                        SocketException s = e as SocketException;
                        StateChanged(SocketState.ERROR, s.ErrorCode, s.Message + "\n" + s.StackTrace);
                    } else {
                        StateChanged(SocketState.ERROR, STATE_CODE_ERROR, e.Message + "\n" + e.StackTrace);
                    }
                }
                //单位为毫秒
                Thread.Sleep(RETRY_CONNECT_TIME);
				// The five-second pause above follows both a failed attempt and a ReConnect
				// wake-up, and every later pass reports RETRY_CONNECT.
				isRetry = true;
            }
        }

        ///<summary>
        /// 发送数据
        ///</summary>
        public void Send(object o) {
            try {
                // Sends only on a live connection; otherwise o is dropped and, unless a connect is
                // already under way, DISCONNECTED is reported and a reconnect is started.
                if (IsOnline(client) && netStream != null) {
                    byte[] b = socketPackage.Package(o);
                    netStream.Write(b, 0, b.Length);
                    netStream.Flush();
                } else {
                    if (isConnecting) {
                        return;
                    }
                    StateChanged(SocketState.DISCONNECTED);
                    ReConnect("offline or netstream is null");
                }
            } catch (Exception e) {
                if (isInitiative) {
                    return;
                }

                if (e is SocketException) {
                    SocketException s = e as SocketException;
                    StateChanged(SocketState.ERROR, s.ErrorCode, s.Message + "\n" + s.StackTrace);
                } else {
                    StateChanged(SocketState.ERROR, STATE_CODE_ERROR, e.Message + "\n" + e.StackTrace);
                }
                ReConnect("send exception");
            }
        }

        public void Receive() {

            receiveEvent.WaitOne();

            while (keepAlive) {
                try {
                    if (IsOnline(client) && netStream != null) {
                        lock (readLock) {
                            // Each read takes at most 1024 bytes, and only the first length bytes
                            // are passed on, so one message may arrive split across several calls.
                            byte[] bufferBytes = new byte[1024];
							int length = netStream.Read(bufferBytes, 0, bufferBytes.Length);
							netStream.Flush();
							// A zero-byte read means the peer closed the connection.
							if (length > 0)
							{
								socketPackage.ProcessReceiveBytes(bufferBytes,length);
							} else
							{
								// A connect is already under way: wait for its new stream.
								if (isConnecting) {
									receiveEvent.WaitOne();
									continue;
								}
								StateChanged (SocketState.DISCONNECTED);
								ReConnect ("receive length <= 0");
								receiveEvent.WaitOne();
							}
                        }
                    } else {
                        if (isConnecting) {
							receiveEvent.WaitOne();
							continue;
						}
						StateChanged (SocketState.DISCONNECTED);
						ReConnect ("offline or netstream is null");
						receiveEvent.WaitOne();
                    }

                }
                catch (Exception e) {
                    if (isInitiative) {
                        break;
                    }
                    if (e is SocketException) {
                        SocketException s = e as SocketException;
                        StateChanged(SocketState.ERROR, s.ErrorCode, s.Message + "\n" + s.StackTrace);
                    } else {
                        StateChanged(SocketState.ERROR, STATE_CODE_ERROR, e.Message + "\n" + e.StackTrace);
                    }
					ReConnect ("receive exception");
					receiveEvent.WaitOne();
                }
            }
        }



        ///<summary>
        /// 终止线程
        ///</summary>
        private void AbortThread() {

            if (connectThread != null) {
                connectThread.Abort();
                connectThread = null;
            }

            if (receiveThread != null) {
                receiveThread.Abort();
                receiveThread = null;
            }
        }

        ///<summary>
        /// 清理连接信息
        ///</summary>
        private void ClearSocket() {
            // Flushes and closes the stream before the client, and sets both to null so IsOnline
            // and Send treat the connection as gone.
            if (netStream != null) {
                netStream.Flush();
				netStream.Close();
                netStream = null;
            }
            if (client != null) {
				client.Close();
                client = null;
            }
        }

        ///<summary>
        /// 关闭连接
        ///</summary>
        public void Disconnect() {
            // DISCONNECTED is reported before isInitiative is set, so listeners receive it even
            // though later errors are suppressed.
            StateChanged(SocketState.DISCONNECTED);
            keepAlive = false;
            isInitiative = true;
            AbortThread();
            ClearSocket();
        }
        ///<summary>
        /// 判断连接状态
        ///</summary>
        private static bool IsOnline(TcpClient c) {
            // Offline when there is no client, when the socket is not Connected, or when Poll
            // waits up to 1000 microseconds and reports the socket readable with nothing
            // Available, which is how a closed or reset connection shows.
            if (c == null) {
                return false;
            }
            return !(c.Client.Poll(1000, SelectMode.SelectRead) && (c.Client.Available == 0) || (!c.Client.Connected));
        }


        /// <summary>
        /// Records the latest state and forwards it to listeners on whichever thread made the
        /// change: the connect thread, the receive thread or the caller of Send.
        /// </summary>
        private void StateChanged(SocketState state, int code, string message, object param) {
            this.socketState = state;
            if (OnSocketStateChangeHandler != null) {
                OnSocketStateChangeHandler(state, code, message, param);
            }
        }

        private void StateChanged(SocketState state, int code, string message) {
            StateChanged(state, code, message, null);
        }

        private void StateChanged(SocketState state) {
            StateChanged(state, STATE_CODE_SUC, string.Empty, null);
        }

        private void Log(string log) {
            if (OnLogHandler != null) {
                OnLogHandler(log);
            }
        }
    }
}
