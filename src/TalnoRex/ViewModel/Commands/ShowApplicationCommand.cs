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
        /// Accepts a bool or a "true"/"false" string; any other string makes Boolean.Parse throw.
        /// The parsed value is not used afterwards.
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
			Application.Current.MainWindow = Application.Current.MainWindow;			
			Application.Current.MainWindow.Show();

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
