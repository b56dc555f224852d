/*
 * Imports a PDF through Pdf2Pdf onto 210 by 297 pages and writes the PDF and JPG exports into the
 * output folder under the input's base name. It then closes the document with a .indd path. The
 * exit code is 0 when both exports report success, 1 when either fails and 2 on a wrong argument
 * count.
 */
using System;
using System.IO;
using PdfNormalizer;

namespace Normalize
{
    /// <summary>
    /// Rebuilds a PDF on A4 pages, then exports it to PDF and JPG and saves the document:
    /// Normalize.exe file.pdf numberOfPages outputFolder
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Normalize.exe file.pdf numberOfPages outputFolder");
                return 2;
            }
            string name = Path.Combine(args[2], Path.GetFileNameWithoutExtension(args[0]));
            using (var pdf2Pdf = new Pdf2Pdf())
            {
                pdf2Pdf.ImportParameter.PageWidth = "210";
                pdf2Pdf.ImportParameter.PageHeight = "297";
                pdf2Pdf.ImportParameter.NbPage = int.Parse(args[1]);
                var document = pdf2Pdf.ImportFromPdf(Path.GetFullPath(args[0]), true);
                // The single & evaluates both sides, so the JPG export still runs when the PDF
                // export returns false.
                bool exported = pdf2Pdf.ExportToPdf(document, name + ".pdf")
                    & pdf2Pdf.ExportToJpg(document, name + ".jpg", new Pdf2Pdf.Export { ExportRange = Pdf2Pdf.Export.ExportRanges.All });
                pdf2Pdf.CloseDocument(document, true, name + ".indd");
                return exported ? 0 : 1;
            }
        }
    }
}
