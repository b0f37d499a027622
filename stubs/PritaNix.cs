// Stand-in for the maker's PritaNix GUI library: only the CommandLink that BuyFormViewer shows.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PritaNix
{
    /// <summary>
    /// A clickable block with a bold title and an info line. It is a plain element, not a Button,
    /// so that MouseDown reaches the handlers set in XAML.
    /// </summary>
    public class CommandLink : Border
    {
        private readonly TextBlock _title = new TextBlock { FontWeight = FontWeights.Bold, FontSize = 14 };
        private readonly TextBlock _info = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public CommandLink()
        {
            Background = Brushes.Transparent;
            Cursor = Cursors.Hand;
            Padding = new Thickness( 6 );
            Child = new StackPanel { Children = { _title, _info } };
        }

        public string Title
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        public string Info
        {
            get { return _info.Text; }
            set { _info.Text = value; }
        }
    }
}
