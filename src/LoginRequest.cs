/*
 * Login request that writes its arguments through CacheReadyWrite in order, then calls
 * CacheWriteDone.
 */
using System;
using MELVANIA.Net;

[Serializable]
public class LoginRequest : BaseRequest {
    public LoginRequest(int loginType, string userId, string code, string deviceId, int scene) {
        CacheReadyWrite(loginType);
        CacheReadyWrite(userId);
        // A null or empty code is left out entirely, so deviceId follows userId directly.
        if (!string.IsNullOrEmpty(code)) {
            CacheReadyWrite(code);
        }
        CacheReadyWrite(deviceId);
        CacheReadyWrite(scene);
        CacheWriteDone();
    }
}
