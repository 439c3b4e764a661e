/*
 * Prints one small table per student who has at least one participation. Each card has weekday
 * columns Mo to Do, plus Fr only when the student has Friday offerings. It has one row per
 * offering type, and each cell lists that day's offerings of the type. Cards are sorted by class
 * and then last name, with a page break after every fifth card.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.Printer
{
    public class RouteCardPrinter : AbstractPrinter
    {
        private IEnumerable<Student> students;

        private IEnumerable<Offering> offerings;

        public RouteCardPrinter(Configuration configuration, IEnumerable<Student> students, IEnumerable<Offering> offerings, string licenceOwner)
            : base(configuration, licenceOwner)
        {
            this.students = students;
            this.offerings = offerings;
        }
        #region implemented abstract members of AbstractPrinter

        public override Document Print(Orientation orientation)
        {
            return GenerateDocument(orientation);
        }


        /// <summary>
        /// Builds one multi-line cell, ordered by type and then name. Each entry is the Name, or
        /// the Acronym when Name is empty, plus the room in parentheses on its own line when a room
        /// is set. No offerings give "".
        /// </summary>
        private string ToDetailString(IEnumerable<Offering> offerings)
        {
            return string.Join("\n", offerings.OrderBy(o => o.OfferingType).ThenBy(o => o.Name)
                .Select(o => $"{(string.IsNullOrEmpty(o.Name) ? o.Acronym : o.Name)}{(string.IsNullOrEmpty(o.Room) ? "" : "\n(" + o.Room + ")")}"));
        }
        #endregion

        private Document GenerateDocument(Orientation orientation)
        {
            var doc = PrepareDocument(orientation);
            int studentCnt = 0;
            // OrderBy is stable and the later key becomes the primary sort. Students therefore end
            // up grouped by class name, with last names in order inside each class. Students
            // without a class have a null key and sort first.
            foreach (var student in students.Where(s => s.Participations.Any())
                                            .OrderBy(s => s.LastName).OrderBy(s => s.SchoolClass?.Name))
            {
                // The Friday column here and the Friday cell in AddCardRow depend on this same
                // flag. That keeps the cell count equal to the column count, so AddRow never
                // rejects a card row.
                bool useFriday = student.OfferingsFriday.Count != 0;
                var columns = new List<RawColumn>()
                {
                    new RawColumn()
                    {
                        Header = "Mo",
                        Alignment = ParagraphAlignment.Left
                    },
                    new RawColumn()
                    {
                        Header = "Di",
                        Alignment = ParagraphAlignment.Left
                    },
                    new RawColumn()
                    {
                        Header = "Mi",
                        Alignment = ParagraphAlignment.Left
                    },
                    new RawColumn()
                    {
                        Header = "Do",
                        Alignment = ParagraphAlignment.Left
                    }
                };
                if (useFriday)
                    columns.Add(new RawColumn()
                    {
                        Header = "Fr",
                        Alignment = ParagraphAlignment.Left
                    });
                // No heading is set here. The student's class and name go to AddCompleteTable
                // below instead.
                var rawTable = new RawTable(columns, null);

                // This call order fixes the row order on every card: Betreuung, Mittagessen, Lernzeit, AG.
                AddCardRow(student, useFriday, rawTable, OfferingType.GROUP_UNTIL_13);
                AddCardRow(student, useFriday, rawTable, OfferingType.LUNCH);
                AddCardRow(student, useFriday, rawTable, OfferingType.LEARN_TIME);
                AddCardRow(student, useFriday, rawTable, OfferingType.AG);

                AddCompleteTable(doc,
                    rawTable, true, true,
                    (student.SchoolClass != null ? student.SchoolClass.Name : "") + " " + student.LastName + ", " + student.FirstName, true);
                // The counter is pre-incremented, so a page break follows the 5th, 10th and 15th
                // card. Other cards are followed by a paragraph holding a line break.
                if (++studentCnt % 5 == 0)
                    doc.LastSection.AddPageBreak();
                else
                    doc.LastSection.AddParagraph().AddLineBreak();
            }
            return doc;
        }

        /// <summary>
        /// Adds one card row for one offering type. A day without such an offering gets an empty
        /// cell, so every card keeps all four rows.
        /// </summary>
        private void AddCardRow(Student student, bool useFriday, RawTable rawTable, OfferingType offeringType)
        {
            var row = new RawRow();
            row.Cells.Add(ToDetailString(student.OfferingsMonday
                                                  .Where(o => o.OfferingType == offeringType).OrderBy(o => o.Name)));
            row.Cells.Add(ToDetailString(student.OfferingsTuesday
                                                  .Where(o => o.OfferingType == offeringType).OrderBy(o => o.Name)));
            row.Cells.Add(ToDetailString(student.OfferingsWednesday
                                                  .Where(o => o.OfferingType == offeringType).OrderBy(o => o.Name)));
            row.Cells.Add(ToDetailString(student.OfferingsThursday
                                                  .Where(o => o.OfferingType == offeringType).OrderBy(o => o.Name)));
            if (useFriday)
                row.Cells.Add(ToDetailString(student.OfferingsFriday
                                                     .Where(o => o.OfferingType == offeringType).OrderBy(o => o.Name)));
            rawTable.AddRow(row);
        }
    }
}
