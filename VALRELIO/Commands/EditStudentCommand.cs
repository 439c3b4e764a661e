/*
 * Opens the selected student in its detail window. Closing with Continue selects the next grid row
 * and opens it. The command is available only while the grid exists and has a selected item.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class EditStudentCommand : AbstractCommand
    {
        public EditStudentCommand(MainWindow mainWindow)
            : base(mainWindow, "EditStudent", "EditStudent")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.StudentGridView != null
                && MainWindow.StudentGridView.SelectedItem != null;
        }

        public override void Execute(object parameter)
        {
            // This index is the starting row; Continue advances it one row at a time.
            int index = MainWindow.StudentGridView.Items.IndexOf(MainWindow.StudentGridView.SelectedItem);
            StudentDetailWindow window;

            do
            {
                Entities.Student student = MainWindow.StudentGridView.SelectedItem as Entities.Student;
                // A null or non-Student selection ends the walk.
                if (student == null)
                {
                    break;
                }

                window = new StudentDetailWindow(MainWindow, student);
                window.ShowDialog();
                if (window.Continue)
                {
                    index++;
                    // Continue on the last row ends the walk.
                    if (index >= MainWindow.StudentGridView.Items.Count)
                    {
                        break;
                    }
                    // The next pass reads the student from this selection.
                    MainWindow.StudentGridView.SelectedItem = MainWindow.StudentGridView.Items[index];
                }
            }
            while (window.Continue);
        }
    }
}
