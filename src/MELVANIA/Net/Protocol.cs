/*
 * Holds one message as a protocol type, a command number and an optional byte body. The values are
 * fixed at construction and exposed read-only. SocketImpl builds one of these for each send and
 * for each completed incoming packet.
 */
using System;

namespace MELVANIA.Net {
    /// <summary>
    /// 底层协议对象-无需自行构造
    /// </summary>
    [Serializable]
    public class Protocol {
        private ProtocolType type;//协议类型
        private int commandId;//协议号
        private ByteBuffer body;//正文

        public Protocol() { }
        public Protocol(ProtocolType type, int commandId, ByteBuffer body) {
            this.type = type;
            this.commandId = commandId;
            this.body = body;
        }

        /// <summary>
        /// 协议类型
        /// </summary>
        public ProtocolType Type {
            get { return type; }
        }

        /// <summary>
        /// 协议号
        /// </summary>
        public int CommandId {
            get { return commandId; }
        }

        /// <summary>
        /// 正文
        /// </summary>
        public ByteBuffer Body {
            get { return body; }
        }

        /// <summary>
        /// 正文长度，不包含头4字节本身
        /// </summary>
        public int BodyLength {
            // A null body counts as length 0, so Package can size a header-only packet without
            // checking for null itself.
            get {
                if (body == null) {
                    return 0;
                } else {
                    return body.Length;
                }
            }
        }
    }
}
