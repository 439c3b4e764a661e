/*
 * Prints one page per offering, ordered by weekday, with the offering's details above a table of
 * its participants. Each row shows a running number and the student's name, class and additional
 * info. It then shows that student's offerings for each weekday from Monday to Friday, so the
 * sheet also lists what else each participant attends. The offerings collection is counted again
 * on every pass for the page-break check.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Collections.Generic;
using System.Linq;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.Printer
{
    public class OfferingList2Printer : AbstractPrinter
    {
        private IEnumerable<Student> students;

        private IEnumerable<Offering> offerings;

        public OfferingList2Printer(
            Configuration configuration,
            IEnumerable<Student> students,
            IEnumerable<Offering> offerings,
            string licenceOwner)
            : base(configuration, licenceOwner)
        {
            this.students = students;
            this.offerings = offerings;
        }

        public override Document Print(Orientation orientation)
        {
            return GenerateDocument(orientation);
        }

        private Document GenerateDocument(Orientation orientation) 
        {
            Document document = PrepareDocument(orientation);

            // There are nine columns in all: the four fixed ones here and the five weekday ones
            // added below. Every row adds exactly nine cells in the same order, and the same list
            // is passed to every table.
            List<RawColumn> columns = new List<RawColumn>()
            {
				new RawColumn() { Header = "Lfd", Alignment = ParagraphAlignment.Right },
				new RawColumn() { Header = "Name", Alignment = ParagraphAlignment.Left },
				new RawColumn() { Header = "Klasse", Alignment = ParagraphAlignment.Left },
				new RawColumn() { Header = "Zusatz", Alignment = ParagraphAlignment.Left }
			};

            // wochentag spalten
			columns.Add(new RawColumn() { Header = "Mo", Alignment = ParagraphAlignment.Left });
			columns.Add(new RawColumn() { Header = "Di", Alignment = ParagraphAlignment.Left });
			columns.Add(new RawColumn() { Header = "Mi", Alignment = ParagraphAlignment.Left });
			columns.Add(new RawColumn() { Header = "Do", Alignment = ParagraphAlignment.Left });
			columns.Add(new RawColumn() { Header = "Fr", Alignment = ParagraphAlignment.Left });

            int current = 0;

			// LINQ OrderBy is a stable sort, so the second call sorts by Day while keeping the
			// acronym order within a day. For example, "B" Monday, "A" Tuesday and "A" Monday come
			// out as A Monday, B Monday, A Tuesday.
			foreach (Offering offering in offerings.OrderBy(o => o.Acronym).OrderBy(o => o.Day))
			{
				AddHeading(document, string.Format("{0} ({1})", offering.Acronym, offering.Day.GetDescription()), true);

				// Name and room share one paragraph, so a room is printed only when the offering
				// also has a name.
				if (!string.IsNullOrEmpty(offering.Name))
				{
					if (string.IsNullOrEmpty(offering.Room))
					{
						document.LastSection.AddParagraph(offering.Name).AddLineBreak();
					}
					else
					{
						document.LastSection.AddParagraph(offering.Name + " (" + offering.Room + ")").AddLineBreak();
					}
				}

				if (offering.Teacher != null)
				{
					document.LastSection.AddParagraph("Lehrkraft: " + offering.Teacher.Name).AddLineBreak();
				}

				if (!string.IsNullOrEmpty(offering.AdditionalInformation))
				{
					document.LastSection.AddParagraph(offering.AdditionalInformation).AddLineBreak();
				}

				// An empty paragraph with a line break separates the details from the table.
				document.LastSection.AddParagraph().AddLineBreak();

				RawTable table = new RawTable(columns, null);

				int number = 1;
				// Lists only students with a participation whose OfferingId matches this offering.
				// They are sorted by class name, with a missing class counted as an empty string
				// and so placed first, then by last name. Numbering restarts at 1 for each
				// offering.
				foreach (Student student in students.Where(s => s.Participations.Select(p => p.OfferingId).Contains(offering.Id)).OrderBy(s => s.SchoolClass != null ? s.SchoolClass.Name : "").ThenBy(s => s.LastName))
				{
					RawRow row = new RawRow();
					row.Cells.Add(number++.ToString());
					row.Cells.Add(student.LastName + ", " + student.FirstName);
					row.Cells.Add(student.SchoolClass != null ? student.SchoolClass.Name : "");
					row.Cells.Add(student.AddInfo);
                    row.Cells.Add(student.OfferingsMondayString);
                    row.Cells.Add(student.OfferingsTuesdayString);
                    row.Cells.Add(student.OfferingsWednesdayString);
                    row.Cells.Add(student.OfferingsThursdayString);
                    row.Cells.Add(student.OfferingsFridayString);

					table.AddRow(row);
				}

				AddCompleteTable(document, table, true, true, null);

				// current counts the offerings already printed, so every offering except the last
				// ends with a page break.
				if ((current != offerings.Count() - 1))
				{
					document.LastSection.AddPageBreak();
				}

				current++;
			}

			return document;
        }
    }
}
