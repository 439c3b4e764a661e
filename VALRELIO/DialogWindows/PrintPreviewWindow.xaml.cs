using System;
using System.IO;
using System.Windows;
using MigraDocCore.Rendering;
using VALRELIO.Printer;
using Orientation = VALRELIO.Common.Orientation;

namespace VALRELIO.DialogWindows
{
    /// <summary>
    /// Renders a printer's document to a PDF file and shows it, so it can be printed or saved.
    /// </summary>
    public partial class PrintPreviewWindow : Window
    {
        public PrintPreviewWindow(AbstractPrinter printer, Orientation orientation)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            var renderer = new PdfDocumentRenderer(true) { Document = printer.Print(orientation) };
            renderer.RenderDocument();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            renderer.PdfDocument.Save(file);
            Browser.Navigate(new Uri(file));
        }
    }
}
