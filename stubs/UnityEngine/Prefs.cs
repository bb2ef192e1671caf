// Engine stand-in: PlayerPrefs, Input, GUILayout and the key and touch enums of the Unity engine.
// Values live in memory; PlayerPrefs.Save writes them to PlayerPrefs.txt in the working folder,
// which is read back on first use. Input and GUI clicks are set by the host. Unity is not on this
// machine and is not rebuilt; this is a plain replacement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string File = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(File))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int v;
            if (Values.TryGetValue(key, out s) && int.TryParse(s, out v))
            {
                return v;
            }
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value.Replace('\n', ' ');
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values)
            {
                lines.Add(kv.Key + "\t" + kv.Value);
            }
            lines.Sort(StringComparer.Ordinal);
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public enum KeyCode
    {
        A,
        D,
        F,
        L,
        S,
        Escape
    }

    public enum TouchPhase
    {
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly List<Touch> touches = new List<Touch>();
        private static float mouseX;

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? mouseX : 0;
        }

        /// <summary>
        /// Host: the key goes down in the next frame and up in the frame after it.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
        }

        /// <summary>
        /// Host: one finger moving sideways by dx during the next frame.
        /// </summary>
        public static void Swipe(float dx)
        {
            Touch t = new Touch();
            t.phase = TouchPhase.Moved;
            touches.Clear();
            touches.Add(t);
            mouseX = dx;
        }

        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            touches.Clear();
            mouseX = 0;
        }
    }

    public static class GUILayout
    {
        private static string click;

        /// <summary>
        /// The labels drawn by the last OnGUI pass.
        /// </summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(string text)
        {
            labels.Add(text);
        }

        /// <summary>
        /// True in the OnGUI pass after the host clicked a button with this text.
        /// </summary>
        public static bool Button(string text)
        {
            labels.Add("[" + text.Trim() + "]");
            return click != null && text.Trim() == click.Trim();
        }

        /// <summary>
        /// Host: clicks the button with this text in the next frame.
        /// </summary>
        public static void Click(string text)
        {
            click = text;
        }

        internal static void BeginGUI()
        {
            labels.Clear();
        }

        internal static void EndGUI()
        {
            click = null;
        }
    }
}
