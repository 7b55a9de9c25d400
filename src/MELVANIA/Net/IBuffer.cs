namespace MELVANIA.Net {
	/// <summary>
	/// 缓存池接口
	/// </summary>
	public interface IBuffer{
		/// <summary>
		/// Returns a ByteBuffer from the pool.
		/// </summary>
		ByteBuffer Get ();
	}
}
