using System.Linq;
using System.Reflection;
using AbFlexTrans;
using AbSettings;
using RegistryCleaner.Utils;

namespace RegistryCleaner.ViewModel
{
    /// <summary>
    /// View model for the settings screen; the chosen language is kept in G.Sk under "Language".
    /// </summary>
    public class SettingsViewModel : ViewModelSettingsKeeperBase
    {
        public static string VersionInfo
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// The culture name of the language; setting it also switches G.Language to that language.
        /// </summary>
        public string Language
        {
            get { return GetSkValue("en"); }
            set
            {
                G.Language = LanguageManager.Instance.GetSupportedLanguages().FirstOrDefault(l => l.LanguageCultureName == value) ?? G.Language;
                InvokeSkPropertyChanged(value);
            }
        }
    }
}
