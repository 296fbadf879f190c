/*
 * Checks the Language texts and helpers. The loaded files supply the texts, and a switch of
 * G.Language updates them and raises PropertyChanged. The culture name picks German or English
 * links, and WriteLanguageFiles writes and completes the .lang files. Settings are kept under the
 * property's name. All but the culture theory run inside a TestFolder, and the tests share static
 * state, so they run one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using AbFlexTrans;
using AbSettings;
using RegistryCleaner.Utils;
using RegistryCleaner.ViewModel;
using Xunit;

namespace RegistryCleaner.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void Texts_AreTheLoadedLanguageFilesAndFollowASwitch()
        {
            using (new TestFolder())
            {
                LanguageManager.InitializeLanguageManager(G.Sk);
                var language = new Language();
                var changed = new List<string>();
                language.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                Assert.Equal("Overview", language.ProgramTabOverview);
                // Switching to German must change the text of this same instance and raise
                // PropertyChanged for that property.
                G.Language = LanguageManager.Instance.GetSupportedLanguages().Single(l => l.LanguageCultureName == "de");

                Assert.Equal("Übersicht", language.ProgramTabOverview);
                Assert.Contains("ProgramTabOverview", changed);
            }
        }

        [Theory]
        [InlineData("de", true, false, "https://example.com/de/kaufen", "Handbuch.pdf")]
        [InlineData("en", false, true, "https://example.com/en/buy", "Manual.pdf")]
        [InlineData("de-DE", false, false, "", "")]
        public void LanguageCode_ChoosesGermanOrEnglishAndTheLinks(string culture, bool german, bool english, string buyLink, string manualName)
        {
            // Only the culture name matters here; "de-DE" shows it must match exactly, giving
            // neither language, empty links and no manual.
            G.Language = new LanguageInfo { LanguageCultureName = culture };
            var language = new Language();

            Assert.Equal(german, language.IsGerman());
            Assert.Equal(english, language.IsEnglish());
            Assert.Equal(buyLink, language.GetBuyLink());
            Assert.Equal(manualName, language.GetManualName());
            Assert.Equal(manualName != "", language.HasManual);
        }

        [Fact]
        public void WriteLanguageFiles_WritesTheAttributeTextsTwoFoldersUpAndFillsMissingTexts()
        {
            using (var folder = new TestFolder())
            {
                // The working directory is Root/bin/Debug; here default.lang says "Yes!" for
                // MsgBox_Yes and de.lang has no texts at all.
                Directory.CreateDirectory("lang");
                var english = new LanguageInfo { LanguageCultureName = "en", DisplayName = "English" };
                english.Entries["MsgBox_Yes"] = "Yes!";
                AbFlexTrans.AbFlexTrans.WriteToFile(english, Path.Combine("lang", "default.lang"));
                AbFlexTrans.AbFlexTrans.WriteToFile(new LanguageInfo { LanguageCultureName = "de" }, Path.Combine("lang", "de.lang"));
                G.Language = english;
                var language = new Language();

                language.WriteLanguageFiles(true);

                // The files are expected in Root, two folders above the working directory: the
                // stored "Yes!" gives way to "Yes", the empty German file gets "Ja", and the
                // display name "English" is kept.
                var writtenEnglish = AbFlexTrans.AbFlexTrans.LoadFromFile(Path.Combine(folder.Root, "default.lang"));
                var writtenGerman = AbFlexTrans.AbFlexTrans.LoadFromFile(Path.Combine(folder.Root, "de.lang"));
                Assert.Equal("English", writtenEnglish.DisplayName);
                Assert.Equal("Yes", writtenEnglish.GetEntry("MsgBox_Yes"));
                Assert.Equal("Ja", writtenGerman.GetEntry("MsgBox_Yes"));
                // Writing the files must not change the texts the instance shows.
                Assert.Equal("Overview", language.ProgramTabOverview);
            }
        }

        [Fact]
        public void SettingsViewModel_KeepsTheLanguageAndSwitchesToIt()
        {
            using (new TestFolder())
            {
                LanguageManager.InitializeLanguageManager(G.Sk);
                var viewModel = new SettingsViewModel();
                var changed = new List<string>();
                viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                // Setting the language is expected to store "de" under "Language", raise
                // PropertyChanged exactly once with that name and switch the texts to German.
                viewModel.Language = "de";

                Assert.Equal("de", G.Sk.GetValue("Language", string.Empty));
                Assert.Equal(new[] { "Language" }, changed);
                Assert.Equal("de", viewModel.Language);
                Assert.Equal("Übersicht", new Language().ProgramTabOverview);
            }
        }

        /// <summary>
        /// A setting whose accessors the JIT inlines into their caller, as an optimised build may do.
        /// </summary>
        private class InlinedSetting : ViewModelSettingsKeeperBase
        {
            /// <summary>
            /// The accessors pass GetSkValue and InvokeSkPropertyChanged no name, so the key
            /// "Colour" has to come from the base class even when the accessors are inlined into
            /// the test.
            /// </summary>
            public string Colour
            {
                [MethodImpl(MethodImplOptions.AggressiveInlining)]
                get { return GetSkValue("red"); }
                [MethodImpl(MethodImplOptions.AggressiveInlining)]
                set { InvokeSkPropertyChanged(value); }
            }
        }

        [Fact]
        public void SettingsKeeper_KeepsAnInlinedPropertyUnderItsName()
        {
            using (new TestFolder())
            {
                var viewModel = new InlinedSetting();

                viewModel.Colour = "blue";

                // The value must be stored under the property's own name and read back through the
                // inlined getter.
                Assert.Equal("blue", G.Sk.GetValue("Colour", string.Empty));
                Assert.Equal("blue", viewModel.Colour);
            }
        }
    }
}
