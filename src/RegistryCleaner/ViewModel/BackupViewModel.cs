/*
 * View model for a screen that lists registry backups stored in one folder under the user's local
 * application data, and that restores or deletes the selected backup. Each action takes two steps:
 * the Restore or Delete command only shows a confirmation panel, its Ok command does the work, and
 * its Deny command hides the panel. A confirmed restore runs on a background task, while a
 * confirmed delete rebuilds the list at once. RefreshSessions rebuilds the list, and a mediator
 * message can also trigger it.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AbRegistryWrapper.Backup;
using AbRegistryWrapper.Backup.Interfaces;
using AbSettings;
using FolderVisualizer.MVVMHelper;
using RegistryCleaner.BehaviorPatterns;

namespace RegistryCleaner.ViewModel
{
  public class BackupViewModel : ViewModelBase
  {
    #region Properties

    /// <summary>
    /// Replaced as a whole by RefreshSessions; its setter raises no change notice, so
    /// RefreshSessions raises it.
    /// </summary>
    private ObservableCollection<IBackupSet> _restorePointList;

    public ICommand RestoreBackupCommand { get; set; }
    public ICommand DeleteBackupCommand { get; set; }
    public ICommand MessageBoxOkCommand { get; set; }
    public ICommand MessageBoxDenyCommand { get; set; }
    public ICommand DeleteMessageOkCommand { get; set; }
    public ICommand DeleteMessageDenyCommand { get; set; }

    private Visibility _restoreWaitingWindowVisibility;
    private Visibility _beforeRestoreMessageVisibility;
    private Visibility _beforeDeleteMessageVisibility;
    private bool _isRestoreEnabled;
    private IBackupSet _selectedBackupItem;
    private AbRegistryBackup _registryBackup;

    /// <summary>
    /// Also raises IsRestoreEnabled, because that value is computed from this property and would
    /// otherwise not update in the view.
    /// </summary>
    public IBackupSet SelectedBackupItem
    {
      get { return _selectedBackupItem; }
      set
      {
        _selectedBackupItem = value;
        InvokePropertyChanged("SelectedBackupItem");
        InvokePropertyChanged("IsRestoreEnabled");
      }
    }

    public ObservableCollection<IBackupSet> RestorePointList
    {
      get { return _restorePointList; }
      set { _restorePointList = value; }
    }

    public Visibility RestoreWaitingWindowVisibility
    {
      get { return _restoreWaitingWindowVisibility; }
      set
      {
          _restoreWaitingWindowVisibility = value;
          InvokePropertyChanged("RestoreWaitingWindowVisibility");
      }
    }

    public Visibility BeforeRestoreMessageVisibility
    {
      get { return _beforeRestoreMessageVisibility; }
      set
      {
          _beforeRestoreMessageVisibility = value;
          InvokePropertyChanged("BeforeRestoreMessageVisibility");
      }
    }

    public Visibility BeforeDeleteMessageVisibility
    {
      get { return _beforeDeleteMessageVisibility; }
      set
      {
          _beforeDeleteMessageVisibility = value;
          InvokePropertyChanged("BeforeDeleteMessageVisibility");
      }
    }

    /// <summary>
    /// Has no backing field; it is true exactly when an item is selected.
    /// </summary>
    public bool IsRestoreEnabled
    {
      get { return SelectedBackupItem != null; }
    }

    #endregion

    #region Ctor

    /// <summary>
    /// All three panels start collapsed, and the list stays null until RefreshSessions runs.
    /// </summary>
    public BackupViewModel()
    {
        BeforeRestoreMessageVisibility = Visibility.Collapsed;
        RestoreWaitingWindowVisibility = Visibility.Collapsed;
        BeforeDeleteMessageVisibility = Visibility.Collapsed;

        RestoreBackupCommand = new RelayCommand(Restore);
        DeleteBackupCommand = new RelayCommand(Remove);
        MessageBoxOkCommand = new RelayCommand(StartRestore);
        MessageBoxDenyCommand = new RelayCommand(CancelRestore);
        DeleteMessageOkCommand = new RelayCommand(OkDeleteMessage);
        DeleteMessageDenyCommand = new RelayCommand(DenyDeleteMessage);
        // Any RefreshBackupView message sent through the mediator rebuilds the list.
        Mediator.Instance.Register(MediatorMessages.RefreshBackupView, RefreshBackupList);

        _registryBackup = new AbRegistryBackup();
    }

    private void DenyDeleteMessage(object obj)
    {
        // Hidden keeps the panel's layout space, whereas the restore prompt uses Collapsed.
        BeforeDeleteMessageVisibility = Visibility.Hidden;
    }

    private void OkDeleteMessage(object obj)
    {
        BeforeDeleteMessageVisibility = Visibility.Hidden;
        // The backup Id is converted to UInt32 for Delete, so an Id that cannot convert to that
        // range throws here, before the list is refreshed.
        _registryBackup.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotia/RegistryCleaner/Backups/"), Convert.ToUInt32(SelectedBackupItem.Id));
        // Reloads the list so the deleted backup disappears from the view.
        RefreshSessions();
    }

    private void RefreshBackupList(object obj)
    {
      RefreshSessions();
    }

    private void CancelRestore(object obj)
    {
      BeforeRestoreMessageVisibility = Visibility.Collapsed;
    }

    private void StartRestore(object obj)
    {
      // The confirmation panel is swapped for the waiting notice before the background work
      // begins.
      BeforeRestoreMessageVisibility = Visibility.Collapsed;
      RestoreWaitingWindowVisibility = Visibility.Visible;

      // Restore runs off the UI thread. When it succeeds, the continuation restarts Windows ten
      // seconds later and the waiting notice stays; when it throws, the error is logged, the
      // notice is hidden and nothing restarts.
      Task.Factory.StartNew(() => _registryBackup.Restore(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotia/RegistryCleaner/Backups/"), SelectedBackupItem.Id))
          .ContinueWith(prevTask =>
          {
            if (prevTask.IsFaulted)
            {
              G.log(prevTask.Exception);
              RestoreWaitingWindowVisibility = Visibility.Collapsed;
              return;
            }
            Process.Start("ShutDown", "/r /t 10");
          });
    }

    private void Remove(object obj)
    {
        // With nothing selected, the command does nothing and no confirmation panel appears.
        if (SelectedBackupItem == null)
        {
          return;
        }
        BeforeDeleteMessageVisibility = Visibility.Visible;
    }

    private void Restore(object obj)
    {
        // Shows only the confirmation panel; the restore itself waits for MessageBoxOkCommand,
        // which runs StartRestore.
        if (SelectedBackupItem == null)
        {
          return;
        }
      BeforeRestoreMessageVisibility = Visibility.Visible;
    }

    #endregion

    #region private methods

    public void RefreshSessions()
    {
        // BeginInvoke queues the rebuild on the UI dispatcher and returns at once, so the list is
        // not yet updated when this method returns.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            // The list is null on the first call, so there is no earlier collection to clear.
            if (RestorePointList != null)
            {
                // Clears the old collection first, so anything still bound to it is emptied before
                // the new one replaces it.
                RestorePointList.Clear();
            }

            RestorePointList = new ObservableCollection<IBackupSet>(
              _registryBackup.GetAllBackupItems(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotia/RegistryCleaner/Backups/")));

            // Raised by hand because the RestorePointList setter does not notify.
            InvokePropertyChanged("RestorePointList");
            InvokePropertyChanged("IsRestoreEnabled");
        }));
    }

    #endregion
  }
}
