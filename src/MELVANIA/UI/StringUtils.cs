using System.Text.RegularExpressions;

namespace MELVANIA.UI
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// 是否为整数文字, 例如 "12"、"-3"; 空串、"1.5"、"abc" 不是.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            return Regex.IsMatch(value, "^[+-]?[0-9]+$");
        }
    }
}
