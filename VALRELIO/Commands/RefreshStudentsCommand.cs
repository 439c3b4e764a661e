/*
 * Marks the UI busy, reloads the main window's Students, and rebinds the student grid to display
 * them. The command is enabled only when that grid exists, because Execute dereferences it.
 */
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class RefreshStudentsCommand : AbstractCommand
    {
        public RefreshStudentsCommand(MainWindow mainWindow)
            : base(mainWindow, "RefreshStudents", "RefreshStudents")
        {
        }
        
        public override bool CanExecute()
        {
            return MainWindow.StudentGridView != null;
        }

        public override void Execute(object parameter)
        {
            UIServices.SetBusyState();
            MainWindow.Students.Reload();
            MainWindow.StudentGridView.Rebind();
        }
    }
}
