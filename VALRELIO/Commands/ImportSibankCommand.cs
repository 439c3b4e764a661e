/*
 * Runs the shared import flow with a SibankImporter, and the file dialog offers .xml files first.
 */
using System.Windows;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Import;

namespace VALRELIO.Commands
{
    public class ImportSibankCommand : ImportCommand
    {
        public ImportSibankCommand(MainWindow mainWindow)
            : base(mainWindow, "ImportSibank", "ImportSibank")
        {
        }

        public override void Execute(object parameter)
        {
            Import(new SibankImporter(), "xml");
        }
    }
}
