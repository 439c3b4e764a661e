using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace VALRELIO.Import
{
    /// <summary>
    /// A zip archive holding a semicolon-separated UTF-8 text file with a header line; the first
    /// file in the archive is read.
    /// </summary>
    public class DanisImporter : AbstractImporter
    {
        protected override List<string[]> ReadTable(string fileName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(fileName))
            using (StreamReader reader = new StreamReader(archive.Entries.First(entry => entry.Name != "").Open(), Encoding.UTF8))
            {
                return ReadText(reader);
            }
        }
    }
}
