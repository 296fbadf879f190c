// Stand-in for the maker's AbGui library: a window without the system's frame, moved by one of its elements.
using System.Windows;
using System.Windows.Input;

namespace AbGui
{
    public class ShadowedWindow : Window
    {
        private UIElement _windowMoveElement;

        /// <summary>
        /// Keeps the window resizable once its system frame is gone.
        /// </summary>
        public void InitiResizer()
        {
            ResizeMode = ResizeMode.CanResizeWithGrip;
        }

        /// <summary>
        /// Dragging this element with the left button moves the window.
        /// </summary>
        public UIElement WindowMoveElement
        {
            get { return _windowMoveElement; }
            set
            {
                if (_windowMoveElement != null) _windowMoveElement.MouseLeftButtonDown -= MoveElement_MouseLeftButtonDown;
                _windowMoveElement = value;
                if (_windowMoveElement != null) _windowMoveElement.MouseLeftButtonDown += MoveElement_MouseLeftButtonDown;
            }
        }

        private void MoveElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1) DragMove();
        }
    }
}
