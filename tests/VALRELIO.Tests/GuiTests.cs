/*
 * Checks FullTimeCountFunction's compiled aggregation against three pupils. The first has full-day
 * lunches on Monday and Tuesday, the second a Tuesday lunch, and the third only a Monday group
 * offering without FullDay. The expected totals show that a pupil with two matching offerings
 * counts once, and that setting Day narrows the count to that weekday.
 */
using System.Linq;
using VALRELIO.Entities;
using VALRELIO.Gui;
using Xunit;

namespace VALRELIO.Tests
{
    public class GuiTests
    {
        /// <summary>
        /// Builds a pupil whose participations point at the given offerings, one participation per
        /// offering.
        /// </summary>
        private static Student Student(params Offering[] offerings)
        {
            var student = new Student();
            foreach (var offering in offerings)
                student.AddParticipation(new Participation { Offering = offering });
            return student;
        }

        [Fact]
        public void FullTimeCountCountsEachPupilOnceAndKeepsToItsDay()
        {
            var lunchMonday = new Offering { Day = Day.MONDAY, OfferingType = OfferingType.LUNCH, FullDay = true };
            var lunchTuesday = new Offering { Day = Day.TUESDAY, OfferingType = OfferingType.LUNCH, FullDay = true };
            var groupMonday = new Offering { Day = Day.MONDAY, OfferingType = OfferingType.GROUP_UNTIL_13 };
            var students = new[] { Student(lunchMonday, lunchTuesday), Student(lunchTuesday), Student(groupMonday) };

            // With no Day set, the first two pupils count once each, so the total is 2.
            Assert.Equal(2, new FullTimeCountFunction().AggregationExpression.Compile()(students));
            // On Monday only the first pupil has a full-day lunch, so the total is 1.
            Assert.Equal(1, new FullTimeCountFunction { Day = Day.MONDAY }.AggregationExpression.Compile()(students));
        }
    }
}
