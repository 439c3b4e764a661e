/*
 * Prints one page per offering, ordered by weekday, with the offering's name, room, teacher and
 * extra information above a participant table. Each row holds a running number and the student's
 * name, class and additional info. The table also carries twenty columns with empty headers, for
 * which rows add no cells. All output goes into the document returned by PrepareDocument.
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
    public class OfferingListPrinter : AbstractPrinter
    {
        private IEnumerable<Student> students;

        private IEnumerable<Offering> offerings;

        public OfferingListPrinter(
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

            // This is the number of blank-headed columns appended after the four fixed ones,
            // giving 24 columns per table.
            int numberOfExtraColumns = 20;

            List<RawColumn> columns = new List<RawColumn>()
            {
				new RawColumn() { Header = "Lfd", Alignment = ParagraphAlignment.Right },
				new RawColumn() { Header = "Name", Alignment = ParagraphAlignment.Left },
				new RawColumn() { Header = "Klasse", Alignment = ParagraphAlignment.Left },
				new RawColumn() { Header = "Zusatz", Alignment = ParagraphAlignment.Left }
			};

            for (int i = 0; i < numberOfExtraColumns; i++)
            {
                columns.Add(new RawColumn() { Header = "", Alignment = ParagraphAlignment.Left });
            }
            

			int current = 0;

			// LINQ OrderBy is stable, so offerings are ordered by Day and keep acronym order
			// within the same day.
			foreach (Offering offering in offerings.OrderBy(o => o.Acronym).OrderBy(o => o.Day))
			{
				AddHeading(document, string.Format("{0} ({1})", offering.Acronym, offering.Day.GetDescription()), true);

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

				// An empty paragraph with a line break separates the offering details from the
				// table.
				document.LastSection.AddParagraph().AddLineBreak();

				RawTable table = new RawTable(columns, null);

				int number = 1;
				// Lists students whose participations include this offering's Id, sorted by class
				// name, with a missing class sorting first as an empty string, then by last name.
				// Each row gets only the four cells for the fixed columns.
				foreach (Student student in students.Where(s => s.Participations.Select(p => p.OfferingId).Contains(offering.Id)).OrderBy(s => s.SchoolClass != null ? s.SchoolClass.Name : "").ThenBy(s => s.LastName))
				{
					RawRow row = new RawRow();
					row.Cells.Add(number++.ToString());
					row.Cells.Add(student.LastName + ", " + student.FirstName);
					row.Cells.Add(student.SchoolClass != null ? student.SchoolClass.Name : "");
					row.Cells.Add(student.AddInfo);

					table.AddRow(row);
				}

				AddCompleteTable(document, table, true, true, null);

				// A page break follows every offering except the last, tracked by current.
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
