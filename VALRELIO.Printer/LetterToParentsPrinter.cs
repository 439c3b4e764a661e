/*
 * Builds one letter per student into a single MigraDoc document, with each letter on its own page.
 * The heading, body and closing come from configuration texts, with name and class placeholders
 * filled in for each student. Each letter also shows the print date and the student's offerings
 * under each weekday from Monday to Friday. PrepareDocument from the base class must create the
 * document first, because every later step appends to its last section.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using MigraDocCore.DocumentObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.Printer
{
    public class LetterToParentsPrinter : AbstractPrinter
    {
        /// <summary>
        /// This collection is enumerated again on every Count() and ElementAt call in Print, so the
        /// order it yields sets the order of the pages.
        /// </summary>
        private IEnumerable<Student> students;
        private string letterHeading;
        private string letterText;
        private string letterEnding;

        public LetterToParentsPrinter(Configuration configuration, IEnumerable<Student> students, string licenceOwner)
            : base(configuration, licenceOwner)
        {
            this.students = students;
            // The three texts are copied once here, so later changes to the configuration do not
            // reach an existing printer.
            letterHeading = configuration.LetterToParentsHeading;
            letterText = configuration.LetterToParentsText;
            letterEnding = configuration.LetterToParentsEnding;
        }

        public override Document Print(Orientation orientation)
        {
            Document document = PrepareDocument(orientation);

            for (int i = 0; i < students.Count(); i++)
            {
                Student student = students.ElementAt(i);

                AddHeading(document, ReplacePlaceholder(letterHeading, student), true);

                var paragraph = document.LastSection.AddParagraph();
                paragraph.Format.Alignment = ParagraphAlignment.Right;
                // Day, month and four-digit year are joined by literal dots. The value is read
                // from the clock separately for each letter when Print runs.
                paragraph.AddText(DateTime.Now.ToString("dd.MM.yyyy"));

                AddBlankLine(document, 1);

                document.LastSection.AddParagraph(ReplacePlaceholder(letterText, student));

                AddBlankLine(document, 2);

                // Each weekday label is bold. A student with no offerings on a day still gets the
                // label followed by an empty paragraph.
                document.LastSection.AddParagraph().AddFormattedText("Montag", TextFormat.Bold);
                document.LastSection.AddParagraph(ToDetailString(student.OfferingsMonday));
                AddBlankLine(document, 1);

                document.LastSection.AddParagraph().AddFormattedText("Dienstag", TextFormat.Bold);
                document.LastSection.AddParagraph(ToDetailString(student.OfferingsTuesday));
                AddBlankLine(document, 1);

                document.LastSection.AddParagraph().AddFormattedText("Mittwoch", TextFormat.Bold);
                document.LastSection.AddParagraph(ToDetailString(student.OfferingsWednesday));
                AddBlankLine(document, 1);

                document.LastSection.AddParagraph().AddFormattedText("Donnerstag", TextFormat.Bold);
                document.LastSection.AddParagraph(ToDetailString(student.OfferingsThursday));
                AddBlankLine(document, 1);

                document.LastSection.AddParagraph().AddFormattedText("Freitag", TextFormat.Bold);
                document.LastSection.AddParagraph(ToDetailString(student.OfferingsFriday));
                AddBlankLine(document, 2);

                document.LastSection.AddParagraph(ReplacePlaceholder(letterEnding, student));

                // A page break follows every letter except the last, so no page is added after the
                // final letter.
                if (i < students.Count() - 1)
                    document.LastSection.AddPageBreak();

            }

            return document;
        }

        /// <summary>
        /// Each offering becomes its name, or its acronym when the name is null or empty, plus the
        /// room in parentheses on a new line when a room is set. Entries are joined with newlines.
        /// A named offering "Chor" in room "A1" followed by an unnamed one with acronym "X" gives
        /// "Chor\n(A1)\nX". An empty list gives an empty string.
        /// </summary>
        private string ToDetailString(IEnumerable<Offering> offerings)
        {
            return String.Join("\n",
                offerings.Select(o => String.Format("{0}{1}", String.IsNullOrEmpty(o.Name) ? o.Acronym : o.Name, String.IsNullOrEmpty(o.Room) ? "" : "\n(" + o.Room + ")")));
        }

        /// <summary>
        /// The text must not be null. A pupil without a school class gets the class placeholder
        /// removed.
        /// </summary>
        private string ReplacePlaceholder(string text, Student student)
        {
            // Each Replace returns a new string and replaces every occurrence, so a placeholder
            // used twice in a text is filled twice.
            return text.Replace(Consts.PLACEHOLDER_FIRSTNAME, student.FirstName)
                .Replace(Consts.PLACEHOLDER_LASTNAME, student.LastName)
                .Replace(Consts.PLACEHOLDER_SCHOOLCLASS, student.SchoolClass?.Name);
        }
    }
}
