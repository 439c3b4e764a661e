using System.Windows;

namespace VALRELIO.Gui
{
    /// <summary>
    /// Shows the online manual at Configuration.OnlineManualUrl.
    /// </summary>
    public partial class PDFWindow : Window
    {
        public PDFWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            Owner = mainWindow;
            Browser.Navigate(MainWindow.Configuration.OnlineManualUrl);
        }
    }
}
