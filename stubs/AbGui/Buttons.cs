// Stand-in for the maker's AbGui library: the caption buttons and a link. They are plain labels, so a
// left click reaches their MouseDown handlers (a ButtonBase would swallow it).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AbGui
{
    public class CaptionButton : Label
    {
        protected CaptionButton(string glyph)
        {
            Content = glyph;
            Width = 40;
            Foreground = Brushes.White;
            Background = Brushes.Transparent;
            HorizontalContentAlignment = HorizontalAlignment.Center;
            Cursor = Cursors.Hand;
        }
    }

    public class MinimizeButton : CaptionButton
    {
        public MinimizeButton() : base("\u2013") { }
    }

    public class CloseButton : CaptionButton
    {
        public CloseButton() : base("\u2715") { }
    }

    public class MinMaxButton : CaptionButton
    {
        public enum ModusTyps
        {
            Maximize,
            Restore
        }

        private ModusTyps _modus;

        public MinMaxButton() : base("\u25A1") { }

        public ModusTyps Modus
        {
            get { return _modus; }
            set
            {
                _modus = value;
                Content = value == ModusTyps.Maximize ? "\u25A1" : "\u2750";
            }
        }
    }

    public class Link : TextBlock
    {
        public event EventHandler Click;

        public Link()
        {
            TextDecorations = System.Windows.TextDecorations.Underline;
            Foreground = Brushes.RoyalBlue;
            Cursor = Cursors.Hand;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }
}
