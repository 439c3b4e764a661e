/*
 * Builds a MigraDoc document holding one week table, with a label column followed by one column
 * per weekday; the Friday column appears only when some full-day offering falls on a Friday. The
 * constructor stores the student and offering lists and converts the configured colors once. Print
 * hands off to GenerateDocument, which sorts the offerings, writes the header row and then appends
 * one block of rows per offering type. Each block adds a small group of rows for every distinct
 * acronym, merges the first cell down over them, and fills each day cell from that acronym's
 * full-day offering for the day, if there is one. All blocks read the same sorted offerings field
 * and the same student list.
 */
namespace VALRELIO.Printer
{
    using VALRELIO.Common;
    using VALRELIO.Entities;
    using MigraDocCore.DocumentObjectModel;
    using MigraDocCore.DocumentObjectModel.Shapes;
    using MigraDocCore.DocumentObjectModel.Tables;
    using System.Collections.Generic;
    using System.Linq;
    using Orientation = VALRELIO.Common.Orientation;

    /// <summary>
    /// Builds the weekly overview table. Only offerings flagged FullDay appear. Rows are grouped by
    /// type in a fixed order: groups (only when ShowGroupUntil13 is set), lunch, study time, then clubs.
    /// </summary>
    public class OverviewPrinter : AbstractPrinter
    {
        /// <summary>
        /// Copied from the configuration when the object is built, so the group block follows the
        /// value the configuration had at construction time. It is checked inside the group block's
        /// filter, so when it is false that block yields no acronyms and adds no rows.
        /// </summary>
        private bool showGroupUntil13;
        /// <summary>
        /// Each of these four colors shades both the merged label cell and the teacher cell of its
        /// own block. Converting them once here means every block reuses the same MigraDoc color
        /// values.
        /// </summary>
        protected Color agBackgroundColor;
        protected Color lunchBackgroundColor;
        protected Color learntimeBackgroundColor;
        protected Color groupBackgroundColor;

        /// <summary>
        /// Students are only read, to count how many children each offering has on each day.
        /// Offerings are replaced by a sorted copy each time GenerateDocument runs.
        /// </summary>
        private List<Student> students;
        private List<Offering> offerings;

        /// <summary>
        /// The configuration and licence owner go to the base printer. The configuration is also
        /// read here for the group flag and the four block colors. The two lists are stored as
        /// given and are not filtered until the document is generated.
        /// </summary>
        public OverviewPrinter(Configuration configuration, List<Student> students, List<Offering> offerings, string licenceOwner)
            : base(configuration, licenceOwner)
        {
            this.showGroupUntil13 = configuration.ShowGroupUntil13;
            this.agBackgroundColor = ToMigraDocColor(configuration.AgBackgroundColor);
            this.lunchBackgroundColor = ToMigraDocColor(configuration.LunchBackgroundColor);
            this.learntimeBackgroundColor = ToMigraDocColor(configuration.LearntimeBackgroundColor);
            this.groupBackgroundColor = ToMigraDocColor(configuration.GroupBackgroundColor);
            this.students = students;
            this.offerings = offerings;
        }

        /// <summary>
        /// All table building happens in GenerateDocument, so every call returns a newly built
        /// document for the requested orientation.
        /// </summary>
        public override Document Print(Orientation orientation)
        {
            return this.GenerateDocument(orientation);
        }

        /// <summary>
        /// The steps run in a fixed order: sort the offerings, decide on the Friday column, create
        /// the columns, then the header row, then the group, lunch, study-time and club blocks.
        /// Cells are addressed by column index 0 to 5, so the columns must exist before any row is
        /// filled.
        /// </summary>
        private Document GenerateDocument(Orientation orientation)
        {
            // The sorted list is written back to the field, so every block below reads offerings
            // in acronym order. The distinct acronyms, and with them the rows inside each block,
            // therefore come out alphabetically.
            this.offerings = offerings.OrderBy(o => o.Acronym).ToList();
            // A Friday column is needed only if at least one full-day offering is on a Friday.
            // Offerings that are not full day never add that column, even when they fall on a
            // Friday.
            var isFridayFullDay = this.offerings.Where(o => o.Day == Day.FRIDAY && o.FullDay).Any();

            // The base printer creates the document for the chosen orientation. The heading and
            // the table are added to it after that.
            Document document = this.PrepareDocument(orientation);

            this.AddHeading(document, "Ganztagsübersicht", true);

            Table table = AddTable(document);

            Column column;
            // Column 0 holds the acronym labels and is narrower, at 3 cm. The weekday columns are
            // 5 cm each, so the table is 23 cm wide for four days and 28 cm wide with Friday.
            column = table.AddColumn(Unit.FromCentimeter(3));
            column.Format.Alignment = ParagraphAlignment.Center;
            column.Borders.Left.Width = 1.5;

            // Columns 1 to 4 are Monday to Thursday. Their thick left borders separate one day
            // from the next.
            column = table.AddColumn(Unit.FromCentimeter(5));
            column.Format.Alignment = ParagraphAlignment.Center;
            column.Borders.Left.Width = 1.5;

            column = table.AddColumn(Unit.FromCentimeter(5));
            column.Format.Alignment = ParagraphAlignment.Center;
            column.Borders.Left.Width = 1.5;

            column = table.AddColumn(Unit.FromCentimeter(5));
            column.Format.Alignment = ParagraphAlignment.Center;
            column.Borders.Left.Width = 1.5;

            // Thursday gets a thick right border because it is the last column whenever there is
            // no Friday column.
            column = table.AddColumn(Unit.FromCentimeter(5));
            column.Format.Alignment = ParagraphAlignment.Center;
            column.Borders.Left.Width = 1.5;
            column.Borders.Right.Width = 1.5;

            // When Friday is present it becomes column 5 and carries its own right border, which
            // closes off the table.
            if (isFridayFullDay)
            {
                column = table.AddColumn(Unit.FromCentimeter(5));
                column.Format.Alignment = ParagraphAlignment.Center;
                column.Borders.Left.Width = 1.5;
                column.Borders.Right.Width = 1.5;
            }

            // The header row has thick top and bottom borders, is bold and uses the header
            // shading. The body rows added later use thin padding of 1.
            Row row = table.AddRow();
            row.Borders.Bottom.Width = 1.5;
            row.Borders.Top.Width = 1.5;
            row.Format.Font.Bold = true;
            row.TopPadding = 4;
            row.BottomPadding = 4;
            row.Shading.Color = headerRowBackgroundColor;
            // The header font color is set before any header text is written with
            // FONT_HEADER_CELLS, so the day names use the configured header foreground color.
            FONT_HEADER_CELLS.Color = headerRowForegroundColor;
            // The top-left cell sits above the acronym column and is left blank.
            row.Cells[0].AddParagraph().AddText("");
            row.Cells[1].AddParagraph().AddFormattedText("Montag", FONT_HEADER_CELLS);
            row.Cells[2].AddParagraph().AddFormattedText("Dienstag", FONT_HEADER_CELLS);
            row.Cells[3].AddParagraph().AddFormattedText("Mittwoch", FONT_HEADER_CELLS);
            row.Cells[4].AddParagraph().AddFormattedText("Donnerstag", FONT_HEADER_CELLS);

            // Cells[5] exists only when the Friday column was added, so the same flag that created
            // the column also guards this header cell.
            if (isFridayFullDay)
            {
                row.Cells[5].AddParagraph().AddFormattedText("Freitag", FONT_HEADER_CELLS);
            }

            // Body text is set to black before any block writes with FONT_CELLS. The header color
            // set above therefore does not carry into the table body.
            FONT_CELLS.Color = Colors.Black;
            // Group offerings take two rows per acronym. The top row holds the teacher and the
            // bottom row holds the child count. The thick bottom border on the second row
            // separates one acronym from the next. The block is left out unless "Betreuung bis
            // 13 Uhr zeigen" is set.
            foreach (var distinctAcronym in this.offerings.Where(o => this.showGroupUntil13 && o.OfferingType == OfferingType.GROUP_UNTIL_13 && o.FullDay).Select(o => o.Acronym).Distinct())
            {
                // Each acronym gets two rows. Only the second row has a thick bottom border, which
                // visually closes the pair.
                var row1 = table.AddRow();
                var row2 = table.AddRow();
                row2.Borders.Bottom.Width = 1.5;
                row1.BottomPadding = 1;
                row1.TopPadding = 1;
                row2.BottomPadding = 1;
                row2.TopPadding = 1;
                row1.Format.Font.Bold = true;
                row1[0].AddParagraph().AddFormattedText(distinctAcronym, FONT_CELLS);
                // MergeDown = 1 makes the label cell span this row and the next one. Vertical
                // centering places the acronym in the middle of the pair.
                row1[0].MergeDown = 1;
                row1[0].Shading.Color = this.groupBackgroundColor;
                row1[0].VerticalAlignment = VerticalAlignment.Center;


                // Each day cell is looked up on its own. If the acronym has no full-day offering
                // on that day, the cells for that day stay empty and unshaded. If several match,
                // the first one in acronym-sorted order is used.
                var offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.MONDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    // A missing teacher is shown as an empty cell rather than failing on Name.
                    row1[1].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[1].Shading.Color = this.groupBackgroundColor;
                    // The count covers every student whose Monday list holds an offering with this
                    // acronym. The match is by acronym only, not by the FullDay flag. For example,
                    // three such students produce the text "3 Kinder".
                    row2[1].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsMonday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.TUESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[2].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[2].Shading.Color = this.groupBackgroundColor;
                    row2[2].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsTuesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.WEDNESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[3].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[3].Shading.Color = this.groupBackgroundColor;
                    row2[3].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsWednesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.THURSDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[4].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[4].Shading.Color = this.groupBackgroundColor;
                    row2[4].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsThursday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                // Index 5 is reached only when a full-day Friday offering exists for this acronym.
                // That same condition made isFridayFullDay true, so the Friday column is
                // guaranteed to be there.
                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.FRIDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[5].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[5].Shading.Color = this.groupBackgroundColor;
                    row2[5].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsFriday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }
            }

            // The lunch block uses the same two-row layout as the group block but is always shown.
            // It is shaded with the lunch color.
            foreach (var distinctAcronym in this.offerings.Where(o => o.OfferingType == OfferingType.LUNCH && o.FullDay).Select(o => o.Acronym).Distinct())
            {
                var row1 = table.AddRow();
                var row2 = table.AddRow();
                row2.Borders.Bottom.Width = 1.5;
                row1.BottomPadding = 1;
                row1.TopPadding = 1;
                row2.BottomPadding = 1;
                row2.TopPadding = 1;
                row1.Format.Font.Bold = true;
                row1[0].AddParagraph().AddFormattedText(distinctAcronym, FONT_CELLS);
                // The merged label cell spans both lunch rows, just as it does in the group block.
                row1[0].MergeDown = 1;
                row1[0].Shading.Color = this.lunchBackgroundColor;
                row1[0].VerticalAlignment = VerticalAlignment.Center;

                // The lookup is again by acronym, day and FullDay. Lunch offerings on days that
                // are not full day leave their cells empty.
                var offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.MONDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[1].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[1].Shading.Color = this.lunchBackgroundColor;
                    // The second row of a lunch pair holds only the child count. Only the teacher
                    // cell above it is shaded.
                    row2[1].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsMonday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.TUESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[2].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[2].Shading.Color = this.lunchBackgroundColor;
                    row2[2].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsTuesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.WEDNESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[3].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[3].Shading.Color = this.lunchBackgroundColor;
                    row2[3].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsWednesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.THURSDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[4].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[4].Shading.Color = this.lunchBackgroundColor;
                    row2[4].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsThursday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                // The Friday cells follow the same guard as in the group block. A match here
                // implies that column 5 was created.
                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.FRIDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[5].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[5].Shading.Color = this.lunchBackgroundColor;
                    row2[5].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsFriday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }
            }

            // The study-time block repeats the two-row layout, shaded with the study-time color,
            // and comes after lunch.
            foreach (var distinctAcronym in this.offerings.Where(o => o.OfferingType == OfferingType.LEARN_TIME && o.FullDay).Select(o => o.Acronym).Distinct())
            {
                var row1 = table.AddRow();
                var row2 = table.AddRow();
                row2.Borders.Bottom.Width = 1.5;
                row1.BottomPadding = 1;
                row1.TopPadding = 1;
                row2.BottomPadding = 1;
                row2.TopPadding = 1;
                row1.Format.Font.Bold = true;
                row1[0].AddParagraph().AddFormattedText(distinctAcronym, FONT_CELLS);
                row1[0].MergeDown = 1;
                // Only the merged label cell and the teacher cells take this color. The count
                // cells below them stay unshaded.
                row1[0].Shading.Color = this.learntimeBackgroundColor;
                row1[0].VerticalAlignment = VerticalAlignment.Center;

                // A day with no matching full-day study-time offering leaves both rows blank for
                // that day.
                var offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.MONDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[1].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[1].Shading.Color = this.learntimeBackgroundColor;
                    row2[1].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsMonday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.TUESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {

                    row1[2].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[2].Shading.Color = this.learntimeBackgroundColor;
                    row2[2].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsTuesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.WEDNESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[3].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[3].Shading.Color = this.learntimeBackgroundColor;
                    row2[3].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsWednesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.THURSDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[4].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[4].Shading.Color = this.learntimeBackgroundColor;
                    row2[4].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsThursday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                // Friday is filled only when this acronym has a full-day Friday offering, which
                // guarantees the Friday column exists.
                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.FRIDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[5].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[5].Shading.Color = this.learntimeBackgroundColor;
                    row2[5].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsFriday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }
            }

            // Club offerings come last and use three rows per acronym, because they also show the
            // offering name.
            foreach (var distinctAcronym in this.offerings.Where(o => o.OfferingType == OfferingType.AG && o.FullDay).Select(o => o.Acronym).Distinct())
            {
                var row1 = table.AddRow();
                var row2 = table.AddRow();
                // The third row holds the child count and carries the thick bottom border that
                // ends this acronym's block.
                var row3 = table.AddRow();
                row3.Borders.Bottom.Width = 1.5;
                row1.BottomPadding = 1;
                row1.TopPadding = 1;
                row2.BottomPadding = 1;
                row2.TopPadding = 1;
                row3.BottomPadding = 1;
                row3.TopPadding = 1;
                row1.Format.Font.Bold = true;
                row1[0].AddParagraph().AddFormattedText(distinctAcronym, FONT_CELLS);
                // MergeDown = 2 makes the label cell span all three rows of the club block, one
                // more row than in the other blocks.
                row1[0].MergeDown = 2;
                row1[0].Shading.Color = this.agBackgroundColor;
                row1[0].VerticalAlignment = VerticalAlignment.Center;

                var offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.MONDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[1].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[1].Shading.Color = this.agBackgroundColor;
                    // The middle row shows the offering's own name. A null name is printed as an
                    // empty cell.
                    row2[1].AddParagraph().AddFormattedText(offering.Name ?? "", FONT_CELLS);
                    // In club blocks the count moves to the third row. It still counts students by
                    // acronym match in that day's list.
                    row3[1].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsMonday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.TUESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[2].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[2].Shading.Color = this.agBackgroundColor;
                    row2[2].AddParagraph().AddFormattedText(offering.Name ?? "", FONT_CELLS);
                    row3[2].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsTuesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.WEDNESDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[3].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[3].Shading.Color = this.agBackgroundColor;
                    row2[3].AddParagraph().AddFormattedText(offering.Name ?? "", FONT_CELLS);
                    row3[3].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsWednesday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.THURSDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[4].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[4].Shading.Color = this.agBackgroundColor;
                    row2[4].AddParagraph().AddFormattedText(offering.Name ?? "", FONT_CELLS);
                    row3[4].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsThursday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }

                // The Friday club cells use the same guard as the earlier blocks, so column 5
                // exists whenever this branch runs.
                offering = this.offerings.Where(o => o.Acronym == distinctAcronym && o.Day == Day.FRIDAY && o.FullDay).FirstOrDefault();
                if (offering != null)
                {
                    row1[5].AddParagraph().AddFormattedText(offering.Teacher != null ? offering.Teacher.Name : "", FONT_CELLS);
                    row1[5].Shading.Color = this.agBackgroundColor;
                    row2[5].AddParagraph().AddFormattedText(offering.Name ?? "", FONT_CELLS);
                    row3[5].AddParagraph().AddFormattedText(this.students.Where(s => s.OfferingsFriday.Any(o => o.Acronym == distinctAcronym)).Count().ToString() + " Kinder", FONT_CELLS);
                }
            }

            // The finished document goes back to Print. If no offering is flagged FullDay, it
            // holds only the heading and the header row.
            return document;
        }
    }
}
