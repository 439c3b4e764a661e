using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Telerik.Windows.Data;
using VALRELIO.Entities;

namespace VALRELIO.Gui
{
	/// <summary>
	/// Counts students with at least one full-day participation, each counted once however many
	/// such participations they have.
	/// </summary>
	public class FullTimeCountFunction : AggregateFunction<Student, int>
	{

		public Day? Day { get; set; }

		public FullTimeCountFunction() : base()
		{
			// Day is read when the expression runs, not here: initializers set it only after the
			// constructor.
			this.AggregationExpression =
				items => Day == null
					? items.Where(student => student.Participations.Any(participation => participation.Offering.FullDay)).Sum(student => 1)
					: items.Where(student => student.Participations.Any(participation => participation.Offering.Day == Day && participation.Offering.FullDay)).Sum(student => 1);
		}
	}
}
