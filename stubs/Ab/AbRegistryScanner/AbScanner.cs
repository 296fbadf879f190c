// Stand-in for the maker's AbRegistryScanner library: finds registry values that point to missing files,
// and deletes them after saving a backup set.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using AbRegistryScanner.Events;
using AbRegistryScanner.Interfaces;
using AbRegistryWrapper.Backup;
using AbSettings;
using Microsoft.Win32;

namespace AbRegistryScanner
{
    namespace Interfaces
    {
        public interface IScanner
        {
            string Name { get; set; }
            bool ShouldExecute { get; set; }
        }
    }

    namespace Events
    {
        public class ScanProgressEventArgs : EventArgs
        {
            public int Percentage { get; set; }
            public Exception Exception { get; set; }
        }

        public class EntryDeletedEventArgs : EventArgs
        {
            public int CurrentStep { get; set; }
            public int OverallSteps { get; set; }
        }
    }

    public class AbScanResultItem
    {
        public string ScannerName { get; set; }
        /// <summary>
        /// The key's full name, e.g. HKEY_CURRENT_USER\Software\...
        /// </summary>
        public string KeyPath { get; set; }
        public string ValueName { get; set; }
        public object Value { get; set; }
        public RegistryValueKind ValueKind { get; set; }
    }

    public class AbScanner
    {
        private string _keycachePath;

        public AbScanner()
        {
            Scanners = new ObservableCollection<IScanner>();
            ResultItems = new ObservableCollection<AbScanResultItem>();
        }

        public event Action<AbScanResultItem> OnEntryFound;
        public event Action<EntryDeletedEventArgs> OnEntryDeleted;
        public event Action<ScanProgressEventArgs> OnScannerProgress;
        public event Action OnScannerFinished;
        public event Action OnCleaningFinished;
        /// <summary>
        /// A scanner was switched on or off while results are held.
        /// </summary>
        public event Action OnScannerDirty;

        public ObservableCollection<IScanner> Scanners { get; private set; }

        /// <summary>
        /// Changed under a lock on the collection itself, as the scan runs off the UI thread.
        /// </summary>
        public ObservableCollection<AbScanResultItem> ResultItems { get; private set; }

        /// <summary>
        /// Makes the scanners anew; the file keeps each scanner's on/off state as "TypeName=True".
        /// </summary>
        public void Init(string keycachePath)
        {
            _keycachePath = keycachePath;
            var saved = File.Exists(keycachePath)
                ? File.ReadAllLines(keycachePath).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
            Scanners.Clear();
            foreach (var scanner in RegistryPathScanner.CreateAll())
            {
                string state;
                scanner.ShouldExecute = !saved.TryGetValue(scanner.GetType().Name, out state) || state == bool.TrueString;
                scanner.PropertyChanged += Scanner_PropertyChanged;
                Scanners.Add(scanner);
            }
        }

        private void Scanner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ShouldExecute") return;
            Directory.CreateDirectory(Path.GetDirectoryName(_keycachePath));
            File.WriteAllLines(_keycachePath, Scanners.Select(s => s.GetType().Name + "=" + s.ShouldExecute));
            if (ResultItems.Count > 0 && OnScannerDirty != null) OnScannerDirty();
        }

        public void ScanRegistry()
        {
            lock (ResultItems) ResultItems.Clear();
            var scanners = Scanners.OfType<RegistryPathScanner>().Where(s => s.ShouldExecute).ToList();
            for (var i = 0; i < scanners.Count; i++)
            {
                Exception error = null;
                try
                {
                    foreach (var item in scanners[i].Scan())
                    {
                        lock (ResultItems) ResultItems.Add(item);
                        if (OnEntryFound != null) OnEntryFound(item);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (OnScannerProgress != null) OnScannerProgress(new ScanProgressEventArgs { Percentage = (i + 1) * 100 / scanners.Count, Exception = error });
            }
            if (OnScannerFinished != null) OnScannerFinished();
        }

        /// <summary>
        /// Saves the items as a backup set in the folder, then deletes their values; a value that can't be
        /// deleted is logged and stays in the results.
        /// </summary>
        public void CleanTheRegistry(string backupFolder, List<AbScanResultItem> items)
        {
            new AbRegistryBackup().Save(backupFolder, DateTime.Now.ToString("g"), items);
            for (var i = 0; i < items.Count; i++)
            {
                try
                {
                    using (var key = RegistryPathScanner.OpenKey(items[i].KeyPath, true))
                    {
                        if (key != null) key.DeleteValue(items[i].ValueName, false);
                    }
                    lock (ResultItems) ResultItems.Remove(items[i]);
                }
                catch (Exception e)
                {
                    G.log(e);
                }
                if (OnEntryDeleted != null) OnEntryDeleted(new EntryDeletedEventArgs { CurrentStep = i + 1, OverallSteps = items.Count });
            }
            if (OnCleaningFinished != null) OnCleaningFinished();
        }
    }
}
