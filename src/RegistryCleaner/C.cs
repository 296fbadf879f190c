using System;
using System.Linq;
using System.Windows;
using AbSettings;

namespace RegistryCleaner
{
    /// <summary>
    /// The program's shared settings and helpers.
    /// </summary>
    internal static class C
    {
        public static Properties.Settings S
        {
            get { return Properties.Settings.Default; }
        }

        public static void ReportBug(Exception e)
        {
            G.log(e);
        }

        /// <summary>
        /// Asks the API for an update; unless silent, says so when the reply offered none.
        /// </summary>
        public static void CheckForUpdates(bool silent)
        {
            try
            {
                var apiCall = new ApplicationTemplateApiCall();
                apiCall.Execute();
                if (!silent && !apiCall.Commands.Any(e => e.Name == "UpdateAvailableAt"))
                {
                    MessageBox.Show(Language.Instance.UpdateBallon_NoUpdateFound, Language.Instance.MessageBoxHintTitle);
                }
            }
            catch (Exception e)
            {
                ReportBug(e);
            }
        }
    }
}
