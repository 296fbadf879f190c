/*
 * Holds the bindable state of the folder drawer and a command that opens or closes it by flipping
 * IsOpen. Each property setter stores the value and raises a change notice through
 * InvokePropertyChanged, even when the value is unchanged.
 */
using System.Windows;
using System.Windows.Input;
using AbSettings;
using FolderVisualizer.MVVMHelper;

namespace FolderVisualizer.ViewModels
{
    public class FolderViewDrawerViewModel : ViewModelBase
    {
        #region Declerations

        /// <summary>
        /// Defaults to Visible, the zero value of Visibility, until a caller sets it; the same
        /// holds for the info window field.
        /// </summary>
        private Visibility _drawerVisibility;
        private object _selectedItem;
        //open/close drawer
        private bool _isOpen;
        private bool _isFirstTimeChart;
        private Visibility _infoWindowVisibility;

        #endregion

        #region Properties

        public ICommand ChangeDrawerVisibilityCommand { get; set; }

        public Visibility InfoWindowVisibility
        {
            get { return _infoWindowVisibility; }
            set
            {
                _infoWindowVisibility = value;
                InvokePropertyChanged("InfoWindowVisibility");
            }
        }

        public bool IsFirstTimeChart
        {
            get { return _isFirstTimeChart; }
            set
            {
                _isFirstTimeChart = value;
                InvokePropertyChanged("IsFirstTimeChart");
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                InvokePropertyChanged("IsOpen");
            }
        }

        public Visibility DrawerVisibility
        {
            get { return _drawerVisibility; }
            set
            {
                _drawerVisibility = value;
                InvokePropertyChanged("DrawerVisibility");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// IsOpen starts false through its setter, which raises a change notice too.
        /// </summary>
        public FolderViewDrawerViewModel()
        {
            //Hide drawer when starts the application
            IsOpen = false;
            //Create command
            ChangeDrawerVisibilityCommand = new RelayCommand(ChangeDrawerVisibility);
        }

        /// <summary>
        /// The command parameter is ignored; each call flips IsOpen, so two calls leave the drawer
        /// as it was.
        /// </summary>
        public void ChangeDrawerVisibility(object obj)
        {
            //Open or close drawer
            IsOpen = !IsOpen;
        }

        #endregion
    }
}
