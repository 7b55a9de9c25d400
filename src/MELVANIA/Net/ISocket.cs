/*
 * Socket contract whose events and messages go to the IDispatcher passed to SetDispatcher.
 */
namespace MELVANIA.Net{
	public interface ISocket{
		void  Init(string host, int port);
		void SetDispatcher(IDispatcher dispatcher);
        void Connect();
		void Send(ProtocolType type, int commandId, ByteBuffer body);
        void Disconnect();
	} 
}
