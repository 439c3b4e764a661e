using System;
using System.Windows;

namespace VALRELIO.Gui
{
    /// <summary>
    /// Shows a message; ShowDialog gives true for OK or Yes and false for No or Cancel.
    /// </summary>
    public partial class MessageWindow : Window
    {
        public MessageWindow(Window owner, string text, MessageBoxButton buttons)
        {
            InitializeComponent();
            try
            {
                // An owner that has not been shown yet cannot own a dialog; it then opens alone.
                Owner = owner;
            }
            catch (Exception) { }
            MessageText.Text = text;
            bool yesNo = buttons == MessageBoxButton.YesNo || buttons == MessageBoxButton.YesNoCancel;
            YesButton.Content = yesNo ? "Ja" : "OK";
            NoButton.Content = yesNo ? "Nein" : "Abbrechen";
            NoButton.Visibility = buttons == MessageBoxButton.OK ? Visibility.Collapsed : Visibility.Visible;
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
