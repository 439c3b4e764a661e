/*
 * Fills chart controls from a Report. The public Draw hands each of four ReportLine collections,
 * with its students chart and groups chart, to the private Draw, which builds Monday-to-Friday bar
 * series. It then rebuilds two pie charts from FulltimeStudentCount. Every chart is cleared before
 * points are added, so calling Draw again replaces the old data instead of adding to it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using VALRELIO.Entities;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace VALRELIO.Gui
{
    public static class ChartDrawer
    {
        /// <summary>
        /// Each pair of cartesian charts is passed as students chart, then groups chart. Each pie
        /// chart must already contain at least one series, because First() throws on an empty
        /// series list and only that first series is filled.
        /// </summary>
        public static void Draw(
            Report report,
            RadCartesianChart lunchStudentsChart, RadCartesianChart lunchGroupsChart,
            RadCartesianChart groupStudentsChart,RadCartesianChart groupGroupsChart,
            RadCartesianChart learnTimeStudentsChart, RadCartesianChart learnTimeGroupsChart,
            RadCartesianChart agGroupsStudentsChart, RadCartesianChart agGroupsGroupsChart,
            RadPieChart fullTimePieChart, RadPieChart fullTimePieChart2)
        {
            Draw(report.LunchTime, lunchStudentsChart, lunchGroupsChart);
            Draw(report.LearnTime, learnTimeStudentsChart, learnTimeGroupsChart);
            Draw(report.Groups, groupStudentsChart, groupGroupsChart);
            Draw(report.AgGroups, agGroupsStudentsChart, agGroupsGroupsChart);
            // Only the data points are cleared, so the pie keeps its existing series and that
            // series' styling.
            fullTimePieChart.Series.First().DataPoints.Clear();
            // Single() needs exactly one FulltimeStudentCount entry for each DaysInFulltime value
            // from 5 down to 1. A missing or duplicated value throws InvalidOperationException
            // after the bar charts have already been drawn, which leaves this pie partly filled.
            // With five valid entries, the slices are added in the order 5, 4, 3, 2, 1 days.
            fullTimePieChart.Series.First().DataPoints.Add(new PieDataPoint() {Label = "5 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 5).Single().StudentCount});
            fullTimePieChart.Series.First().DataPoints.Add(new PieDataPoint() { Label = "4 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 4).Single().StudentCount });
            fullTimePieChart.Series.First().DataPoints.Add(new PieDataPoint() { Label = "3 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 3).Single().StudentCount });
            fullTimePieChart.Series.First().DataPoints.Add(new PieDataPoint() { Label = "2 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 2).Single().StudentCount });
            fullTimePieChart.Series.First().DataPoints.Add(new PieDataPoint() { Label = "1 Tag", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 1).Single().StudentCount });

            // Uses the same five day buckets in the same order as the first pie, but takes
            // ActualStudentCount, so the two pies can be compared slice by slice.
            fullTimePieChart2.Series.First().DataPoints.Clear();
            fullTimePieChart2.Series.First().DataPoints.Add(new PieDataPoint() { Label = "5 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 5).Single().ActualStudentCount });
            fullTimePieChart2.Series.First().DataPoints.Add(new PieDataPoint() { Label = "4 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 4).Single().ActualStudentCount });
            fullTimePieChart2.Series.First().DataPoints.Add(new PieDataPoint() { Label = "3 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 3).Single().ActualStudentCount });
            fullTimePieChart2.Series.First().DataPoints.Add(new PieDataPoint() { Label = "2 Tage", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 2).Single().ActualStudentCount });
            fullTimePieChart2.Series.First().DataPoints.Add(new PieDataPoint() { Label = "1 Tag", Value = report.FulltimeStudentCount.Where(o => o.DaysInFulltime == 1).Single().ActualStudentCount });
        }

        /// <summary>
        /// The collection must hold the rows at the indexes Report.STUDENT_COUNT,
        /// Report.ACTUAL_STUDENT_COUNT and Report.GROUP_COUNT, or the indexer throws
        /// ArgumentOutOfRangeException. Each of those rows supplies five values, Mon to Fri, one
        /// per weekday category.
        /// </summary>
        private static void Draw(ObservableCollection<ReportLine> collection, RadCartesianChart studentsChart, RadCartesianChart groupsChart)
        {
            // Whole series are removed here, not just their points, because new BarSeries objects
            // are created below each time.
            studentsChart.Series.Clear();

            // Cluster mode places the two student series side by side within each weekday instead
            // of stacking them.
            studentsChart.Series.Add(new BarSeries
            {
                CombineMode = Telerik.Charting.ChartSeriesCombineMode.Cluster,
                DataPoints =
                        {
                                                                new CategoricalDataPoint {Category = "Mo", Value = collection[Report.STUDENT_COUNT].Mon},
                                                                new CategoricalDataPoint {Category = "Di", Value = collection[Report.STUDENT_COUNT].Tue},
                                                                new CategoricalDataPoint {Category = "Mi", Value = collection[Report.STUDENT_COUNT].Wed},
                                                                new CategoricalDataPoint {Category = "Do", Value = collection[Report.STUDENT_COUNT].Thu},
                                                                new CategoricalDataPoint {Category = "Fr", Value = collection[Report.STUDENT_COUNT].Fri}
                        }

            });

            // Uses the same category strings as the first series, so each day's bars for the two
            // rows pair up in one cluster.
            studentsChart.Series.Add(new BarSeries
            {
                CombineMode = Telerik.Charting.ChartSeriesCombineMode.Cluster,
                DataPoints =
                        {
                                                                new CategoricalDataPoint {Category = "Mo", Value = collection[Report.ACTUAL_STUDENT_COUNT].Mon},
                                                                new CategoricalDataPoint {Category = "Di", Value = collection[Report.ACTUAL_STUDENT_COUNT].Tue},
                                                                new CategoricalDataPoint {Category = "Mi", Value = collection[Report.ACTUAL_STUDENT_COUNT].Wed},
                                                                new CategoricalDataPoint {Category = "Do", Value = collection[Report.ACTUAL_STUDENT_COUNT].Thu},
                                                                new CategoricalDataPoint {Category = "Fr", Value = collection[Report.ACTUAL_STUDENT_COUNT].Fri}
                        }
            });


            groupsChart.Series.Clear();

            // There is only one series, so no CombineMode is needed for the groups chart.
            groupsChart.Series.Add(new BarSeries
            {
                DataPoints =
                        {
                                                                new CategoricalDataPoint {Category = "Mo", Value = collection[Report.GROUP_COUNT].Mon},
                                                                new CategoricalDataPoint {Category = "Di", Value = collection[Report.GROUP_COUNT].Tue},
                                                                new CategoricalDataPoint {Category = "Mi", Value = collection[Report.GROUP_COUNT].Wed},
                                                                new CategoricalDataPoint {Category = "Do", Value = collection[Report.GROUP_COUNT].Thu},
                                                                new CategoricalDataPoint {Category = "Fr", Value = collection[Report.GROUP_COUNT].Fri}
                        }
            });
        }
    }
}
