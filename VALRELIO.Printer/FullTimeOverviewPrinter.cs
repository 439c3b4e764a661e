/*
 * Prints the full-time overview as four sections in fixed order: Lernzeit, AG-Gruppen, Mittagessen
 * and Betreuung. An absence hint comes first when the report has absent classes. Each section is a
 * table copied from its grid view. When charts are enabled, each table is followed by two bar
 * charts side by side, built from fixed rows of the matching report collection. A page break then
 * separates the sections. Without charts, a blank line separates them instead.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.Printer
{
    public class FullTimeOverviewPrinter : AbstractPrinter
    {

        private bool printCharts;
        private RadGridView learntimeTable;
        private RadGridView agGroupTable;
        private RadGridView lunchTable;
        private RadGridView groupTable;
        private Report report;

        public FullTimeOverviewPrinter(Configuration configuration, RadGridView learntimeTable, RadGridView agGroupTable, RadGridView lunchTable, RadGridView groupTable, Report report, string licenceOwner) : base(configuration, licenceOwner)
        {
            // Read once here, so changing the configuration later does not affect this printer.
            printCharts = configuration.PrintCharts;
            this.learntimeTable = learntimeTable;
            this.agGroupTable = agGroupTable;
            this.lunchTable = lunchTable;
            this.groupTable = groupTable;
            this.report = report;
        }

        public override Document Print(Orientation orientation)
        {
            return GenerateDocument(orientation);
        }

        private Document GenerateDocument(Orientation orientation)
        {
            var document = PrepareDocument(orientation);
            // The hint goes above the first section, before any table.
            if (report.HasAbsentSchoolClasses)
            {
                AddHint(document, Consts.ABSENT_HINT_MESSAGE);
            }
            AddReportSection(document, learntimeTable, "Lernzeit", report.LearnTime);

            // With charts a section takes up more space, so the next one starts on a new page.
            if (printCharts) document.LastSection.AddPageBreak();
            else document.LastSection.AddParagraph().AddLineBreak();

            AddReportSection(document, agGroupTable, "AG-Gruppen", report.AgGroups);

            if (printCharts) document.LastSection.AddPageBreak();
            else document.LastSection.AddParagraph().AddLineBreak();

            AddReportSection(document, lunchTable, "Mittagessen", report.LunchTime);

            if (printCharts) document.LastSection.AddPageBreak();
            else document.LastSection.AddParagraph().AddLineBreak();

            AddReportSection(document, groupTable, "Betreuung", report.Groups);

            return document;
        }

        /// <summary>
        /// Each section passes firstTable = true, so no blank line is added above its heading. The
        /// returned document is the same instance that was passed in.
        /// </summary>
        private Document AddReportSection(Document document, RadGridView gridView, string heading, ObservableCollection<ReportLine> collection)
        {
            AddCompleteTable(document, RawTable.FromRadGridView(gridView, heading), false, true);

            if (printCharts)
            {
                // Two blank lines keep the charts apart from the table above them.
                document.LastSection.AddParagraph().AddLineBreak();
                document.LastSection.AddParagraph().AddLineBreak();
                // A borderless two-column table places the two charts side by side, each half the
                // usable width.
                var t = AddTable(document);
                t.Borders.Visible = false;
                t.AddColumn(GetPageWidth(document)/2.0);
                t.AddColumn(GetPageWidth(document)/2.0);
                var row = t.AddRow();
                // Two series, planned and actual children per weekday, so AddBarChart colours them
                // light and dark blue. The report rows are picked by the Report index constants,
                // and Mon to Fri give the five bars in x-axis order.
                AddBarChart(row.Cells[0], "Kinder",
                    new[] {"Mo", "Di", "Mi", "Do", "Fr"},
                    new[]
                    {

                        new[]
                        {
                            collection[Report.STUDENT_COUNT].Mon, collection[Report.STUDENT_COUNT].Tue,
                            collection[Report.STUDENT_COUNT].Wed, collection[Report.STUDENT_COUNT].Thu,
                            collection[Report.STUDENT_COUNT].Fri
                        }
                        ,


                        new[]
                        {
                            collection[Report.ACTUAL_STUDENT_COUNT].Mon, collection[Report.ACTUAL_STUDENT_COUNT].Tue,
                            collection[Report.ACTUAL_STUDENT_COUNT].Wed, collection[Report.ACTUAL_STUDENT_COUNT].Thu,
                            collection[Report.ACTUAL_STUDENT_COUNT].Fri
                        }



                    });
                // A single series of group counts, so this chart gets the orange colour.
                AddBarChart(row.Cells[1], "Gruppen",
                    new[] {"Mo", "Di", "Mi", "Do", "Fr"},
                    new[]
                    {
                        new[]
                        {
                            collection[Report.GROUP_COUNT].Mon, collection[Report.GROUP_COUNT].Tue,
                            collection[Report.GROUP_COUNT].Wed, collection[Report.GROUP_COUNT].Thu,
                            collection[Report.GROUP_COUNT].Fri
                        }
                    });
            }

            return document;
        }

    }
}
