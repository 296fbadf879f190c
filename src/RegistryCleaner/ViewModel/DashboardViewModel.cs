/*
 * Drives the dashboard's registry scan, clean and defrag screens through bindable properties,
 * relay commands and three BackgroundWorkers. One scan button serves two phases held in
 * _gotScanned: a first run scans and counts findings, the next run cleans them, and a finished
 * clean or a dirty-scanner event returns to scanning. A scan or clean starts only while a system
 * restore is running or ShouldRunWithoutBackup is set; otherwise a warning asks first. Defrag asks
 * for approval, then compacts each hive on a worker while the gauge follows the remaining need.
 * ViewIsLoaded initialises the scanner with its key cache and starts the need measurement that
 * fills the gauge.
 */
using RegistryCleaner.BehaviorPatterns;
using AbRegistryDefrag;
using AbRegistryDefrag.Models;
using AbRegistryScanner;
using AbRegistryScanner.Events;
using AbRegistryScanner.Interfaces;
using AbRegistryWrapper.Backup.SystemRestore;
using AbSettings;
using Check;
using RegistryCleaner.View;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using FolderVisualizer.MVVMHelper;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Windows.Data;
using System.IO;
using AbSettingsKeeper;
using System.Diagnostics;
using System.Reflection;

namespace RegistryCleaner.ViewModel
{
    public class DashboardViewModel : ViewModelBase
    {
        #region POCO

        #region ColorThemeProperties

        /// <summary>
        /// Style of the scan button: the constructor and every finished phase set
        /// RunGreenButtonStyle, and starting a run sets StopRedButtonStyle, both taken from the
        /// application's resources.
        /// </summary>
        private Style _scanStyle;

        public Style ScanStyle
        {
            get { return _scanStyle; }
            set
            {
                _scanStyle = value;
                InvokePropertyChanged("ScanStyle");
            }
        }

        /// <summary>
        /// Style of the defrag button; only the constructor sets it, to the green run style.
        /// </summary>
        private Style _defragStyle;

        public Style DefragStyle
        {
            get { return _defragStyle; }
            set
            {
                _defragStyle = value;
                InvokePropertyChanged("DefragStyle");
            }
        }

        #endregion
        /// <summary>
        /// Open state of the expert drawer; ChangeDrawerVisibility toggles it, and starting a scan
        /// or toggling the result list closes it.
        /// </summary>
        private bool _isOpen;
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                InvokePropertyChanged("IsOpen");
            }
        }

        /// <summary>
        /// Open state of the result list; it is closed whenever a scan or clean is started.
        /// </summary>
        private bool _isResultListOpen;

        public bool IsResultListOpen
        {
            get { return _isResultListOpen; }
            set
            {
                _isResultListOpen = value;
                InvokePropertyChanged("IsResultListOpen");
            }
        }

        /// <summary>
        /// Number of findings from the last scan phase, taken from RegistryScanner.ResultItems when
        /// a scan completes and reset to 0 after cleaning or when the scanner reports itself dirty.
        /// </summary>
        private int _resultItemsCount;

        public int ResultItemsCount
        {
            get { return _resultItemsCount; }
            set
            {
                _resultItemsCount = value;
                InvokePropertyChanged("ResultItemsCount");
            }
        }

        /// <summary>
        /// When true, StartScan runs without a running system restore and skips the before-cleaning
        /// warning.
        /// </summary>
        private bool _shouldRunWithoutBackup;

        public bool ShouldRunWithoutBackup
        {
            get { return _shouldRunWithoutBackup; }
            set
            {
                _shouldRunWithoutBackup = value;
                InvokePropertyChanged("ShouldRunWithoutBackup");
            }
        }

        /// <summary>
        /// Disabled while the scan worker runs and enabled again when it completes or when cleaning
        /// finishes.
        /// </summary>
        private bool _isExpertDrawerEnabled;

        public bool IsExpertDrawerEnabled
        {
            get { return _isExpertDrawerEnabled; }
            set
            {
                _isExpertDrawerEnabled = value;
                InvokePropertyChanged("IsExpertDrawerEnabled");
            }
        }

        #region Visibility
        private Visibility _drawerVisibility;

        public Visibility DrawerVisibility
        {
            get { return _drawerVisibility; }
            set
            {
                _drawerVisibility = value;
                InvokePropertyChanged("DrawerVisibility");
            }
        }

        /// <summary>
        /// The defrag flow moves through three panels: this one opens on StartDefrag, the waiting
        /// panel replaces it on approval, and the after message appears only when the defrag worker
        /// ends without error.
        /// </summary>
        private Visibility _beforeDefragMessageVisibility;

        public Visibility BeforeDefragMessageVisibility
        {
            get { return _beforeDefragMessageVisibility; }
            set
            {
                _beforeDefragMessageVisibility = value;
                InvokePropertyChanged("BeforeDefragMessageVisibility");
            }
        }

        private Visibility _defraggingWaitingWindowVisibility;

        public Visibility DefraggingWaitingWindowVisibility
        {
            get { return _defraggingWaitingWindowVisibility; }
            set
            {
                _defraggingWaitingWindowVisibility = value;
                InvokePropertyChanged("DefraggingWaitingWindowVisibility");
            }
        }

        private Visibility _afterDefragMessageVisibility;

        public Visibility AfterDefragMessageVisibility
        {
            get { return _afterDefragMessageVisibility; }
            set
            {
                _afterDefragMessageVisibility = value;
                InvokePropertyChanged("AfterDefragMessageVisibility");
            }
        }

        /// <summary>
        /// Shown by StartScan when no system restore is running and ShouldRunWithoutBackup is
        /// false; CancelRestoreable only hides it, IgnoreRestoreable hides it and starts the worker
        /// anyway.
        /// </summary>
        private Visibility _beforeCleaningMessageVisibility;

        public Visibility BeforeCleaningMessageVisibility
        {
            get { return _beforeCleaningMessageVisibility; }
            set
            {
                _beforeCleaningMessageVisibility = value;
                InvokePropertyChanged("BeforeCleaningMessageVisibility");
            }
        }

        /// <summary>
        /// Shown when an automatic scan finishes its scan phase, offering to clean now or later.
        /// </summary>
        private Visibility _automaticScanningMessageVisibility;

        public Visibility AutomaticScanningMessageVisibility
        {
            get { return _automaticScanningMessageVisibility; }
            set
            {
                _automaticScanningMessageVisibility = value;
                InvokePropertyChanged("AutomaticScanningMessageVisibility");
            }
        }
        /// <summary>
        /// The title and the scan-ago text show while idle; the scan worker swaps them for the
        /// progress title and bar, and a finished clean or dirty event swaps them back.
        /// </summary>
        private Visibility _scanTitleVisibility;

        public Visibility ScanTitleVisibility
        {
            get { return _scanTitleVisibility; }
            set
            {
                _scanTitleVisibility = value;
                InvokePropertyChanged("ScanTitleVisibility");
            }
        }

        private Visibility _progressTitleVisibility;

        public Visibility ProgressTitleVisibility
        {
            get { return _progressTitleVisibility; }
            set
            {
                _progressTitleVisibility = value;
                InvokePropertyChanged("ProgressTitleVisibility");
            }
        }

        private Visibility _scanProgressBarVisibility;

        public Visibility ScanProgressBarVisibility
        {
            get { return _scanProgressBarVisibility; }
            set
            {
                _scanProgressBarVisibility = value;
                InvokePropertyChanged("ScanProgressBarVisibility");
            }
        }

        private Visibility _scanAgoTextVisibility;

        public Visibility ScanAgoTextVisibility
        {
            get { return _scanAgoTextVisibility; }
            set
            {
                _scanAgoTextVisibility = value;
                InvokePropertyChanged("ScanAgoTextVisibility");
            }
        }

        private Visibility _afterCleaningMessageBoxVisibility;

        public Visibility AfterCleaningMessageBoxVisibility
        {
            get { return _afterCleaningMessageBoxVisibility; }
            set
            {
                _afterCleaningMessageBoxVisibility = value;
                InvokePropertyChanged("AfterCleaningMessageBoxVisibility");
            }
        }

        #endregion Visibility

        /// <summary>
        /// Defrag need as a percentage: set by the need worker, refreshed after each compacted
        /// hive, and 0 when the measurement fails.
        /// </summary>
        private int _gaugeValue;

        public int GaugeValue
        {
            get { return _gaugeValue; }
            set
            {
                _gaugeValue = value;
                InvokePropertyChanged("GaugeValue");
            }
        }
        /// <summary>
        /// Cluster count from the same need measurement; left unchanged when that measurement
        /// fails.
        /// </summary>
        private int _clusterCount;

        public int ClusterCount
        {
            get { return _clusterCount; }
            set
            {
                _clusterCount = value;
                InvokePropertyChanged("ClusterCount");
            }
        }

        /// <summary>
        /// Percent shown by the scan bar: scanning feeds it through the worker's progress reports,
        /// while deletion during cleaning sets it directly from the step ratio.
        /// </summary>
        private int _scanProgress;

        public int ScanProgress
        {
            get { return _scanProgress; }
            set
            {
                _scanProgress = value;
                InvokePropertyChanged("ScanProgress");
            }
        }

        public ICommand ChangeDrawerVisibilityCommand { get; set; }

        public ICommand ChangeResultListVisibilityCommand { get; set; }

        public ICommand StartDefragCommand { get; set; }

        public ICommand StartScanCommand { get; set; }

        public ICommand MessageBoxOkCommand { get; set; }

        public ICommand MessageBoxDenyCommand { get; set; }

        public ICommand MessageBoxRestartCommand { get; set; }

        public ICommand MessageBoxCancelRestoreableCommand { get; set; }

        public ICommand MessageBoxIgnoreRestoreableCommand { get; set; }

        public ICommand AfterCleaningMessageBoxCloseCommand { get; set; }

        public ICommand MessageBoxNoCleaningNowCommand { get; set; }

        public ICommand MessageBoxCleanNowCommand { get; set; }

        public AbScanner RegistryScanner
        {
            get { return _registryScanner; }
            set
            {
                _registryScanner = value;
                InvokePropertyChanged("RegistryScanner");
            }
        }

        #region ButtonBinding

        private string _defragButtonText;

        public string DefragButtonText
        {
            get { return _defragButtonText; }
            set
            {
                _defragButtonText = value;
                InvokePropertyChanged("DefragButtonText");
            }
        }

        private string _scanButtonText;

        public string ScanButtonText
        {
            get { return _scanButtonText; }
            set
            {
                _scanButtonText = value;
                InvokePropertyChanged("ScanButtonText");
            }
        }

        #endregion ButtonBinding

        /// <summary>
        /// Derives the localised last-scan text from whole calendar days between the stored
        /// LastScan date and today, ignoring the time: a scan at 23:50 yesterday read at 00:10
        /// today counts as 1 day, and one three days back fills the days-ago format with 3. A
        /// missing entry, a missing date or a date in the future gives the never text.
        /// </summary>
        public string ScanAgoText
        {
            get
            {
                var lastScanValue = AbSettings.G.Sk.GetEntry("LastScan");

                if (lastScanValue != null && lastScanValue.DateValue != null)
                {
                    var timeElapsed = DateTime.Now.Date - lastScanValue.DateValue.Value.Date;

                    if (timeElapsed.Days < 0)
                    {
                        return Language.Instance.DashboardLastScanNever;
                    }

                    if (timeElapsed.Days == 0)
                    {
                        return Language.Instance.DashboardLastScanToday;
                    }

                    if (timeElapsed.Days == 1)
                    {
                        return Language.Instance.DashboardLastScanDayAgo;
                    }

                    if (timeElapsed.Days > 1)
                    {
                        return String.Format(Language.Instance.DashboardLastScanDaysAgo, timeElapsed.Days);
                    }
                    return Language.Instance.DashboardLastScanNever;
                }

                return Language.Instance.DashboardLastScanNever;
            }
        }

        public CollectionViewSource ResultCollectionViewSource { get; set; }

        private bool _runAllScanners;

        /// <summary>
        /// Setting this copies the value to every scanner's ShouldExecute; while RegistryScanner or
        /// its Scanners is null only the field changes.
        /// </summary>
        public bool RunAllScanners
        {
            get { return _runAllScanners; }
            set
            {
                _runAllScanners = value;
                InvokePropertyChanged("RunAllScanners");
                if (RegistryScanner == null)
                {
                    return;
                }
                if (RegistryScanner.Scanners == null)
                {
                    return;
                }
                foreach (var scanner in RegistryScanner.Scanners)
                {
                    scanner.ShouldExecute = _runAllScanners;
                }
            }
        }


        #endregion POCO

        #region Attributes

        private AbScanner _registryScanner;
        /// <summary>
        /// Runs either the scan or the clean phase, chosen by _gotScanned when the work starts; it
        /// is the only worker that reports progress.
        /// </summary>
        private BackgroundWorker _backgroundScanner;
        /// <summary>
        /// Measures the registry's need for defragging, for the gauge and cluster count.
        /// </summary>
        private BackgroundWorker _backgroundGetNeedForDefragWorker;
        /// <summary>
        /// Analyses and compacts every hive once the user approves.
        /// </summary>
        private BackgroundWorker _backgroundDefragWorker;

        /// <summary>
        /// Phase flag: false means the next scan-button run scans, true means it cleans the
        /// findings of the previous scan.
        /// </summary>
        private bool _gotScanned;

        #region BinaryDefrag

        private AbHiveManager _abHiveManager;

        #endregion BinaryDefrag

        #region View

        /// <summary>
        /// While false the defrag button is disabled; StartScan and the scan worker clear it, and
        /// scan completion or finished cleaning sets it again.
        /// </summary>
        private bool _isDefragButtonEnabled;

        public bool IsDefragButtonEnabled
        {
            get { return _isDefragButtonEnabled; }
            set
            {
                _isDefragButtonEnabled = value;
                InvokePropertyChanged("IsDefragButtonEnabled");
            }
        }

        #endregion View

        #endregion Attributes

        /// <summary>
        /// Raised after an automatic scan's scan phase completes; the empty handler lets it be
        /// invoked with no subscribers.
        /// </summary>
        public event System.Action AutoScanFinished = () => { };

        /// <summary>
        /// Sets the idle state, binds the commands to their handlers and subscribes to the workers'
        /// and the scanner's events; the language handler at the end relies on the workers and
        /// scanner created before it.
        /// </summary>
        public DashboardViewModel()
        {
            _gotScanned = false;
            ResultItemsCount = 0;
            GaugeValue = 0;
            IsOpen = false;
            IsResultListOpen = false;
            ScanStyle = (Style)Application.Current.Resources["RunGreenButtonStyle"];
            DefragStyle = (Style)Application.Current.Resources["RunGreenButtonStyle"];
            // RegistryScanner is still null here, so this only stores true and no scanner's
            // ShouldExecute is touched.
            RunAllScanners = true;
            IsExpertDrawerEnabled = true;

            IsDefragButtonEnabled = true;
            BeforeDefragMessageVisibility = Visibility.Collapsed;
            DefraggingWaitingWindowVisibility = Visibility.Collapsed;
            AfterDefragMessageVisibility = Visibility.Collapsed;

            BeforeCleaningMessageVisibility = Visibility.Collapsed;
            ScanTitleVisibility = Visibility.Visible;
            ScanAgoTextVisibility = Visibility.Visible;
            ProgressTitleVisibility = Visibility.Collapsed;
            ScanProgressBarVisibility = Visibility.Collapsed;
            AfterCleaningMessageBoxVisibility = Visibility.Collapsed;
            AutomaticScanningMessageVisibility = Visibility.Collapsed;

            ChangeDrawerVisibilityCommand = new RelayCommand(ChangeDrawerVisibility);
            ChangeResultListVisibilityCommand = new RelayCommand(ChangeResultListVisibility);
            StartScanCommand = new RelayCommand(StartScan);
            StartDefragCommand = new RelayCommand(StartDefrag);
            MessageBoxOkCommand = new RelayCommand(ApproveQuestion);
            MessageBoxDenyCommand = new RelayCommand(DenyQuestion);
            MessageBoxRestartCommand = new RelayCommand(RestartAction);
            MessageBoxCancelRestoreableCommand = new RelayCommand(CancelRestoreable);
            MessageBoxIgnoreRestoreableCommand = new RelayCommand(IgnoreRestoreable);
            AfterCleaningMessageBoxCloseCommand = new RelayCommand(CloseAfterCleaningMessageBox);
            MessageBoxNoCleaningNowCommand = new RelayCommand(MessageBoxNoCleaningNow);
            MessageBoxCleanNowCommand = new RelayCommand(MessageBoxCleanNow);


            _backgroundScanner = new BackgroundWorker();
            _backgroundScanner.DoWork += _backgroundScanner_DoWork;
            _backgroundScanner.ProgressChanged += _backgroundScanner_ProgressChanged;
            _backgroundScanner.RunWorkerCompleted += _backgroundScanner_RunWorkerCompleted;
            // Needed for ReportProgress, which OnScannerFinished and OnScannerProgress call.
            _backgroundScanner.WorkerReportsProgress = true;

            _backgroundGetNeedForDefragWorker = new BackgroundWorker();
            _backgroundGetNeedForDefragWorker.DoWork += _backgroundGetNeedForDefragWorker_DoWork;
            _backgroundGetNeedForDefragWorker.RunWorkerCompleted += _backgroundGetNeedForDefragWorker_RunWorkerCompleted;

            _backgroundDefragWorker = new BackgroundWorker();
            _backgroundDefragWorker.DoWork += _backgroundDefragWorker_DoWork;
            _backgroundDefragWorker.RunWorkerCompleted += _backgroundDefragWorker_RunWorkerCompleted;

            RegistryScanner = new AbScanner();
            RegistryScanner.OnEntryFound += RegistryScanner_OnEntryFound;
            RegistryScanner.OnEntryDeleted += RegistryScanner_OnEntryDeleted;
            RegistryScanner.OnScannerProgress += RegistryScanner_OnScannerProgress;
            RegistryScanner.OnScannerFinished += RegistryScanner_OnScannerFinished;
            RegistryScanner.OnCleaningFinished += RegistryScanner_OnCleaningFinished;
            RegistryScanner.OnScannerDirty += RegistryScanner_OnScannerDirty;

            ScanButtonText = Language.Instance.DashboardScanButtonRunText;
            DefragButtonText = Language.Instance.DashboardDefragButtonRunText;

            AbSettings.G.CurrentLanguageChanged += G_CurrentLanguageChanged;
        }

        /// <summary>
        /// A finished scan forces the bar to 100; the null-conditional call skips this when there
        /// is no worker.
        /// </summary>
        private void RegistryScanner_OnScannerFinished()
        {
            _backgroundScanner?.ReportProgress(100);
        }

        /// <summary>
        /// After an automatic scan _gotScanned is true, so StartScan here begins the cleaning
        /// phase, still subject to the restore check.
        /// </summary>
        private void MessageBoxCleanNow(object obj) {
            AutomaticScanningMessageVisibility = Visibility.Collapsed;
            StartScan(null);
        }

        private void MessageBoxNoCleaningNow(object obj) {
            AutomaticScanningMessageVisibility = Visibility.Collapsed;
        }

        private bool _autoScan;
        /// <summary>
        /// Stores whether scanning is automatic, which scan completion reads later; the automatic
        /// scan starts only when no scan results are pending.
        /// </summary>
        public void Loaded(bool autoScan) {
            _autoScan = autoScan;
            if (_autoScan && !_gotScanned) {
                StartScan(null);
            }
        }

        private void CloseAfterCleaningMessageBox(object obj)
        {
            AfterCleaningMessageBoxVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Starts the scan worker without a system restore once the user dismisses the warning,
        /// unless the worker is already busy.
        /// </summary>
        private void IgnoreRestoreable(object obj)
        {
            BeforeCleaningMessageVisibility = Visibility.Collapsed;
            IsResultListOpen = false;
            IsOpen = false;
            ScanStyle = (Style)Application.Current.Resources["StopRedButtonStyle"];
            if (!_backgroundScanner.IsBusy)
            {
                _backgroundScanner.RunWorkerAsync();
            }
        }

        private void CancelRestoreable(object obj)
        {
            BeforeCleaningMessageVisibility = Visibility.Collapsed;
        }



        /// <summary>
        /// Returns to the scan phase as after a clean: records now as LastScan, restores the idle
        /// titles and clears the found items, so the next run scans afresh.
        /// </summary>
        private void RegistryScanner_OnScannerDirty()
        {
            ScanStyle = (Style)Application.Current.Resources["RunGreenButtonStyle"];
            ScanButtonText = Language.Instance.DashboardScanButtonRunText;
            AbSettings.G.Sk.SetEntry("LastScan", DateTime.Now);
            ProgressTitleVisibility = Visibility.Collapsed;
            ScanProgressBarVisibility = Visibility.Collapsed;
            ScanAgoTextVisibility = Visibility.Visible;
            ScanTitleVisibility = Visibility.Visible;

            InvokePropertyChanged("ScanAgoText");
            ResultItemsCount = 0;

            RegistryScanner.ResultItems.Clear();
            _gotScanned = false;
        }

        /// <summary>
        /// Refreshes the backup view through the mediator, enables the drawer and defrag button
        /// again and shows the after-cleaning message.
        /// </summary>
        private void RegistryScanner_OnCleaningFinished()
        {
            Mediator.Instance.NotifyColleagues(MediatorMessages.RefreshBackupView, null);
            IsExpertDrawerEnabled = true;
            IsDefragButtonEnabled = true;
            AfterCleaningMessageBoxVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Retranslates the button texts: a busy worker keeps its cancel label, an idle one gets
        /// its run label.
        /// </summary>
        private void G_CurrentLanguageChanged(object sender, EventArgs e)
        {
            DefragButtonText = _backgroundDefragWorker.IsBusy ? Language.Instance.DashboardDefragButtonCancelText : Language.Instance.DashboardDefragButtonRunText;
            ScanButtonText = _backgroundScanner.IsBusy ? Language.Instance.DashboardScanButtonCancelText : Language.Instance.DashboardScanButtonRunText;
            foreach (var scanner in RegistryScanner.Scanners)
            {
                // Each scanner is renamed from the Language property that has the same name as the
                // scanner's class; with no such property its name stays as it was.
                var prop = Language.Instance.GetType().GetProperty(scanner.GetType().Name);
                if (prop != null)
                {
                    scanner.Name = (string)prop.GetValue(Language.Instance, null);
                }
            }
            InvokePropertyChanged("ScanAgoText");
        }

        private void RestartAction(object obj)
        {
            // Runs the Windows shutdown tool with /r /t 0, which restarts the machine with no
            // delay.
            Process.Start("ShutDown", "/r /t 0");
        }

        private void _backgroundGetNeedForDefragWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The result is the need measurement, read back as NeedForRegistrationArgs on
            // completion.
            e.Result = AbHiveManager.GetNeedForDefragging();
        }

        private void _backgroundGetNeedForDefragWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading Result throws when the work failed, so the error is checked first and the
            // gauge falls back to 0.
            if (e.Error != null)
            {
                GaugeValue = 0;
                return;
            }
            GaugeValue = ((NeedForRegistrationArgs)e.Result).PercentageValue;
            ClusterCount = ((NeedForRegistrationArgs)e.Result).NumberOfClusters;
        }

        private void DenyQuestion(object obj)
        {
            BeforeDefragMessageVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the question, shows the waiting panel and starts the defrag worker; its completion
        /// handler hides the panel again.
        /// </summary>
        private void ApproveQuestion(object obj)
        {
            BeforeDefragMessageVisibility = Visibility.Collapsed;
            DefraggingWaitingWindowVisibility = Visibility.Visible;
            _backgroundDefragWorker.RunWorkerAsync();
        }

        public void ChangeDrawerVisibility(object obj)
        {
            IsOpen = !IsOpen;
        }

        /// <summary>
        /// Toggling the result list always closes the drawer.
        /// </summary>
        private void ChangeResultListVisibility(object obj)
        {
            IsOpen = false;
            IsResultListOpen = !IsResultListOpen;
        }

        /// <summary>
        /// Starts the scan worker for whichever phase _gotScanned selects, but only while a system
        /// restore is running or ShouldRunWithoutBackup is set; otherwise the before-cleaning
        /// warning appears and its buttons decide. A busy worker is not started again.
        /// </summary>
        private void StartScan(object obj)
        {
            //Backup validation from edition with systemRestore
            if (AbSystemBackup.SysRestoreRunning() || ShouldRunWithoutBackup)
            {
                IsDefragButtonEnabled = false;
                IsResultListOpen = false;
                IsOpen = false;
                ScanStyle = (Style)Application.Current.Resources["StopRedButtonStyle"];
                if (!_backgroundScanner.IsBusy)
                {
                    _backgroundScanner.RunWorkerAsync();
                }
            }
            else
            {
                BeforeCleaningMessageVisibility = Visibility.Visible;
            }
        }

        private void StartDefrag(object obj)
        {
            BeforeDefragMessageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs when either phase ends; both enable the defrag button and drawer, then the branch
        /// follows _gotScanned, which DoWork leaves unchanged.
        /// </summary>
        private void _backgroundScanner_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsDefragButtonEnabled = true;
            IsExpertDrawerEnabled = true;

            // A run that threw keeps its phase, so the button runs it again: a failed scan offers no
            // cleaning, and a failed clean records no last scan.
            if (e.Error != null)
            {
                AbSettings.G.log(e.Error);
                ScanStyle = (Style)Application.Current.Resources["RunGreenButtonStyle"];
                ScanButtonText = _gotScanned ? Language.Instance.DashboardScanButtonCleaningText : Language.Instance.DashboardScanButtonRunText;
                return;
            }

            // A scan just finished: store the count, give the button its cleaning text and flip
            // the phase so the next run cleans; an automatic scan also shows the clean-now prompt
            // and raises AutoScanFinished.
            if (!_gotScanned)
            {
                if (_autoScan)
                {
                    AutomaticScanningMessageVisibility = Visibility.Visible;
                    AutoScanFinished();
                }
                ScanStyle = (Style)Application.Current.Resources["RunGreenButtonStyle"];
                ScanButtonText = Language.Instance.DashboardScanButtonCleaningText;
                ResultItemsCount = RegistryScanner.ResultItems.Count;
                _gotScanned = true;
            }
            else
            {
                // A clean just finished: record it as the last scan, restore the idle titles and
                // flip back to scanning.
                ScanStyle = (Style)Application.Current.Resources["RunGreenButtonStyle"];
                ScanButtonText = Language.Instance.DashboardScanButtonRunText;
                AbSettings.G.Sk.SetEntry("LastScan", DateTime.Now);
                ProgressTitleVisibility = Visibility.Collapsed;
                ScanProgressBarVisibility = Visibility.Collapsed;
                ScanAgoTextVisibility = Visibility.Visible;
                ScanTitleVisibility = Visibility.Visible;

                // ScanAgoText is computed, so its change is raised by name to show the new date.
                InvokePropertyChanged("ScanAgoText");
                ResultItemsCount = 0;
                _gotScanned = false;
            }
        }

        private void _backgroundScanner_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ScanProgress = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the worker thread; both phases reset the bar to 0 and show it in place of the
        /// idle titles.
        /// </summary>
        private void _backgroundScanner_DoWork(object sender, DoWorkEventArgs e)
        {
            ScanButtonText = Language.Instance.DashboardScanButtonCancelText;
            ScanProgress = 0;
            IsDefragButtonEnabled = false;
            IsExpertDrawerEnabled = false;

            // Scan phase: ScanRegistry reports through OnScannerProgress and OnScannerFinished.
            if (!_gotScanned)
            {
                ScanAgoTextVisibility = Visibility.Collapsed;
                ScanTitleVisibility = Visibility.Collapsed;
                ProgressTitleVisibility = Visibility.Visible;
                ScanProgressBarVisibility = Visibility.Visible;
                _registryScanner.ScanRegistry();
            }
            else
            {
                ScanAgoTextVisibility = Visibility.Collapsed;
                ScanTitleVisibility = Visibility.Collapsed;
                ProgressTitleVisibility = Visibility.Visible;
                ScanProgressBarVisibility = Visibility.Visible;
                // The shadow copy and WMI services are started, if stopped, before cleaning
                // begins.
                CheckShadowCopyService();
                CheckWmiService();
                // Cleaning writes backups under LocalApplicationData and receives a ToList copy of
                // the findings rather than the ResultItems collection itself.
                _registryScanner.CleanTheRegistry(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotia/RegistryCleaner/Backups/"), RegistryScanner.ResultItems.ToList());
            }
        }

        /// <summary>
        /// Starts the shadow copy service only when the checker reports it stopped.
        /// </summary>
        private void CheckShadowCopyService()
        {
            var serviceChecker = new ServiceChecker();

            if (!serviceChecker.IsShadowCopyStarted())
            {
                serviceChecker.StartShadow();
            }
        }

        /// <summary>
        /// Same check for the WMI service.
        /// </summary>
        private void CheckWmiService()
        {
            var serviceChecker = new ServiceChecker();

            if (!serviceChecker.IsWmiStarted())
            {
                serviceChecker.StartWmi();
            }
        }

        private void _backgroundDefragWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DefraggingWaitingWindowVisibility = Visibility.Collapsed;
            // A defrag that threw is logged and shows no success message.
            if (e.Error != null)
            {
                AbSettings.G.log(e.Error);
                return;
            }
            AfterDefragMessageVisibility = Visibility.Visible;
        }

        private void _backgroundDefragWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each hive is analysed before it is compacted; after every hive the need is measured
            // again and posted to the UI thread, so the gauge drops hive by hive. The reading goes
            // into a local first, so each posted update carries its own hive's value.
            foreach (var hive in AbHiveManager.GetAllAnalyzableHives())
            {
                hive.Analyze();
                hive.Compact();
                var percentageValue = AbHiveManager.GetNeedForDefragging().PercentageValue;
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { GaugeValue = percentageValue; }));
            }
        }

        /// <summary>
        /// Logs any exception the scanner attaches to a progress event and still forwards the
        /// percentage to the worker.
        /// </summary>
        private void RegistryScanner_OnScannerProgress(ScanProgressEventArgs e)
        {
            if (e.Exception != null) AbSettings.G.log(e.Exception);
            _backgroundScanner.ReportProgress(e.Percentage);
        }

        private void RegistryScanner_OnEntryDeleted(EntryDeletedEventArgs e)
        {
            // Percent of deletion steps done, rounded by Convert.ToInt32: step 3 of 8 gives 37.5,
            // shown as 38; zero overall steps gives 0 rather than dividing by zero.
            ScanProgress = e.OverallSteps > 0 ? Convert.ToInt32(((Convert.ToDouble(e.CurrentStep) / Convert.ToDouble(e.OverallSteps)) * 100)) : 0;
        }

        private void RegistryScanner_OnEntryFound(AbScanResultItem resultData)
        {
        }

        /// <summary>
        /// Called when the view loads: initialises the scanner with keycache.list from the app's
        /// local data folder, names the scanners in the current language and starts the need
        /// measurement unless one is already running.
        /// </summary>
        internal void ViewIsLoaded()
        {
            var keycachePath = Path.Combine(AbSettings.G.GetLocalAppDataPath(), "keycache.list");
            _registryScanner.Init(keycachePath);

            foreach (var scanner in RegistryScanner.Scanners)
            {
                var prop = Language.Instance.GetType().GetProperty(scanner.GetType().Name);
                if (prop != null)
                {
                    scanner.Name = (string)prop.GetValue(Language.Instance, null);
                }
            }

            if (!_backgroundGetNeedForDefragWorker.IsBusy) {
                _backgroundGetNeedForDefragWorker.RunWorkerAsync();
            }
        }
    }
}
