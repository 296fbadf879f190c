using System.Linq;
using System.Windows;
using AbFlexTrans;
using AbSettings;

namespace RegistryCleaner
{
    public partial class App : Application
    {
        /// <summary>
        /// True when the program was started with /autoscan, as the monthly scan task does.
        /// </summary>
        internal static bool AutoScan { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            AutoScan = e.Args.Contains("/autoscan");

            G.S.AppName = "RegistryCleaner";
            G.S.ApplicationTitle = "RegistryCleaner";
            G.S.ApiUrl = C.S.ApiUrl;
            LanguageManager.InitializeLanguageManager(G.Sk);

            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
