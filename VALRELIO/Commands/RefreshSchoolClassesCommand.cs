/*
 * Marks the UI busy, reloads the main window's SchoolClasses, then rebinds the school class grid
 * to show them. The command stays disabled until that grid exists, since Execute uses it.
 */
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class RefreshSchoolClassesCommand : AbstractCommand
    {
        public RefreshSchoolClassesCommand(MainWindow mainWindow)
            : base(mainWindow, "RefreshSchoolClasses", "RefreshSchoolClasses")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.SchoolClassGridView != null;
        }

        public override void Execute(object parameter)
        {
            UIServices.SetBusyState();
            MainWindow.SchoolClasses.Reload();
            MainWindow.SchoolClassGridView.Rebind();
        }
    }
}
