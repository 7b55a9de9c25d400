/*
 * Connection states that IDispatcher.DispatchState passes on, each with an English Description.
 */
namespace MELVANIA.Net{
	/// <summary>
	/// Socket状态.
	/// </summary>
	public enum SocketState{
		/// <summary>
		/// CONNECTING is 0, the default of an unset value.
		/// </summary>
		[System.ComponentModel.Description ("connecting server")] CONNECTING,  // 连接状态
		[System.ComponentModel.Description ("server connected")] CONNECTED,      //连接成功
		[System.ComponentModel.Description ("disconnected with server")] DISCONNECTED,  //失去连接
		[System.ComponentModel.Description ("destroy")]DESTROY,  // 销毁SOCKET
		[System.ComponentModel.Description ("netwrok error")]ERROR, // socket连接异常
		[System.ComponentModel.Description ("retry connnect")] RETRY_CONNECT // 重连

	}
}
