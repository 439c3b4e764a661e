/*
 * Opens a new PDFWindow for the main window with non-modal Show, so Execute returns immediately.
 */
using VALRELIO.Gui;

namespace VALRELIO.Commands
{
    public class ShowPdfCommand : AbstractCommand
    {
        public ShowPdfCommand(MainWindow mainWindow)
            : base(mainWindow, "ShowPdf", "ShowPdf")
        {
        }

        public override void Execute(object parameter)
        {
            new PDFWindow(MainWindow).Show();
        }
    }
}
