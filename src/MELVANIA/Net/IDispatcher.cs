namespace MELVANIA.Net{
	/// <summary>
	/// 消息分发器接口
	/// </summary>
	public interface IDispatcher{
		/// <summary>
		/// 分发消息
		/// </summary>
		/// <param name="key">分发key 监听事件时候不带Socket. 默认是AppFacade.Socket.Message =>Message </param>
		/// <param name="p">协议数据，存储在p.Reader IByteReader 数据中</param>
		void DispatchMessage (string key, Protocol p);
		/// <summary>
		/// 分发socket事件
		/// </summary>
		/// <param name="state">Socket状态默认参见 AppFacade.Socket</param>
		/// <param name="code">状态码，默认参见 AppFacade.Event</param>
		/// <param name="message">消息</param>
		/// <param name="param"></param>
		void DispatchState (SocketState  state, int code, string message,object param);
		/// <summary>
		/// 分发Log消息
		/// </summary>
		/// <param name="log">Log.</param>
		void DispatchLog (string log);
	}
}
