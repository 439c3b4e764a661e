/*
 * Runs the shared import flow with a DBFImporter, and the file dialog offers .dbf files first.
 */
using System.Windows;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Import;

namespace VALRELIO.Commands
{
    public class ImportWinSchoolCommand : ImportCommand
    {
        public ImportWinSchoolCommand(MainWindow mainWindow)
            : base(mainWindow, "ImportWinSchool", "ImportWinSchool")
        {
        }

        public override void Execute(object parameter)
        {
            Import(new DBFImporter(), "dbf");
        }
    }
}
