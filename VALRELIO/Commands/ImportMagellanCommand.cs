/*
 * Runs the shared import flow with a MagellanImporter, and the file dialog offers .txt files
 * first.
 */
using System.Windows;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Import;

namespace VALRELIO.Commands
{
    public class ImportMagellanCommand : ImportCommand
    {
        public ImportMagellanCommand(MainWindow mainWindow)
            : base(mainWindow, "ImportMagellan", "ImportMagellan")
        {
        }

        public override void Execute(object parameter)
        {
            Import(new MagellanImporter(), "txt");
        }
    }
}
