/*
 * Shuts the WPF application down and reports whether it may run, raising CanExecuteChanged only
 * when the shutting-down flag actually changes.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace TalnoRex.ViewModel.Commands
{
    public class CloseApplicationCommand : ICommand
    {
        private bool _isShutingDown;

        #region Implementation of ICommand

        public event EventHandler CanExecuteChanged;


        public void Execute(object parameter)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// True while the flag is false, its initial value.
        /// </summary>
        public bool CanExecute(object parameter) { return !IsShutingDown; }

        #endregion

        private bool IsShutingDown
        {
            get { return _isShutingDown; }
            set
            {
                // Skipping equal values keeps bound controls from requerying CanExecute when
                // nothing changed.
                if (value.Equals(_isShutingDown))
                {
                    return;
                }

                _isShutingDown = value;
                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

    }
}
