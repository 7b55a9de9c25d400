/*
 * Response with no body; Convert reads nothing from the buffer.
 */
using UnityEngine;
using MELVANIA.Net;
public class CommonResponse : BaseResponse {

    public CommonResponse(Protocol p) : base(p) { }

    public override void Convert(ByteBuffer buffer) {
    }
}
