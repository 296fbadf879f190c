/*
 * Declares the error list view model, which derives from ViewModelBase and adds no members.
 */
using AbSettings;
using Microsoft.Win32;
using FolderVisualizer.MVVMHelper;
using System.Windows;

namespace RegistryCleaner.ViewModel
{
    public class ErrorListViewModel : ViewModelBase
    {
        #region POCO
        #endregion POCO

        #region Attributes
        #endregion Attributes
    }
}
