/*
 * Base for outgoing requests. Each instance allocates its own ByteBuffer when constructed, and
 * subclasses fill it through the protected CacheReadyWrite overloads and CacheWriteDone.
 * ServerCore.Send takes the request as an IBuffer whose Buffer property exposes that buffer's
 * bytes.
 */
using System;
using MELVANIA.Net;

/// <summary>
/// 基础请求类
/// </summary>
[Serializable]
public class BaseRequest : IBuffer
{
    private ByteBuffer byteBuffer;
    public byte[] Buffer
    {
        get
        {
            return byteBuffer == null ? null : byteBuffer.Buffer;
        }
    }

    public BaseRequest()
    {
        byteBuffer = ByteBuffer.Allocate();
    }

    /// <summary>
    /// 获取ByteBuffer
    /// </summary>
    /// <returns></returns>
    public ByteBuffer Get()
    {
        // Returns the same ByteBuffer instance that the CacheReadyWrite overloads write into.
        return byteBuffer;
    }

    /// <summary>
    /// Each overload forwards one value to the request's own ByteBuffer under the same method name.
    /// </summary>
    protected void CacheReadyWrite(string value)
    {
        byteBuffer.CacheReadyWrite(value);
    }

    protected void CacheReadyWrite(int value)
    {
        byteBuffer.CacheReadyWrite(value);
    }

    protected void CacheReadyWrite(short value)
    {
        byteBuffer.CacheReadyWrite(value);
    }

    protected void CacheReadyWrite(float value)
    {
        byteBuffer.CacheReadyWrite(value);
    }

    protected void CacheReadyWrite(double value)
    {
        byteBuffer.CacheReadyWrite(value);
    }

    protected void CacheWriteDone()
    {
        byteBuffer.CacheWriteDone();
    }
}
