/*
 * Builds a plain-text table model that printers lay out with MigraDoc, either from a RadGridView
 * or by hand. FromRadGridView reads the visible grid columns in on-screen order and turns each
 * item's properties into cell strings by reflection. AddRow pads every row to the column count.
 * GetWidthOfColumn sizes a column by measuring its header and each line of cell text with
 * PdfSharp. Group splits the rows into one table per distinct value of a column, and the new
 * tables share the column list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Common;
using MigraDocCore.DocumentObjectModel;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace VALRELIO.Printer
{
    public class RawTable
    {
        #region Properties
        public List<RawColumn> Columns { get; set; }
        public List<RawRow> Rows { get; set; } 
        public string Heading { get; set; }
        #endregion
        #region Constructor
        public RawTable(List<RawColumn> columns, string heading)
        {
            // At least one column is required, so AddRow always has a column to fill.
            if (columns.Count < 1)
                throw new ArgumentException("There must be at least one column", nameof(columns));
            this.Columns = columns;
            this.Heading = heading;
            this.Rows = new List<RawRow>();
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Pads the caller's row object in place. With five columns, a three-cell row gets two
        /// empty strings appended before it is stored. Rows wider than the table are rejected.
        /// </summary>
        public void AddRow(RawRow row)
        {
            if (row.Cells.Count > Columns.Count)
                throw new ArgumentException("The number of cells is bigger than the number of columns", nameof(row));
            while (row.Cells.Count < Columns.Count)
                row.Cells.Add("");

            Rows.Add(row);
        }

        public string[] GetAllCellsInColumn(int columnIndex)
        {
            var lStrings = new List<string>();

            foreach (RawRow rawRow in Rows)
            {
                lStrings.Add(rawRow.Cells[columnIndex]);
            }
            return lStrings.ToArray();
        }

        /// <summary>
        /// The width is that of the widest of the header and every line of the column's cells. For
        /// example, the cell "Chor\n(R12)" is measured as "Chor" and "(R12)" separately. Empty
        /// lines are dropped, and a column with no text falls back to the header width.
        /// </summary>
        public double GetWidthOfColumn(int columnIndex)
        {
            var column = Columns[columnIndex];
            var headerWidth = Measure(column.Header, AbstractPrinter.FONT_HEADER_CELLS);
            var cells =
                GetAllCellsInColumn(columnIndex)
                    .SelectMany(s => s.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    .ToArray();
            if (!cells.Any())
                return headerWidth;
            var max = cells.Max(s => Measure(s, AbstractPrinter.FONT_CELLS));
            return max > headerWidth ? max : headerWidth;
        }

        /// <summary>
        /// Measures on a throwaway PDF page in points, always using the bold style at the given
        /// font's name and size.
        /// </summary>
        private double Measure(string str, Font font)
        {
            return XGraphics.FromPdfPage(new PdfDocument().AddPage()).MeasureString(str,
                 new XFont(font.Name,
                     font.Size,
                     XFontStyle.Bold)).Width;
        }

        /// <summary>
        /// Uses the first column whose header matches. It makes one table per distinct cell value,
        /// in order of first appearance. The heading is String.Format(headingPattern, key), so
        /// "Class {0}" with key "3a" gives "Class 3a". The new tables share this table's Columns
        /// list and RawRow objects.
        /// </summary>
        public List<RawTable> Group(string groupByHeader, string headingPattern)
        {
            int colIndex = -1;
            for (int i = 0; i < Columns.Count; i++)
                if (Columns[i].Header == groupByHeader)
                {
                    colIndex = i;
                    break;
                }

            if (colIndex == -1)
                throw new ArgumentException("Header not found", nameof(groupByHeader));

            var groups =
                Rows.GroupBy(r => r.Cells[colIndex]).ToList();

            List<RawTable> tables = new List<RawTable>();
            foreach (var group in groups)
            {
                var table = new RawTable(this.Columns, String.Format(headingPattern, group.Key));
                table.Rows = group.ToList();
                tables.Add(table);
            }

            return tables;
        }
        #endregion
        #region Public Static Methods
        /// <summary>
        /// Only visible columns that have a header are taken, ordered by DisplayIndex. Each entry
        /// in gridView.Items becomes one row.
        /// </summary>
        public static RawTable FromRadGridView(RadGridView gridView, string heading)
        {
            var visibleColumns = new List<GridViewColumn>();
            foreach (GridViewColumn column in gridView.Columns)
            {
                if (!column.IsVisible || column.Header == null)
                    continue;
                if (!(column is GridViewComboBoxColumn ||
                      column is GridViewDataColumn ||
                      column is GridViewCheckBoxColumn ||
                      column is GridViewColumn))
                    continue;

                visibleColumns.Add(column);
            }
            var workingColumns = 
                visibleColumns
                    .OrderBy(c=>c.DisplayIndex)
                    .ToList();

            var table = new RawTable(
                workingColumns.Select(c=>new RawColumn()
                       {
                           Header = c.Header.ToString(),
                           Alignment = GridAlignToPrintAlign(c.HeaderTextAlignment)
                       })
                        .ToList(),
                    heading);

            // This one-based item counter becomes the cell text when a column named RowPosition
            // yields no value.
            int rowPosition = 1;
            foreach (var item in gridView.Items)
            {
                var row = new RawRow();
                foreach (var column in workingColumns)
                {
                    var val = GetValue(item, column.UniqueName);

                    if (val == null)
                    {
                        if (column.UniqueName == "RowPosition")
                            row.Cells.Add(rowPosition.ToString());
                        else
                            row.Cells.Add("");
                    }
                    else
                    {
                        row.Cells.Add(val.ToString());
                    }
                }
                rowPosition++;
                table.AddRow(row);
            }

            return table;
        }

        /// <summary>
        /// Follows a dotted path, so "SchoolClass.Name" reads SchoolClass and then its Name. A null
        /// link on the path yields null, and so does an unknown property, because GetProperty then
        /// returns null and the call throws a caught NullReferenceException. An empty path yields
        /// "". Enums come back as their EnumHelper description.
        /// </summary>
        private static object GetValue(object instance, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return "";

            object val = instance;
            foreach (var strPropName in propertyName.Split('.'))
            {
                try
                {
                    val = val.GetType().GetProperty(strPropName).GetValue(val, null);
                }
                catch (NullReferenceException)
                {
                    val = null;
                }
                if (val == null)
                    break;
            }
            if (val == null)
                return val;
            if (val is Enum)
                return EnumHelper.GetDescription(val as Enum);
            return val;
        }

        /// <summary>
        /// Any value other than Center, Left or Right becomes Justify.
        /// </summary>
        private static ParagraphAlignment GridAlignToPrintAlign(System.Windows.TextAlignment headerTextAlignment)
        {
            switch (headerTextAlignment)
            {
                case System.Windows.TextAlignment.Center:
                    return ParagraphAlignment.Center;
                case System.Windows.TextAlignment.Left:
                    return ParagraphAlignment.Left;
                case System.Windows.TextAlignment.Right:
                    return ParagraphAlignment.Right;
                default:
                    return ParagraphAlignment.Justify;
            }
        }

        /// <summary>
        /// A null value gives "". A boolean gives "*" when true and "" when false. Otherwise the
        /// text of a TextBlock in the cell is used, else the value's ToString.
        /// </summary>
        private static string GridViewCellToString(GridViewCell gridViewCell)
        {
            if (gridViewCell.Value == null)
                return "";
            if (((gridViewCell.Value as bool?)).HasValue)
                return (bool)gridViewCell.Value ? "*" : "";
            if (((gridViewCell.Content as System.Windows.Controls.TextBlock)) != null)
                return ((System.Windows.Controls.TextBlock)gridViewCell.Content).Text;
            return gridViewCell.Value.ToString();
        }
        #endregion
    }
}
