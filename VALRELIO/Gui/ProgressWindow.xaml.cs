using System.Windows;

namespace VALRELIO.Gui
{
    /// <summary>
    /// Shows a text and the progress of work that runs in the background, from 0 to 100.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressWindow(Window owner, string text)
        {
            InitializeComponent();
            Owner = owner;
            MessageText.Text = text;
        }
    }
}
