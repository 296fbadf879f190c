// Stand-in for the maker's AbSettingsKeeper library: named settings of an application kept in a JSON file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace AbSettingsKeeper
{
    namespace Managers
    {
        public enum ManagerType
        {
            JSON
        }
    }

    public class SettingsEntry
    {
        public string Value { get; set; }

        public DateTime? DateValue
        {
            get
            {
                DateTime date;
                return DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date) ? date : (DateTime?)null;
            }
        }
    }

    /// <summary>
    /// Every call reads the file again, so keepers of the same application share their entries.
    /// </summary>
    public class SettingsKeeper
    {
        private readonly string _appName;

        public SettingsKeeper(Managers.ManagerType managerType, string appName)
        {
            _appName = appName;
        }

        private string FilePath
        {
            get { return Path.Combine(AbSettings.G.GetLocalAppDataPath(_appName), "settings.json"); }
        }

        private Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        private void Write(string name, string value)
        {
            var entries = Read();
            entries[name] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(entries, Formatting.Indented));
        }

        public void SetEntry(string name, string value) { Write(name, value); }

        public void SetEntry(string name, bool value) { Write(name, value.ToString(CultureInfo.InvariantCulture)); }

        public void SetEntry(string name, int value) { Write(name, value.ToString(CultureInfo.InvariantCulture)); }

        public void SetEntry(string name, DateTime value) { Write(name, value.ToString("o", CultureInfo.InvariantCulture)); }

        public SettingsEntry GetEntry(string name)
        {
            string value;
            return Read().TryGetValue(name, out value) ? new SettingsEntry { Value = value } : null;
        }

        public string GetValue(string name, string defaultValue)
        {
            var entry = GetEntry(name);
            return entry != null ? entry.Value : defaultValue;
        }

        public bool GetValue(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetValue(name, (string)null), out value) ? value : defaultValue;
        }

        public int GetValue(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(name, (string)null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
    }
}
