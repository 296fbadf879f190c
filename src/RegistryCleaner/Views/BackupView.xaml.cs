/*
 * Code-behind that gives the backup view its own BackupViewModel as data context and loads the
 * sessions once at construction.
 */
using System.Windows;
using System.Windows.Controls;
using RegistryCleaner.ViewModel;

namespace RegistryCleaner.Views
{
  public partial class BackupView : UserControl
  {
    private readonly BackupViewModel _backupViewModel;

    public BackupView()
    {
      InitializeComponent();
      _backupViewModel = new BackupViewModel();
      DataContext = _backupViewModel;
      _backupViewModel.RefreshSessions();
    }
  }
}
