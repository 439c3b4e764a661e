/*
 * Runs the shared import flow with a DanisImporter, and the file dialog offers .zip files first.
 */
using System.Windows;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Import;

namespace VALRELIO.Commands
{
    public class ImportDanisCommand : ImportCommand
    {
        public ImportDanisCommand(MainWindow mainWindow)
            : base(mainWindow, "ImportDanis", "ImportDanis")
        {
        }

        public override void Execute(object parameter)
        {
            Import(new DanisImporter(), "zip");
        }
    }
}
