/*
 * Prints the table of how many children spend 1 to 5 days in full-time care, preceded by the
 * absence hint when classes are missing. When charts are enabled, two pie charts follow side by
 * side. The left chart shows StudentCount and the right chart shows ActualStudentCount, each taken
 * from the report's entry for 5, 4, 3, 2 and 1 days, in that order.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System;
using System.Linq;
using Telerik.Windows.Controls;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.Printer
{
    public class FulltimeStudentCountPrinter : AbstractPrinter
    {
        private bool printCharts;
        private RadGridView fulltimeStudentCountGridView;
        private Report report;

        public FulltimeStudentCountPrinter(Configuration configuration, RadGridView fulltimeStudentCountGridView, Report report, string licenceOwner) : base(configuration, licenceOwner)
        {
            printCharts = configuration.PrintCharts;
            this.fulltimeStudentCountGridView = fulltimeStudentCountGridView;
            this.report = report;
        }

        public override Document Print(Orientation orientation)
        {
            return GenerateDocument(orientation);
        }

        private Document GenerateDocument(Orientation orientation)
        {
            var document = PrepareDocument(orientation);
            if (report.HasAbsentSchoolClasses)
            {
                AddHint(document, Consts.ABSENT_HINT_MESSAGE);
            }
            var rawTable = RawTable.FromRadGridView(fulltimeStudentCountGridView, "Tage im Ganztag - Anzahl Kinder");
            // firstTable is true, so the heading sits at the top without a blank line above it.
            AddCompleteTable(document, rawTable, false, true);
            if (printCharts)
            {
                // The charts follow the table directly, in a borderless two-column table that
                // splits the usable width in half.
                var t = AddTable(document);
                t.Borders.Visible = false;
                t.AddColumn(GetPageWidth(document)/2.0);
                t.AddColumn(GetPageWidth(document)/2.0);
                var row = t.AddRow();
                // Single throws unless FulltimeStudentCount holds exactly one entry for each day
                // count from 5 down to 1. The order of the values matches the labels, and only the
                // first four slices get fixed colours.
                AddPieChart(row.Cells[0],
                    new[] {"5 Tage", "4 Tage", "3 Tage", "2 Tage", "1 Tag"},
                    new[]
                    {
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 5).Single().StudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 4).Single().StudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 3).Single().StudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 2).Single().StudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 1).Single().StudentCount
                    }, "Kinder (rechnerisch)");
                // The same lookup as the left chart, reading ActualStudentCount instead. The label
                // passed is written under this chart.
                AddPieChart(row.Cells[1],
                    new[] {"5 Tage", "4 Tage", "3 Tage", "2 Tage", "1 Tag"},
                    new[]
                    {
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 5).Single().ActualStudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 4).Single().ActualStudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 3).Single().ActualStudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 2).Single().ActualStudentCount
                        ,
                        report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 1).Single().ActualStudentCount
                    }, "Kinder (angemeldet)");
            }
            return document;
        }

    }
}
