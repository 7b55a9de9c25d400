/*
 * Serializable public-field log entry with number, type, game time, title and unit strings.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class Logs {
    public string no;
    public string type;
    public string gameTime;
    public string title;
    public List<string> unitList;
}
