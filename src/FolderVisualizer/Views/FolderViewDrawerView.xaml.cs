using System.Windows.Controls;

namespace FolderVisualizer.Views
{
    /// <summary>
    /// Interaction logic for FolderViewDrawerView.xaml
    /// </summary>
    public partial class FolderViewDrawerView : UserControl
    {
        /// <summary>
        /// The view model is created from XAML as part of InitializeComponent.
        /// </summary>
        public FolderViewDrawerView()
        {
            InitializeComponent();
        }
    }
}
