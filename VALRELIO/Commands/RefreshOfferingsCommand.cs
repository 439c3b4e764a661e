/*
 * Marks the UI busy, calls Reload on the main window's Offerings, then rebinds the offering grid
 * so it shows the reloaded items. The command is enabled only once that grid exists.
 */
using VALRELIO.Gui;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public class RefreshOfferingsCommand : AbstractCommand
    {
        public RefreshOfferingsCommand(MainWindow mainWindow)
            : base(mainWindow, "RefreshOfferings", "RefreshOfferings")
        {
        }

        public override bool CanExecute()
        {
            return MainWindow.OfferingGridView != null;
        }

        public override void Execute(object parameter)
        {
            UIServices.SetBusyState();
            MainWindow.Offerings.Reload();
            MainWindow.OfferingGridView.Rebind();
        }
    }
}
