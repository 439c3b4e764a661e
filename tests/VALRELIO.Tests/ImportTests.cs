/*
 * Feeds the same pupil table to each importer in its own file format and checks that each importer
 * yields the same two classes and two pupils. The formats are UTF-8 text, text inside a zip, a
 * minimal xlsx package, two XML layouts and a hand-built dBase file. Every test writes into one
 * temporary folder per test instance, which Dispose removes. A Recorder captures the last progress
 * value, and AssertImported requires it to reach 100.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using VALRELIO.Import;
using Xunit;

namespace VALRELIO.Tests
{
    public class ImportTests : IDisposable
    {
        // Header in another order and case than Student displays it; a blank row and a row without a class between pupils.
        private static readonly string[][] Rows =
        {
            new[] { "Nachname", "VORNAME", "klasse", "Zusatz" },
            new[] { "Müller", "Jörg", "1a", "Allergie" },
            new[] { "", " ", "", "" },
            new[] { "Ohne", "Klasse", " ", "Zusatz" },
            new[] { "Weiß", "Anna", "2b", "" },
        };

        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own randomly named
        /// folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// Joins cells with semicolons and rows with CRLF, giving the text layout read by the
        /// text-based importers.
        /// </summary>
        private static string Text => string.Join("\r\n", Rows.Select(row => string.Join(";", row)));

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void MagellanReadsUtf8Text() => AssertImported(new MagellanImporter(), Write("a.txt", Text));

        [Fact]
        public void DanisReadsTextInZip() => AssertImported(new DanisImporter(), Zip("a.zip", ("schueler.txt", Text)));

        [Fact]
        public void LuSDReadsFirstWorksheet()
        {
            // Builds the smallest package that leads from the workbook through its relationship to
            // sheet1, with every cell held as an inline string.
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main", relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            string sheet = string.Concat(Rows.Select(row => "<row>" + string.Concat(row.Select(cell => $"<c t=\"inlineStr\"><is><t>{cell}</t></is></c>")) + "</row>"));
            AssertImported(new LuSDImporter(), Zip("a.xlsx",
                ("xl/workbook.xml", $"<workbook xmlns=\"{main}\" xmlns:r=\"{relationships}\"><sheets><sheet name=\"S\" sheetId=\"1\" r:id=\"s\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"s\" Type=\"{relationships}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", $"<worksheet xmlns=\"{main}\"><sheetData>{sheet}</sheetData></worksheet>")));
        }

        [Fact]
        public void SibankReadsAttributesAndChildElements()
        {
            string[] header = Rows[0];
            // Mixes the two storage forms: names become attributes, while class and extra info
            // become child elements of each Kind element.
            XElement pupils = new XElement("Schueler", Rows.Skip(1).Select(row => new XElement("Kind",
                new XAttribute(header[0], row[0]), new XAttribute(header[1], row[1]), new XElement(header[2], row[2]), new XElement(header[3], row[3]))));
            AssertImported(new SibankImporter(), Write("a.xml", pupils.ToString()));
            // A second layout under a different root, with every column stored as an attribute.
            XElement attributesOnly = new XElement("Liste", Rows.Skip(1).Select(row => new XElement("Schueler", header.Select((name, index) => new XAttribute(name, row[index])))));
            AssertImported(new SibankImporter(), Write("b.xml", attributesOnly.ToString()));
        }

        [Fact]
        public void DBFReadsDBaseTableAndPassesOverDeletedRecords()
        {
            const int width = 20;
            Encoding encoding = Encoding.GetEncoding(1252);
            // Adds a fifth record that is flagged deleted below, so its pupil must not appear in
            // the result.
            string[][] records = Rows.Skip(1).Concat(new[] { new[] { "Gelöscht", "Karl", "3c", "" } }).ToArray();
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // dBase header: version byte followed by three last-update bytes, then the record
            // count.
            writer.Write(new byte[] { 3, 125, 1, 1 });
            writer.Write(records.Length);
            // Header length is the 32-byte file header plus 32 bytes per field descriptor plus one
            // terminator: 32 + 32 × 4 + 1 = 161.
            writer.Write((short)(32 + 32 * Rows[0].Length + 1));
            // Record length is one deletion-flag byte plus four fields of 20 characters: 1 + 80 =
            // 81.
            writer.Write((short)(1 + width * Rows[0].Length));
            // Reserved bytes that fill the file header to 32 bytes (4 + 4 + 2 + 2 + 20).
            writer.Write(new byte[20]);
            foreach (string name in Rows[0])
            {
                // Each 32-byte field descriptor holds an 11-byte NUL-padded name, type 'C' for
                // character, four reserved bytes, the field width and 15 reserved bytes.
                writer.Write(encoding.GetBytes(name.PadRight(11, '\0')));
                writer.Write((byte)'C');
                writer.Write(new byte[4]);
                writer.Write((byte)width);
                writer.Write(new byte[15]);
            }
            // Marks the end of the field descriptors.
            writer.Write((byte)0x0D);
            foreach (string[] record in records)
            {
                // A leading '*' flags the record as deleted and a space keeps it live, followed by
                // each cell space-padded to the field width.
                writer.Write(encoding.GetBytes((record[0] == "Gelöscht" ? "*" : " ") + string.Concat(record.Select(cell => cell.PadRight(width)))));
            }
            // End-of-file marker after the last record.
            writer.Write((byte)0x1A);
            string path = Path.Combine(folder, "a.dbf");
            File.WriteAllBytes(path, stream.ToArray());
            AssertImported(new DBFImporter(), path);
        }

        [Fact]
        public void MissingColumnsOrUnreadableFileGivesNull()
        {
            // The header has no first-name or extra-info column, so the import is expected to
            // return null instead of a result.
            Assert.Null(new MagellanImporter().Import(Write("b.txt", "Name;Klasse\r\nMüller;1a"), null, null, new Recorder()));
            // Plain text under an xlsx name cannot be opened as a package, which must also give
            // null.
            Assert.Null(new LuSDImporter().Import(Write("b.xlsx", Text), null, null, new Recorder()));
        }

        /// <summary>
        /// The blank row and the row with a whitespace-only class must both be dropped, leaving
        /// classes in file order. Anna's empty extra info leaves a trailing space in her expected
        /// line.
        /// </summary>
        private void AssertImported(IImporter importer, string fileName)
        {
            Recorder progress = new Recorder();
            ImportResult result = importer.Import(fileName, null, null, progress);
            Assert.Equal(new[] { "1a", "2b" }, result.ImportedSchoolClassNames.Select(schoolClass => schoolClass.Name));
            Assert.Equal(new[] { "Jörg Müller 1a Allergie", "Anna Weiß 2b " },
                result.ImportedStudents.Select(student => $"{student.FirstName} {student.LastName} {student.SchoolClassName} {student.AddInfo}"));
            Assert.Equal(100, progress.Last);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Writes UTF-8 with a byte-order mark so umlauts in the pupil names survive.
            File.WriteAllText(path, text, new UTF8Encoding(true));
            return path;
        }

        private string Zip(string name, params (string Path, string Text)[] parts)
        {
            // Each archive is staged in its own random subfolder, so parts of different archives
            // never mix; the relative paths become the entry names.
            string content = Path.Combine(folder, Path.GetRandomFileName());
            foreach (var part in parts)
            {
                Write(Path.Combine(content, part.Path), part.Text);
            }
            ZipFile.CreateFromDirectory(content, Path.Combine(folder, name));
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Keeps only the most recent reported value, which is enough to check that progress
        /// finished at 100.
        /// </summary>
        private class Recorder : IProgress<double>
        {
            public double Last { get; private set; }

            public void Report(double value) => Last = value;
        }
    }
}
