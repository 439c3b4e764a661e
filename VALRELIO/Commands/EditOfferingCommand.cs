/*
 * Opens the selected offering in its detail window. Each time the dialog closes with Continue set,
 * the next grid row is selected and opened. CanExecute requires both the grid and a selection.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;
using VALRELIO.Entities;

namespace VALRELIO.Commands
{
    public class EditOfferingCommand : AbstractCommand
    {
        public EditOfferingCommand(MainWindow mainWindow)
            : base(mainWindow, "EditOffering", "EditOffering")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.OfferingGridView != null
                && MainWindow.OfferingGridView.SelectedItem != null;
        }

        public override void Execute(object parameter)
        {
            // This is the position in Items from which Continue advances.
            int index = MainWindow.OfferingGridView.Items.IndexOf(MainWindow.OfferingGridView.SelectedItem);
            Offering offering;
            OfferingDetailWindow window;

            do
            {
                offering = MainWindow.OfferingGridView.SelectedItem as Offering;

                // A selection that is not an Offering ends the walk before any window is opened.
                if (offering == null)
                {
                    break;
                }

                window = new OfferingDetailWindow(MainWindow, offering);
                window.ShowDialog();
                if (window.Continue)
                {
                    index++;
                    // Continue on the last row ends the walk.
                    if (index >= MainWindow.OfferingGridView.Items.Count)
                    {
                        break;
                    }
                    // Setting SelectedItem both shows the next row in the grid and feeds the next
                    // pass of the loop.
                    MainWindow.OfferingGridView.SelectedItem = MainWindow.OfferingGridView.Items[index];
                }
            }
            while (window.Continue);
        }
    }
}
