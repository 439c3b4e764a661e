using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VALRELIO.Import
{
    /// <summary>
    /// A dBase III table: a 32-byte header (record count at 4, header length at 8, record length
    /// at 10), 32-byte field descriptors up to 0x0D (name in 11 bytes, width at 16), then
    /// fixed-width records, each after a one-byte deletion flag. Text is Windows-1252; deleted
    /// records ('*') are passed over.
    /// </summary>
    public class DBFImporter : AbstractImporter
    {
        protected override List<string[]> ReadTable(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            Encoding encoding = Encoding.GetEncoding(1252);
            int recordCount = BitConverter.ToInt32(data, 4);
            int headerLength = BitConverter.ToUInt16(data, 8), recordLength = BitConverter.ToUInt16(data, 10);
            List<string> names = new List<string>();
            List<int> widths = new List<int>();
            for (int field = 32; data[field] != 0x0D; field += 32)
            {
                names.Add(encoding.GetString(data, field, 11).Split('\0')[0]);
                widths.Add(data[field + 16]);
            }

            List<string[]> table = new List<string[]> { names.ToArray() };
            for (int record = 0; record < recordCount; record++)
            {
                int offset = headerLength + record * recordLength;
                if (data[offset] == '*')
                {
                    continue;
                }
                offset++;
                string[] cells = new string[names.Count];
                for (int i = 0; i < cells.Length; offset += widths[i], i++)
                {
                    cells[i] = encoding.GetString(data, offset, widths[i]);
                }
                table.Add(cells);
            }
            return table;
        }
    }
}
