/*
 * Tests the entity layer through its public members. Two helpers build offerings and students
 * linked to them. One test feeds a mixed set of students to Report.Refresh and checks its per-day
 * and full-time tables. The others check how a student's Monday offerings are replaced and turned
 * into strings, and how Teacher reports its required Name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using VALRELIO.Common;
using VALRELIO.Entities;
using Xunit;

namespace VALRELIO.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// The id mixes the acronym's hash with the day, so the same acronym on two days gets two
        /// ids. String hashes change between runs on .NET Core, so only the difference between ids
        /// matters here, not their values.
        /// </summary>
        private static Offering Offering(string acronym, Day day, OfferingType type, bool fullDay = true) =>
            new Offering { Id = acronym.GetHashCode() ^ (int)day, Acronym = acronym, Day = day, OfferingType = type, FullDay = fullDay };

        private static Student Student(SchoolClass schoolClass, bool specialEducation, params Offering[] offerings)
        {
            var student = new Student { FirstName = "A", LastName = "B", SchoolClass = schoolClass, NeedsSpecialEducation = specialEducation };
            foreach (var offering in offerings)
                student.AddParticipation(new Participation { OfferingId = offering.Id, Offering = offering });
            return student;
        }

        [Fact]
        public void ReportCountsWeightedAndRegisteredChildrenAndLeavesAbsentClassesOut()
        {
            var lunchMonday = Offering("M", Day.MONDAY, OfferingType.LUNCH);
            var lunchTuesday = Offering("M", Day.TUESDAY, OfferingType.LUNCH);
            var groupMonday = Offering("B", Day.MONDAY, OfferingType.GROUP_UNTIL_13, false);
            var first = new SchoolClass { Name = "1a" };
            var students = new[]
            {
                Student(first, true, lunchMonday, lunchTuesday),
                Student(first, false, lunchMonday, groupMonday),
                Student(new SchoolClass { Name = "2b", Absent = true }, false, lunchMonday),
            };
            var report = new Report();

            // The assertions below expect the student of the absent class 2b to be left out of
            // every count, even though that student has Monday lunch.
            report.Refresh(students, 10, 10, 10, 10, 3, 50);

            Assert.True(report.HasAbsentSchoolClasses);
            // Tuesday's 3 shows that the special-education student alone counts as 3, so Monday
            // gives 3 + 1 = 4 against 2 actual children; the factor 0.4 matches 4 / 10.
            Assert.Equal(4, report.LunchTime[Report.STUDENT_COUNT].Mon);
            Assert.Equal(2, report.LunchTime[Report.ACTUAL_STUDENT_COUNT].Mon);
            Assert.Equal(0.4, report.LunchTime[Report.FACTOR].Mon);
            Assert.Equal(1, report.LunchTime[Report.GROUP_COUNT].Mon);
            Assert.Equal(3, report.LunchTime[Report.STUDENT_COUNT].Tue);
            Assert.Equal(0, report.LunchTime[Report.GROUP_COUNT].Wed);
            Assert.Equal(1, report.Groups[Report.ACTUAL_STUDENT_COUNT].Mon);

            // The first student has full-day lunch on two days and lands in the two-day line. The
            // second student's Monday group is not full-day, so that student lands in the one-day
            // line.
            Assert.Equal(new[] { 5, 4, 3, 2, 1 }, report.FulltimeStudentCount.Select(l => l.DaysInFulltime));
            var twoDays = report.FulltimeStudentCount.Single(l => l.DaysInFulltime == 2);
            Assert.Equal(new double[] { 3, 3, 1, 0 }, new double[] { twoDays.FirstClassFulltime, twoDays.StudentCount, twoDays.ActualStudentCount, twoDays.SecondClassFulltime });
            Assert.Equal(0.6, twoDays.TeacherFactorCount, 6);
            Assert.Equal(0.3, twoDays.TeacherFactorCountRes, 6);
            Assert.Equal(1, report.FulltimeStudentCount.Single(l => l.DaysInFulltime == 1).StudentCount);
        }

        [Fact]
        public void DaySetterReplacesOnlyItsDayAndStringsFollowTypeOrder()
        {
            var learnTime = Offering("LZ", Day.MONDAY, OfferingType.LEARN_TIME);
            var group = Offering("B", Day.MONDAY, OfferingType.GROUP_UNTIL_13);
            var tuesday = Offering("AG1", Day.TUESDAY, OfferingType.AG);
            var student = Student(null, false, Offering("M", Day.MONDAY, OfferingType.LUNCH), tuesday);

            // Monday lunch is not in the new list and is dropped, while the Tuesday offering
            // stays; the list comes back as B before LZ, in type order.
            student.OfferingsMonday = new ObservableCollection<Offering> { learnTime, group };

            Assert.Equal("B/LZ", student.OfferingsMondayString);
            Assert.Equal(new[] { group, learnTime }, student.OfferingsMonday);
            Assert.Equal("AG1", student.OfferingsTuesdayString);
            Assert.Equal("", student.OfferingsFridayString);
            // Days are counted, not offerings: Monday has two full-day offerings yet adds 1, and
            // Tuesday adds the other 1.
            Assert.Equal(2, student.SumFullTimeWeek);
            Assert.Equal("LZ (Montag)", learnTime.ToString());
            Assert.Equal("Lernzeit", learnTime.OfferingType.GetDescription());
        }

        [Fact]
        public void ValidateReportsAnEmptyRequiredField()
        {
            var teacher = new Teacher();

            // With null, the empty Name is reported; once Name is set, validating just Name clears
            // HasErrors.
            teacher.Validate(null);
            Assert.True(teacher.HasErrors);
            Assert.NotEmpty(teacher.GetErrors("Name"));

            teacher.Name = "Frau Meier";
            teacher.Validate("Name");
            Assert.False(teacher.HasErrors);
        }
    }
}
