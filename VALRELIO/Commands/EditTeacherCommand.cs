/*
 * Opens the selected teacher in its detail window. Closing with Continue selects the following
 * grid row and opens that teacher. The command is available only while the grid exists and has a
 * selection.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class EditTeacherCommand : AbstractCommand
    {
        public EditTeacherCommand(MainWindow mainWindow)
            : base(mainWindow, "EditTeacher", "EditTeacher")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.TeacherGridView != null
                && MainWindow.TeacherGridView.SelectedItem != null;
        }

        public override void Execute(object parameter)
        {
            // This index is the starting row; Continue advances it by one each time.
            int index = MainWindow.TeacherGridView.Items.IndexOf(MainWindow.TeacherGridView.SelectedItem);
            TeacherDetailWindow window;

            do
            {
                Entities.Teacher teacher = MainWindow.TeacherGridView.SelectedItem as Entities.Teacher;
                // A null or non-Teacher selection ends the walk.
                if (teacher == null)
                {
                    break;
                }

                window = new TeacherDetailWindow(MainWindow, teacher);
                window.ShowDialog();
                if (window.Continue)
                {
                    index++;
                    // Continue on the last row ends the walk.
                    if (index >= MainWindow.TeacherGridView.Items.Count)
                    {
                        break;
                    }
                    // The next pass reads the teacher from this selection.
                    MainWindow.TeacherGridView.SelectedItem = MainWindow.TeacherGridView.Items[index];
                }
            }
            while (window.Continue);
        }
    }
}
