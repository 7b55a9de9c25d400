/*
 * Process-wide registry that maps a server name to its own SocketImpl and forwards each call by
 * that name. A name must be registered first: SetDispatcher, Init, Connect and Send throw through
 * CheckKey for an unknown name, while Disconnect and UnRegister ignore it. Init must come before
 * Connect. The single instance is created through the nested Inner class, whose constructor fills
 * the static dictionary.
 */
using System;
using System.Collections.Generic;

namespace MELVANIA.Net {
    /// <summary>
    /// 套接字管理器
    /// </summary>
    public class SocketManager {
        /// <summary>
        /// Static, yet assigned only in the private constructor, so it exists once GetInstance has
        /// first run.
        /// </summary>
        private static Dictionary<string, ISocket> mSockectDict;

        //===============私有化构造器=====================================================
        private SocketManager() {
            mSockectDict = new Dictionary<string, ISocket>();
        }

        public static SocketManager GetInstance() {
            return Inner.INSTANCE;
        }
        private void CheckKey(string key) {
            if (!mSockectDict.ContainsKey(key)) {
                throw new Exception("请先调用SocketManager.Register(...)方法");
            }
        }
        /// <summary>
        /// 以GameServer名作为Key,在调用其余方法之前请先注册
        /// </summary>
        /// <param name="serverLogic">逻辑服务名</param>
        public void Register(string serverLogic) {
            if (!mSockectDict.ContainsKey(serverLogic)) {
                mSockectDict.Add(serverLogic, new SocketImpl(serverLogic));
            } else {
                // A duplicate name throws rather than replacing the socket already registered
                // under it.
                throw new Exception("已经存在该key，请更换");
            }
        }
        /// <summary>
        /// 释放分发器
        /// </summary>
        /// <param name="serverLogic"></param>
        public void UnRegister(string serverLogic) {
            if (mSockectDict.ContainsKey(serverLogic)) {
                // The socket is disconnected first, then its entry removed.
                mSockectDict[serverLogic].Disconnect();
                mSockectDict.Remove(serverLogic);
            }
        }
        /// <summary>
        /// 设置事件回调
        /// </summary>
        /// <param name="serverLogic">逻辑服名字的Key</param>
        /// <param name="dispatcher">监听器</param>
        public void SetDispatcher(string serverLogic, IDispatcher dispatcher) {
            CheckKey(serverLogic);
            mSockectDict[serverLogic].SetDispatcher(dispatcher);
        }
        /// <summary>
        /// 初始化Socket-需要ip和端口，该方法必须在Connect方法之前被调用
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        public void Init(string serverLogic, string host, int port) {
            CheckKey(serverLogic);
            mSockectDict[serverLogic].Init(host, port);
        }
        /// <summary>
        /// 连接服务器
        /// </summary>
        public void Connect(string serverLogic) {
            CheckKey(serverLogic);
            mSockectDict[serverLogic].Connect();
        }
        /// <summary>
        /// 发送无包体协议
        /// </summary>
        /// <param name="commandId"></param>
        public void Send(string serverLogic, int commandId) {
            // The cast selects the ByteBuffer overload; a bare null would be ambiguous between the
            // IBuffer and ByteBuffer versions.
            Send(serverLogic, commandId, (ByteBuffer)null);
        }
        /// <summary>
        /// 发送有包体协议
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="sendData"></param>
        public void Send(string serverLogic, int commandId, IBuffer sendData) {
            // Calls without an explicit type default to ProtocolType.BINARY.
            Send(serverLogic, ProtocolType.BINARY, commandId, sendData);
        }
        public void Send(string serverLogic, ProtocolType type, int commandId, IBuffer sendData) {
            // A null IBuffer becomes a null body, which Package sends as a header-only packet.
            Send(serverLogic, type, commandId, sendData == null ? null : sendData.Get());
        }
        public void Send(string serverLogic, int commandId, ByteBuffer buffer) {
            Send(serverLogic, ProtocolType.BINARY, commandId, buffer);
        }
        public void Send(string serverLogic, ProtocolType type, int commandId, ByteBuffer buffer) {
            CheckKey(serverLogic);
            mSockectDict[serverLogic].Send(type, commandId, buffer);
        }
        /// <summary>
        /// 断开连接-socket缓存会知道失效
        /// </summary>
        public void Disconnect(string serverLogic) {
            if (mSockectDict.ContainsKey(serverLogic)) {
                // Only the connection is closed; the name stays registered, so Init and Connect
                // can be called again under it.
                mSockectDict[serverLogic].Disconnect();
            }
        }
        /// <summary>
        /// 断开所有连接
        /// </summary>
        public void AllDisconnect() {
            if(mSockectDict != null) {
                foreach (var itr in mSockectDict.Values) {
                    itr.Disconnect();
                }
                // Entries are removed too, so each name must be registered again afterwards.
                mSockectDict.Clear();
            }
        }
        //================END单例模式=====================================================

        //静态内部类-用于创建实例
        private static class Inner {
            internal static SocketManager INSTANCE = new SocketManager();
        }
    }
}
