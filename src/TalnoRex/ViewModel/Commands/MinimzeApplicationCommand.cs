using System;
using System.Windows;
using System.Windows.Input;

namespace TalnoRex.ViewModel.Commands
{
    public class MinimzeApplicationCommand : ICommand
    {
        #region Implementation of ICommand

        public event EventHandler CanExecuteChanged;


        /// <summary>
        /// Raises CanExecuteChanged so bound controls see CanExecute turn false once minimized, and
        /// again on each later change of the window's state, so a restore turns it true.
        /// </summary>
        public void Execute(object parameter)
        {
				Application.Current.MainWindow.WindowState= WindowState.Minimized;
            Application.Current.MainWindow.StateChanged -= MainWindow_StateChanged;
            Application.Current.MainWindow.StateChanged += MainWindow_StateChanged;

            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter)
        {
            // Requires a main window; a null MainWindow throws.
            return Application.Current.MainWindow.WindowState!=WindowState.Minimized;
        }

        #endregion

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
