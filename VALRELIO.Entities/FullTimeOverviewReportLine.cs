namespace VALRELIO.Entities
{
    /// <summary>
    /// One row of the full-time report: the children with a given number of full days, per grade
    /// and in all, and the teacher hours they need.
    /// </summary>
    public class FullTimeOverviewReportLine
    {
        public int DaysInFulltime { get; set; }
        public int FirstClassFulltime { get; set; }
        public int SecondClassFulltime { get; set; }
        public int ThirdClassFulltime { get; set; }
        public int ForthClassFulltime { get; set; }
        public double StudentCount { get; set; }
        public double ActualStudentCount { get; set; }
        public double TeacherFactorCount { get; set; }
        public double TeacherFactorCountRes { get; set; }
    }
}
