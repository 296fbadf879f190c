// Stand-in for the maker's AbRegistryScanner library: the scanners, one a registry key, sharing one rule.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using AbRegistryScanner.Interfaces;
using Microsoft.Win32;

namespace AbRegistryScanner
{
    /// <summary>
    /// A value below the scanner's key whose name or data is a rooted path to a file or folder that no
    /// longer exists is a finding.
    /// </summary>
    public abstract class RegistryPathScanner : IScanner, INotifyPropertyChanged
    {
        private readonly RegistryKey _root;
        private readonly string _subKey;
        private string _name;
        private bool _shouldExecute;

        protected RegistryPathScanner(RegistryKey root, string subKey)
        {
            _root = root;
            _subKey = subKey;
            _name = GetType().Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return _name; }
            set { _name = value; InvokePropertyChanged("Name"); }
        }

        public bool ShouldExecute
        {
            get { return _shouldExecute; }
            set { _shouldExecute = value; InvokePropertyChanged("ShouldExecute"); }
        }

        private void InvokePropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public static IEnumerable<RegistryPathScanner> CreateAll()
        {
            return typeof(RegistryPathScanner).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(RegistryPathScanner)) && !t.IsAbstract)
                .OrderBy(t => t.Name)
                .Select(t => (RegistryPathScanner)Activator.CreateInstance(t));
        }

        /// <summary>
        /// Opens a key by its full name, e.g. HKEY_CURRENT_USER\Software\x.
        /// </summary>
        public static RegistryKey OpenKey(string keyPath, bool writable)
        {
            var parts = keyPath.Split(new[] { '\\' }, 2);
            var root = RegistryKey.OpenBaseKey(
                (RegistryHive)Enum.Parse(typeof(RegistryHive), parts[0].Replace("HKEY_", "").Replace("_", ""), true), RegistryView.Default);
            return parts.Length == 1 ? root : root.OpenSubKey(parts[1], writable);
        }

        public IEnumerable<AbScanResultItem> Scan()
        {
            using (var key = _root.OpenSubKey(_subKey))
            {
                return key == null ? Enumerable.Empty<AbScanResultItem>() : Scan(key).ToList();
            }
        }

        private IEnumerable<AbScanResultItem> Scan(RegistryKey key)
        {
            foreach (var valueName in key.GetValueNames())
            {
                var value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                if (IsMissingPath(valueName) || IsMissingPath(value as string))
                {
                    yield return new AbScanResultItem
                    {
                        ScannerName = Name,
                        KeyPath = key.Name,
                        ValueName = valueName,
                        Value = value,
                        ValueKind = key.GetValueKind(valueName)
                    };
                }
            }
            foreach (var subKeyName in key.GetSubKeyNames())
            {
                RegistryKey subKey;
                try
                {
                    subKey = key.OpenSubKey(subKeyName);
                }
                catch (System.Security.SecurityException)
                {
                    continue;
                }
                if (subKey == null) continue;
                using (subKey)
                {
                    foreach (var item in Scan(subKey)) yield return item;
                }
            }
        }

        private static bool IsMissingPath(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;
            var path = Environment.ExpandEnvironmentVariables(text.Trim().Trim('"'));
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(path)) return false;
            return !File.Exists(path) && !Directory.Exists(path);
        }
    }

    public class FileExtensionsScanner : RegistryPathScanner
    {
        public FileExtensionsScanner() : base(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts") { }
    }

    public class ClassesScanner : RegistryPathScanner
    {
        public ClassesScanner() : base(Registry.ClassesRoot, "CLSID") { }
    }

    public class FontsScanner : RegistryPathScanner
    {
        public FontsScanner() : base(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts") { }
    }

    public class HelpScanner : RegistryPathScanner
    {
        public HelpScanner() : base(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\Help") { }
    }

    public class HiddenKeyScanner : RegistryPathScanner
    {
        public HiddenKeyScanner() : base(Registry.CurrentUser, @"Software\Classes\Local Settings\Software\Microsoft\Windows\Shell\MuiCache") { }
    }

    public class HistoryStartScanner : RegistryPathScanner
    {
        public HistoryStartScanner() : base(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\TypedPaths") { }
    }

    public class MruScanner : RegistryPathScanner
    {
        public MruScanner() : base(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\RunMRU") { }
    }

    public class SharedDllScanner : RegistryPathScanner
    {
        public SharedDllScanner() : base(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs") { }
    }

    public class SoftwarePathScanner : RegistryPathScanner
    {
        public SoftwarePathScanner() : base(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths") { }
    }

    public class StartupScanner : RegistryPathScanner
    {
        public StartupScanner() : base(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Run") { }
    }

    public class SystemSoftwareScanner : RegistryPathScanner
    {
        public SystemSoftwareScanner() : base(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\Folders") { }
    }

    public class UninstallEntriesScanner : RegistryPathScanner
    {
        public UninstallEntriesScanner() : base(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall") { }
    }
}
