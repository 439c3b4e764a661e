/*
 * Opens the selected school class in its detail window. A dialog closed with Continue moves the
 * grid selection to the next row and opens that row. The command is enabled only while the grid
 * exists and has a selection.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class EditSchoolClassCommand : AbstractCommand
    {
        public EditSchoolClassCommand(MainWindow mainWindow)
            : base(mainWindow, "EditSchoolClass", "EditSchoolClass")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.SchoolClassGridView != null
                && MainWindow.SchoolClassGridView.SelectedItem != null;
        }

        public override void Execute(object parameter)
        {
            // This index tracks the current row so that Continue can step to Items[index + 1].
            int index = MainWindow.SchoolClassGridView.Items.IndexOf(MainWindow.SchoolClassGridView.SelectedItem);
            SchoolClassDetailWindow window;

            do
            {
                Entities.SchoolClass schoolClass = MainWindow.SchoolClassGridView.SelectedItem as Entities.SchoolClass;
                // A selection that does not cast to SchoolClass stops the loop without opening a
                // window.
                if (schoolClass == null)
                {
                    break;
                }

                window = new SchoolClassDetailWindow(MainWindow, schoolClass);
                window.ShowDialog();
                if (window.Continue)
                {
                    index++;
                    // Continue on the last row ends the walk.
                    if (index >= MainWindow.SchoolClassGridView.Items.Count)
                    {
                        break;
                    }
                    // The loop reads its next school class from this new selection.
                    MainWindow.SchoolClassGridView.SelectedItem = MainWindow.SchoolClassGridView.Items[index];
                }
            }
            while (window.Continue);
        }
    }
}
