/*
 * Holds the program's localized UI texts as one bindable object, with one public string property
 * per text. Each property's name is its key: LanguageFactory.FillInstance is given the Language
 * type and the object to fill from the current language, and the DefaultValue and German
 * attributes carry the English and German texts. When AbSettings.G raises CurrentLanguageChanged,
 * the object is refilled and PropertyChanged is raised for every public instance property name, so
 * WPF bindings read the new texts again. WriteLanguageFiles gathers the attribute texts and merges
 * them into default.lang and de.lang. The Get...Link and GetManualName helpers read per-language
 * settings whose property names end in the lowercased culture name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Animation;
using AbSettings;
using System.Reflection;
using AbFlexTrans;
using System.Linq;
using RegistryCleaner.ViewModel;

namespace RegistryCleaner
{
    /// <summary>
    /// Implements INotifyPropertyChanged so views bound to Instance refresh after a language
    /// switch; the texts are auto-properties with no change logic of their own.
    /// </summary>
    public class Language : INotifyPropertyChanged
    {
        /// <summary>
        /// The shared object. It is set in the Instance getter on first access and also by every
        /// constructor run, so the most recently constructed Language becomes the shared one.
        /// </summary>
        private static Language _instance;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The static constructor runs once before the type is first used. It makes Language the
        /// default type for the string-format converter before any conversion can run.
        /// </summary>
        static Language()
        {
            AbGui.Converters.StringToLocalizedStringFormatConverter.DefaultLanguageTypeToApplyToConversions = typeof(Language);
        }

        #region "NO CHANGE"

        /// <summary>
        /// Lazily creates the shared object on first read and returns it on every later read.
        /// </summary>
        public static Language Instance
        {
            get
            {

                if (_instance == null)
                {
                    // The constructor fills the properties from the current language and also
                    // assigns _instance itself.
                    _instance = new Language();
                    // Subscribes a handler that refills the shared object from the new language
                    // and then notifies every property name.
                    AbSettings.G.CurrentLanguageChanged += (d, e) =>
                    {
                        LanguageFactory.FillInstance(typeof(Language), _instance);
                        _instance.allPropertyChanged();
                    };


                }

                return
                    _instance;
            }
            private set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// DON'T REMOVE  this property and it's content!
        /// It is for the splashscreen,
        /// because everytime splashscreen is opened the str_Version is not loaded.
        /// </summary>
        public string VersionInfo
        {
            // Delegates to SettingsViewModel on every read, so the splash screen gets the value at
            // bind time instead of relying on a filled str_ entry.
            get { return SettingsViewModel.VersionInfo; }
        }

        /// <summary>
        /// Returns the current AbSettings language object on each read without caching it. Because
        /// it is public, its name is in m_properties and gets notified after a language change.
        /// </summary>
        public LanguageInfo LanguageInfo
        {
            get
            {
                return AbSettings.G.Language;
            }
        }


        /// <summary>
        /// Compares the whole lowercased culture name to "en". For example, "EN" gives "en" and
        /// returns true, while "en-US" gives "en-us" and returns false. A null name also returns
        /// false.
        /// </summary>
        public bool IsEnglish()
        {
            return (!string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) &&
                 GetLanguageShortLettersLowercase() == "en");

        }

        /// <summary>
        /// Same comparison against "de". "DE" returns true and "de-AT" returns false.
        /// </summary>
        public bool IsGerman()
        {
            return (!string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) &&
                 GetLanguageShortLettersLowercase() == "de");

        }

        /// <summary>
        /// Static form for callers without an instance. Reading Instance creates the shared object
        /// if none exists yet.
        /// </summary>
        public static bool IsGermanStatic()
        {
            return (!string.IsNullOrEmpty(Instance.GetLanguageShortLettersLowercase()) &&
                 Instance.GetLanguageShortLettersLowercase() == "de");

        }

        /// <summary>
        /// Returns null when there is no current language or it has no culture name. Otherwise it
        /// returns the full culture name lowercased with the current culture's rules, e.g. "De"
        /// becomes "de". The IsEnglish and IsGerman checks and the settings-name builders all
        /// depend on this value.
        /// </summary>
        public string GetLanguageShortLettersLowercase()
        {
            if (AbSettings.G.Language == null || AbSettings.G.Language.LanguageCultureName == null) return null;
            return AbSettings.G.Language.LanguageCultureName.ToLower();
        }


        #endregion

        /// <summary>
        /// A field initializer, so it runs before the constructor body, and allPropertyChanged can
        /// use it there. It holds the names of all public instance properties: the localized
        /// strings plus VersionInfo, LanguageInfo and HasManual.
        /// </summary>
        private string[] m_properties =
            typeof(Language).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select((item) => item.Name).ToArray();

        /// <summary>
        /// Public, so instances can also be created outside Instance, for example from XAML. Each
        /// one fills itself, raises notifications and takes over as the shared object.
        /// </summary>
        public Language()
        {
            // Fills the string properties from the current language before anything reads them.
            LanguageFactory.FillInstance(typeof(Language), this);

            allPropertyChanged();
            // Replaces the shared object with this one, so later Instance reads return the newest
            // instance.
            _instance = this;
            // Each instance adds its own handler that refills and notifies only that instance when
            // the language changes.
            AbSettings.G.CurrentLanguageChanged += (d, e) =>
            {
                LanguageFactory.FillInstance(typeof(Language), this);
                allPropertyChanged();
            };

        }

        /// <summary>
        /// Raises PropertyChanged for one name. The null check covers the case where nobody is
        /// subscribed.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Raises one event per property name from m_properties instead of a single event for all
        /// properties. A class with N public properties therefore raises N events.
        /// </summary>
        private void allPropertyChanged()
        {
            foreach (var item in m_properties)
            {
                NotifyPropertyChanged(item);
            }
        }

        /// <summary>
        /// Generates .lang files.
        /// </summary>
        public void WriteLanguageFiles(bool fromApplication = false)
        {
            // Any exception is logged with its message and rethrown. In that case the final
            // allPropertyChanged is skipped.
            try
            {


                // Keys are property names. Values are the DefaultValue (English) and German
                // attribute texts, not the texts currently loaded.
                Dictionary<string, string> EnglishAttributeEntries = new Dictionary<string, string>();
                Dictionary<string, string> GermanAttributeEntries = new Dictionary<string, string>();


                // Walks every public instance property name, including the non-text ones. Those
                // are filtered out next.
                foreach (var propertyName in m_properties)
                {
                    // Only string properties are localized texts. This drops LanguageInfo and
                    // HasManual.
                    if (typeof(Language).GetProperty(propertyName).PropertyType != typeof(string)) continue;
                    // Read-only properties such as VersionInfo cannot be set, so they are skipped
                    // too.
                    if (!typeof(Language).GetProperty(propertyName).CanWrite) continue;
                    // Loads the current language's entry for this name into the property. The
                    // value read back below therefore comes from the .lang data.
                    typeof(Language).GetProperty(propertyName).SetValue(this, AbSettings.G.Language.GetEntry(propertyName),null);

                  

                    // When not called from the application, the language manager is set up with a
                    // JSON settings keeper for the app name and asked for its supported languages.
                    // This happens inside the loop, once per processed property.
                    if (!fromApplication)
                    {
                        LanguageManager.InitializeLanguageManager(
                            new AbSettingsKeeper.SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.JSON,
                                                                AbSettings.G.S.AppName));
                        LanguageManager.Instance.GetSupportedLanguages();

                    }

                    // The value just loaded. Only its emptiness matters below.
                    var propertyValue = (string)typeof(Language).GetProperty(propertyName).GetValue(this,null);
                    var defaultValueAttributes =
                        typeof(Language).GetProperty(propertyName).GetCustomAttributes(typeof(DefaultValueAttribute),
                                                                                       false);
                    var germanAttributes =
                        typeof(Language).GetProperty(propertyName).GetCustomAttributes(typeof(GermanAttribute),
                                                                                       false);
                    string defaultValue = null;
                    // The English text is taken only when there is exactly one DefaultValue
                    // attribute. A property with none is not added to the English file.
                    if (defaultValueAttributes.Length == 1)
                    {
                        defaultValue = (string)((DefaultValueAttribute)defaultValueAttributes[0]).Value;
                        // If the current language has no text for this name, the property is
                        // logged and set to the English default so the UI never shows an empty
                        // string for it.
                        if (string.IsNullOrEmpty(propertyValue))
                        {
                            AbSettings.G.log(string.Format("PROPERTY {0} NOT SET! Replacing with DefaultValue ", propertyName));
                            typeof(Language).GetProperty(propertyName).SetValue(this,defaultValue,null);
                            
                        }

                        // Adds the attribute default, not the loaded value. Property names in a
                        // class are unique, so this Add does not meet a duplicate key for the same
                        // name.
                        EnglishAttributeEntries.Add(propertyName, defaultValue);
                    }
                    // German text is collected independently of the English one. A property can
                    // appear in either dictionary, both, or neither.
                    if (germanAttributes.Length == 1)
                    {
                        GermanAttributeEntries.Add(propertyName, ((GermanAttribute)germanAttributes[0]).Value);
                    }

                }

                // Merges both dictionaries into the .lang files only after every property has been
                // processed.
                writeAttributeValuesToLangFiles(EnglishAttributeEntries, GermanAttributeEntries);
            }
            catch (Exception e)
            {
                AbSettings.G.log(e.Message);
                throw;
            }
            // Notifies all properties so bindings show the values loaded and defaulted above.
            allPropertyChanged();

        }

        /// <summary>
        /// Writes all Attributes of the strings to the .lang-Files. 
        /// </summary>
        private void writeAttributeValuesToLangFiles(Dictionary<string, string> EnglishAttributeEntries,
                                                     Dictionary<string, string> GermanAttributeEntries)
        {
            // Source path is the "lang" folder under the current working directory. If that file
            // does not exist, the English entries are not written at all.
            var defaultLangPath = Path.Combine(Directory.GetCurrentDirectory() + "\\lang\\default.lang");
            if (EnglishAttributeEntries.Count > 0 && File.Exists(defaultLangPath))
            {
                var defaultLangInfo = AbFlexTrans.AbFlexTrans.LoadFromFile(defaultLangPath);
                foreach (var entry in EnglishAttributeEntries)
                {
                    // Keys whose lowercased name ends in "immutable" or "nochange" are only added
                    // when the file has no text for them, so existing translations of those keys
                    // are kept. All other keys are overwritten with the attribute text.
                    if (entry.Key.ToLower().EndsWith("immutable") || entry.Key.ToLower().EndsWith("nochange"))
                    {
                        if (string.IsNullOrEmpty(defaultLangInfo.GetEntry(entry.Key)))
                            defaultLangInfo.Entries.Add(entry.Key, entry.Value);
                    }
                    else
                        defaultLangInfo.Entries[entry.Key] = entry.Value;
                }
                // The merged result is written two directories above the working directory, not
                // back to the lang folder it was read from.
                AbFlexTrans.AbFlexTrans.WriteToFile(defaultLangInfo,@"../../default.lang");
            }


            // Same flow for German: read from lang\de.lang under the working directory and skipped
            // if that file is missing.
            var deLangPath = Path.Combine(Directory.GetCurrentDirectory() + "\\lang\\de.lang");
            if (GermanAttributeEntries.Count > 0 && File.Exists(deLangPath))
            {
                var germanLangInfo = AbFlexTrans.AbFlexTrans.LoadFromFile(deLangPath);

                foreach (var entry in GermanAttributeEntries)
                {
                    // The same keep-existing rule applies to keys ending in "immutable" or
                    // "nochange".
                    if (entry.Key.ToLower().EndsWith("immutable") || entry.Key.ToLower().EndsWith("nochange"))
                    {
                        if (string.IsNullOrEmpty(germanLangInfo.GetEntry(entry.Key)))
                            germanLangInfo.Entries.Add(entry.Key, entry.Value);
                    }
                    else
                        germanLangInfo.Entries[entry.Key] = entry.Value;
                }
                // German output also goes two directories above the working directory.
                AbFlexTrans.AbFlexTrans.WriteToFile(germanLangInfo,@"../../de.lang");
            }
        }

        #region 

        #region Main/base things


            /// <summary>
            /// Each text below follows one pattern: the property name is the language key,
            /// DefaultValue holds the English text and German the German one. A new text needs a
            /// public settable string property with both attributes so FillInstance, the defaulting
            /// in WriteLanguageFiles and the .lang merge all pick it up.
            /// </summary>
            [DefaultValue("I use RegistryCleaner to keep my Computer clean - and it works great :-)")]
            [German("Ich nutze RegistryCleaner, um meinen Computer sauber zu halten - und es funktioniert super :-)")]
            public string SocialBallon_SocialMessage { get; set; }

            [DefaultValue("Keep the Registry clean")]
            [German("Die Registry sauber halten")]
            public string SocialBallon_SocialTitle { get; set; }

            [DefaultValue("The Template")]
            [German("Die Vorlage")]
            public string MainWindow_Title { get; set; }

            [DefaultValue("Sorry, the 30 days test period is up. Please buy the full version if you would like to continue using it.")]
            [German("Die 30 Tage der Testversion sind abgelaufen. Bitte kaufen Sie das Programm, wenn Sie es weiter verwenden wollen.")]
            public string Sorry30daysUp { get; set; }

            [DefaultValue("Generate .lang files")]
            [German(".lang Dateien generieren")]
            public string GenerateLanguageFiles { get; set; }

            [DefaultValue("copy .lang changes to Language.cs")]
            [German(".lang Datei-Änderungen in Language.cs kopieren")]
            public string LanguageToLang { get; set; }

            [DefaultValue("Manual")]
            [German("Handbuch")]
            public string MainWindow_Manual { get; set; }

            [DefaultValue("Settings")]
            [German("Einstellungen")]
            public string MainWindow_Settings { get; set; }

            [DefaultValue("Close")]
            [German("Schließen")]
            public string MainWindow_Close { get; set; }

            [DefaultValue("Continue")]
            [German("Fortsetzen")]
            public string MsgBox_Continue { get; set; }

            [DefaultValue("Yes")]
            [German("Ja")]
            public string MsgBox_Yes { get; set; }

            [DefaultValue("No")]
            [German("Nein")]
            public string MsgBox_No { get; set; }

            [DefaultValue("OK")]
            [German("OK")]
            public string MsgBox_OK { get; set; }

            [DefaultValue("Cancel")]
            [German("Abbrechen")]
            public string MsgBox_Cancel { get; set; }

            [DefaultValue("Please donate!")]
            [German("Bitte Spenden Sie!")]
            public string Buy_Title { get; set; }


            [DefaultValue("This programm is a 30-day-trial. If you are happy with this program, please consider buying it.")]
            [German("Bei diesem Programm handelt es sich um eine 30-Tage-Testversion. Wenn Sie mit der Software zufrieden sind, kaufen Sie bitte das Programm.")]
            public string Buy_InfoText { get; set; }

            [DefaultValue("Yes")]
            [German("Ja")]
            public string Buy_YesTitle { get; set; }

            [DefaultValue("I would like to buy the program for 12,90 Euro")]
            [German("Ich möchte das Programm für 12,90 Euro kaufen")]
            public string Buy_YesText { get; set; }

            [DefaultValue("No")]
            [German("Nein")]
            public string Buy_NoTitle { get; set; }

            [DefaultValue("I don't want to buy the program now.")]
            [German("Ich möchte das Programm jetzt nicht kaufen.")]
            public string Buy_NoText { get; set; }

            [DefaultValue("No update was found.")]
            [German("Es wurde kein Update gefunden.")]
            public string UpdateBallon_NoUpdateFound { get; set; }


            [DefaultValue("Hint")]
            [German("Hinweis")]
            public string MessageBoxHintTitle { get; set; }

            /// <summary>
            /// Contains the placeholder {0}, so it has to be formatted with one argument, the
            /// number of days left. For example, 5 gives "This trial version ends in 5 days."
            /// </summary>
            [DefaultValue("This trial version ends in {0} days.")]
            [German("Die Testversion läuft in {0} Tagen ab.")]
            public string TrialVersionEndsInDays { get; set; }

            /// <summary>
            /// Singular form with the same {0} placeholder, kept separate from the plural text
            /// above.
            /// </summary>
            [DefaultValue("This trial version ends in {0} day.")]
            [German("Die Testversion läuft in {0} Tag ab.")]
            public string TrialVersionEndsInOneDay { get; set; }

            [DefaultValue("Warning: Pending Windows Update")]
            [German("Warnung: Ausstehendes Windows Update")]
            public string PendingUpdateTitle { get; set; }

            [DefaultValue("An update of Windows has been downloaded and is ready for installation. To avoid problems, we recommend that you install this update first. You will need to restart your computer.")]
            [German("Im Hintergrund von Ihrem Betriebssystem Windows wurde ein Update heruntergeladen und ist bereit zur Installation. Um Probleme zu vermeiden empfehlen wir Ihnen, zuerst dieses Update zu installieren. Dazu müssten Sie Ihren Computer neustarten.")]
            public string PendingUpdateDescription { get; set; }


            [DefaultValue("Overview")]
            [German("Übersicht")]
            public string ProgramTabOverview { get; set; }

            [DefaultValue("Restore")]
            [German("Wiederherstellen")]
            public string ProgramTabRestore { get; set; }

            [DefaultValue("Settings")]
            [German("Einstellungen")]
            public string ProgramTabSettings { get; set; }
        #endregion

            #region Dashboard

            [DefaultValue("Cleaning")]
            [German("Bereinigen")]
            public string DashboardCleaningTitle { get; set; }

            [DefaultValue("Optimize reading speed of the Registry ")]
            [German("Lesegeschwindigkeit der Registry optimieren")]
            public string DashboardDefragmentationTitle { get; set; }

            [DefaultValue("Progress")]
            [German("Fortschritt")]
            public string
                DashboardProgressTitle { get; set; }

            [DefaultValue("Check")]
            [German("Überprüfung")]
            public string
                DashboardCheckTitle { get; set; }

            [DefaultValue("Record(s) found")]
            [German("Einträge gefunden")]
            public string
                DashboardFoundProblemsText { get; set; }

            [DefaultValue("Show Record(s)")]
            [German("Einträge anzeigen")]
            public string
                DashboardShowProblemsText { get; set; }

            [DefaultValue("Choose category")]
            [German("Kategorie auswählen")]
            public string
                DashboardScanChooseCategoryTitle { get; set; }

            [DefaultValue("All categories")]
            [German("Alle Kategorien")]
            public string
                DashboardScanAllCategories { get; set; }

            [DefaultValue("SCAN NOW")]
            [German("JETZT SCANNEN")]
            public string
                DashboardScanButtonRunText { get; set; }

            [DefaultValue("CANCEL")]
            [German("ABBRECHEN")]
            public string
                DashboardScanButtonCancelText { get; set; }

            [DefaultValue("CLEAN")]
            [German("BEREINIGEN")]
            public string
                DashboardScanButtonCleaningText { get; set; }

            [DefaultValue("Record(s) found")]
            [German("Gefundene Einträge")]
            public string
                DashboardScanPossibleProblems { get; set; }

            [DefaultValue("OPTIMIZE")]
            [German("OPTIMIEREN")]
            public string
                DashboardDefragButtonRunText { get; set; }

            [DefaultValue("CANCEL")]
            [German("ABBRECHEN")]
            public string
                DashboardDefragButtonCancelText { get; set; }

            /// <summary>
            /// Each \r\n\r\n inserts a blank line between paragraphs in the displayed message.
            /// </summary>
            [DefaultValue("After optimizing, the computer has to be restarted.\r\n\r\nDuring optimization, your computer might not respond. This is normal behavior.\r\n\r\nDo you want to continue?")]
            [German("Nach der Optimierung muss der Computer neugestartet werden.\r\n\r\nWährend des Optimierungsvorgangs kann der PC ungewöhnlich langsam, oder gar nicht reagieren.\r\n\r\nMöchten Sie die Optimierung nun starten?")]
            public string
                DashboardDefragBeforeMessageText { get; set; }

            [DefaultValue("Optimizing...")]
            [German("Optimierung läuft...")]
            public string
                DashboardDefraggingMessageText { get; set; }

            [DefaultValue("The computer will be restarted now.\r\n\r\nYou may close running applications and save open documents now.\r\n\r\nClick \"OK\" if you are ready.")]
            [German("Der PC wird jetzt neu gestartet.\r\n\r\nSie können laufende Anwendungen jetzt schließen und offene Dokumente speichern\r\n\r\nWenn Sie bereit sind, klicken Sie bitte auf OK.")]
            public string
                DashboardDefragAfterMessageText { get; set; }

            [DefaultValue("System restore is not active!\r\n\r\nObrotia RegistryCleaner will use his own backup routine instead. Please note however, that this routine is not as complete as the system restore service.")]
            [German("Der Systemwiederherstellungsdienst ist nicht aktiv!\r\n\r\nDer Obrotia RegistryCleaner nutzt stattdessen eine eigene Backupfunktion, die allerdings nicht so allumfassend wie der Wiederherstellungsdienst ist.\r\n\r\n")]
            public string
                DashboardBeforeCleaningMessageText { get; set; }

            [DefaultValue("Yes, continue anyway.")]
            [German("Ja, trotzdem fortfahren.")]
            public string
                DashboardContinueWithoutBackupText { get; set; }

            [DefaultValue("The monthly scan ran. You can now let the program fix the records, if you like.")]
            [German("Der monatliche Scan wurde durchgeführt. Wenn gewünscht, können Sie jetzt durch einen Klick die gefundenen Einträge bereinigen.")]
            public string
                DashboardAutomaticScanningMessage { get; set; }

            [DefaultValue("Don't clean now.")]
            [German("Noch nicht bereinigen.")]
            public string
                DashboardNoCleaningNowMessage { get; set; }

            [DefaultValue("Clean now.")]
            [German("Jetzt bereinigen.")]
            public string
                DashboardCleanNowMessage { get; set; }

            /// <summary>
            /// The spaces inside the value position the three labels along the gauge, and the
            /// German value uses different spacing, so translations must keep similar padding.
            /// </summary>
            [DefaultValue("   Good                         Acceptable                         Bad   ")]
            [German("   Gut                           Akzeptabel                   Schlecht   ")]
            public string DashboardGaugeText { get; set; }

            [DefaultValue("State of\r\nthe Registry")]
            [German("Zustand\r\nder Registry")]
            public string
                DashboardGaugeDescriptionText { get; set; }

            [DefaultValue("Potential for Optimization of the Registry")]
            [German("Optimierungspotenzial der Registrierung")]
            public string OptimizingPotentialTitle { get; set; }

            /// <summary>
            /// Needs two format arguments: {0} is the fragment count and {1} the percentage. For
            /// example, 12 and 30 give "...split on 12 fragments... optimization of 30 %".
            /// </summary>
            [DefaultValue("The Registry is split on {0} fragments.\r\nJudging from the overall free disk space, we expect a potential for optimization of {1} %")]
            [German("Die Registrierung ist auf {0} Fragmente verteilt.\r\nUnter Berücksichtigung des freien Speicherplatzes, erwarten wir ein Optimierungspotenzial von {1} %")]
            public string OptimizingPotentialDescription { get; set; }

            #region Last Scan

            [DefaultValue("Last cleansing process:")]
            [German("Letzter Reinigungsvorgang:")]
            public string
            DashboardLastScanTitle { get; set; }

            /// <summary>
            /// Used for a single day. The plural form below carries a {0} placeholder for the
            /// count.
            /// </summary>
            [DefaultValue("one day ago")]
            [German("vor einem Tag")]
            public string
            DashboardLastScanDayAgo { get; set; }

            /// <summary>
            /// {0} is the number of days, e.g. 3 gives "3 days ago".
            /// </summary>
            [DefaultValue("{0} days ago")]
            [German("vor {0} Tagen")]
            public string
            DashboardLastScanDaysAgo { get; set; }

            [DefaultValue("never")]
            [German("noch nie")]
            public string
            DashboardLastScanNever { get; set; }

            [DefaultValue("today")]
            [German("heute")]
            public string
            DashboardLastScanToday { get; set; }

            [DefaultValue("Ok, cancel operation")]
            [German("Ok, Vorgang beenden")]
            public string DashboardNoContinueScan { get; set; }

            [DefaultValue("Continue operation")]
            [German("Vorgang fortsetzen")]
            public string DashboardContinueScan { get; set; }

            [DefaultValue("Cleaning finished sucessfully.\r\n\r\nHowever, some keys might not have been deleted.\r\nDon't worry: This has no negative impact on the functionality.")]
            [German("Der Reinigungsvorgang wurde erfolgreich beendet.\r\n\r\nMöglicherweise konnten einige Schlüssel nicht entfernt werden.\r\nKeine Sorge: Die Funktionalität ist dadurch nicht beeinträchtigt.")]
            public string DashboardCleaningAfterMessageText { get; set; }

            #endregion
        #endregion

        #region Restore

            [DefaultValue("Restoring...")]
            [German("Wiederherstellung läuft...")]
            public string BackupStartRestoreText { get; set; }

            [DefaultValue("Your system will be restarted after the recovery.\r\n\r\nDo you want to continue?")]
            [German("Nach der Wiederherstellung wird der Computer sofort neu gestartet.\r\n\r\nMöchten Sie die Wiederherstellung nun starten?")]
            public string BackupBeforeRestoreText { get; set; }

            [DefaultValue("Restore Backup...")]
            [German("Sicherung wiederherstellen...")]
            public string BackupRestoreText { get; set; }

            [DefaultValue("Do you really want to delete this backup?")]
            [German("Möchten Sie diese Sicherung wirklich löschen?")]
            public string BackupBeforeDeleteText { get; set; }
        #endregion

        #region Scanner

            /// <summary>
            /// Scanner-category labels. Each name ends in "Scanner" and pairs the key with its
            /// English and German label.
            /// </summary>
            [DefaultValue("Fileextensions")]
            [German("Dateiendungen")]
            public string FileExtensionsScanner { get; set; }

            /// <summary>
            /// Same text in both languages; the German attribute still has to be present for the
            /// key to reach de.lang.
            /// </summary>
            [DefaultValue("CLSID")]
            [German("CLSID")]
            public string ClassesScanner { get; set; }

            [DefaultValue("Fonts")]
            [German("Schriftarten")]
            public string FontsScanner { get; set; }

            [DefaultValue("Help files")]
            [German("Hilfe-Dateien")]
            public string HelpScanner { get; set; }

            [DefaultValue("Hidden keys")]
            [German("Versteckte Schlüssel")]
            public string HiddenKeyScanner { get; set; }

            [DefaultValue("History")]
            [German("Verlauf")]
            public string HistoryStartScanner { get; set; }

            [DefaultValue("Most recently used files")]
            [German("Häufig benutzte Dateien")]
            public string MruScanner { get; set; }

            [DefaultValue("Shared Dll")]
            [German("Gemeinsame Bibliotheken")]
            public string SharedDllScanner { get; set; }

            [DefaultValue("Software paths")]
            [German("Anwendungspfade")]
            public string SoftwarePathScanner { get; set; }

            [DefaultValue("Autostart")]
            [German("Autostart")]
            public string StartupScanner { get; set; }

            [DefaultValue("System software")]
            [German("Systemsoftware")]
            public string SystemSoftwareScanner { get; set; }

            [DefaultValue("Uninstall entries")]
            [German("Deinstallation-Einträge")]
            public string UninstallEntriesScanner { get; set; }

        #endregion

        #region Restore Tab


            [DefaultValue("Restore")]
            [German("Wiederherstellen")]
            public string RestoreStartButtonText { get; set; }

            /// <summary>
            /// The \r\n splits the label over two lines.
            /// </summary>
            [DefaultValue("This is a feature\r\nof the Pro-Version")]
            [German("Dies ist ein Feature\r\nder Pro-Version")]
            public string ProFeature { get; set; }

            [DefaultValue("Description")]
            [German("Beschreibung")]
            public string RestoreColumnHeaderTitle { get; set; }

            [DefaultValue("Delete")]
            [German("Löschen")]
            public string DeleteRestorePointButtonText { get; set; }

        #endregion

        #region Settings View

            [DefaultValue("Settings")]
            [German("Einstellungen")]
            public string SettingsView_Title { get; set; }

            [DefaultValue("Language")]
            [German("Sprache")]
            public string SettingsView_Language { get; set; }


            [DefaultValue("Search for update")]
            [German("Jetzt nach Updates suchen")]
            public string SettingsView_CheckForUpdates { get; set; }

            [DefaultValue("Automatically find updates")]
            [German("Automatisch Updates suchen")]
            public string SettingsView_AutomaticallyLookForUpdates { get; set; }


            [DefaultValue("Open log folder")]
            [German("Log-Ordner öffnen")]
            public string SettingsView_OpenLogFolder { get; set; }

            [DefaultValue("Open system protection")]
            [German("Computerschutz öffnen")]
            public string SettingsView_OpenSystemProtectionSettings { get; set; }

            [DefaultValue("Automatic scan")]
            [German("Automatischer Scan")]
            public string SettingsView_TimeBasedCheck { get; set; }

            [DefaultValue("Activate monthly scan")]
            [German("Monatlichen Scan aktivieren")]
            public string SettingsView_ActivateMonthlyCheck { get; set; }
            #endregion

            #region ScanOptionDrawer

            [DefaultValue("Scan-Options")]
            [German("Scan-Optionen")]
            public string ScanOptionDrawerButton { get; set; }

            [DefaultValue("Choose category")]
            [German("Kategorien auswählen")]
            public string ScanOptionDrawerTitle { get; set; }

            [DefaultValue("Complete scan")]
            [German("Kompletter Scan")]
            public string ScanOptionChooseAll { get; set; }


            #endregion
        #endregion
        /// <summary>
        /// Builds a settings property name from a prefix and the lowercased culture name, e.g. "de"
        /// gives "BuyLink_de", and reads it by reflection from C.S. If there is no such property,
        /// GetProperty returns null and the following call throws. That exception, like any other,
        /// is caught and turns into an empty string.
        /// </summary>
        public string GetBuyLink()
        {
            try
            {
                // If the culture name is null, the concatenation yields just "BuyLink_".
                return (string)(typeof(RegistryCleaner.Properties.Settings).GetProperty("BuyLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null));
            }
            catch (Exception)
            {

                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup with the "WebsiteLink_" prefix. It returns an empty string when the culture
        /// has no matching setting.
        /// </summary>
        public string GetProgramWebsiteLink()
        {
            try
            {
                return (string)(typeof(RegistryCleaner.Properties.Settings).GetProperty("WebsiteLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null));
            }
            catch (Exception)
            {

                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup with the "WebSiteCompany_" prefix and the same empty-string result on
        /// failure.
        /// </summary>
        public string GetCompanyWebsiteLink()
        {
            try
            {
                return (string)(typeof(RegistryCleaner.Properties.Settings).GetProperty("WebSiteCompany_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null));
            }
            catch (Exception)
            {

                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup with the "ManualName_" prefix. The result feeds HasManual.
        /// </summary>
        public string GetManualName()
        {
            try
            {
                return (string)(typeof(RegistryCleaner.Properties.Settings).GetProperty("ManualName_" + GetLanguageShortLettersLowercase())
                    .GetValue(C.S, null));
            }
            catch (Exception)
            {

                return string.Empty;
            }
        }

        /// <summary>
        /// True only when the current culture has a non-empty manual name setting. It is recomputed
        /// on every read, and because it is public it gets notified with the other properties after
        /// a language change.
        /// </summary>
        public bool HasManual
        {
            get { return ! string.IsNullOrEmpty(GetManualName()); }
        }

    }

}
