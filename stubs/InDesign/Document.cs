// Stand-in for Adobe InDesign, which can't be had here: a document kept in memory, its geometry in
// millimetres, saved and exported as plain text (a line per page and per frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using InDesign;

namespace InDesignStub
{
    public class Document : InDesign.Document
    {
        internal readonly Application Application;
        internal readonly List<Page> PageList = new List<Page>();
        private double[] _zeroPoint = { 0, 0 };

        public Document(Application application, double pageWidth, double pageHeight)
        {
            Application = application;
            DocumentPreferences = new DocumentPreference { PageWidth = pageWidth, PageHeight = pageHeight, StartPageNumber = 1 };
            Pages = new Pages(this);
        }

        public InDesign.ViewPreference ViewPreferences { get; } = new ViewPreference();
        public InDesign.DocumentPreference DocumentPreferences { get; }
        public InDesign.MarginPreference MarginPreferences { get; } = new MarginPreference();
        public InDesign.Pages Pages { get; }
        public ObjectStyles ObjectStyles { get; } = new ObjectStyles();
        internal Section Section { get; } = new Section();
        public bool Saved { get; private set; }
        public string FullName { get; private set; }

        public object ZeroPoint
        {
            get { return _zeroPoint.ToArray(); }
            set { _zeroPoint = Units.ReadAll(value); }
        }

        /// <summary>
        /// idYes writes the document to SavingIn, or to its own file; any other option only closes it.
        /// </summary>
        public void Close(idSaveOptions Saving, object SavingIn, object VersionComments, bool ForceSave)
        {
            if (Saving == idSaveOptions.idYes)
            {
                FullName = SavingIn as string ?? FullName;
                File.WriteAllText(FullName, ToString());
                Saved = true;
            }
            Application.OpenDocuments.Remove(this);
        }

        /// <summary>
        /// A PDF export writes the document under the preset's name; a JPG export writes the page
        /// that JPEGExportPreferences.PageString names under the JPEG settings.
        /// </summary>
        public void Export(object Format, string To, bool ShowingOptions, object Using, object VersionComments, bool ForceSave)
        {
            // Any format but PDF and JPG throws NotSupportedException, whereas InDesign can export
            // to further formats.
            switch ((idExportFormat)Format)
            {
                case idExportFormat.idPDFType:
                    File.WriteAllText(To, string.Format("preset {0}\n{1}", ((InDesign.PDFExportPreset)Using).Name, this));
                    break;
                case idExportFormat.idJPG:
                    var preferences = Application.JPEGExportPreferences;
                    // JPEGExportRange is ignored and only the single page that PageString names is
                    // written, whereas InDesign with idExportAll writes every page.
                    var page = PageList.FirstOrDefault(p => p.Name == preferences.PageString);
                    if (page == null)
                        throw new ArgumentException(string.Format("No page is named '{0}'", preferences.PageString));
                    File.WriteAllText(To, string.Format("{0}\n{1}", preferences, page));
                    break;
                default:
                    throw new NotSupportedException(string.Format("The stand-in does not export to {0}", Format));
            }
        }

        public override string ToString()
        {
            return string.Concat(PageList.Select(page => page.ToString()));
        }

        /// <summary>
        /// Reads the pages, their size and the start page number back from the text that Close wrote.
        /// </summary>
        internal static Document Read(Application application, string fileName, bool copy)
        {
            var pageLines = File.ReadAllLines(fileName).Where(line => line.StartsWith("page ")).Select(line => line.Split(' ', 'x')).ToList();
            if (pageLines.Count == 0 || pageLines[0].Length != 4)
                throw new InvalidDataException(string.Format("'{0}' is not a document", fileName));
            var document = new Document(application, Units.Read(pageLines[0][2]), Units.Read(pageLines[0][3]));
            document.DocumentPreferences.StartPageNumber = int.Parse(pageLines[0][1]);
            foreach (var line in pageLines)
                document.Pages.Add(idLocationOptions.idAtEnd, null, null);
            if (!copy)
            {
                document.FullName = fileName;
                document.Saved = true;
            }
            return document;
        }
    }

    public class DocumentPreference : InDesign.DocumentPreference
    {
        private double _pageWidth, _pageHeight;

        public object PageWidth
        {
            get { return _pageWidth; }
            set { _pageWidth = Units.Read(value); }
        }

        public object PageHeight
        {
            get { return _pageHeight; }
            set { _pageHeight = Units.Read(value); }
        }

        public bool FacingPages { get; set; } = true;
        public int StartPageNumber { get; set; }
    }

    public class MarginPreference : InDesign.MarginPreference
    {
        public object Top { get; set; } = 12.7;
        public object Left { get; set; } = 12.7;
        public object Bottom { get; set; } = 12.7;
        public object Right { get; set; } = 12.7;
        public int ColumnCount { get; set; } = 1;
    }

    public class ViewPreference : InDesign.ViewPreference
    {
        public idMeasurementUnits HorizontalMeasurementUnits { get; set; } = idMeasurementUnits.idPoints;
        public idMeasurementUnits VerticalMeasurementUnits { get; set; } = idMeasurementUnits.idPoints;
        public idRulerOrigin RulerOrigin { get; set; } = idRulerOrigin.idSpreadOrigin;
    }

    public class ObjectStyles
    {
        public object FirstItem() => "[None]";
    }

    public class Section : InDesign.Section
    {
        public bool IncludeSectionPrefix { get; set; }
        public string SectionPrefix { get; set; } = "";
    }

    public class Pages : InDesign.Pages
    {
        private readonly Document _document;

        public Pages(Document document)
        {
            _document = document;
        }

        public int Count => _document.PageList.Count;

        /// <summary>
        /// Adds a page at the end of the document.
        /// </summary>
        public InDesign.Page Add(idLocationOptions At, object Reference, object WithProperties)
        {
            // At and Reference are ignored, so the page always goes at the end, whereas InDesign
            // places it at the location given.
            var page = new Page(_document);
            _document.PageList.Add(page);
            return page;
        }

        public InDesign.Page this[object Index] => _document.PageList[(int)Index - 1];
    }

    public class Page : InDesign.Page
    {
        internal readonly Document Document;
        internal readonly List<Rectangle> Frames = new List<Rectangle>();

        public Page(Document document)
        {
            Document = document;
            Rectangles = new Rectangles(this);
        }

        public InDesign.Rectangles Rectangles { get; }
        public dynamic Parent => new Spread(Document);
        public InDesign.Section AppliedSection => Document.Section;
        public string Name => (Document.DocumentPreferences.StartPageNumber + Document.PageList.IndexOf(this)).ToString();

        public override string ToString()
        {
            var text = new StringBuilder(string.Format("page {0} {1}x{2}\n", Name, Units.Write((double)Document.DocumentPreferences.PageWidth), Units.Write((double)Document.DocumentPreferences.PageHeight)));
            foreach (var frame in Frames)
                text.AppendFormat("frame {0}\n", frame);
            return text.ToString();
        }
    }

    /// <summary>
    /// The spread that holds a page; one page to a spread, as the library sets no facing pages.
    /// </summary>
    public class Spread
    {
        public Spread(Document parent)
        {
            Parent = parent;
        }

        public Document Parent { get; }
    }
}
