using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VALRELIO.Entities;

namespace VALRELIO.Import
{
    /// <summary>
    /// Shared import: each importer turns its format into a table whose first row is the header;
    /// this class finds the columns by the names that Student displays (case-insensitive) and
    /// turns every row that holds a Vorname, Nachname and Klasse into a pupil; other rows are
    /// passed over. A file that can't be read, or lacks Vorname, Nachname or Klasse, gives null.
    /// </summary>
    public abstract class AbstractImporter : IImporter
    {
        protected static readonly string[] Columns = { "Vorname", "Nachname", "Klasse", "Zusatz" };

        public ImportResult Import(string fileName, IEnumerable<Student> students, IEnumerable<SchoolClass> schoolClasses, IProgress<double> progress)
        {
            progress.Report(0);
            List<string[]> table;
            try
            {
                table = ReadTable(fileName);
            }
            catch (Exception)
            {
                return null;
            }
            if (table.Count == 0)
            {
                return null;
            }
            int firstName = Column(table[0], "Vorname"), lastName = Column(table[0], "Nachname");
            int schoolClass = Column(table[0], "Klasse"), addInfo = Column(table[0], "Zusatz");
            if (firstName < 0 || lastName < 0 || schoolClass < 0)
            {
                return null;
            }

            ImportResult result = new ImportResult();
            for (int row = 1; row < table.Count; row++)
            {
                string[] cells = table[row];
                if (new[] { firstName, lastName, schoolClass }.All(index => Cell(cells, index) != ""))
                {
                    string className = Cell(cells, schoolClass);
                    if (!result.ImportedSchoolClassNames.Any(sc => sc.Name == className))
                    {
                        result.ImportedSchoolClassNames.Add(new ImportedSchoolClass { Name = className });
                    }
                    result.ImportedStudents.Add(new ImportedStudent
                    {
                        FirstName = Cell(cells, firstName),
                        LastName = Cell(cells, lastName),
                        AddInfo = Cell(cells, addInfo),
                        SchoolClassName = className
                    });
                }
                progress.Report(100.0 * row / (table.Count - 1));
            }
            progress.Report(100);
            return result;
        }

        /// <summary>
        /// The file as rows of cells, the header first.
        /// </summary>
        protected abstract List<string[]> ReadTable(string fileName);

        /// <summary>
        /// Semicolon-separated text, one row a line.
        /// </summary>
        protected static List<string[]> ReadText(TextReader reader)
        {
            List<string[]> table = new List<string[]>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                table.Add(line.Split(';'));
            }
            return table;
        }

        private static int Column(string[] header, string name)
        {
            return Array.FindIndex(header, cell => string.Equals(cell?.Trim(), name, StringComparison.OrdinalIgnoreCase));
        }

        private static string Cell(string[] cells, int index)
        {
            return index >= 0 && index < cells.Length && cells[index] != null ? cells[index].Trim() : "";
        }
    }
}
