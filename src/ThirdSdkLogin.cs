/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;
using cn.sharesdk.unity3d;

public class ThirdSdkLogin
{
}
