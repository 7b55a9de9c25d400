/*
 * Serializable envelope of code, message and typed content; the constructor leaves content at its
 * default.
 */
using System;

[Serializable]
public class BaseHttpResponse<T> {

    public int code;
    public string message;
    public T content;

    public BaseHttpResponse(int code, string message) {
        this.code = code;
        this.message = message;
    }
}
