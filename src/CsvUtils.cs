using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// CSV 表格读取
/// </summary>
public static class CsvUtils
{
    /// <summary>
    /// 读取表格: 每一行(空行除外)用逗号分开, 新建一个 T 并以 string[] 调用其 methodName 方法解析.
    /// 表格没有表头, 每一行都是数据.
    /// </summary>
    /// <param name="csv">表格文件.</param>
    /// <param name="methodName">T 的解析方法名, 例如 PropInfo.Parser.</param>
    public static List<T> Load<T>(TextAsset csv, string methodName) where T : new()
    {
        List<T> list = new List<T>();
        MethodInfo method = typeof(T).GetMethod(methodName, new Type[] { typeof(string[]) });
        string[] lines = csv.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim('\r');
            if (line.Length == 0)
            {
                continue;
            }
            T item = new T();
            method.Invoke(item, new object[] { line.Split(',') });
            list.Add(item);
        }
        return list;
    }
}
