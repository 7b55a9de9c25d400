namespace MELVANIA.Net{
	/// <summary>
	/// Socket包监听事件管理器
	/// </summary>
	public interface ISocketPackage{
		/// <summary>
		/// 将长度信息和byte信息进行js的Unit8Array格式打包
		/// </summary>
		/// <param name="o">body对象，应为byte[]类型</param>
		/// <returns></returns>
		byte[] Package (object o);
		/// <summary>
		/// 获取长度 byte长度
		/// </summary>
		/// <returns>The head lenght</returns>
		int GetHeadLen ();

        /// <summary>
        /// length says how many leading bytes of source are valid; anything past it must be
        /// ignored.
        /// </summary>
        void ProcessReceiveBytes(byte[] source,int length);

		/// <summary>
		/// Drops any partly assembled state.
		/// </summary>
		void Clear ();
	}
}
