// Stand-in for the maker's AbRegistryDefrag library: the registry's hive files and how much compacting
// them could gain. Compacting a live hive needs Windows itself; this stand-in only logs that it did not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AbRegistryDefrag.Models;
using AbSettings;
using Microsoft.Win32;

namespace AbRegistryDefrag
{
    namespace Models
    {
        public class NeedForRegistrationArgs
        {
            public int PercentageValue { get; set; }
            public int NumberOfClusters { get; set; }
        }
    }

    public class AbHive
    {
        private const int ClusterSize = 4096;

        public AbHive(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }

        public int NumberOfClusters { get; private set; }

        public void Analyze()
        {
            NumberOfClusters = (int)((new FileInfo(FilePath).Length + ClusterSize - 1) / ClusterSize);
        }

        public void Compact()
        {
            G.log("Hive " + FilePath + " was not compacted: that needs Windows itself.");
        }
    }

    public class AbHiveManager
    {
        /// <summary>
        /// The hive files named under HKLM\SYSTEM\CurrentControlSet\Control\hivelist, found on the local drives.
        /// </summary>
        public static List<AbHive> GetAllAnalyzableHives()
        {
            var hives = new List<AbHive>();
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\hivelist"))
            {
                if (key == null) return hives;
                foreach (var name in key.GetValueNames())
                {
                    // A device path such as \Device\HarddiskVolume2\Windows\System32\config\SYSTEM.
                    var parts = (Convert.ToString(key.GetValue(name)) ?? string.Empty).Split(new[] { '\\' }, 4);
                    if (parts.Length < 4) continue;
                    var file = DriveInfo.GetDrives().Select(d => Path.Combine(d.RootDirectory.FullName, parts[3])).FirstOrDefault(File.Exists);
                    if (file != null) hives.Add(new AbHive(file));
                }
            }
            return hives;
        }

        /// <summary>
        /// The clusters the hive files take, and as potential the used share of their drive: the fuller the
        /// drive, the less room the hives had to stay in one piece.
        /// </summary>
        public static NeedForRegistrationArgs GetNeedForDefragging()
        {
            var hives = GetAllAnalyzableHives();
            if (hives.Count == 0) return new NeedForRegistrationArgs();
            hives.ForEach(h => h.Analyze());
            var drive = new DriveInfo(Path.GetPathRoot(hives[0].FilePath));
            return new NeedForRegistrationArgs
            {
                NumberOfClusters = hives.Sum(h => h.NumberOfClusters),
                PercentageValue = (int)(100 - drive.AvailableFreeSpace * 100 / drive.TotalSize)
            };
        }
    }
}
