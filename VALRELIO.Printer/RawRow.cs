/*
 * Holds one printable table row as a list of cell strings, which starts out empty.
 */
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using Telerik.Windows.Controls;

namespace VALRELIO.Printer
{
    public class RawRow
    {
        public List<string> Cells { get; set; }

        public RawRow()
        {
            Cells = new List<string>();
        }
    }
}
