/*
 * Reads the first worksheet of an xlsx workbook row by row into string cells for AbstractImporter,
 * whose first row is the header it searches; the stream and reader close once the table is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace VALRELIO.Import
{
    /// <summary>
    /// An xlsx workbook: the first worksheet, its first row the header.
    /// </summary>
    public class LuSDImporter : AbstractImporter
    {
        protected override List<string[]> ReadTable(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateOpenXmlReader(stream))
            {
                List<string[]> table = new List<string[]>();
                while (reader.Read())
                {
                    // Each row gives FieldCount cells, and Convert.ToString turns an empty cell's
                    // null into an empty string.
                    table.Add(Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i))).ToArray());
                }
                return table;
            }
        }
    }
}
