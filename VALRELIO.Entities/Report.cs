/*
 * Builds a per-weekday staffing report from student participations. Refresh first drops students
 * whose class is missing or marked absent. It then has Calculate rebuild one four-row table per
 * offering type, and it fills a five-row table that groups students by how many distinct days they
 * attend full-day offerings. In the weighted ("rechnerisch") figures a student flagged for special
 * education counts as factorSpecialEducation instead of 1, while "angemeldet" figures count each
 * student once. All collections are observable, so clearing and refilling them on each refresh
 * raises change notifications to anything bound to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace VALRELIO.Entities
{
    public class Report
    {
        /// <summary>
        /// Row indices inside every table Calculate fills, giving the fixed order groups, factor,
        /// weighted count, registered count; Calculate writes by these indices, so changing a value
        /// reorders the rows.
        /// </summary>
        public static readonly int GROUP_COUNT = 0, FACTOR = 1, STUDENT_COUNT = 2, ACTUAL_STUDENT_COUNT = 3;
		
        /// <summary>
        /// Refresh fills these four tables in turn with OfferingType LUNCH, GROUP_UNTIL_13,
        /// LEARN_TIME and AG, each with its own key.
        /// </summary>
        public ObservableCollection<ReportLine> LunchTime { get; set; }
        public ObservableCollection<ReportLine> Groups { get; set; }
        public ObservableCollection<ReportLine> LearnTime { get; set; }
        public ObservableCollection<ReportLine> AgGroups { get; set; }

		/// <summary>
		/// Holds one row each for exactly 5, 4, 3, 2 and 1 full-day days; students with no full-day
		/// offering appear in no row.
		/// </summary>
		public ObservableCollection<FullTimeOverviewReportLine> FulltimeStudentCount { get; set; }

		/// <summary>
		/// True when at least one student in the input passed to Refresh had a non-null class
		/// marked Absent, which tells the view that those students are excluded from every figure.
		/// </summary>
		public bool HasAbsentSchoolClasses { get; set; }

        /// <summary>
        /// All collections exist from construction on, so a binding made before the first Refresh
        /// sees empty tables rather than null.
        /// </summary>
        public Report()
        {
            LunchTime = new ObservableCollection<ReportLine>();
            Groups = new ObservableCollection<ReportLine>();
            LearnTime = new ObservableCollection<ReportLine>();
            AgGroups = new ObservableCollection<ReportLine>();
            FulltimeStudentCount = new ObservableCollection<FullTimeOverviewReportLine>();
        }



        /// <summary>
        /// Replaces all report content on each call. Each key divides the weighted daily count of
        /// its offering type, and keyTeacherFactor is a percentage applied to TeacherFactorCount.
        /// </summary>
        public void Refresh(IEnumerable<Student> students, double keyLunch, double keyGroup, double keyLearnTime, double keyAg, 
			int factorSpecialEducation, double keyTeacherFactor)
        {
			// Evaluated on the unfiltered sequence before the next line replaces it, so absent
			// classes are still visible here.
			HasAbsentSchoolClasses = students.Select(s => s.SchoolClass).Any(sc => sc != null && sc.Absent);
			// Where is deferred, so every later query enumerates the caller's sequence again
			// through this filter. The null check is what makes s.SchoolClass.Name safe in the
			// full-day queries below.
			students = students.Where(s => s.SchoolClass != null && !s.SchoolClass.Absent);
            Calculate(LunchTime, OfferingType.LUNCH, keyLunch, students, factorSpecialEducation);
            Calculate(Groups, OfferingType.GROUP_UNTIL_13, keyGroup, students, factorSpecialEducation);
            Calculate(LearnTime, OfferingType.LEARN_TIME, keyLearnTime, students, factorSpecialEducation);
            Calculate(AgGroups, OfferingType.AG, keyAg, students, factorSpecialEducation);


            // Cleared first so repeated refreshes do not accumulate rows.
            FulltimeStudentCount.Clear();

			// A student's full-day day count is the number of distinct Day values among
			// participations whose offering is FullDay, so two full-day offerings on one day count
			// once. The class columns match on the first character of the class name: "2b" goes to
			// SecondClassFulltime, while a name starting with any other character counts only in
			// the two total columns. For example, three students at 5 days, one of them special
			// education with factor 2, give StudentCount 4 and ActualStudentCount 3.
			FulltimeStudentCount.Add(new FullTimeOverviewReportLine()
			{
				DaysInFulltime = 5,
				FirstClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("1") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 5).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				SecondClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("2") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 5).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				ThirdClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("3") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 5).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				ForthClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("4") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 5).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				StudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 5).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
                ActualStudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 5).Count()
            });

			// Same queries as the five-day row, matching exactly four distinct full-day days.
			FulltimeStudentCount.Add(new FullTimeOverviewReportLine()
			{
				DaysInFulltime = 4,
				FirstClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("1") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 4).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				SecondClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("2") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 4).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				ThirdClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("3") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 4).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1), 
				ForthClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("4") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 4).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
                StudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 4).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
                ActualStudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 4).Count()
            });

			// Exactly three days; a student with four days is not counted here, because each row
			// uses equality, not a minimum.
			FulltimeStudentCount.Add(new FullTimeOverviewReportLine()
			{
				DaysInFulltime = 3,
				FirstClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("1") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 3).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				SecondClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("2") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 3).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				ThirdClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("3") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 3).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1), 
				ForthClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("4") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 3).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),				StudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 3).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
                ActualStudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 3).Count()
            });

			FulltimeStudentCount.Add(new FullTimeOverviewReportLine()
			{
				DaysInFulltime = 2,
				FirstClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("1") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 2).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				SecondClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("2") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 2).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				ThirdClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("3") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 2).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1), 
				ForthClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("4") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 2).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),				StudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 2).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
                ActualStudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 2).Count()
            });

			// Last row; students with zero full-day days match no row at all.
			FulltimeStudentCount.Add(new FullTimeOverviewReportLine()
			{
				DaysInFulltime = 1,
				FirstClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("1") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 1).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				SecondClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("2") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 1).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
				ThirdClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("3") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 1).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1), 
				ForthClassFulltime = students.Where(s => s.SchoolClass.Name.StartsWith("4") && s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 1).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),				StudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 1).Sum(p => p.NeedsSpecialEducation ? factorSpecialEducation : 1),
                ActualStudentCount = students.Where(s => s.Participations.Where(p => p.Offering.FullDay).Select(p => p.Offering.Day).Distinct().Count() == 1).Count()
            });
			// Runs after all five rows exist. TeacherFactorCount is days/10 times the weighted
			// count, and 10.0 makes this a floating-point division. Example: 4 days with
			// StudentCount 12 gives 0.4 × 12 = 4.8, and a keyTeacherFactor of 50 then gives
			// TeacherFactorCountRes 2.4.
			foreach (var o in FulltimeStudentCount)
			{
				o.TeacherFactorCount = (o.DaysInFulltime/10.0)*o.StudentCount;
				o.TeacherFactorCountRes = o.TeacherFactorCount * (keyTeacherFactor/100.0);
			}

        }

        /// <summary>
        /// Розрахунок показників для кожної позиції розкладу
        /// </summary>
        /// <param name="collection">Показники</param>
        /// <param name="offeringType">Тип занять</param>
        /// <param name="key">Ключ</param>
        /// <param name="students">Школьники</param>
        private void Calculate(ObservableCollection<ReportLine> collection, OfferingType offeringType, double key, IEnumerable<Student> students, int factorSpecialEducation)
        {
            // Four nulls are added so the indexed assignments below have slots to replace, since
            // setting an index on an empty collection would throw. STUDENT_COUNT is filled before
            // GROUP_COUNT and FACTOR because both read it.
            collection.Clear();

            collection.Add(null);
            collection.Add(null);
            collection.Add(null);
            collection.Add(null);

            // A student counts on a day if any of their participations on that day has the given
            // offering type, so several matching participations on one day still count once,
            // weighted by special-education status.
            collection[STUDENT_COUNT] = new ReportLine()
            {
                Description = "Kinder (rechnerisch)",
				Mon = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.MONDAY && p.Offering.OfferingType == offeringType)).Select(s => s.NeedsSpecialEducation ? factorSpecialEducation : 1).Sum(),
				Tue = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.TUESDAY && p.Offering.OfferingType == offeringType)).Select(s => s.NeedsSpecialEducation ? factorSpecialEducation : 1).Sum(),
				Wed = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.WEDNESDAY && p.Offering.OfferingType == offeringType)).Select(s => s.NeedsSpecialEducation ? factorSpecialEducation : 1).Sum(),
				Thu = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.THURSDAY && p.Offering.OfferingType == offeringType)).Select(s => s.NeedsSpecialEducation ? factorSpecialEducation : 1).Sum(),
				Fri = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.FRIDAY && p.Offering.OfferingType == offeringType)).Select(s => s.NeedsSpecialEducation ? factorSpecialEducation : 1).Sum()
			};
            

            // The group count is the weighted count divided by key, rounded to a whole number, but
            // it is at least 1 whenever the day has any students. With key 20: 8 gives 0.4, which
            // rounds to 0 and is raised to 1; 50 gives 2.5, which Math.Round rounds to the even
            // number 2; 70 gives 3.5, which rounds to 4; and 0 stays 0.
            collection[GROUP_COUNT] = new ReportLine()
            {
                Description = "Gruppen",
                Mon = (Math.Round(collection[STUDENT_COUNT].Mon / key) == 0 && collection[STUDENT_COUNT].Mon != 0) ? 1 : Math.Round(collection[STUDENT_COUNT].Mon / key),
                Tue = (Math.Round(collection[STUDENT_COUNT].Tue / key) == 0 && collection[STUDENT_COUNT].Tue != 0) ? 1 : Math.Round(collection[STUDENT_COUNT].Tue / key),
                Wed = (Math.Round(collection[STUDENT_COUNT].Wed / key) == 0 && collection[STUDENT_COUNT].Wed != 0) ? 1 : Math.Round(collection[STUDENT_COUNT].Wed / key),
                Thu = (Math.Round(collection[STUDENT_COUNT].Thu / key) == 0 && collection[STUDENT_COUNT].Thu != 0) ? 1 : Math.Round(collection[STUDENT_COUNT].Thu / key),
                Fri = (Math.Round(collection[STUDENT_COUNT].Fri / key) == 0 && collection[STUDENT_COUNT].Fri != 0) ? 1 : Math.Round(collection[STUDENT_COUNT].Fri / key)
            };
            // Shows the unrounded ratio to two decimals beside the whole-number group count, e.g.
            // 8/20 = 0.4 next to 1 group. The key appears in the row label.
            collection[FACTOR] = new ReportLine()
            {
                Description = String.Format("Faktor ({0})",  key),
                Mon = Math.Round(collection[STUDENT_COUNT].Mon / key, 2),
                Tue = Math.Round(collection[STUDENT_COUNT].Tue / key, 2),
                Wed = Math.Round(collection[STUDENT_COUNT].Wed / key, 2),
                Thu = Math.Round(collection[STUDENT_COUNT].Thu / key, 2),
                Fri = Math.Round(collection[STUDENT_COUNT].Fri / key, 2),
            };

			// Uses the same per-day matching as STUDENT_COUNT but counts heads without weighting,
			// so the two rows differ only by the extra weight of special-education students.
			collection[ACTUAL_STUDENT_COUNT] = new ReportLine()
            {
                Description = "Kinder (angemeldet)",
                Mon = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.MONDAY && p.Offering.OfferingType == offeringType)).Count(),
                Tue = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.TUESDAY && p.Offering.OfferingType == offeringType)).Count(),
                Wed = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.WEDNESDAY && p.Offering.OfferingType == offeringType)).Count(),
                Thu = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.THURSDAY && p.Offering.OfferingType == offeringType)).Count(),
                Fri = students.Where(s => s.Participations.Any(p => p.Offering.Day == Day.FRIDAY && p.Offering.OfferingType == offeringType)).Count()
            };


        }
    }



}
