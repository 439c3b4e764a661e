/*
 * Opens the school class detail window with a null entity. A new window appears again each time
 * the dialog closes with Continue set, so several classes can be entered one after another.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class NewSchoolClassCommand : AbstractCommand
    {
        public NewSchoolClassCommand(MainWindow mainWindow)
            : base(mainWindow, "NewSchoolClass", "NewSchoolClass")
        {
        }

        public override void Execute(object parameter)
        {
            SchoolClassDetailWindow window;
            do
            {
                window = new SchoolClassDetailWindow(MainWindow, null);
                window.ShowDialog();
            }
            while (window.Continue);
        }
    }
}
