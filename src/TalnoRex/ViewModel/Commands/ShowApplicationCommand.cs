using System;
using System.Windows;
using System.Windows.Input;

namespace TalnoRex.ViewModel.Commands
{
    public class ShowApplicationCommand : ICommand
    {
        #region Implementation of ICommand

        public event EventHandler CanExecuteChanged;


        /// <summary>
        /// Accepts a bool or a "true"/"false" string telling that the window is minimized; any other
        /// string makes Boolean.Parse throw. A minimized window is shown in its normal state.
        /// </summary>
        public void Execute(object parameter)
        {
			Boolean minimazed = false;
			if(parameter is bool)
            {
                minimazed = (bool)parameter;
            } else if (parameter is string)
            {
                minimazed = Boolean.Parse(parameter as string);
            }
			Application.Current.MainWindow.Show();
            if (minimazed || Application.Current.MainWindow.WindowState == WindowState.Minimized)
            {
                Application.Current.MainWindow.WindowState = WindowState.Normal;
            }

            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Always executable.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        #endregion
    }
}
