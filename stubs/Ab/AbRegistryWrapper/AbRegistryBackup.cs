// Stand-in for the maker's AbRegistryWrapper library: backup sets of registry values, one XML file a set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AbRegistryScanner;
using AbRegistryWrapper.Backup.Interfaces;
using Microsoft.Win32;

namespace AbRegistryWrapper.Backup
{
    namespace Interfaces
    {
        public interface IBackupSet
        {
            int Id { get; }
            DateTime Date { get; }
            string Description { get; }
        }
    }

    public class BackupSet : IBackupSet
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
    }

    public class AbRegistryBackup
    {
        private static string SetPath(string folder, long id)
        {
            return Path.Combine(folder, id + ".xml");
        }

        /// <summary>
        /// Writes the values as a new set with the next free id and returns that id.
        /// </summary>
        public int Save(string folder, string description, IEnumerable<AbScanResultItem> items)
        {
            Directory.CreateDirectory(folder);
            var id = GetAllBackupItems(folder).Select(s => s.Id).DefaultIfEmpty(0).Max() + 1;
            new XElement("backup",
                new XAttribute("id", id),
                new XAttribute("date", DateTime.Now.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("description", description),
                items.Select(i => new XElement("value",
                    new XAttribute("key", i.KeyPath),
                    new XAttribute("name", i.ValueName),
                    new XAttribute("kind", i.ValueKind),
                    ToText(i.Value, i.ValueKind)))).Save(SetPath(folder, id));
            return id;
        }

        public List<IBackupSet> GetAllBackupItems(string folder)
        {
            if (!Directory.Exists(folder)) return new List<IBackupSet>();
            return Directory.GetFiles(folder, "*.xml")
                .Select(f => XElement.Load(f))
                .Select(x => (IBackupSet)new BackupSet
                {
                    Id = (int)x.Attribute("id"),
                    Date = DateTime.Parse((string)x.Attribute("date"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    Description = (string)x.Attribute("description")
                })
                .OrderByDescending(s => s.Id)
                .ToList();
        }

        /// <summary>
        /// Writes every value of the set back to its key.
        /// </summary>
        public void Restore(string folder, int id)
        {
            foreach (var value in XElement.Load(SetPath(folder, id)).Elements("value"))
            {
                var kind = (RegistryValueKind)Enum.Parse(typeof(RegistryValueKind), (string)value.Attribute("kind"));
                Registry.SetValue((string)value.Attribute("key"), (string)value.Attribute("name"), FromText(value.Value, kind), kind);
            }
        }

        public void Delete(string folder, uint id)
        {
            File.Delete(SetPath(folder, id));
        }

        private static string ToText(object value, RegistryValueKind kind)
        {
            switch (kind)
            {
                case RegistryValueKind.Binary: return Convert.ToBase64String((byte[])value);
                case RegistryValueKind.MultiString: return string.Join("\n", (string[])value);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object FromText(string text, RegistryValueKind kind)
        {
            switch (kind)
            {
                case RegistryValueKind.Binary: return Convert.FromBase64String(text);
                case RegistryValueKind.MultiString: return text.Split('\n');
                case RegistryValueKind.DWord: return int.Parse(text, CultureInfo.InvariantCulture);
                case RegistryValueKind.QWord: return long.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }
    }

    namespace SystemRestore
    {
        /// <summary>
        /// Plain stand-in: Windows' System Restore is only read from its settings in the registry.
        /// </summary>
        public static class AbSystemBackup
        {
            public static bool SysRestoreRunning()
            {
                var interval = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore", "RPSessionInterval", 0);
                return Convert.ToInt32(interval ?? 0) == 1;
            }
        }
    }
}
