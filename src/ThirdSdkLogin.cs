using UnityEngine;
using cn.sharesdk.unity3d;
using MiniJSON;

/// <summary>
/// Empty class.
/// </summary>
public class ThirdSdkLogin
{
}
