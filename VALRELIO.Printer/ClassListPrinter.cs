/*
 * Prints a grid view as one table per value of the "Klasse" column. RawTable.Group splits a single
 * raw table copied from the grid, and each resulting table is printed at full page width, with a
 * page break between tables.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Linq;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Color = System.Windows.Media.Color;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.Printer
{
    public class ClassListPrinter : AbstractPrinter
    {
        private RadGridView gridView;

        public ClassListPrinter(Configuration configuration, RadGridView gridView, string licenceOwner) : base(configuration, licenceOwner)
        {
            this.gridView = gridView;
        }

        public override Document Print(Orientation orientation)
        {
            var rawTables = ToRawTables();
            return GenerateDocument(rawTables, orientation);
        }

        private List<RawTable> ToRawTables()
        {
            var rawTables = new List<RawTable>();
            // An empty heading is passed here. The headings of the printed tables come from the
            // tables that Group returns, which are built with the "Klasse {0}" pattern.
            var rawTable = RawTable.FromRadGridView(gridView, "");
            rawTables.AddRange(rawTable.Group("Klasse", "Klasse {0}"));
            return rawTables;
        }

        private Document GenerateDocument(List<RawTable> rawTables, Orientation orientation)
        {
            var document = PrepareDocument(orientation);
            // fullWidth and newPageForEveryTable are both true, so every class fills the width of
            // the page and the next class starts on a new page.
            AddCompleteTables(document, rawTables.ToArray(), true, true);
            return document;
        }
    }
}
