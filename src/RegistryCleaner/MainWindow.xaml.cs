/*
 * The program's main window builds its markup, then sets itself as m_windowStyle's MainWindow.
 */
using AbGui;

namespace RegistryCleaner
{
    public partial class MainWindow : ShadowedWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            m_windowStyle.MainWindow = this;
        }
    }
}
