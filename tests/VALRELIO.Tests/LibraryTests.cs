/*
 * Covers two library pieces: licence keys that are malformed or empty must raise
 * InvalidLicenceException, and RawTable behaviour. For RawTable the tests check padding of short
 * rows, grouping by a header with a format string, and the rejections for oversized rows, unknown
 * headers and tables without columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Licence;
using VALRELIO.Printer;
using Xunit;

namespace VALRELIO.Tests
{
    public class LibraryTests
    {
        [Theory]
        [InlineData("kein-gültiger-Schlüssel")]
        [InlineData("")]
        public void MalformedOrEmptyLicenceKeyIsRefused(string key)
        {
            Assert.Throws<InvalidLicenceException>(() => LicenceReader.TestLicence(key));
        }

        private static RawRow Row(params string[] cells) => new RawRow { Cells = cells.ToList() };

        [Fact]
        public void RawTablePadsRowsGroupsByHeaderAndRefusesWhatDoesNotFit()
        {
            var table = new RawTable(new List<RawColumn> { new RawColumn { Header = "Name" }, new RawColumn { Header = "Klasse" } }, "Kinder");
            table.AddRow(Row("Anna", "1a"));
            // A row with fewer cells than columns is accepted.
            table.AddRow(Row("Ben"));
            table.AddRow(Row("Cem", "1a"));

            // The missing class of Ben's short row reads back as an empty string.
            Assert.Equal(new[] { "1a", "", "1a" }, table.GetAllCellsInColumn(1));
            var groups = table.Group("Klasse", "Klasse {0}");
            // Groups follow first appearance, and formatting the empty class value with "Klasse
            // {0}" gives "Klasse ".
            Assert.Equal(new[] { "Klasse 1a", "Klasse " }, groups.Select(g => g.Heading));
            Assert.Equal(new[] { "Anna", "Cem" }, groups[0].GetAllCellsInColumn(0));

            // Three cells do not fit two columns, grouping by the unknown header "Tag" fails, and
            // a table with no columns is refused.
            Assert.Throws<ArgumentException>(() => table.AddRow(Row("a", "b", "c")));
            Assert.Throws<ArgumentException>(() => table.Group("Tag", "{0}"));
            Assert.Throws<ArgumentException>(() => new RawTable(new List<RawColumn>(), null));
        }
    }
}
