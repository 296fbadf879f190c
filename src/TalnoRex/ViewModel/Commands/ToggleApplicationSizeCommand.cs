/*
 * Switches the main window between maximized and normal, so a minimized window is maximized, and
 * always reports that it can run.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace TalnoRex.ViewModel.Commands
{
    public class ToggleApplicationSizeCommand:ICommand
    {
        #region Implementation of ICommand

        public event EventHandler CanExecuteChanged;


        /// <summary>
        /// Uses Application.Current.MainWindow, so it needs a running application with a main
        /// window set.
        /// </summary>
        public void Execute(object parameter)
        {
        
                if (Application.Current.MainWindow.WindowState==WindowState.Maximized)
                {
                    Application.Current.MainWindow.WindowState=WindowState.Normal;
                }
                else
                {
                    Application.Current.MainWindow.WindowState=WindowState.Maximized;
                }
            // Raised after each toggle although CanExecute never changes, prompting bound controls
            // to requery.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter)
        {

            return true;
        }

        #endregion
    }
}
