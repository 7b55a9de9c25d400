/*
 * Result of a payment request, either built locally with code 0 for failures or filled from server
 * JSON into the public fields by JsonUtility.
 */
using UnityEngine;

[System.Serializable]
public class PayResponse
{
    public int code;
    public string content;
    public string message;

    public PayResponse(int code, string content, string message)
    {
        this.code = code;
        this.content = content;
        this.message = message;
    }
}
