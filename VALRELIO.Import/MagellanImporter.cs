/*
 * Reads a semicolon-separated UTF-8 text file into header-first rows for AbstractImporter, closing
 * the file once ReadText has reached its end.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VALRELIO.Import
{
    /// <summary>
    /// Semicolon-separated UTF-8 text with a header line.
    /// </summary>
    public class MagellanImporter : AbstractImporter
    {
        protected override List<string[]> ReadTable(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
            {
                return ReadText(reader);
            }
        }
    }
}
