/// <summary>
/// 是否可使用
/// </summary>
public enum CanUse
{
    /// <summary>
    /// 无效
    /// </summary>
    [System.ComponentModel.DescriptionAttribute("否")]
    NO = 0,

    /// <summary>
    /// 有效
    /// </summary>
    [System.ComponentModel.DescriptionAttribute("是")]
    YES = 1,
}
