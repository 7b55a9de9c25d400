public class BoolUtils
{
    /// <summary>
    /// 短整形转布尔类型
    /// </summary>
    /// <param name="value">短整形转布尔类型.</param>
    public static bool Short2Bool(short value)
    {
        // Only 1 counts as true; any other value, including 2 or -1, gives false.
        return value == 1 ? true : false;
    }

    /// <summary>
    /// 布尔转换短整形
    /// </summary>
    /// <param name="value">布尔值.</param>
    public static short Bool2Short(bool value)
    {
        return (short)(value ? 1 : 0);
    }
}
