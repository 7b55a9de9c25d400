namespace MELVANIA.Net{
	public enum SocketPackageType{
		/// <summary>
		/// Parsing alternates: READ_HEAD reads the fixed 10-byte header, then READ_BODY reads a body
		/// whose length that header gives.
		/// </summary>
		READ_HEAD,	// 读取头部模式，10个字节
		READ_BODY	// 读取Body模式，规定10个字节后面为body长度，动态变化,
	}
}
