using System;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// 枚举工具
/// </summary>
public static class EnumUtils
{
    /// <summary>
    /// 获取枚举值上 [Description] 的文字.
    /// </summary>
    /// <param name="value">枚举值.</param>
    /// <param name="nameInstead">没有 [Description] 时: true 返回枚举名(无对应成员时为数值), false 返回 null.</param>
    public static string GetDescription(this Enum value, bool nameInstead = true)
    {
        Type type = value.GetType();
        string name = Enum.GetName(type, value);
        DescriptionAttribute attribute = null;
        if (name != null)
        {
            FieldInfo field = type.GetField(name);
            attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
        }
        if (attribute != null)
        {
            return attribute.Description;
        }
        return nameInstead ? value.ToString() : null;
    }
}
