/*
 * Provides the shared building blocks that the concrete printers use to turn report data into a
 * MigraDocCore document: page setup with a footer, shaded headings, striped tables sized to the
 * page, bar and pie charts, and red hint boxes. A subclass implements Print by calling
 * PrepareDocument first, because every other helper appends to the document's last section, and
 * then adding parts in reading order. Colours are read from the configuration once, in the
 * constructor. The fonts are static and shared by all printers, so their colour and size are set
 * again on each use.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using MigraDocCore.DocumentObjectModel.Tables;
using System;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Color = MigraDocCore.DocumentObjectModel.Color;
using Colors = MigraDocCore.DocumentObjectModel.Colors;
using Debug = System.Diagnostics.Debug;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Orientation = VALRELIO.Common.Orientation;
using Row = MigraDocCore.DocumentObjectModel.Tables.Row;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;

namespace VALRELIO.Printer
{
    public abstract class AbstractPrinter
    {

        /// <summary>
        /// Appears only in the page footer written by PrepareDocument.
        /// </summary>
        protected string licenceOwner;

        /// <summary>
        /// Colour pairs for headings, the table header row and alternating data rows, converted
        /// from the configuration's WPF colours.
        /// </summary>
        protected Color headingForegroundColor;
        protected Color headingBackgroundColor;

        protected Color headerRowForegroundColor;
        protected Color headerRowBackgroundColor;

        protected Color evenRowForegroundColor;
        protected Color evenRowBackgroundColor;

        protected Color oddRowForegroundColor;
        protected Color oddRowBackgroundColor;

        /// <summary>
        /// These fonts are static, so every printer instance shares them. AddHeading, AddRow and
        /// AddCompleteTable overwrite their colour and size on each use. AddCompleteTable restores
        /// the sizes afterwards, but each font keeps the colour it was given last.
        /// </summary>
        public static Font FONT_HEADING = new Font("ARIAL", 20);
        public static Font FONT_HEADER_CELLS = new Font("ARIAL", 12);
        public static Font FONT_CELLS = new Font("ARIAL", 10);
        public static Font FONT_FOOTER = new Font("ARIAL", 8) { Color = Colors.Gray };
        public static Font FONT_HINT = new Font("ARIAL", 10) { Color = Colors.Red };
        /// <summary>
        /// Counts the data rows since the last header row, which decides the stripe colour. Only a
        /// header row resets it to 0.
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// Each subclass builds and returns a complete document in the requested orientation.
        /// </summary>
        public abstract Document Print(Orientation orientation);

        public AbstractPrinter(Configuration configuration, string licenceOwner)
        {
            headingForegroundColor = ToMigraDocColor(configuration.HeadingForegroundColor);
            headingBackgroundColor = ToMigraDocColor(configuration.HeadingBackgroundColor);

            headerRowForegroundColor = ToMigraDocColor(configuration.HeaderRowForegroundColor);
            headerRowBackgroundColor = ToMigraDocColor(configuration.HeaderRowBackgroundColor);

            evenRowForegroundColor = ToMigraDocColor(configuration.EvenRowForegroundColor);
            evenRowBackgroundColor = ToMigraDocColor(configuration.EvenRowBackgroundColor);

            oddRowForegroundColor = ToMigraDocColor(configuration.OddRowForegroundColor);
            oddRowBackgroundColor = ToMigraDocColor(configuration.OddRowBackgroundColor);

            this.licenceOwner = licenceOwner;
        }

        protected Document PrepareDocument(Orientation orientation)
        {
            // The right margin is 1 cm and the other three are 1.5 cm. GetPageWidth subtracts the
            // left and right margins from these values.
            var document = new Document
            {
                DefaultPageSetup =
                {
                    Orientation = orientation == Orientation.LANDSCAPE ? MigraDocCore.DocumentObjectModel.Orientation.Landscape : MigraDocCore.DocumentObjectModel.Orientation.Portrait,
                    TopMargin = Unit.FromCentimeter(1.5),
                    BottomMargin = Unit.FromCentimeter(1.5),
                    LeftMargin = Unit.FromCentimeter(1.5),
                    RightMargin = Unit.FromCentimeter(1)
                }
            };
            // The footer goes on the primary footer of the only section created here, so it is
            // repeated on every page of that section.
            document.AddSection().Footers.Primary.AddParagraph().AddFormattedText($"{Consts.APP_TITLE}. Lizensiert für {licenceOwner}", FONT_FOOTER);
            return document;
        }

        protected void AddHeading(Document document, string heading, bool firstHeading=true)
        {
            // An empty or null heading adds nothing, not even the blank line that normally follows
            // it.
            if (string.IsNullOrEmpty(heading)) return;
            // Only a later heading gets a blank line above it, so the first table starts right at
            // the top of the page.
            if (!firstHeading) document.LastSection.AddParagraph().AddLineBreak();

            // The heading is a one-column table the full usable width, so its shading spans the
            // whole line instead of only the text.
            var table = document.LastSection.AddTable();
            table.AddColumn(GetPageWidth(document));
            var row = table.AddRow();
            row.Shading.Color = headingBackgroundColor;
            // This changes the shared static font, so every heading written afterwards uses this
            // printer's colour.
            FONT_HEADING.Color = headingForegroundColor;
            var cell = row.Cells[0];
            cell.AddParagraph().AddFormattedText(heading, FONT_HEADING);
            document.LastSection.AddParagraph().AddLineBreak();
        }

        protected void AddSubHeading(Document document, string subHeading, bool skipNewLine=false)
        {
            if (string.IsNullOrEmpty(subHeading)) return;
            document.LastSection.AddParagraph(subHeading).AddLineBreak();
            // The sub-heading paragraph already ends in a line break, and skipNewLine drops only
            // this extra blank paragraph.
            if (!skipNewLine) document.LastSection.AddParagraph().AddLineBreak();
        }

        protected Table AddTable(Document document)
        {
            var table = document.LastSection.AddTable();
            // Black borders are the default for every table made here. The chart layout tables
            // hide them again afterwards.
            table.Borders.Color = new Color(0, 0, 0);
            return table;
        }

        /// <summary>
        /// Expects the table's columns to be added already and at most one value per column,
        /// because each value goes into the cell with the same index.
        /// </summary>
        protected void AddRow(Table table, string[] values, bool tableHeader=false, bool oneRowTable = false)
        {
            var row = table.AddRow();
            Font currentFont = null;
            if (tableHeader)
            {
                FONT_HEADER_CELLS.Color = headerRowForegroundColor;
                currentFont = FONT_HEADER_CELLS;
                // A heading-format row is repeated at the top of each page the table runs onto.
                row.HeadingFormat = true;
                row.Format.Font.Bold = true;
                row.Shading.Color = headerRowBackgroundColor;
                row.BottomPadding = 4;
                row.TopPadding = 4;
                // Resetting here means each new table's first data row gets the same stripe colour
                // as the first data row of every other table.
                rowIndex = 0;
                // For a table with one data row, the header is kept on the same page as that row,
                // so the header never stands alone at the bottom of a page.
                if (oneRowTable) row.KeepWith = 1;
            }
            else
            {
                currentFont = FONT_CELLS;
                row.BottomPadding = 1;
                row.TopPadding = 1;
                // The first data row after a header has rowIndex 0 and gets the odd-row colours.
                // Rows 1, 2 and 3 then get even, odd and even colours, counting rows from one.
                if (rowIndex % 2 == 0)
                {
                    row.Shading.Color = oddRowBackgroundColor;
                    FONT_CELLS.Color = oddRowForegroundColor;
                }
                else
                {
                    row.Shading.Color = evenRowBackgroundColor;
                    FONT_CELLS.Color = evenRowForegroundColor;
                }
                rowIndex++;
            }

            for (var k = 0; k < values.Length; k++)
            {
                row[k].AddParagraph().AddFormattedText(values[k], currentFont);
            }
        }

        /// <summary>
        /// Writes a whole table: the heading and sub-heading, then column widths fitted to the
        /// page, then the header row from the column headers, then one row per raw row. The shared
        /// cell fonts may be shrunk while the table is written and are set back to their old sizes
        /// at the end.
        /// </summary>
        protected void AddCompleteTable(Document document, RawTable rawTable, bool fullWidth, bool firstTable, string subHeading=null, bool skipNewLine=false)
        {

            // Saved so that the shrinking below does not carry over into the next table.
            var originalCellFontSize = FONT_CELLS.Size;
            var originalHeaderCellFontSize = FONT_HEADER_CELLS.Size;

            AddHeading(document, rawTable.Heading, firstTable);
            AddSubHeading(document, subHeading, skipNewLine);

            var t = AddTable(document);

            var numberOfColumns = rawTable.Columns.Count;
            var originalColumnWidths = new double[numberOfColumns];
            var totalColumnWidth = 0d;
            var remainingWidth = -1d;
            var scale = 20d;

            // Raised by one here because each pass of the loop lowers the size by one before
            // measuring. So the first pass measures at the original size.
            FONT_CELLS.Size += 1;
            FONT_HEADER_CELLS.Size += 1;

            // Each pass lowers the padding added to every column by 4 (16, 12, 8, 4, 0) and the
            // font sizes by 1, and stops once the columns fit. Example: three columns of 100 on a
            // page 300 wide give 348, 336, 324, 312 and then 300 wide. The loop ends on the fifth
            // pass with fonts 4 points smaller than before. If the columns are still too wide when
            // the padding reaches 0, the loop ends anyway and the table is wider than the page.
            while (remainingWidth < 0 && scale > 0)
            {
                FONT_CELLS.Size -= 1;
                FONT_HEADER_CELLS.Size -= 1;

                scale -= 4;
                totalColumnWidth = 0;
                for (var i = 0; i < numberOfColumns; i++)
                {
                    originalColumnWidths[i] = rawTable.GetWidthOfColumn(i) + scale;
                    totalColumnWidth = totalColumnWidth + originalColumnWidths[i];
                }
                remainingWidth = GetPageWidth(document) - totalColumnWidth;
            }

            // Negative when the columns did not fit. The check below then leaves the widths as
            // measured.
            var remainingWidthPerColumn = remainingWidth/numberOfColumns;

            for (var i = 0; i < numberOfColumns; i++)
            {
                // Only a full-width table gets the spare width, shared out evenly. For example, 30
                // spare points over three columns add 10 points to each.
                if (fullWidth && remainingWidthPerColumn > 0)
                {
                    originalColumnWidths[i] = originalColumnWidths[i] + remainingWidthPerColumn;
                }
                t.AddColumn(originalColumnWidths[i]).Format.Alignment = rawTable.Columns[i].Alignment;
            }

            // Passes oneRowTable when there is exactly one data row, so AddRow can keep the header
            // with that row.
            AddRow(t, rawTable.Columns.Select(c => c.Header).ToArray(), true, rawTable.Rows.Count==1);
            for (var i = 0; i < rawTable.Rows.Count; i++)
            {

                AddRow(t, rawTable.Rows[i].Cells.ToArray(), false);

            }

            // Runs after all rows have been written, so every row of this table used the shrunk
            // size.
            FONT_CELLS.Size = originalCellFontSize;
            FONT_HEADER_CELLS.Size = originalHeaderCellFontSize;
        }

        /// <summary>
        /// Only the first table is passed firstTable = true, so only later headings get the blank
        /// line above them.
        /// </summary>
        protected void AddCompleteTables(Document document, RawTable[] rawTables, bool fullWidth, bool newPageForEveryTable)
        {
            var i = 0;
            foreach (var rawTable in rawTables)
            {
                AddCompleteTable(document, rawTable, fullWidth, i==0);
                // Every table except the last is followed by a page break when
                // newPageForEveryTable is set. The last table, or every table when it is not set,
                // gets a blank line instead.
                if ((rawTables.Length - 1 != i) & newPageForEveryTable)
                    document.LastSection.AddPageBreak();
                else
                    document.LastSection.AddParagraph().AddLineBreak();
                i++;
            }
        }

        /// <summary>
        /// Adds a column chart with one series per inner array, all labelled by seriesLabels along
        /// the x axis, and a fixed size of 200 by 200.
        /// </summary>
        protected void AddBarChart(Cell cell, string label, string[] seriesLabels, double[][] serieses)
        {
            var chart = cell.AddChart(ChartType.Column2D);

            foreach (var values in serieses)
            {
                chart.SeriesCollection.AddSeries().Add(values);
            }
            // Only one or two series get the fixed colours. Any other count keeps the chart's
            // default colours.
            if (chart.SeriesCollection.Count == 1)
            {
                // Drops the first character of the stored colour string and adds a "0x" prefix, so
                // that Color.Parse reads the rest as hex.
                chart.SeriesCollection[0].FillFormat.Color = Color.Parse("0x" + Consts.BAR_CHART_ORANGE.Substring(1));
            } else if (chart.SeriesCollection.Count == 2)
            {
                chart.SeriesCollection[0].FillFormat.Color = Color.Parse("0x" + Consts.BAR_CHART_LIGHT_BLUE.Substring(1));
                chart.SeriesCollection[1].FillFormat.Color = Color.Parse("0x" + Consts.BAR_CHART_DARK_BLUE.Substring(1));
            }

            chart.XValues.AddXSeries().Add(seriesLabels);

            chart.XAxis.Title.Caption = label;
            // Max needs at least one value across all series. A highest bar above 10 gets a tick
            // every 10, and otherwise a tick every 1.
            if (serieses.SelectMany(v => v).Max() > 10)
                chart.YAxis.MajorTick = 10;
            else
                chart.YAxis.MajorTick = 1;
            chart.YAxis.MinimumScale = 0;
            chart.YAxis.HasMajorGridlines = true;
            chart.YAxis.TickLabels.Format = "0";

            chart.Width = 200;
            chart.Height = 200;

        }

        /// <summary>
        /// Expects at least four values, because the first four slices get fixed colours. Any
        /// further slice keeps the default colour.
        /// </summary>
        protected void AddPieChart(Cell cell, string[] seriesLabels, double[] series, string label)
        {
            var chart = cell.AddChart(ChartType.Pie2D);
            var serie = chart.SeriesCollection.AddSeries();
            serie.Add(series);

            // The points exist only after serie.Add has run, so the colours can be set only here.
            var points = serie.Elements.Cast<Point>().ToArray();
            points[0].FillFormat.Color = Color.Parse("0x" + Consts.PIE_CHART_BLUE.Substring(1));
            points[1].FillFormat.Color = Color.Parse("0x" + Consts.PIE_CHART_ORANGE.Substring(1));
            points[2].FillFormat.Color = Color.Parse("0x" + Consts.PIE_CHART_DARK_GREEN.Substring(1));
            points[3].FillFormat.Color = Color.Parse("0x" + Consts.PIE_CHART_LIGHT_GREEN.Substring(1));

            chart.XValues.AddXSeries().Add(seriesLabels);
            chart.RightArea.AddLegend();

            chart.XAxis.Title.Caption = label;
            chart.DataLabel.Type = DataLabelType.Value;
            chart.DataLabel.Position = DataLabelPosition.OutsideEnd;
            // The value labels are whole numbers followed by a fixed word.
            chart.DataLabel.Format = "0 Kinder";

            chart.Width = 260;
            chart.Height = 200;

            // The label is used as the axis caption and is also written as a paragraph under the
            // chart in the same cell.
            if (!string.IsNullOrEmpty(label))
                cell.AddParagraph(label).AddLineBreak();
        }

        /// <summary>
        /// Writes the message in red on a light shaded background inside a red border, then a blank
        /// line after it.
        /// </summary>
        protected void AddHint(Document document, string message)
        {
            var paragraph = document.LastSection.AddParagraph();
            // WPF parses the ARGB string, and ToMigraDocColor then drops the alpha channel.
            paragraph.Format.Shading.Color = ToMigraDocColor((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFE5E5"));
            paragraph.Format.Borders.Color = Colors.Red;
            paragraph.Format.LeftIndent = 8;
            paragraph.Format.RightIndent = 8*3;
            paragraph.Format.Borders.Distance = 8;
            paragraph.AddFormattedText(message, FONT_HINT);
            document.LastSection.AddParagraph().AddLineBreak();
        }

        protected void AddBlankLine(Document document, int count=1)
        {
            for (var i=0; i<count; i++)
                document.LastSection.AddParagraph().AddLineBreak();
        }

        /// <summary>
        /// Copies only red, green and blue. Any transparency in the source colour is lost.
        /// </summary>
        protected MigraDocCore.DocumentObjectModel.Color ToMigraDocColor(System.Windows.Media.Color color)
        {
            return new MigraDocCore.DocumentObjectModel.Color(color.R, color.G, color.B);
        }

        /// <summary>
        /// In landscape the usable width is taken from PageHeight, as the page is rotated, minus
        /// the left and right margins; for A4 that is 29.7 - 1.5 - 1 = 27.2 cm.
        /// </summary>
        protected static double GetPageWidth(Document document)
        {
            if (document.DefaultPageSetup.Orientation == MigraDocCore.DocumentObjectModel.Orientation.Landscape)
                return document.DefaultPageSetup.PageHeight - document.DefaultPageSetup.LeftMargin -
                       document.DefaultPageSetup.RightMargin;
            else
                return document.DefaultPageSetup.PageWidth - document.DefaultPageSetup.LeftMargin -
                       document.DefaultPageSetup.RightMargin;
        }

    }

}
