/*
 * Describes one printable table column: its header text and paragraph alignment.
 */
using MigraDocCore.DocumentObjectModel;
using PdfSharpCore.Pdf;

namespace VALRELIO.Printer
{
    public class RawColumn
    {
        public string Header { get; set; }
        public ParagraphAlignment Alignment { get; set; }
    }
}
