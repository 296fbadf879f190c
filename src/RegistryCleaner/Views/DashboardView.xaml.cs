using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RegistryCleaner.ViewModel;

namespace RegistryCleaner.View
{
    public partial class DashboardView : UserControl
    {
        private readonly DashboardViewModel _dashboardViewModel;

        public DashboardView()
        {
            InitializeComponent();
            _dashboardViewModel = new DashboardViewModel();
            // The scan adds its results on a worker thread, under a lock on the collection itself.
            BindingOperations.EnableCollectionSynchronization(_dashboardViewModel.RegistryScanner.ResultItems, _dashboardViewModel.RegistryScanner.ResultItems);
            DataContext = _dashboardViewModel;
            Loaded += DashboardView_Loaded;
        }

        private void DashboardView_Loaded(object sender, RoutedEventArgs e)
        {
            // A tab loads its content again on each visit; the scanners and the automatic scan start once.
            Loaded -= DashboardView_Loaded;
            _dashboardViewModel.ViewIsLoaded();
            _dashboardViewModel.Loaded(App.AutoScan);
        }
    }

    /// <summary>
    /// Fills the format text of the first binding with the values of the others.
    /// </summary>
    public class FormatConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var format = values[0] as string;
            return format == null ? string.Empty : string.Format(format, values[1], values[2]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
