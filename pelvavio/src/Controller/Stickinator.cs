using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;

namespace pelvavio.Controller
{
    /// <summary>
    /// Keeps the program's settings: values by name and the list of settings files, in a file
    /// under the user's application data, read at start and written by SaveDirectory; and the
    /// running window's Handle and ProcessId in the current user's registry.
    /// </summary>
    public class Stickinator
    {
        public const string REGISTRY_KEY = "Software\\PhotoEditor\\Instance";
        public const string REGISTRY_KEY_OLDVERSION = "Software\\PhotoEditor\\OldInstance";

        /// <summary>One settings file; Enabled says whether batch and Load Settings offer it.</summary>
        public class BatchSettings
        {
            public bool Enabled;
            public string Value;

            public BatchSettings(bool enabled, string value)
            {
                Enabled = enabled;
                Value = value;
            }
        }

        private static Stickinator s_instance;
        private Dictionary<string, string> _values = new Dictionary<string, string>();
        public List<BatchSettings> BatchSetting = new List<BatchSettings>();

        /// <summary>Where the settings are kept; tests point it at a folder of their own.</summary>
        public static string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "pelvavio", "settings.xml");

        private Stickinator()
        {
            if (!File.Exists(SettingsFile))
                return;
            XElement root = XElement.Load(SettingsFile);
            foreach (XElement value in root.Elements("value"))
                _values[(string)value.Attribute("name")] = value.Value;
            foreach (XElement setting in root.Elements("batchsetting"))
                BatchSetting.Add(new BatchSettings((bool)setting.Attribute("enabled"), setting.Value));
        }

        public static Stickinator getInstance()
        {
            if (s_instance == null)
                s_instance = new Stickinator();
            return s_instance;
        }

        /// <summary>"" for a value never set.</summary>
        public string GetValue(string key)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : "";
        }

        public void SetValue(string key, string value)
        {
            _values[key] = value;
        }

        public int GetInteger(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(key), out value) ? value : defaultValue;
        }

        /// <summary>Forgets every value whose name starts with the prefix.</summary>
        public void RemoveValues(string prefix)
        {
            List<string> keys = new List<string>(_values.Keys);
            foreach (string key in keys)
                if (key.StartsWith(prefix))
                    _values.Remove(key);
        }

        public void SaveDirectory()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            XElement root = new XElement("settings");
            foreach (KeyValuePair<string, string> value in _values)
                root.Add(new XElement("value", new XAttribute("name", value.Key), value.Value));
            foreach (BatchSettings setting in BatchSetting)
                root.Add(new XElement("batchsetting", new XAttribute("enabled", setting.Enabled), setting.Value));
            root.Save(SettingsFile);
        }

        /// <summary>null when the key or the value does not exist.</summary>
        public static string LoadRegisty(string key, string valueName)
        {
            using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(key))
                return subKey == null ? null : subKey.GetValue(valueName) as string;
        }

        public static void StickyRegisty(string key, string valueName, string value)
        {
            using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(key))
                subKey.SetValue(valueName, value);
        }

        public static void DeleteRegisty(string key, string valueName)
        {
            using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(key, true))
                if (subKey != null)
                    subKey.DeleteValue(valueName, false);
        }
    }
}
