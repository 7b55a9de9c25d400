// The start's typed commands, each a user's act, run on the frame loop's thread between frames:
// call Type.Method [args] (Type[n]: the n-th one), set Type.field value, click path, key KeyName, load Scene, show, quit.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "call":
                return Call(rest);
            case "set":
                return Set(rest);
            case "click":
                Button button = GameObject.Find(rest).GetComponent<Button>();
                button.onClick.Invoke();
                return "";
            case "key":
                UnityPlayer.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                return "";
            case "load":
                int index;
                if (int.TryParse(rest, out index))
                {
                    SceneManager.LoadScene(index);
                }
                else
                {
                    SceneManager.LoadScene(rest);
                }
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
        }
        throw new ArgumentException("unknown command " + words[0]);
    }

    /// <summary>The active scene, then each active Text with its path and text.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject root in UnityPlayer.Roots.Where(r => r.activeInHierarchy))
        {
            foreach (Text text in root.GetComponentsInChildren<Text>())
            {
                if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text))
                {
                    screen.Append(PathOf(text.transform)).Append(": ").Append(text.text).Append('\n');
                }
            }
        }
        return screen.ToString();
    }

    /// <summary>The component whose class has that name: an active one first, else an inactive one;
    /// "Type[n]" is the n-th active one (from 1), e.g. the n-th seat of a room.</summary>
    public static MonoBehaviour Find(string typeName)
    {
        string[] parts = typeName.Split('[', ']');
        MonoBehaviour[] found = UnityPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true))
            .Where(c => c.GetType().Name == parts[0]).ToArray();
        MonoBehaviour component = parts.Length > 1 ? found.Where(c => c.isActiveAndEnabled).ElementAtOrDefault(int.Parse(parts[1]) - 1)
            : found.FirstOrDefault(c => c.isActiveAndEnabled) ?? found.FirstOrDefault();
        if (component == null)
        {
            throw new ArgumentException("no " + typeName);
        }
        return component;
    }

    /// <summary>What a button wired in a scene does: the public method of the active component.</summary>
    private static string Call(string rest)
    {
        string[] words = rest.Split(' ');
        string[] name = words[0].Split('.');
        MonoBehaviour component = Find(name[0]);
        string[] args = words.Skip(1).ToArray();
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .First(m => m.Name == name[1] && m.GetParameters().Length == args.Length);
        object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        method.Invoke(component, values);
        return "";
    }

    /// <summary>Typing into an InputField, switching a Toggle, choosing a Dropdown entry.</summary>
    private static string Set(string rest)
    {
        int space = rest.IndexOf(' ');
        string[] name = (space < 0 ? rest : rest.Substring(0, space)).Split('.');
        string value = space < 0 ? "" : rest.Substring(space + 1);
        MonoBehaviour component = Find(name[0]);
        FieldInfo field = component.GetType().GetField(name[1], BindingFlags.Public | BindingFlags.Instance);
        object target = field.GetValue(component);
        if (target is InputField)
        {
            ((InputField)target).text = value;
        }
        else if (target is Toggle)
        {
            ((Toggle)target).isOn = bool.Parse(value);
        }
        else if (target is Dropdown)
        {
            ((Dropdown)target).value = int.Parse(value);
        }
        return "";
    }

    private static object Convert(string value, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, value);
        }
        return System.Convert.ChangeType(value, type);
    }

    private static string PathOf(Transform transform)
    {
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
