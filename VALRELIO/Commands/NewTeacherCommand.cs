/*
 * Opens the teacher detail window with a null teacher. A new window is reopened whenever the
 * dialog closes with Continue set, so teachers can be entered one after another.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class NewTeacherCommand : AbstractCommand
    {
        public NewTeacherCommand(MainWindow mainWindow)
            : base(mainWindow, "NewTeacher", "NewTeacher")
        {
        }

        public override void Execute(object parameter)
        {
            TeacherDetailWindow window;
            do
            {
                window = new TeacherDetailWindow(MainWindow, null);
                window.ShowDialog();
            }
            while (window.Continue);
        }
    }
}
