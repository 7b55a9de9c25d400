/*
 * Holds seven public string fields and a test method. The method builds newline-separated text in
 * a StringBuilder with the device model, name, type and unique identifier.
 */
using UnityEngine;

public class WeChatTest
{
    public string package;
    public string appId;
    public string sign;
    public string partnerid;
    public string prepayid;
    public string noncestr;
    public string timestamp;

    public void test()
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();
        s.Append("设备模型:" + SystemInfo.deviceModel);
        s.Append("\n");
        s.Append("设备名称:" + SystemInfo.deviceName);
        s.Append("\n");
        s.Append("设备类型:" + SystemInfo.deviceType);
        s.Append("\n");
        s.Append("设备唯一标识符:" + SystemInfo.deviceUniqueIdentifier);
    }
}
