/*
 * Opens the offering detail window with a null offering. A fresh window is reopened each time the
 * dialog closes with Continue set, so several offerings can be entered in a row.
 */
using VALRELIO.DetailWindows;
using VALRELIO.Gui;

namespace VALRELIO.Commands
{
    public class NewOfferingCommand : AbstractCommand
    {
        public NewOfferingCommand(MainWindow mainWindow)
            : base(mainWindow, "NewOffering", "NewOffering")
        {
        }

        public override void Execute(object parameter)
        {
            OfferingDetailWindow window;
            do
            {
                window = new OfferingDetailWindow(MainWindow, null);
                window.ShowDialog();
            }
            while (window.Continue);
        }
    }
}
