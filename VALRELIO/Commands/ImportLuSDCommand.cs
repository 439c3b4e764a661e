/*
 * Runs the shared import flow with a LuSDImporter, and the file dialog offers .xlsx files first.
 */
using System.Windows;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Import;

namespace VALRELIO.Commands
{
    public class ImportLuSDCommand : ImportCommand
    {
        public ImportLuSDCommand(MainWindow mainWindow)
            : base(mainWindow, "ImportLuSD", "ImportLuSD")
        {
        }

        public override void Execute(object parameter)
        {
            Import(new LuSDImporter(), "xlsx");
        }
    }
}
