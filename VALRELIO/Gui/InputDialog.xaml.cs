using System;
using System.Windows;

namespace VALRELIO.Gui
{
    /// <summary>
    /// Asks for one text, or for two when a second prompt is given.
    /// </summary>
    public partial class InputDialog : Window
    {
        public InputDialog(Window owner, string prompt, string secondPrompt)
        {
            InitializeComponent();
            try
            {
                Owner = owner;
            }
            catch (Exception) { }
            PromptText.Text = prompt;
            SecondPromptText.Text = secondPrompt;
            if (secondPrompt == null)
            {
                SecondPromptText.Visibility = Visibility.Collapsed;
                SecondInputTextBox.Visibility = Visibility.Collapsed;
            }
            InputTextBox.Focus();
        }

        /// <summary>
        /// Gives the entered texts, one when there is no second prompt, or null when cancelled.
        /// </summary>
        public string[] ShowDialogAndReturnValue()
        {
            if (ShowDialog() != true)
            {
                return null;
            }
            return SecondInputTextBox.Visibility == Visibility.Visible
                ? new[] { InputTextBox.Text, SecondInputTextBox.Text }
                : new[] { InputTextBox.Text };
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
