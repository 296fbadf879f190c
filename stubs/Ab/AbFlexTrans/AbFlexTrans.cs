// Stand-in for the maker's AbFlexTrans library: language files (.lang) and the texts they give a program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using AbSettings;
using AbSettingsKeeper;

namespace AbFlexTrans
{
    public class LanguageInfo
    {
        public LanguageInfo()
        {
            Entries = new Dictionary<string, string>();
        }

        public string LanguageCultureName { get; set; }

        public string DisplayName { get; set; }

        public Dictionary<string, string> Entries { get; private set; }

        public string GetEntry(string key)
        {
            string value;
            return Entries.TryGetValue(key, out value) ? value : null;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// A .lang file is XML: &lt;language culture="de" name="Deutsch"&gt; holding one &lt;entry key="..."&gt; a text.
    /// Line breaks are written as character references, so they come back as they were.
    /// </summary>
    public static class AbFlexTrans
    {
        public static LanguageInfo LoadFromFile(string path)
        {
            var root = XDocument.Load(path).Root;
            var info = new LanguageInfo
            {
                LanguageCultureName = (string)root.Attribute("culture"),
                DisplayName = (string)root.Attribute("name")
            };
            foreach (var entry in root.Elements("entry"))
            {
                info.Entries[(string)entry.Attribute("key")] = entry.Value;
            }
            return info;
        }

        public static void WriteToFile(LanguageInfo info, string path)
        {
            var root = new XElement("language",
                new XAttribute("culture", info.LanguageCultureName ?? string.Empty),
                new XAttribute("name", info.DisplayName ?? string.Empty),
                info.Entries.Select(e => new XElement("entry", new XAttribute("key", e.Key), e.Value)));
            using (var writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize }))
            {
                root.Save(writer);
            }
        }
    }

    public static class LanguageFactory
    {
        /// <summary>
        /// Sets every writable string property of the instance to the current language's entry of its name.
        /// </summary>
        public static void FillInstance(Type type, object instance)
        {
            if (G.Language == null) return;
            foreach (var property in type.GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite))
            {
                property.SetValue(instance, G.Language.GetEntry(property.Name), null);
            }
        }
    }

    public class LanguageManager
    {
        private static readonly LanguageManager _instance = new LanguageManager();

        public static LanguageManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The languages of the .lang files in the program's lang folder.
        /// </summary>
        public List<LanguageInfo> GetSupportedLanguages()
        {
            var folder = Path.Combine(G.GetAppDirectory(), "lang");
            if (!Directory.Exists(folder)) return new List<LanguageInfo>();
            return Directory.GetFiles(folder, "*.lang").OrderBy(f => f).Select(AbFlexTrans.LoadFromFile).ToList();
        }

        /// <summary>
        /// Loads the language saved under "Language", else English, into G.Language.
        /// </summary>
        public static void InitializeLanguageManager(SettingsKeeper keeper)
        {
            var languages = Instance.GetSupportedLanguages();
            var name = keeper.GetValue("Language", "en");
            G.Language = languages.FirstOrDefault(l => l.LanguageCultureName == name)
                         ?? languages.FirstOrDefault(l => l.LanguageCultureName == "en");
        }
    }
}
