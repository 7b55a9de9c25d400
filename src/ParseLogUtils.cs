/*
 * Splits a battle log title into plain-text runs and single "#" entries, keeping them in the order
 * they appear.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 战斗日志解析
/// </summary>
public static class ParseLogUtils
{
    /// <summary>
    /// 把日志标题拆成文字段和 "#" 段, 每个 "#" 单独一项, 由调用者换成座位号.
    /// 例如 "#号玩家投给了#" 得到 ["#", "号玩家投给了", "#"].
    /// </summary>
    /// <param name="log">战斗日志.</param>
    public static List<string> GetLogList(BattleLog log)
    {
        List<string> list = new List<string>();
        StringBuilder text = new StringBuilder();
        string title = log.Title;
        for (int i = 0; i < title.Length; i++)
        {
            if (title[i] == '#')
            {
                // The text gathered so far is added before the marker, so order holds; adjacent
                // markers, as in "##x", give ["#", "#", "x"] with no empty text between them.
                if (text.Length > 0)
                {
                    list.Add(text.ToString());
                    text.Length = 0;
                }
                list.Add("#");
            }
            else
            {
                text.Append(title[i]);
            }
        }
        // Text after the last marker is only added here; an empty title gives an empty list.
        if (text.Length > 0)
        {
            list.Add(text.ToString());
        }
        return list;
    }
}
