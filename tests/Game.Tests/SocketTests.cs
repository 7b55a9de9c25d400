/*
 * Checks the client's socket framing and response parsing without any scene. SocketImpl.Package
 * builds a frame, and Feed sends it back through ProcessReceiveBytes in chosen pieces.
 * RecordingDispatcher records each message that comes out. One test connects, disconnects and
 * connects again to a local test server; one checks EventBus delivery when a subscriber leaves
 * during a post. The rest check how BaseResponse.Factory reads code, message and payload for each
 * protocol type. xUnit creates the class for each test, so every test gets a fresh socket and
 * dispatcher.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELVANIA.Event;
using MELVANIA.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Frames through the game's own SocketImpl and ByteBuffer, and BaseResponse's reading of
    /// their code, message and payload.
    /// </summary>
    [Collection("Game")]
    public class SocketTests
    {
        /// <summary>What SocketImpl hands on, copied when it is handed on (the body buffer is reused).</summary>
        private class RecordingDispatcher : IDispatcher
        {
            /// <summary>
            /// Type, command id and body bytes of each dispatched message, in dispatch order.
            /// </summary>
            public readonly List<Tuple<ProtocolType, int, byte[]>> Messages = new List<Tuple<ProtocolType, int, byte[]>>();

            public void DispatchMessage(string key, Protocol p)
            {
                // A message without a body is stored as an empty array, so tests can use
                // Assert.Empty on it.
                byte[] body = p.Body == null ? new byte[0] : (byte[])p.Body.Buffer.Clone();
                Messages.Add(Tuple.Create(p.Type, p.CommandId, body));
            }

            public void DispatchState(SocketState state, int code, string message, object param) { }

            public void DispatchLog(string log) { }
        }

        /// <summary>
        /// A socket that is not connected is enough for Package and ProcessReceiveBytes; only the
        /// reconnect test calls Init and Connect.
        /// </summary>
        private readonly SocketImpl socket = new SocketImpl("test");
        private readonly RecordingDispatcher dispatcher = new RecordingDispatcher();

        public SocketTests()
        {
            socket.SetDispatcher(dispatcher);
        }

        private static ByteBuffer Body()
        {
            // An int, a string, a short and a long, so one frame covers several field types and
            // several bytes per field.
            return ByteBuffer.AllocateObjects(7, "狼人杀", (short)3, 123456789012L);
        }

        private byte[] Frame(ProtocolType type, int cmd, ByteBuffer body)
        {
            return socket.Package(new Protocol(type, cmd, body));
        }

        /// <summary>Feeds the bytes in reads cut at the given offsets, each in a larger read buffer as SocketCore does.</summary>
        private void Feed(byte[] bytes, params int[] cuts)
        {
            int start = 0;
            // The frame's length is added as the last cut: cuts {5} on a 12-byte frame give reads
            // of bytes 0–4 and 5–11.
            foreach (int end in cuts.Concat(new[] { bytes.Length }))
            {
                // Each read sits in a 1024-byte buffer filled with 0xEE, and only end − start is
                // passed as the count, so the parser must stop at the count.
                byte[] read = Enumerable.Repeat((byte)0xEE, 1024).ToArray();
                Array.Copy(bytes, start, read, 0, end - start);
                socket.ProcessReceiveBytes(read, end - start);
                start = end;
            }
        }

        [Fact]
        public void FrameLayoutIsLengthTypeCommandBody()
        {
            byte[] frame = Frame(ProtocolType.SERVER_PUSH, 2300, ByteBuffer.AllocateObjects((short)2));
            // Big-endian: length 8 (2 type bytes + 4 command bytes + 2 body bytes, not counting
            // the length field), the type, 2300 as 0x000008FC, then the short 2.
            Assert.Equal(new byte[] { 0, 0, 0, 8, 0, 3, 0, 0, 0x08, 0xFC, 0, 2 }, frame);
        }

        [Fact]
        public void FrameReadOneByteAtATimeIsDispatchedOnce()
        {
            byte[] frame = Frame(ProtocolType.SERVER_RESPONE, 1000, Body());

            // Cuts at every offset from 1 to length − 1, so each read carries a single byte.
            Feed(frame, Enumerable.Range(1, frame.Length - 1).ToArray());

            // Across all those reads, the frame is dispatched exactly once, with its full body.
            var message = Assert.Single(dispatcher.Messages);
            Assert.Equal(1000, message.Item2);
            Assert.Equal(Body().Buffer, message.Item3);
        }

        [Fact]
        public void TwoFramesInOneReadAreBothDispatched()
        {
            byte[] first = Frame(ProtocolType.SERVER_RESPONE, 1200, ByteBuffer.AllocateObjects(1, "一号房"));
            byte[] second = Frame(ProtocolType.SERVER_PUSH, 2100, null);
            byte[] third = Frame(ProtocolType.SERVER_PUSH, 2000, ByteBuffer.AllocateObjects(1));
            byte[] all = first.Concat(second).Concat(third).ToArray();

            // The first two frames (the second has no body) in one read, which also ends 3 bytes into the head of the third.
            Feed(all, first.Length + second.Length + 3);

            // Frames come out in the order they were sent, and the third is only dispatched after
            // its remaining bytes arrive.
            Assert.Equal(new[] { 1200, 2100, 2000 }, dispatcher.Messages.Select(m => m.Item2));
            Assert.Equal(ByteBuffer.AllocateObjects(1, "一号房").Buffer, dispatcher.Messages[0].Item3);
            Assert.Empty(dispatcher.Messages[1].Item3);
            Assert.Equal(ByteBuffer.AllocateObjects(1).Buffer, dispatcher.Messages[2].Item3);
        }

        [Fact]
        public void ConnectingAgainAfterDisconnectReceives()
        {
            server::GameServer.Server server = new server::GameServer.Server(0, 0);
            server.Start();
            socket.Init("127.0.0.1", server.Port);
            socket.Connect();
            socket.Disconnect();
            // Disconnect aborts the threads without waiting for them: let them end before the new ones start.
            Thread.Sleep(300);
            socket.Connect();

            // Sends a heartbeat push every 100 ms until one arrives, giving up after 50 tries
            // (about 5 s).
            for (int i = 0; i < 50 && dispatcher.Messages.Count == 0; i++)
            {
                server.Send(GameFixture.PUSH, CMD.HEART_BEAT);
                Thread.Sleep(100);
            }
            // Everything is closed before the assert, so a failed test does not leave the socket
            // or server running.
            socket.Disconnect();
            server.Stop();
            Assert.NotEmpty(dispatcher.Messages);
        }

        /// <summary>Takes one posted text, then leaves the bus.</summary>
        public class OneTimeSubscriber
        {
            public readonly List<string> Got = new List<string>();

            /// <summary>
            /// The -7 here matches the event id used in Post, so only those posts reach Receive.
            /// </summary>
            [Subscribe(-7)]
            public void Receive(string text)
            {
                Got.Add(text);
                // Leaves the bus from inside delivery, so a later post no longer reaches this
                // subscriber.
                EventBus.GetDefault().UnRegister(this);
            }
        }

        [Fact]
        public void ASubscriberLeavingDuringDeliveryLetsTheOthersHaveIt()
        {
            OneTimeSubscriber first = new OneTimeSubscriber();
            OneTimeSubscriber second = new OneTimeSubscriber();
            UnityPlayer.Call(() =>
            {
                EventBus.GetDefault().Register(first);
                EventBus.GetDefault().Register(second);
                EventBus.GetDefault().Post(-7, "一");
                EventBus.GetDefault().Post(-7, "二");
            });
            // Both got "一" and neither got "二": the first unregistering during delivery did not
            // make the bus skip the second.
            Assert.Equal(new[] { "一" }, first.Got);
            Assert.Equal(new[] { "一" }, second.Got);
        }

        private static OfflineReceive Offline(ProtocolType type, ByteBuffer body)
        {
            // The cast expects Factory to build an OfflineReceive for RECEIVE_OFF_LINE.
            return (OfflineReceive)BaseResponse.Factory(new Protocol(type, CMD.RECEIVE_OFF_LINE, body));
        }

        [Fact]
        public void ServerResponseCodeDecidesMessageAndConvert()
        {
            // SUCCESS: Convert reads the payload after the code.
            OfflineReceive success = Offline(ProtocolType.SERVER_RESPONE, ByteBuffer.AllocateObjects((int)CodeType.SUCCESS, 1));
            Assert.Equal(CodeType.SUCCESS, success.Code);
            Assert.Equal(1, success.ReasonType);
            Assert.Equal(CMD.RECEIVE_OFF_LINE, success.CmdId);

            // ERROR and INIT: a message string follows the code, and Convert does not run.
            OfflineReceive error = Offline(ProtocolType.SERVER_RESPONE, ByteBuffer.AllocateObjects((int)CodeType.ERROR, "房间已满", 1));
            Assert.Equal(CodeType.ERROR, error.Code);
            Assert.Equal("房间已满", error.Message);
            // Convert was skipped, so ReasonType keeps its default 0 even though the body holds 1.
            Assert.Equal(0, error.ReasonType);
            OfflineReceive init = Offline(ProtocolType.SERVER_RESPONE, ByteBuffer.AllocateObjects((int)CodeType.INIT, "未登录", 1));
            Assert.Equal(CodeType.INIT, init.Code);
            Assert.Equal("未登录", init.Message);
            Assert.Equal(0, init.ReasonType);

            // ALERT: no message string; Convert reads the rest.
            OfflineReceive alert = Offline(ProtocolType.SERVER_RESPONE, ByteBuffer.AllocateObjects((int)CodeType.ALERT, 1));
            Assert.Equal(CodeType.ALERT, alert.Code);
            Assert.Equal(1, alert.ReasonType);
            // With no message in the body, Message keeps the text "message is null".
            Assert.Equal("message is null", alert.Message);
        }

        [Fact]
        public void PushIsASuccessWithTheWholeBodyAndAnEmptyBodyStaysInit()
        {
            // A push has no code field: the whole body is payload, so ReasonType is 1 and Code is
            // SUCCESS.
            OfflineReceive push = Offline(ProtocolType.SERVER_PUSH, ByteBuffer.AllocateObjects(1));
            Assert.Equal(1, push.ReasonType);
            Assert.Equal(CodeType.SUCCESS, push.Code);

            // An allocated buffer with nothing in it and a null body give the same result.
            foreach (ByteBuffer empty in new[] { ByteBuffer.Allocate(), null })
            {
                OfflineReceive response = Offline(ProtocolType.SERVER_RESPONE, empty);
                Assert.Equal(CodeType.INIT, response.Code);
                Assert.Equal("message is null", response.Message);
                Assert.Equal(0, response.ReasonType);
            }
        }
    }
}
