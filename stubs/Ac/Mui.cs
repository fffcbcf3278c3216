// Stand-in for the maker's Ac.Mui localization library (not served anywhere). The texts are the
// project's own: every "*.strings" file (lines "key=value") beside the running program is read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Ac.Mui
{
    public static class Localization
    {
        private static Dictionary<string, string> _strings;

        private static Dictionary<string, string> Strings
        {
            get
            {
                if (_strings == null)
                {
                    _strings = new Dictionary<string, string>();
                    foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.strings"))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                                _strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
                        }
                }
                return _strings;
            }
        }

        /// <summary>The text for the key; a key with no entry gives the key back.</summary>
        public static string GetString(string key)
        {
            return key != null && Strings.TryGetValue(key, out string text) ? text : key;
        }

        /// <summary>Sets the text of each control below this one that has an entry under its name.</summary>
        public static void SetControlsText(Control control)
        {
            foreach (Control child in control.Controls)
                SetControlText(child);
        }

        /// <summary>Sets the text of this control, and of the controls below it, that have an entry under their name.</summary>
        public static void SetControlText(Control control)
        {
            if (control.Name != null && Strings.TryGetValue(control.Name, out string text))
                control.Text = text;
            SetControlsText(control);
        }
    }
}
