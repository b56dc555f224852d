// Stand-in for Adobe InDesign, which can't be had here: a plain .NET class that Pdf2Pdf creates in
// the application's place (appSettings entry "InDesign.Application.CS6"). It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using InDesign;

namespace InDesignStub
{
    public class Application : InDesign.Application
    {
        internal readonly List<Document> OpenDocuments = new List<Document>();

        public Application()
        {
            ScriptPreferences = new ScriptPreference();
            Documents = new Documents(this);
            PDFPlacePreferences = new PDFPlacePreference();
            PDFExportPresets = new PDFExportPresets();
            JPEGExportPreferences = new JPEGExportPreference();
        }

        public InDesign.ScriptPreference ScriptPreferences { get; }
        public InDesign.Documents Documents { get; }
        public InDesign.PDFPlacePreference PDFPlacePreferences { get; }
        public InDesign.PDFExportPresets PDFExportPresets { get; }
        public InDesign.JPEGExportPreference JPEGExportPreferences { get; }

        /// <summary>
        /// Reads back a document that Document.Close wrote; a copy is untitled and unsaved.
        /// </summary>
        public dynamic Open(object From, bool ShowingWindow, idOpenOptions OpenOption)
        {
            // Reads only the text that this stub's Document.Close writes and ignores
            // ShowingWindow, whereas InDesign opens its own document files.
            var document = Document.Read(this, (string)From, OpenOption == idOpenOptions.idOpenCopy);
            OpenDocuments.Add(document);
            return document;
        }

        public void Quit(idSaveOptions Saving)
        {
            foreach (var document in OpenDocuments.ToList())
                document.Close(Saving, null, null, false);
        }
    }

    public class ScriptPreference : InDesign.ScriptPreference
    {
        public idUserInteractionLevels UserInteractionLevel { get; set; } = idUserInteractionLevels.idInteractWithAll;
    }

    public class Documents : InDesign.Documents
    {
        private readonly Application _application;

        public Documents(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// A new untitled document of one A4 page.
        /// </summary>
        public InDesign.Document Add(bool ShowingWindow, object DocumentPreset, object WithProperties)
        {
            // DocumentPreset and WithProperties are ignored and every new document is 210 by 297
            // with one page, whereas InDesign applies the preset and properties it is given.
            var document = new Document(_application, 210, 297);
            document.Pages.Add(idLocationOptions.idAtEnd, null, null);
            _application.OpenDocuments.Add(document);
            return document;
        }
    }

    public class PDFPlacePreference : InDesign.PDFPlacePreference
    {
        public int PageNumber { get; set; } = 1;
        public idPDFCrop PDFCrop { get; set; } = idPDFCrop.idCropPDF;
    }

    public class PDFExportPresets : InDesign.PDFExportPresets
    {
        /// <summary>
        /// Only these three presets exist here; InDesign also ships built-in PDF/X presets, so a
        /// name it knows can throw in this stub.
        /// </summary>
        private readonly List<PDFExportPreset> _presets = new[] { "[High Quality Print]", "[Press Quality]", "[Smallest File Size]" }
            .Select(name => new PDFExportPreset(name)).ToList();

        public int Count => _presets.Count;

        public InDesign.PDFExportPreset this[object Index]
        {
            get
            {
                var preset = _presets.FirstOrDefault(p => p.Name == (string)Index);
                if (preset == null)
                    throw new ArgumentException(string.Format("No PDF export preset is named '{0}'", Index));
                return preset;
            }
        }

        public InDesign.PDFExportPreset FirstItem() => _presets[0];
    }

    public class PDFExportPreset : InDesign.PDFExportPreset
    {
        public PDFExportPreset(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class JPEGExportPreference : InDesign.JPEGExportPreference
    {
        public bool ExportingSpread { get; set; }
        public idExportRangeOrAllPages JPEGExportRange { get; set; } = idExportRangeOrAllPages.idExportAll;
        public double ExportResolution { get; set; } = 72;
        public idJPEGOptionsQuality JPEGQuality { get; set; } = idJPEGOptionsQuality.idHigh;
        public idJpegColorSpaceEnum JpegColorSpace { get; set; } = idJpegColorSpaceEnum.idRGB;
        public idJPEGOptionsFormat JPEGRenderingStyle { get; set; } = idJPEGOptionsFormat.idBaselineEncoding;
        public string PageString { get; set; } = "";

        public override string ToString()
        {
            return string.Format("jpeg {0} dpi, {1}, {2}, {3}, spread {4}", ExportResolution, JPEGQuality, JpegColorSpace, JPEGRenderingStyle, ExportingSpread);
        }
    }
}
