/*
 * Custom window chrome for a ShadowedWindow. Content declared in XAML goes into an inner grid, and
 * three properties show or hide the close, minimize and maximize buttons. MainWindow may be
 * assigned once. That assignment sets up resizing and the drag area, turns off the standard window
 * style, dims the title when the window is inactive and copies the window title. Mouse handlers on
 * the buttons and the drag area then change the window state. The handlers all use m_mainWindow,
 * so MainWindow must be set before any of them fire.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using AbGui;

namespace RegistryCleaner
{
    [ContentProperty("Children")]
    [Localizability(LocalizationCategory.Ignore)]
    public partial class CustomWindowStyle : UserControl
    {
        ShadowedWindow m_mainWindow;

        public CustomWindowStyle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Content serialization goes with ContentProperty("Children"), so child elements written
        /// in XAML are added to m_grid.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public UIElementCollection Children
        {
            get { return m_grid.Children; }
        }

        public bool HasCloseBox
        {
            // Only Collapsed counts as absent; a Hidden button still reports true.
            get { return !(m_closeBox.Visibility == Visibility.Collapsed) ; }
            set { 
                if (value) { 
                    m_closeBox.Visibility = Visibility.Visible; 
                } else { 
                    m_closeBox.Visibility = Visibility.Collapsed; 
                } 
            }
        }

        public bool HasMinimizeBox
        {
            get { return !(m_minBox.Visibility == Visibility.Collapsed); }
            set { 
                if (value) { 
                    m_minBox.Visibility = Visibility.Visible; 
                } else { 
                    m_minBox.Visibility = Visibility.Collapsed; 
                } 
            }
        }


        public bool HasMinimizeMaximizeBox
        {
            get { return !(m_minMaxBox.Visibility == Visibility.Collapsed); }
            set
            {
                if (value)
                {
                    m_minMaxBox.Visibility = Visibility.Visible;
                }
                else
                {
                    m_minMaxBox.Visibility = Visibility.Collapsed;
                }
            }
        }

        public ShadowedWindow MainWindow
        {            
            get { return m_mainWindow; }
            set
            {
                // A second assignment throws before anything is rewired, so handlers are never
                // attached twice.
                if (m_mainWindow != null) throw new Exception();

                m_mainWindow = value;

                m_mainWindow.InitiResizer();
                m_mainWindow.WindowMoveElement = m_move;
                
                // With no standard frame, this control's title area and buttons are the only
                // window chrome.
                m_mainWindow.WindowStyle = System.Windows.WindowStyle.None;     

                m_mainWindow.Deactivated += (d, e) =>
                {
                    m_titleColor.Opacity = 0.8;
                };

                m_mainWindow.Activated += (d, e) =>
                {
                    m_titleColor.Opacity = 1;
                };

                // The title is copied once; later changes to the window's Title are not shown
                // here.
                m_title.Text = m_mainWindow.Title;

                // This resyncs on every activation, so the button follows state changes made while
                // the window was inactive.
                m_mainWindow.Activated += (d, e) =>
                {
                    SyncMinMaxButton();
                };

                SyncMinMaxButton();
            }
        }

        /// <summary>
        /// Shows Restore while the window is maximized and Maximize in every other state, Minimized
        /// included.
        /// </summary>
        private void SyncMinMaxButton()
        {
            if (m_mainWindow.WindowState == WindowState.Maximized)
            {
                m_minMaxBox.Modus = AbGui.MinMaxButton.ModusTyps.Restore;
            }
            else
            {
                m_minMaxBox.Modus = AbGui.MinMaxButton.ModusTyps.Maximize;
            }    
        }

        private void MinimizeButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_mainWindow.WindowState = WindowState.Minimized;
        }

        private void CloseButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_mainWindow.Close();
        }

        private void m_minMaxBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles by the button's mode, not the window state, so SyncMinMaxButton must keep the
            // two in line.
            if (m_minMaxBox.Modus == MinMaxButton.ModusTyps.Maximize)
            {
                m_mainWindow.WindowState = WindowState.Maximized;
                m_minMaxBox.Modus = MinMaxButton.ModusTyps.Restore;
            }
            else
            {
                m_mainWindow.WindowState = WindowState.Normal;
                m_minMaxBox.Modus = MinMaxButton.ModusTyps.Maximize;
            }
        }

        /// <summary>
        /// While the left button is held on the drag area, every move resyncs the button, so it
        /// follows any state change during the drag.
        /// </summary>
        private void m_move_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                SyncMinMaxButton();
            }
        }

        private void m_move_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the drag area toggles the window just as the min/max button does.
            if (e.ClickCount == 2)
            {
                m_minMaxBox_MouseDown(sender, e);
            }
        }
    }
}
