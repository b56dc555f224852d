/*
 * Tests Pdf2Pdf end to end: each test writes PDFs to disk with PdfSharp through Pdf, drives a
 * Pdf2Pdf instance (mostly one from A4, with 210x297 mm pages) and compares the returned
 * document's ToString text or the files it writes. Every file goes into its own GUID folder under
 * the temp path, so tests share no inputs or outputs. The application object is read by reflection
 * from the private _application field, which ties these tests to that field's name. Every Pdf2Pdf
 * is disposed, because Dispose restores the interaction level and drops the application.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using InDesign;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;

namespace PdfNormalizer.Tests
{
    /// <summary>
    /// Each test runs Pdf2Pdf against the InDesign stand-in that App.config names, and reads the
    /// result from the stand-in's text of a document (a line per page and per frame).
    /// </summary>
    public class Pdf2PdfTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each call yields a new folder
        /// whose name is valid in a path.
        /// </summary>
        private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PdfNormalizer.Tests", Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// A PDF with a page for each (width, height) in millimetres; a trim above 0 gives every
        /// page a trim box inset by that much.
        /// </summary>
        private static string Pdf(double trim, params double[] sizes)
        {
            var pdf = new PdfDocument();
            // Sizes are read in pairs of width then height, so the count must be even: (100, 50,
            // 120, 60) gives two pages of 100x50 and 120x60 mm.
            for (int i = 0; i < sizes.Length; i += 2)
            {
                var page = pdf.AddPage();
                page.Width = XUnit.FromMillimeter(sizes[i]);
                page.Height = XUnit.FromMillimeter(sizes[i + 1]);
                // The trim box starts trim millimetres in from the corner and is 2*trim smaller on
                // each axis: with trim 10, a 100x50 page gets an 80x30 box at (10, 10).
                if (trim > 0)
                    page.TrimBox = new PdfRectangle(new XRect(XUnit.FromMillimeter(trim).Point, XUnit.FromMillimeter(trim).Point, XUnit.FromMillimeter(sizes[i] - 2 * trim).Point, XUnit.FromMillimeter(sizes[i + 1] - 2 * trim).Point));
            }
            string file = Path.Combine(NewFolder(), "in.pdf");
            pdf.Save(file);
            return file;
        }

        /// <summary>
        /// Sizes are strings in millimetres, and NbPage is the count of PDF pages placed: A4(2)
        /// with StartPage 2 yields document pages 2 and 3.
        /// </summary>
        private static Pdf2Pdf A4(int nbPage) => new Pdf2Pdf { ImportParameter = { PageWidth = "210", PageHeight = "297", NbPage = nbPage } };

        /// <summary>
        /// Bounds are [top, left, bottom, right] in millimetres and appear twice, once for the
        /// frame and once for the placed graphic, which match when nothing is scaled or fitted: a
        /// 100x50 page gives "[0, 0, 50, 100]".
        /// </summary>
        private static string Frame(int pdfPage, string pdf, string bounds) => string.Format("frame {0} holds page {1} (idCropPDF) of {2} at {0}\n", bounds, pdfPage, pdf);

        /// <summary>
        /// If the field is renamed, GetField returns null and the GetValue call throws a
        /// NullReferenceException.
        /// </summary>
        private static InDesign.Application App(Pdf2Pdf pdf2Pdf) => (InDesign.Application)typeof(Pdf2Pdf).GetField("_application", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pdf2Pdf);

        /// <summary>
        /// Builds a two-page document, saves it under a fresh name and disposes the instance, so
        /// later tests reopen it from disk with a new Pdf2Pdf.
        /// </summary>
        private static string SavedDocument()
        {
            string file = Path.Combine(NewFolder(), "saved.indd");
            using (var pdf2Pdf = A4(2))
                pdf2Pdf.CloseDocument(pdf2Pdf.ImportFromPdf(Pdf(0, 100, 50, 120, 60)), true, file);
            return file;
        }

        [Fact]
        public void LoadsTheApplicationWithoutDialogsAndDisposeGivesTheLevelBack()
        {
            string file = SavedDocument();
            var pdf2Pdf = new Pdf2Pdf();
            // Called with null before any document is loaded, so SetPreferences must accept a null
            // document.
            pdf2Pdf.SetPreferences(null);
            pdf2Pdf.SetPreferences(pdf2Pdf.LoadDocument(file));
            var application = App(pdf2Pdf);
            Assert.Equal(idUserInteractionLevels.idNeverInteract, application.ScriptPreferences.UserInteractionLevel);

            // The application reference was captured earlier because Dispose sets _application to
            // null, as the assertion below checks.
            pdf2Pdf.Dispose();
            Assert.Equal(idUserInteractionLevels.idInteractWithAll, application.ScriptPreferences.UserInteractionLevel);
            Assert.Null(App(pdf2Pdf));
        }

        [Fact]
        public void LoadDocumentOpensTheOriginalOrAnUntitledCopy()
        {
            string file = SavedDocument();
            using (var pdf2Pdf = new Pdf2Pdf())
            {
                var original = pdf2Pdf.LoadDocument(file);
                Assert.True(original.Saved);
                Assert.Equal(file, original.FullName);
                Assert.Equal(2, original.Pages.Count);
                // Passing true opens an untitled copy, which reports Saved as false even though it
                // was read from a saved file.
                Assert.False(pdf2Pdf.LoadDocument(file, true).Saved);
            }
        }

        [Fact]
        public void CloseDocumentSavesUnderANewNameOrItsOwnOrNotAtAll()
        {
            // The nested folders do not exist yet, so CloseDocument has to create them before
            // saving.
            string file = Path.Combine(NewFolder(), "new", "folder", "saved.indd");
            using (var pdf2Pdf = A4(1))
            {
                pdf2Pdf.CloseDocument(pdf2Pdf.ImportFromPdf(Pdf(0, 100, 50)), true, file);
                Assert.StartsWith("page 1 210x297\n", File.ReadAllText(file));

                var original = pdf2Pdf.LoadDocument(file);
                original.DocumentPreferences.StartPageNumber = 7;
                // Closing the original with save true and no name writes start page 7 back to its
                // own file. The copy is also closed with save true, but the file still begins
                // "page 7", so an untitled copy is not written there.
                pdf2Pdf.CloseDocument(original, true);
                var copy = pdf2Pdf.LoadDocument(file, true);
                copy.DocumentPreferences.StartPageNumber = 9;
                pdf2Pdf.CloseDocument(copy, true);
                Assert.StartsWith("page 7 210x297\n", File.ReadAllText(file));
            }
        }

        [Fact]
        public void SetPreferencesSwitchesToMillimetresAndRollBackGivesThemBack()
        {
            using (var pdf2Pdf = new Pdf2Pdf())
            {
                var document = pdf2Pdf.LoadDocument(SavedDocument());
                document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idInches;
                document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idPicas;
                // The zero point is set as boxed ints, but SetPreferences must leave it as doubles
                // { 0, 0 }.
                document.ZeroPoint = new object[] { 5, 7 };

                var preferences = pdf2Pdf.SetPreferences(document);
                Assert.Equal(idMeasurementUnits.idMillimeters, document.ViewPreferences.HorizontalMeasurementUnits);
                Assert.Equal(idMeasurementUnits.idMillimeters, document.ViewPreferences.VerticalMeasurementUnits);
                Assert.Equal(idRulerOrigin.idPageOrigin, document.ViewPreferences.RulerOrigin);
                Assert.Equal(new double[] { 0, 0 }, document.ZeroPoint);

                // The cast to object selects the overload of RollBackPreferences that takes an
                // object.
                pdf2Pdf.RollBackPreferences((object)document, preferences);
                Assert.Equal(idMeasurementUnits.idInches, document.ViewPreferences.HorizontalMeasurementUnits);
                Assert.Equal(idMeasurementUnits.idPicas, document.ViewPreferences.VerticalMeasurementUnits);
                // RulerOrigin returns to idSpreadOrigin, the value the loaded document had before
                // SetPreferences set it to idPageOrigin.
                Assert.Equal(idRulerOrigin.idSpreadOrigin, document.ViewPreferences.RulerOrigin);
                Assert.Equal(new double[] { 5, 7 }, document.ZeroPoint);
            }
        }

        [Fact]
        public void ImportFromPdfPutsEachPdfPageOnAPageOfTheGivenSize()
        {
            // Each PDF page keeps its own size inside a 210x297 page, anchored at the top left:
            // the 140x70 page gives [0, 0, 70, 140].
            string pdf = Pdf(0, 100, 50, 120, 60, 140, 70);
            using (var pdf2Pdf = A4(3))
                Assert.Equal("page 1 210x297\n" + Frame(1, pdf, "[0, 0, 50, 100]") + "page 2 210x297\n" + Frame(2, pdf, "[0, 0, 60, 120]") + "page 3 210x297\n" + Frame(3, pdf, "[0, 0, 70, 140]"),
                    pdf2Pdf.ImportFromPdf(pdf).ToString());
        }

        [Fact]
        public void ImportFromPdfFilesPutsTheFirstPageOfEachFileOnItsPage()
        {
            // Each file also has a 300x300 second page, which must not appear because only the
            // first page of each file is placed.
            string first = Pdf(0, 100, 50, 300, 300), second = Pdf(0, 120, 60, 300, 300);
            using (var pdf2Pdf = A4(1))
                Assert.Equal("page 1 210x297\n" + Frame(1, first, "[0, 0, 50, 100]") + "page 2 210x297\n" + Frame(1, second, "[0, 0, 60, 120]"),
                    pdf2Pdf.ImportFromPdf(new[] { first, second }).ToString());
        }

        [Fact]
        public void CreateDoublePagesPdfPutsPageOneAloneThenTwoPagesToASheet()
        {
            // On 420 mm sheets, page 1 sits alone on the right half [0, 210, 297, 420]. Pages 2
            // and 3 share sheet 2, left then right.
            string pdf = Pdf(0, 210, 297, 210, 297, 210, 297);
            using (var pdf2Pdf = new Pdf2Pdf { ImportParameter = { PageWidth = "420", PageHeight = "297", NbPage = 3 } })
                Assert.Equal("page 1 420x297\n" + Frame(1, pdf, "[0, 210, 297, 420]") + "page 2 420x297\n" + Frame(2, pdf, "[0, 0, 297, 210]") + Frame(3, pdf, "[0, 210, 297, 420]"),
                    pdf2Pdf.CreateDoublePagesPdf(pdf).ToString());

            // An empty width is taken from the first placed page, here a decimal one.
            pdf = Pdf(0, 100.5, 50, 100.5, 50, 100.5, 50);
            // The width is left empty here. The sheet takes 100.5 from the first placed page, and
            // page 3 starts at 100.5 / 2 = 50.25 and ends at 50.25 + 100.5 = 150.75.
            using (var pdf2Pdf = new Pdf2Pdf { ImportParameter = { PageHeight = "297", NbPage = 3 } })
                Assert.Equal("page 1 100.5x297\n" + Frame(1, pdf, "[0, 0, 50, 100.5]") + "page 2 100.5x297\n" + Frame(2, pdf, "[0, 0, 50, 100.5]") + Frame(3, pdf, "[0, 50.25, 50, 150.75]"),
                    pdf2Pdf.CreateDoublePagesPdf(pdf).ToString());
        }

        [Fact]
        public void ExportToPdfUsesTheNamedPresetOrTheFirst()
        {
            string folder = NewFolder();
            using (var pdf2Pdf = A4(1))
            {
                var document = pdf2Pdf.ImportFromPdf(Pdf(0, 100, 50));
                Assert.True(pdf2Pdf.ExportToPdf(document, Path.Combine(folder, "press.pdf"), "[Press Quality]"));
                // With no preset name, the first preset is used, which is "[High Quality Print]"
                // as the assertion below shows.
                Assert.True(pdf2Pdf.ExportToPdf(document, Path.Combine(folder, "unknown.pdf")));
                // A null document returns false instead of throwing.
                Assert.False(pdf2Pdf.ExportToPdf(null, Path.Combine(folder, "none.pdf")));

                Assert.StartsWith("preset [Press Quality]\npage 1 210x297\nframe ", File.ReadAllText(Path.Combine(folder, "press.pdf")));
                Assert.StartsWith("preset [High Quality Print]\n", File.ReadAllText(Path.Combine(folder, "unknown.pdf")));
            }
        }

        [Fact]
        public void ExportToJpgWritesTheListedPagesAndGivesTheSettingsBack()
        {
            string folder = NewFolder();
            using (var pdf2Pdf = A4(3))
            {
                var document = pdf2Pdf.ImportFromPdf(Pdf(0, 100, 50, 120, 60, 140, 70));
                // Entries are separated by semicolons, and a range may run downward: "1;3-2"
                // yields pages 1, 2 and 3.
                var export = new Pdf2Pdf.Export { PageIndexes = "1;3-2", ExportResolution = 300, ExportQuality = Pdf2Pdf.Export.ExportQualities.Maximum, ExportColor = Pdf2Pdf.Export.ExportColors.Gray };
                Assert.True(pdf2Pdf.ExportToJpg(document, Path.Combine(folder, "name.jpg"), export));
                Assert.False(pdf2Pdf.ExportToJpg(null, Path.Combine(folder, "none.jpg")));

                // Each listed page is written as its own file, with the page number added after an
                // underscore: name.jpg becomes name_1.jpg, name_2.jpg and name_3.jpg.
                for (int page = 1; page <= 3; page++)
                    Assert.StartsWith(string.Format("jpeg 300 dpi, idMaximum, idGray, idProgressiveEncoding, spread False\npage {0} 210x297\nframe ", page), File.ReadAllText(Path.Combine(folder, string.Format("name_{0}.jpg", page))));
                // After the export, the JPEG settings are back at 72 dpi, idHigh, RGB and baseline
                // encoding, and the range is back to all pages.
                Assert.Equal("jpeg 72 dpi, idHigh, idRGB, idBaselineEncoding, spread False", App(pdf2Pdf).JPEGExportPreferences.ToString());
                Assert.Equal(idExportRangeOrAllPages.idExportAll, App(pdf2Pdf).JPEGExportPreferences.JPEGExportRange);
            }
        }

        /// <summary>
        /// A 100x50 page with a 10 mm trim is placed on A4. Bottom=-10 gives top 297 - 10 - 50 =
        /// 237. CenterVertically=5 gives (297 - 50) / 2 + 5 = 128.5. CenterHorizontally=5 gives
        /// (210 - 100) / 2 + 5 = 60. When both are set, Scaling wins over ScalingHorizontally: the
        /// page becomes 50x25. With FitToPage the frame fills the page, and FitToBloc scales the
        /// graphic to 210 wide and 105 high. CenterToBloc centres 100x50 in a 200x100 bloc at left
        /// 50, top 25.
        /// </summary>
        [Theory]
        [InlineData("Top=10", "[10, 0, 60, 100]", "[10, 0, 60, 100]")]
        [InlineData("Bottom=-10", "[237, 0, 287, 100]", "[237, 0, 287, 100]")]
        [InlineData("CenterVertically=5", "[128.5, 0, 178.5, 100]", "[128.5, 0, 178.5, 100]")]
        [InlineData("Left=20", "[0, 20, 50, 120]", "[0, 20, 50, 120]")]
        [InlineData("Right=-10", "[0, 100, 50, 200]", "[0, 100, 50, 200]")]
        [InlineData("CenterHorizontally=5", "[0, 60, 50, 160]", "[0, 60, 50, 160]")]
        [InlineData("Scaling=0.5;ScalingHorizontally=2", "[0, 0, 25, 50]", "[0, 0, 25, 50]")]
        [InlineData("ScalingHorizontally=2;ScalingVertically=0.5", "[0, 0, 25, 200]", "[0, 0, 25, 200]")]
        [InlineData("FitToPage=True;BlocWidth=30", "[0, 0, 297, 210]", "[0, 0, 50, 100]")]
        [InlineData("FitToPage=True;FitToBloc=True", "[0, 0, 297, 210]", "[0, 0, 105, 210]")]
        [InlineData("BlocWidth=200;BlocHeight=100;CenterToBloc=True", "[0, 0, 100, 200]", "[25, 50, 75, 150]")]
        [InlineData("Box=CropTrim", "[0, 0, 30, 80]", "[0, 0, 30, 80]")]
        public void PlacePdfSizesAndMovesTheFrameAsImportParameterSays(string parameters, string frame, string graphic)
        {
            using (var pdf2Pdf = A4(1))
            {
                // Each "Name=Value" pair sets the Import property of that name. Enum values are
                // parsed by name, and other values go through Convert.ChangeType, so "True"
                // becomes a bool and "0.5" a double.
                foreach (var parameter in parameters.Split(';').Select(p => p.Split('=')))
                {
                    var property = typeof(Pdf2Pdf.Import).GetProperty(parameter[0]);
                    property.SetValue(pdf2Pdf.ImportParameter, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, parameter[1]) : Convert.ChangeType(parameter[1], property.PropertyType));
                }
                // The input has a 10 mm trim, so only Box=CropTrim reduces the frame to the 80x30
                // trim box.
                string text = pdf2Pdf.ImportFromPdf(Pdf(10, 100, 50)).ToString();
                // The frame may appear anywhere after a newline, while the graphic bounds must end
                // the text, since the document holds a single frame.
                Assert.Contains(string.Format("\nframe {0} holds page 1 (", frame), text);
                Assert.EndsWith(string.Format(" at {0}\n", graphic), text);
            }
        }

        [Theory]
        [InlineData(false, "page 1 100x50\nframe [0, 0, 50, 100] holds")]
        [InlineData(true, "page 1 200x50\nframe [0, 0, 50, 400] holds page 1 (idCropPDF) of {0} at [0, 0, 50, 400]\npage 2 200x50\n")]
        public void PlacePdfTakesThePageSizeFromTheFirstPlacedPageAndHalvesAPanorama(bool managePano, string expected)
        {
            // With ManagePano, a 400x50 page counts as a panorama: the page width is halved to 200
            // and a second page follows, while the frame keeps the full 400. Without ManagePano,
            // the page takes its size 100x50 from the first placed page.
            string pdf = Pdf(0, managePano ? 400 : 100, 50);
            using (var pdf2Pdf = new Pdf2Pdf { ImportParameter = { ManagePano = managePano } })
                Assert.StartsWith(string.Format(expected, pdf), pdf2Pdf.ImportFromPdf(pdf).ToString());
        }

        [Fact]
        public void PlacePdfFallsBackToTheMediaBoxThenThrowsOrLogsAsExitOnErrorSays()
        {
            string missing = Path.Combine(NewFolder(), "missing.pdf");
            using (var pdf2Pdf = A4(1))
            {
                // With exitOnError true, the missing file makes ImportFromPdf throw. Box is left
                // at CropMedia, the box it fell back to.
                Assert.ThrowsAny<Exception>(() => pdf2Pdf.ImportFromPdf(missing, true));
                Assert.Equal(Pdf2Pdf.Boxes.CropMedia, pdf2Pdf.ImportParameter.Box);

                pdf2Pdf.ImportParameter.Box = Pdf2Pdf.Boxes.CropPdf;
                // With exitOnError false, the error is not thrown: the page is still created with
                // an empty frame [0, 0, 0, 0], and Box is again reset to CropMedia.
                Assert.Equal("page 1 210x297\nframe [0, 0, 0, 0]\n", pdf2Pdf.ImportFromPdf(missing, false).ToString());
                Assert.Equal(Pdf2Pdf.Boxes.CropMedia, pdf2Pdf.ImportParameter.Box);
            }
        }

        [Theory]
        [InlineData("3-1", "1 2 3")]
        [InlineData("3-9-2", "2 3")]
        [InlineData("-3", "3")]
        [InlineData("0;x;2;2", "2")]
        [InlineData("", "1")]
        public void ExportToJpgReadsPageIndexes(string pageIndexes, string pages)
        {
            string folder = NewFolder();
            using (var pdf2Pdf = A4(3))
            {
                var document = pdf2Pdf.ImportFromPdf(Pdf(0, 100, 50, 100, 50, 100, 50));
                Assert.True(pdf2Pdf.ExportToJpg(document, Path.Combine(folder, "name.jpg"), new Pdf2Pdf.Export { PageIndexes = pageIndexes }));
                // File names are sorted, so the comparison does not depend on the order in which
                // the directory lists them.
                Assert.Equal(pages.Split(' ').Select(page => "name_" + page + ".jpg"), Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name));
            }
        }

        [Fact]
        public void ImportFromPdfStartsAtStartPageAndNamesThePagesFromIt()
        {
            string pdf = Pdf(0, 100, 50, 120, 60, 140, 70);
            using (var pdf2Pdf = A4(2))
            {
                // Starting at PDF page 2 with NbPage 2 places PDF pages 2 and 3, and the document
                // pages take the same numbers.
                pdf2Pdf.ImportParameter.StartPage = 2;
                Assert.Equal("page 2 210x297\n" + Frame(2, pdf, "[0, 0, 60, 120]") + "page 3 210x297\n" + Frame(3, pdf, "[0, 0, 70, 140]"),
                    pdf2Pdf.ImportFromPdf(pdf).ToString());
            }
        }
    }
}
