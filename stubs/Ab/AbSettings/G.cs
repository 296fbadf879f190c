// Stand-in for the maker's AbSettings library: the shared settings, language and log of an application.
using System;
using System.IO;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbSettings
{
    public class AppSettings
    {
        public string AppName { get; set; }
        public string ApplicationTitle { get; set; }
        public string ApiUrl { get; set; }
    }

    public static class G
    {
        private static LanguageInfo _language;
        private static readonly object _logLock = new object();

        public static event EventHandler CurrentLanguageChanged;

        public static AppSettings S { get; } = new AppSettings();

        /// <summary>
        /// The keeper reads and writes its file on each call, so a new one per access is the same store.
        /// </summary>
        public static SettingsKeeper Sk
        {
            get { return new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.JSON, S.AppName); }
        }

        /// <summary>
        /// Setting a language of another culture than the current one raises CurrentLanguageChanged.
        /// </summary>
        public static LanguageInfo Language
        {
            get { return _language; }
            set
            {
                var changed = value != null && (_language == null || _language.LanguageCultureName != value.LanguageCultureName);
                _language = value;
                if (changed && CurrentLanguageChanged != null)
                {
                    CurrentLanguageChanged(null, EventArgs.Empty);
                }
            }
        }

        public static string GetLocalAppDataPath()
        {
            return GetLocalAppDataPath(S.AppName);
        }

        internal static string GetLocalAppDataPath(string appName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotia", appName ?? string.Empty) + Path.DirectorySeparatorChar;
        }

        public static string GetLocalAppDataLangPath()
        {
            return Path.Combine(GetLocalAppDataPath(), "lang") + Path.DirectorySeparatorChar;
        }

        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// The scan logs from its worker thread, so writes are taken one at a time.
        /// </summary>
        public static void log(string message)
        {
            lock (_logLock)
            {
                Directory.CreateDirectory(GetLocalAppDataPath());
                File.AppendAllText(Path.Combine(GetLocalAppDataPath(), "log.txt"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
            }
        }

        public static void log(Exception exception)
        {
            log(exception.ToString());
        }
    }
}
