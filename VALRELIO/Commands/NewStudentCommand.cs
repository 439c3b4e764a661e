/*
 * Opens the student detail window with a null student. A new window is reopened whenever the
 * dialog closes with Continue set, so students can be entered one after another.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class NewStudentCommand : AbstractCommand
    {
        public NewStudentCommand(MainWindow mainWindow)
            : base(mainWindow, "NewStudent", "NewStudent")
        {
        }

        public override void Execute(object parameter)
        {
            StudentDetailWindow window;
            do
            {
                window = new StudentDetailWindow(MainWindow, null);
                window.ShowDialog();
            }
            while (window.Continue);
        }
    }
}
