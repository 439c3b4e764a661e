/*
 * Marks the UI busy, reloads the main window's Teachers, and rebinds the teacher grid to show
 * them. The command is enabled only while that grid exists, since Execute calls it.
 */
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class RefreshTeachersCommand : AbstractCommand
    {
        public RefreshTeachersCommand(MainWindow mainWindow)
            : base(mainWindow, "RefreshTeachers", "RefreshTeachers")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.TeacherGridView != null;
        }

        public override void Execute(object parameter)
        {
            UIServices.SetBusyState();
            MainWindow.Teachers.Reload();
            MainWindow.TeacherGridView.Rebind();
        }
    }
}
