/*
 * Code-behind for the settings panel that fills the language list, binds a new SettingsViewModel
 * and handles two links: one runs an update check, the other starts the translation editor.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AbFlexTrans;
using AbSettings;
using AbSettingsKeeper;
using RegistryCleaner.Properties;
using RegistryCleaner.ViewModel;
using File = System.IO.File;

namespace RegistryCleaner.Views
{
  public partial class SettingsView : UserControl
  {
    public SettingsView()
    {
      InitializeComponent();
      // The languages are listed before the view model is bound, so the saved one is selected at once.
      m_languageList.ItemsSource = LanguageManager.Instance.GetSupportedLanguages();
      DataContext = new SettingsViewModel();
    }

    private void Link_Click(object sender, System.EventArgs e)
    {
      // The wait cursor shows while the update check runs and is set back once it returns.
      Cursor = Cursors.Wait;
      C.CheckForUpdates(false);
      Cursor = Cursors.Arrow;
    }
    private void Link_Click_Language_Missing(object sender, System.EventArgs e)
    {
      Cursor = Cursors.Wait;
      string editorPath = Path.Combine(G.GetAppDirectory(), "AbFlexTransEditor.exe");

      // With no default.lang in the local language folder, the editor gets only "default";
      // otherwise it gets that file's path, the app name and showinstructions=true.
      if (!File.Exists(G.GetLocalAppDataLangPath() + "default.lang"))
      {
        Process.Start(editorPath, "default");
      }
      else
      {
        Process.Start(editorPath, "filepath=\"" + G.GetLocalAppDataLangPath() + "default.lang\" appName=\"" + G.S.AppName + "\" showinstructions=true");
      }

      Cursor = Cursors.Arrow;
    }
  }
}
