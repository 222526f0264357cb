using System;
using System.Collections.Generic;
using System.IO;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The texts the screens show, read from Messages.txt beside the program: one "Owner.Kind.Key=Text"
    /// a line, Owner being the class name of the asking object (or the type passed), Kind the method
    /// (ControlLabel, ColumnText, ControlTooltip, ExceptionTooltipText, MsgBoxText, MsgBoxTitle) and
    /// "\n" a line break. A key with no text comes back as it is, so designer texts used as keys stay.
    /// </summary>
    public static class MessageLoader
    {
        private static Dictionary<string, string> _texts;

        public static string GetControlLabel(object owner, string key) { return GetText(owner, "ControlLabel", key); }
        public static string GetColumnText(object owner, string key) { return GetText(owner, "ColumnText", key); }
        public static string GetControlTooltip(object owner, string key) { return GetText(owner, "ControlTooltip", key); }
        public static string GetExceptionTooltipText(object owner, string key) { return GetText(owner, "ExceptionTooltipText", key); }
        public static string GetMsgBoxText(object owner, string key) { return GetText(owner, "MsgBoxText", key); }
        public static string GetMsgBoxTitle(object owner, string key) { return GetText(owner, "MsgBoxTitle", key); }

        private static string GetText(object owner, string kind, string key)
        {
            if (_texts == null)
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                string file = Path.Combine(Path.GetDirectoryName(typeof(MessageLoader).Assembly.Location), "Messages.txt");
                foreach (string line in File.ReadAllLines(file))
                {
                    int equals = line.IndexOf('=');
                    if (line.StartsWith("#") || equals < 0)
                        continue;
                    texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim().Replace("\\n", Environment.NewLine);
                }
                _texts = texts;
            }
            Type ownerType = owner as Type ?? owner.GetType();
            string text;
            return _texts.TryGetValue(ownerType.Name + "." + kind + "." + key, out text) ? text : key;
        }
    }
}
