/*
 * Frames outgoing messages and reassembles incoming bytes for one named server connection. Send
 * wraps its arguments in a Protocol and hands it to SocketCore, which receives this instance at
 * construction. Received bytes go through ProcessReceiveBytes, where the packageType state routes
 * them to ReadHead or ReadBody. The head and body buffers persist between reads, so a packet split
 * across reads is completed piece by piece, and several packets in one read are parsed in turn by
 * recursion. Completed packets, state changes and logs all go to the dispatcher and are dropped
 * while none is set.
 */
using System;

namespace MELVANIA.Net {
    /// <summary>
    /// 套接字实现
    /// </summary>
    public class SocketImpl : ISocket, ISocketPackage {
        private bool logDebug = false;// 注意设置关闭:false = 关闭log输出
        /// <summary>
        /// Switches to READ_BODY only after a header announces a non-empty body, and back to
        /// READ_HEAD once that body is complete.
        /// </summary>
        private SocketPackageType packageType = SocketPackageType.READ_HEAD;
        private string key;//Socket对应服务器名
        private SocketCore socketCore;
        /// <summary>
        /// Sized to GetHeadLen() and reused for every packet; ReadHead creates it lazily and Clear
        /// sets it back to null.
        /// </summary>
        private ByteBuffer readHeadBuffer;
        /// <summary>
        /// Allocated at the first body's length, then Reset to each later body's length instead of
        /// being reallocated.
        /// </summary>
        private ByteBuffer readBodyBuffer;
        private IDispatcher dispatcher;
        public SocketImpl(string key) {
            this.key = key;
            this.socketCore = new SocketCore(this);
            // These handlers look up the dispatcher on each call, so one set after construction
            // still receives states and core logs.
            socketCore.OnSocketStateChangeHandler += SocketWorkState;
            socketCore.OnLogHandler += Log;
        }
        public void SetDispatcher(IDispatcher dispatcher) {
            this.dispatcher = dispatcher;
        }
        private void SocketWorkState(SocketState state, int code, string message, object param) {
            if (dispatcher != null) {
                dispatcher.DispatchState(state, code, message, param);
            }
        }
        /// <summary>
        /// 请先调用Init方法
        /// </summary>
        public void Connect() {
            socketCore.Connect();
        }
        public void Disconnect() {
            socketCore.Disconnect();
        }
        public void Init(string host, int port) {
            socketCore.Init(host, port);
        }
        public void Send(ProtocolType type, int commandId, ByteBuffer body) {
            socketCore.Send(new Protocol(type, commandId, body));
        }
        //==============粘包与拆包==========================
        /// <summary>
        /// 获取协议总头长度
        /// </summary>
        /// <returns></returns>
        public int GetHeadLen() {
            // Header layout: 4-byte length, 2-byte protocol type, 4-byte command id, 10 bytes in
            // all.
            return 4 + 2 + 4;
        }
        /// <summary>
        /// 组装待发送的数据
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public byte[] Package(object o) {
            if (o is Protocol _protocol) {
                int totalLen = GetHeadLen() + _protocol.BodyLength;
                ByteBuffer allBuffer = ByteBuffer.Allocate(totalLen);
                // The length field excludes its own 4 bytes: a 6-byte body gives totalLen 16, and
                // 12 is written.
                allBuffer.WriteInt(totalLen - 4);
                allBuffer.WriteShort((short)_protocol.Type);
                allBuffer.WriteInt(_protocol.CommandId);
                if (_protocol.Body != null && _protocol.Body.Length > 0) {
                    allBuffer.WriteBytes(_protocol.Body.Buffer);
                }
                if(_protocol.CommandId != CMD.HEART_BEAT) {
                    Log("发送:" + _protocol.CommandId);
                }
                return allBuffer.Buffer;
            } else {
                Log("粘包失败:传入错误参数");
                return null;
            }
        }
        /// <summary>
        /// 处理接受的字节流
        /// </summary>
        /// <param name="source"></param>
        /// <param name="length"></param>
        public void ProcessReceiveBytes(byte[] source, int length) {
            if (packageType == SocketPackageType.READ_HEAD) {
                ReadHead(source, length);
            } else if (packageType == SocketPackageType.READ_BODY) {
                // A read arriving mid-body continues straight into ReadBody from index 0.
                ReadBody(source,0,length);
            }
        }

        private void ReadHead(byte[] source, int length) {
            //头部缓冲区初始化
            if (null == readHeadBuffer) {
                readHeadBuffer = ByteBuffer.Allocate(GetHeadLen());
            }
            // This is how many header bytes are still missing; a value of 10 means this read
            // starts a fresh header.
            int needReadLen = readHeadBuffer.LeftWriteLength;
            if(needReadLen == GetHeadLen()) {
                LocalLog("开始读取头部 : " + length);
            } else {
                LocalLog("继续读取头部: " + length);
            }
            if (length >= needReadLen) {//收到完整包头
                if (needReadLen > 0) {
                    readHeadBuffer.WriteBytes(source, needReadLen);//写入包头
                }
                // Fields are read back in write order; totalLen 12 gives bodyLen 12 + 4 - 10 = 6,
                // while totalLen 6 gives 0, meaning no body.
                int totalLen = readHeadBuffer.ReadInt();//读取总长度(不包含头4字节)
                int bodyLen = totalLen + 4 - GetHeadLen();//计算报内容长度
                short type = readHeadBuffer.ReadShort();//包类型
                int commandId = readHeadBuffer.ReadInt();//协议号
                LocalLog("总长度(不包含头4位) : " + totalLen + " ,消息体长度 : " + bodyLen);
                LocalLog("头部读取完成 : 数据包类型 " + type + " ,命令号 " + commandId);
                if (bodyLen > 0) {
                    //开始读取body
                    LocalLog("开始读取消息体");
                    packageType = SocketPackageType.READ_BODY;
                    if (readBodyBuffer == null) {
                        readBodyBuffer = ByteBuffer.Allocate(bodyLen);
                    } else {
                        readBodyBuffer.Reset(bodyLen);
                    }
                    // Body bytes in this read begin right after the header bytes just consumed,
                    // hence offset needReadLen and the remaining count.
                    ReadBody(source,needReadLen,length- needReadLen);
                } else {//无body的情况   
                    LocalLog("客户端收包结束(不含body的数据包)");
                    packageType = SocketPackageType.READ_HEAD;
                    //回调                            
                    Dispatch(readHeadBuffer, null);
                    // Cleared before any recursion, because the next ReadHead reuses the same head
                    // buffer.
                    readHeadBuffer.MarkClear();
                    if (length > needReadLen) {
                        // Bytes past a body-less header belong to the next packet, so they are
                        // copied out and parsed as a new header.
                        byte[] remainBytes = ByteUtils.ReadBytes(source, needReadLen, length - needReadLen);
                        ReadHead(remainBytes, remainBytes.Length);
                    }
                }
            } else {
                //包头不完整,写入
                readHeadBuffer.WriteBytes(source, length);
            }
        }

        private void ReadBody(byte[] source,int offset, int length) {
            int needReadLen = readBodyBuffer.LeftWriteLength;
            if (length >= needReadLen) {
                //一包收齐            
                LocalLog("客户端收包结束");
                // Only needReadLen bytes are taken; for a 20-byte read with 6 body bytes missing,
                // 6 complete the body and 14 go on to ReadHead.
                readBodyBuffer.WriteBytes(source, offset, needReadLen);
                packageType = SocketPackageType.READ_HEAD;
                Dispatch(readHeadBuffer, readBodyBuffer);
                readHeadBuffer.MarkClear();
                readBodyBuffer.MarkClear();
                //收了能收的长度后，剩下的一定是下一个包了,继续读包头                        
                if (length - needReadLen > 0) {
                    LocalLog("收包结束后，还有后续的字节流,继续解析");
                    int remainLen = length - needReadLen;
                    var remainBytes = new byte[remainLen];
                    // ReadHead has no offset parameter, so the leftover bytes are copied into a
                    // new array starting at index 0.
                    ByteUtils.WriteBytes(source, offset+needReadLen, remainLen, remainBytes);
                    ReadHead(remainBytes, remainLen);
                }
            } else {
                //不够继续缓冲数据
                LocalLog("继续等待后续的包");
                readBodyBuffer.WriteBytes(source, offset, length);
            }
        }
        public void Dispatch(ByteBuffer head, ByteBuffer body) {
            if (dispatcher != null && head != null) {
                // The header was already read once in ReadHead, so the read offset is rewound
                // before the fields are parsed again.
                head.ResetReadOffset(0);
                int totalLen = readHeadBuffer.ReadInt();//读取总长度(不包含头4字节)
                short type = readHeadBuffer.ReadShort();//包类型
                int commandId = readHeadBuffer.ReadInt();//协议号
                int bodyLen = totalLen + 4 - GetHeadLen();//计算报内容长度
                if (body != null) {
                    body.ResetReadOffset(0);
                    //数据错误                    
                    if (body.Length != bodyLen) {
                        Log("收包失败");
                        return;
                    }
                    dispatcher.DispatchMessage(key, new Protocol((ProtocolType)type, commandId, body));
                } else {
                    dispatcher.DispatchMessage(key, new Protocol((ProtocolType)type, commandId, null));
                }
            }
        }
        public void Clear() {
            // Dropping both buffers makes the next ReadHead allocate fresh ones.
            readHeadBuffer = null;
            readBodyBuffer = null;
        }
        private void Log(string log) {
            if (dispatcher != null) {
                dispatcher.DispatchLog(log);
            }
        }
        private void LocalLog(string log) {
            // logDebug starts false, so these step-by-step parse messages are suppressed unless it
            // is changed.
            if (logDebug) {
                Log(log);
            }
        }
        //==========================================================================================
    }
}
