/*
 * Base for server-pushed messages. It adds no members and passes the Protocol straight to
 * BaseResponse, which reads the code and calls Convert.
 */
using MELVANIA.Net;

public abstract class BaseReceive : BaseResponse
{
    public BaseReceive(Protocol p) : base(p) { }
}
