/*
 * Prints one grid view as a single table under the given heading and sub-heading. The table either
 * keeps its measured column widths or is stretched to the page width, depending on the fullWidth
 * flag passed to the constructor.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using System.Windows.Media;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using MigraDocCore.DocumentObjectModel.Tables;
using Telerik.Windows.Controls;

using Color = System.Windows.Media.Color;
using Debug = System.Diagnostics.Debug;
using Document = MigraDocCore.DocumentObjectModel.Document;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Orientation = VALRELIO.Common.Orientation;
using Rectangle = System.Windows.Shapes.Rectangle;
using Row = MigraDocCore.DocumentObjectModel.Tables.Row;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;

namespace VALRELIO.Printer
{
    public class GridViewPrinter : AbstractPrinter
    {
        private RadGridView gridView;
        private string heading;
        private string subHeading;
        private bool fullWidth;

        public GridViewPrinter(Configuration configuration, RadGridView gridView, string licenceOwner,
            string heading, string subHeading, bool fullWidth) : base(configuration, licenceOwner)
        {
            this.gridView = gridView;
            this.heading = heading;
            this.subHeading = subHeading;
            this.fullWidth = fullWidth;
        }

        /// <summary>
        /// The heading is passed into the raw table, where AddCompleteTable reads it as
        /// rawTable.Heading.
        /// </summary>
        public override Document Print(Orientation orientation)
        {
            var rawTable = RawTable.FromRadGridView(gridView, heading);
            // firstTable is passed as false, so AddHeading puts a blank line above the heading,
            // even though this is the only table.
            return GenerateDocument(rawTable, false, orientation);
        }

        private Document GenerateDocument(RawTable rawTable, bool firstTable, Orientation orientation)
        {
            var document = PrepareDocument(orientation);
            // skipNewLine keeps its default of false, so a blank paragraph follows a non-empty
            // sub-heading.
            AddCompleteTable(document, rawTable, fullWidth, firstTable, subHeading);
            return document;
        }

    }
}
