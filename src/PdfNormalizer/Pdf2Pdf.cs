/*
 * Drives an InDesign application over COM to turn PDF pages into new InDesign documents and to
 * write documents out as PDF or JPEG files. The application object is created on first use of
 * CurrentAppInstance; its script interaction level is saved and set to never-interact, and
 * RollBackPreferences and Dispose put the saved level back. Each import method creates a document,
 * switches it to millimetres measured from the page corner, sizes its pages and hands each page to
 * PlacePdf. PlacePdf places, scales and positions a frame from the shared ImportParameter, and
 * writes back into it the page size and crop box it settles on. LoadDocument and CloseDocument
 * open and close existing files, and ExportToPdf and ExportToJpg report failure by returning false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using NLog;
using InDesign;

namespace PdfNormalizer
{
    /// <summary>
    /// One instance holds one application reference and one Import object. The import methods read
    /// that Import and also change it, so PageWidth, PageHeight, Box, StartPage and Left set during
    /// one call carry over to the next call unless the caller resets ImportParameter.
    /// </summary>
    public class Pdf2Pdf : IDisposable
    {
        /// <summary>
        /// Used by the constructor when the pdfPresetName appSetting is missing or empty.
        /// </summary>
        private const string DefaultPdfPresetName = "[PdfNormalizer]";
        private Application _application;
        private idMeasurementUnits _docHorizontalUnits;
        private idMeasurementUnits _docVerticalUnits;
        private idRulerOrigin _docRulerOrigine;
        /// <summary>
        /// idNeverInteract also serves as the "nothing saved yet" marker. A level is copied from
        /// the application only while this field still holds that value, so the first level seen is
        /// the one restored later.
        /// </summary>
        private idUserInteractionLevels _appUserInteract = idUserInteractionLevels.idNeverInteract;
        private object _zeroPoint;
        private bool _isDisposed;
        private string _inddConfiguration;
        /// <summary>
        /// The shared input to every import method. PlacePdf fills in values that are left empty,
        /// so it is also an output.
        /// </summary>
        public Import ImportParameter { get; set; }
        public string PdfPresetName { get; set; }
        public Logger Log { get; set; }
        /// <summary>
        /// Sets up logging, the preset name and a fresh Import. It does not touch the application;
        /// that happens on the first read of CurrentAppInstance.
        /// </summary>
        public Pdf2Pdf(string inddConfiguration = null)
        {
            _isDisposed = false;

            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;//English

            Log = LogManager.GetCurrentClassLogger();

            Log.Trace("Creating an Indd Object");

            if (string.IsNullOrEmpty(inddConfiguration))
            {
                _inddConfiguration = "configuration_noport";
            }
            else
            {
                _inddConfiguration = inddConfiguration;
            }

            // Read once here. ExportToPdf uses this value whenever it is called without a preset
            // name.
            PdfPresetName = ConfigurationManager.AppSettings["pdfPresetName"];
            if (string.IsNullOrEmpty(PdfPresetName))
            {
                PdfPresetName = DefaultPdfPresetName;
            }

            ImportParameter = new Import();
        }
        /// <summary>
        /// The finalizer calls Dispose(false), which makes no COM call: the application may be
        /// closed or gone by then. Only Dispose() resets its interaction level.
        /// </summary>
        ~Pdf2Pdf()
        {
            Log.Trace("Disposing the Indd Object");
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            // A full collection is forced after dispose, and its finalizers awaited, so that the
            // COM wrappers freed here are released promptly.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// The _isDisposed check makes a second call do nothing. ImportParameter is cleared on both
        /// paths, but the application is released only from Dispose() and only when one was loaded.
        /// Releasing it restores its interaction level; the application is not quit.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                ImportParameter = null;

                if (disposing && _application != null)
                {
                    UnloadApplication();
                }
            }
            _isDisposed = true;
        }

        private Application CurrentAppInstance
        {
            get
            {
                // The first read loads the application, and every later read returns the same
                // object until UnloadApplication sets it to null. LoadApplication has already
                // saved the level, so the check below finds it saved unless the application's own
                // level was never-interact.
                if (_application == null)
                {
                    Log.Trace("Get an Application Instance");

                    LoadApplication();

                    if (_appUserInteract == idUserInteractionLevels.idNeverInteract)
                    {
                        _appUserInteract = _application.ScriptPreferences.UserInteractionLevel;
                    }
                    _application.ScriptPreferences.UserInteractionLevel = idUserInteractionLevels.idNeverInteract;
                }
                return _application;
            }
            set
            {
                Log.Trace("Set an Application Instance");
                _application = value;
            }
        }

        /// <summary>
        /// Builds the ProgID from the versionInDesign appSetting and creates the application. With
        /// versionInDesign "5" the ProgID is "InDesign.Application.CS5"; when the setting is
        /// missing or empty it is "InDesign.Application.CS6".
        /// </summary>
        private void LoadApplication()
        {
            Log.Trace("Loading InDesign Client");

            string appName = "6";
            var appSettings = ConfigurationManager.AppSettings;
            // GetValues returns null when the key is absent, and only the first value is used.
            var versionInDesign = appSettings.GetValues("versionInDesign");
            if (versionInDesign != null && versionInDesign.Length > 0 && !String.IsNullOrEmpty(versionInDesign[0]))
            {
                appName = versionInDesign[0];
            }

            var progID = "InDesign.Application.CS" + appName;
            Log.Trace(string.Format("Loading {0}", progID));
            // An appSettings entry keyed by the ProgID names a .NET class to create in its place.
            var className = appSettings[progID];
            // GetTypeFromProgID returns null for an unregistered ProgID. Type.GetType with
            // throwOnError true throws when the configured class name cannot be resolved.
            Type objInddClientType = String.IsNullOrEmpty(className) ? Type.GetTypeFromProgID(progID) : Type.GetType(className, true);

            // If the ProgID is not registered, _application stays null, and the reads below
            // throw to the caller.
            if (objInddClientType != null)
            {
                // Assigned through the property setter, which only logs and stores the value, so
                // the getter's loading branch is not entered again.
                CurrentAppInstance = (Application)Activator.CreateInstance(objInddClientType);
            }
            if (_appUserInteract == idUserInteractionLevels.idNeverInteract)
            {
                _appUserInteract = _application.ScriptPreferences.UserInteractionLevel;
            }
            _application.ScriptPreferences.UserInteractionLevel = idUserInteractionLevels.idNeverInteract;
            objInddClientType = null;
        }

        /// <summary>
        /// Called only from Dispose after it checks that _application is non-null, so the getter
        /// below returns the loaded instance and does not load a new one. Setting it to null makes
        /// any later read load a fresh instance.
        /// </summary>
        private void UnloadApplication()
        {
            Log.Trace("Unload Application");
            CurrentAppInstance.ScriptPreferences.UserInteractionLevel = _appUserInteract;
            CurrentAppInstance = null;
        }

        /// <summary>
        /// Quits the application, saving or discarding open documents according to saveOnQuit.
        /// _application is not cleared here.
        /// </summary>
        private void CloseApplication(bool saveOnQuit = false)
        {
            if (saveOnQuit)
            {
                Log.Trace("Close Application by saving");
                CurrentAppInstance.Quit(idSaveOptions.idYes);
            }
            else
            {
                Log.Trace("Close Application without saving");
                CurrentAppInstance.Quit(idSaveOptions.idNo);
            }
        }

        /// <summary>
        /// Opens the file itself or a copy of it, depending on openCopy. The first call in the
        /// object's life also loads the application.
        /// </summary>
        public Document LoadDocument(string fileName, bool openCopy = false)
        {
            Log.Trace(string.Format("Loading the document '{0}', as copy : '{1}'", fileName, openCopy.ToString()));
            Document document;
            if (openCopy)
            {
                document = CurrentAppInstance.Open(fileName, true, idOpenOptions.idOpenCopy);
            }
            else
            {
                document = CurrentAppInstance.Open(fileName, true, idOpenOptions.idOpenOriginal);
            }
            return document;
        }


        /// <summary>
        /// Has three outcomes: save to fileName, save under the document's own FullName when Saved
        /// is true, or close without saving. A null document is only logged.
        /// </summary>
        public void CloseDocument(Document document, bool saveOnClose = false, string fileName = null)
        {
            Log.Trace(string.Format("Close a document, saving : '{0}' with name : '{1}'", saveOnClose.ToString(), fileName));
            if (document != null)
            {
                if (saveOnClose)
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // The target folder is created first; Directory.CreateDirectory also
                        // creates any missing parent folders.
                        var path = Path.GetDirectoryName(fileName);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        document.Close(idSaveOptions.idYes, fileName, Type.Missing, true);
                    }
                    else
                    {
                        if (document.Saved)
                        {
                            document.Close(idSaveOptions.idYes, document.FullName, Type.Missing, true);
                        }
                        else
                        {
                            document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
                        }
                    }
                }
                else
                {
                    document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
                }
                document = null;
            }
            else
            {
                Log.Trace("Document object is null");
            }
        }
        /// <summary>
        /// Returns the document's current units, ruler origin and zero point so that
        /// RollBackPreferences can restore them. It then sets both axes to millimetres, the ruler
        /// origin to each page and the zero point to 0,0. As a result, every Import value and every
        /// GeometricBounds used by PlacePdf is in millimetres from the page's top-left corner. For
        /// a null document it returns the default struct and changes no document setting.
        /// </summary>
        public PreferencesDocument SetPreferences(Document document)
        {
            // The current level is kept, as at load, only when none was kept before, so
            // RollBackPreferences and Dispose restore the user's own level, not never-interact.
            // It is read before the check, so that a first call loads the application, and keeps
            // its level there, before the check is made.
            idUserInteractionLevels currentLevel = CurrentAppInstance.ScriptPreferences.UserInteractionLevel;
            if (_appUserInteract == idUserInteractionLevels.idNeverInteract)
            {
                _appUserInteract = currentLevel;
            }
            PreferencesDocument preferences = new PreferencesDocument();
            if (document != null)
            {
                preferences.docHorizontalUnits = document.ViewPreferences.HorizontalMeasurementUnits;
                preferences.docVerticalUnits = document.ViewPreferences.VerticalMeasurementUnits;
                preferences.docRulerOrigine = document.ViewPreferences.RulerOrigin;
                preferences.zeroPoint = document.ZeroPoint;

                CurrentAppInstance.ScriptPreferences.UserInteractionLevel = idUserInteractionLevels.idNeverInteract;
                document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idMillimeters;
                document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idMillimeters;
                document.ViewPreferences.RulerOrigin = idRulerOrigin.idPageOrigin;
                document.ZeroPoint = new object[2] { 0, 0 };
            }
            return preferences;
        }
        /// <summary>
        /// Converts the dynamic value to Document at run time and calls the typed overload. A value
        /// that cannot be converted throws.
        /// </summary>
        public void RollBackPreferences(dynamic document, PreferencesDocument preferences)
        {
            RollBackPreferences((Document)document, preferences);
        }
        /// <summary>
        /// The interaction level is restored even when document is null. The preferences argument
        /// should be the struct that SetPreferences returned for the same document.
        /// </summary>
        public void RollBackPreferences(Document document, PreferencesDocument preferences)
        {
            CurrentAppInstance.ScriptPreferences.UserInteractionLevel = _appUserInteract;

            if (document != null)
            {
                document.ViewPreferences.HorizontalMeasurementUnits = preferences.docHorizontalUnits;
                document.ViewPreferences.VerticalMeasurementUnits = preferences.docVerticalUnits;
                document.ViewPreferences.RulerOrigin = preferences.docRulerOrigine;
                document.ZeroPoint = preferences.zeroPoint;
            }
        }
        /// <summary>
        /// Lays PDF pages in pairs across wide pages: page 1 alone, then 2 and 3, then 4 and 5.
        /// NbPage is the number of PDF pages and PageWidth is the width of the whole wide page.
        /// </summary>
        public Document CreateDoublePagesPdf(string pdfFullFileName, bool exitOnError = false)
        {
            Log.Trace(string.Format("CreateDoublePagesPdf '{0}', with parameter: width='{1}', height='{2}', top='{3}', left='{4}'", pdfFullFileName, ImportParameter.PageWidth, ImportParameter.PageHeight, ImportParameter.Top, ImportParameter.Left));

            Document document = null;
            try
            {
                document = CurrentAppInstance.Documents.Add(true);

                // The returned settings of the new document are not kept, so the document stays in
                // millimetres from the page corner for the placements below and after this call.
                SetPreferences(document);

                PDFPlacePreference pdfPref = CurrentAppInstance.PDFPlacePreferences;
                DocumentPreference docPref = document.DocumentPreferences;
                MarginPreference docMarginPref = document.MarginPreferences;

                // Values are passed as strings and read as millimetres. An empty value is left for
                // PlacePdf to take from the first placed PDF page.
                if (!string.IsNullOrEmpty(ImportParameter.PageWidth))
                    docPref.PageWidth = ImportParameter.PageWidth;
                if (!string.IsNullOrEmpty(ImportParameter.PageHeight))
                    docPref.PageHeight = ImportParameter.PageHeight;
                // No facing pages, zero margins and one column, so each page is a single blank
                // area whose top-left corner is the origin PlacePdf moves frames to.
                docPref.FacingPages = false;
                docMarginPref.Top = 0;
                docMarginPref.Left = 0;
                docMarginPref.Bottom = 0;
                docMarginPref.Right = 0;
                docMarginPref.ColumnCount = 1;

                document.DocumentPreferences.StartPageNumber = 1;

                Pages docPages = document.Pages;
                int nbPages = docPages.Count;
                // Each later pair needs one page, plus one for page 1. NbPage 4 gives 3 pages (1,
                // 2-3, 4), NbPage 5 also gives 3 (1, 2-3, 4-5), and NbPage 1 gives 1. A new
                // document's existing pages count toward the total.
                int nbPagesToCreate = (ImportParameter.NbPage / 2) + 1;
                for (; (nbPages < nbPagesToCreate); nbPages++)
                    docPages.Add(idLocationOptions.idUnknown, Missing.Value);

                Page docPage = null;
                for (int i = 1; i <= ImportParameter.NbPage; i++)
                {
                    // Maps the PDF page to its document page: i=1 → 1, i=2 and 3 → 2, i=4 and 5 →
                    // 3.
                    int indexPageAera = (i / 2) + 1;

                    docPage = docPages[indexPageAera];
                    // PDFPlacePreferences belongs to the application, not the document, so the PDF
                    // page and crop box must be set before each Place call inside PlacePdf.
                    pdfPref.PageNumber = i;
                    pdfPref.PDFCrop = (idPDFCrop)ImportParameter.Box;

                    // Even pages are placed at the left edge and odd pages at half the page width.
                    // With PageWidth "420" the odd page moves right by 210. An empty PageWidth,
                    // not known before the first placement, puts page 1 at the left edge.
                    if ((i % 2) == 0 || string.IsNullOrEmpty(ImportParameter.PageWidth))
                        ImportParameter.Left = "0";
                    else
                        ImportParameter.Left = (Convert.ToDouble(ImportParameter.PageWidth) / 2).ToString();

                    // docPref is passed only for the first page, so only that placement can set
                    // the document's page size. Left is always set above, which means the Right
                    // and CenterHorizontally branches of PlacePdf never run for this method.
                    PlacePdf(docPage, pdfFullFileName, ImportParameter, exitOnError, i.Equals(1) ? docPref : null);
                }
            }
            catch (Exception ex)
            {
                // Failures from PlacePdf reach here only when exitOnError is true. The partly
                // built document is not closed and stays open in the application.
                Log.ErrorException(string.Format("Could not import the Pdf '{0}'", pdfFullFileName), ex);
                throw;
            }
            return document;
        }

        /// <summary>
        /// Places one PDF page per document page, starting at PDF page StartPage. With ManagePano
        /// on, a page wider than it is tall takes up two document pages.
        /// </summary>
        public Document ImportFromPdf(string pdfFullFileName, bool exitOnError = false)
        {
            Log.Trace(string.Format("Import '{0}', with parameter: width='{1}', height='{2}', top='{3}', left='{4}'", pdfFullFileName, ImportParameter.PageWidth, ImportParameter.PageHeight, ImportParameter.Top, ImportParameter.Left));

            Document document = null;
            try
            {
                document = CurrentAppInstance.Documents.Add(true);

                SetPreferences(document);

                PDFPlacePreference pdfPref = CurrentAppInstance.PDFPlacePreferences;
                DocumentPreference docPref = document.DocumentPreferences;
                MarginPreference docMarginPref = document.MarginPreferences;

                if (!string.IsNullOrEmpty(ImportParameter.PageWidth))
                    docPref.PageWidth = ImportParameter.PageWidth;
                if (!string.IsNullOrEmpty(ImportParameter.PageHeight))
                    docPref.PageHeight = ImportParameter.PageHeight;
                docPref.FacingPages = false;
                docMarginPref.Top = 0;
                docMarginPref.Left = 0;
                docMarginPref.Bottom = 0;
                docMarginPref.Right = 0;
                docMarginPref.ColumnCount = 1;

                // Numbers the document pages to match the PDF pages: with StartPage 3 and NbPage
                // 2, document pages 3 and 4 hold PDF pages 3 and 4.
                document.DocumentPreferences.StartPageNumber = ImportParameter.StartPage;

                Pages docPages = document.Pages;
                int nbPages = docPages.Count;
                // The document gets at least NbPage pages. If the new document already has more,
                // all of them get a placement, each from the next PDF page.
                int nbPagesToCreate = ImportParameter.NbPage;
                for (; (nbPages < nbPagesToCreate); nbPages++)
                    docPages.Add(idLocationOptions.idUnknown, Missing.Value);

                // Set once here. If PlacePdf falls back to another box, that box stays in both the
                // application preference and ImportParameter.Box for the remaining pages.
                pdfPref.PDFCrop = (idPDFCrop)ImportParameter.Box;
                Page docPage = null;
                for (int i = 1; i <= nbPages; i++)
                {
                    docPage = docPages[i];
                    // StartPage is increased after each page, so this places PDF pages in order.
                    // After the call, ImportParameter.StartPage points one past the last PDF page
                    // placed.
                    pdfPref.PageNumber = ImportParameter.StartPage;
                    // For example, with NbPage 3 and a wide second PDF page: that page goes on
                    // document page 2, a fourth page is added, document page 3 is skipped, and the
                    // third PDF page goes on page 4. Raising nbPages keeps the loop reaching that
                    // extra page.
                    if (PlacePdf(docPage, pdfFullFileName, ImportParameter, exitOnError, i.Equals(1) ? docPref : null))
                    {
                        // case with Panoramic Pdf
                        document.Pages.Add(idLocationOptions.idUnknown, Missing.Value);
                        i++;
                        nbPages++;
                    }
                    ImportParameter.StartPage += 1;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException(string.Format("Could not import the Pdf '{0}'", pdfFullFileName), ex);
                throw;
            }
            return document;
        }

        /// <summary>
        /// Builds one document page per file and places the first PDF page of each file on it. The
        /// page numbering is left as the new document has it.
        /// </summary>
        public Document ImportFromPdf(string[] pdfFullFileName, bool exitOnError = false)
        {
            Log.Trace(string.Format("Import '{0}', with parameter: width='{1}', height='{2}', top='{3}', left='{4}'", string.Join(", ", pdfFullFileName), ImportParameter.PageWidth, ImportParameter.PageHeight, ImportParameter.Top, ImportParameter.Left));

            Document document = null;
            try
            {
                document = CurrentAppInstance.Documents.Add(true);

                SetPreferences(document);

                PDFPlacePreference pdfPref = CurrentAppInstance.PDFPlacePreferences;
                DocumentPreference docPref = document.DocumentPreferences;
                MarginPreference docMarginPref = document.MarginPreferences;

                if (!string.IsNullOrEmpty(ImportParameter.PageWidth))
                    docPref.PageWidth = ImportParameter.PageWidth;
                if (!string.IsNullOrEmpty(ImportParameter.PageHeight))
                    docPref.PageHeight = ImportParameter.PageHeight;
                docPref.FacingPages = false;
                docMarginPref.Top = 0;
                docMarginPref.Left = 0;
                docMarginPref.Bottom = 0;
                docMarginPref.Right = 0;
                docMarginPref.ColumnCount = 1;

                Pages docPages = document.Pages;
                int nbImages = pdfFullFileName.Length;
                int nbPages = docPages.Count;
                for (; (nbPages < nbImages); nbPages++)
                    docPages.Add(idLocationOptions.idUnknown, Missing.Value);

                int startIndex = 1;
                Page docPage = null;
                for (int i = 1; i <= nbPages; i++)
                {
                    docPage = docPages[i];
                    // startIndex is never changed, so PDF page 1 of every file is placed.
                    pdfPref.PageNumber = startIndex;
                    pdfPref.PDFCrop = (idPDFCrop)ImportParameter.Box;

                    // Document pages are numbered from 1 and the array from 0, hence i - 1.
                    PlacePdf(docPage, pdfFullFileName[i - 1], ImportParameter, exitOnError, i.Equals(1) ? docPref : null);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException(string.Format("Could not import the Pdf '{0}'", string.Join(", ", pdfFullFileName)), ex);
                throw;
            }
            return document;
        }

        /// <summary>
        /// Adds a frame to the page, places the PDF in it, scales it, sizes the frame and moves it
        /// into position. It returns true only when ManagePano is on and the placed content is
        /// wider than it is tall. When exitOnError is false a failure is logged, and the result
        /// known so far, usually false, is returned.
        /// </summary>
        private bool PlacePdf(Page page, string pdfFullFileName, Import importParameter, bool exitOnError, DocumentPreference documentPreference = null)
        {
            bool isDoublePages = false;
            try
            {
                // page.Parent.Parent is the page's spread's document. The frame takes that
                // document's first object style.
                Rectangle placeRectangle = page.Rectangles.Add();
                placeRectangle.AppliedObjectStyle = page.Parent.Parent.ObjectStyles.FirstItem();

                dynamic imageInformation = null;

                try
                {
                    // The false argument places the file without showing the import options
                    // dialog.
                    imageInformation = placeRectangle.Place(pdfFullFileName, false);
                }
                catch (Exception ex)
                {
                    Log.WarnException(string.Format("Unable to import the PDF with the box : '{0}', trying with another one", importParameter.Box), ex);
                    // The fallback goes CropPdf → CropTrim → CropBleed → CropMedia, and any other
                    // box jumps straight to CropMedia. The new box is written into
                    // importParameter, so later pages start from it. If Box already is CropMedia
                    // this loop does not run, imageInformation stays null, and the scaling step
                    // below throws into the outer handler.
                    while (importParameter.Box != Boxes.CropMedia)
                    {
                        switch (importParameter.Box)
                        {
                            case Boxes.CropPdf:
                                importParameter.Box = Boxes.CropTrim;
                                break;
                            case Boxes.CropTrim:
                                importParameter.Box = Boxes.CropBleed;
                                break;
                            case Boxes.CropBleed:
                                importParameter.Box = Boxes.CropMedia;
                                break;
                            default:
                                importParameter.Box = Boxes.CropMedia;
                                break;
                        }
                        // This reads the class's ImportParameter, which every caller in this class
                        // also passes in as importParameter, so it is the box chosen just above.
                        CurrentAppInstance.PDFPlacePreferences.PDFCrop = (idPDFCrop)ImportParameter.Box;
                        try
                        {
                            imageInformation = placeRectangle.Place(pdfFullFileName, false);
                            break;
                        }
                        catch (Exception ex2)
                        {
                            Log.WarnException(string.Format("Unable to import the PDF with the box : '{0}', trying with another one", importParameter.Box), ex2);
                            if (importParameter.Box == Boxes.CropMedia)
                            {
                                Log.WarnException(string.Format("Could not import the file '{0}' with any box", pdfFullFileName), ex2);
                                throw;
                            }
                        }
                    }
                }
                // A uniform Scaling other than 1 takes precedence; the per-axis factors are used
                // only when Scaling is 1.
                var scaling = importParameter.Scaling;
                if (!scaling.Equals(1))
                {
                    // The bounds are top, left, bottom, right, and the top-left corner stays
                    // fixed. For example, {0, 0, 297, 210} with Scaling 0.5 becomes {0, 0, 148.5,
                    // 105}.
                    var bounds = imageInformation[1].GeometricBounds;

                    double width = (bounds[3] - bounds[1]) * importParameter.Scaling;
                    bounds[3] = bounds[1] + width;

                    double height = (bounds[2] - bounds[0]) * importParameter.Scaling;
                    bounds[2] = bounds[0] + height;

                    imageInformation[1].GeometricBounds = bounds;
                }
                else
                {
                    var horizontalScale = importParameter.ScalingHorizontally;
                    var verticalScale = importParameter.ScalingVertically;
                    if (!verticalScale.Equals(1) || !horizontalScale.Equals(1))
                    {
                        var bounds = imageInformation[1].GeometricBounds;
                        if (!horizontalScale.Equals(1))
                        {
                            //width factor
                            double width = (bounds[3] - bounds[1]) * importParameter.ScalingHorizontally;
                            bounds[3] = bounds[1] + width;
                        }
                        if (!verticalScale.Equals(1))
                        {
                            //height factor
                            double height = (bounds[2] - bounds[0]) * importParameter.ScalingVertically;
                            bounds[2] = bounds[0] + height;
                        }
                        imageInformation[1].GeometricBounds = bounds;
                    }
                }

                // The size of the placed content after scaling, in millimetres, kept as strings
                // because the Import fields and frame bounds are strings.
                string pageWidth = (imageInformation[1].GeometricBounds[3] - imageInformation[1].GeometricBounds[1]).ToString();
                string pageHeigth = (imageInformation[1].GeometricBounds[2] - imageInformation[1].GeometricBounds[0]).ToString();

                if (importParameter.ManagePano)
                    isDoublePages = Convert.ToDouble(pageWidth) > Convert.ToDouble(pageHeigth);

                // Filled in only when empty, so the first placement decides the page size for all
                // later pages, and for later calls that reuse ImportParameter.
                if (string.IsNullOrEmpty(importParameter.PageWidth))
                {
                    importParameter.PageWidth = pageWidth;

                    if (isDoublePages)
                        importParameter.PageWidth = (Convert.ToDouble(importParameter.PageWidth) / 2).ToString();

                    if (documentPreference != null)
                        documentPreference.PageWidth = importParameter.PageWidth;
                }
                if (string.IsNullOrEmpty(importParameter.PageHeight))
                {
                    importParameter.PageHeight = pageHeigth;

                    if (documentPreference != null)
                        documentPreference.PageHeight = importParameter.PageHeight;
                }

                // The first argument of Move is an absolute destination, so the frame's top-left
                // corner is put at the page origin before it is resized and offset.
                placeRectangle.Move(new double[] { 0, 0 });

                // take care of blocs
                string frameWidth, frameHeight;
                // A BlocWidth is the width of one page, so it is doubled for panoramic content.
                // With no BlocWidth the frame is as wide as the placed content.
                if (!string.IsNullOrEmpty(importParameter.BlocWidth))
                {
                    if (isDoublePages)
                        frameWidth = (Convert.ToDouble(importParameter.BlocWidth) * 2).ToString();
                    else
                        frameWidth = importParameter.BlocWidth;
                }
                else
                    frameWidth = pageWidth;

                // Like BlocWidth, an empty BlocHeight falls back to the placed height.
                frameHeight = string.IsNullOrEmpty(importParameter.BlocHeight) ? pageHeigth : importParameter.BlocHeight;

                // FitToPage overrides any bloc and the placed size, making the frame the page
                // size, or two page widths for panoramic content.
                if (importParameter.FitToPage)
                {
                    //stop using bloc, fit directly to page so get the value from page
                    if (isDoublePages)
                        frameWidth = (Convert.ToDouble(importParameter.PageWidth) * 2).ToString();
                    else
                        frameWidth = importParameter.PageWidth;

                    frameHeight = importParameter.PageHeight;
                }

                // The order is top, left, bottom, right, so the frame spans from the page corner
                // to frameHeight by frameWidth.
                placeRectangle.GeometricBounds = new string[4] { "0", "0", frameHeight, frameWidth };

                // When both flags are set, the content is centred first and then fitted
                // proportionally.
                if (importParameter.CenterToBloc)
                    placeRectangle.Fit(idFitOptions.idCenterContent);

                if (importParameter.FitToBloc)
                    placeRectangle.Fit(idFitOptions.idProportionally);

                // Only one vertical rule applies, checked in this order: Top, then Bottom, then
                // CenterVertically. Top moves the frame down by that many millimetres from the
                // page top.
                if (!string.IsNullOrEmpty(importParameter.Top))
                {
                    object[] offset = new string[2] { "0", importParameter.Top };
                    placeRectangle.Move(By: offset);
                }
                else if (!string.IsNullOrEmpty(importParameter.Bottom))
                {
                    // Moves down by PageHeight, up by the frame height, then by Bottom. With
                    // PageHeight 297, frame 100 and Bottom "-10", the top ends at 297 - 100 - 10 =
                    // 187.
                    object[] offset = new string[2] { "0", importParameter.PageHeight };
                    placeRectangle.Move(By: offset);
                    offset = new string[2] { "0", "-" + frameHeight };
                    placeRectangle.Move(By: offset);

                    offset = new string[2] { "0", importParameter.Bottom };
                    placeRectangle.Move(By: offset);
                }
                else if (!string.IsNullOrEmpty(importParameter.CenterVertically))
                {
                    // Uses the document's numeric page height. With height 297 and a frame 100
                    // high, the top goes to 148.5 - 50 = 98.5, and then CenterVertically is added
                    // as an extra offset.
                    object[] offset = new string[2] { "0", (page.Parent.Parent.DocumentPreferences.PageHeight / 2).ToString() };
                    placeRectangle.Move(By: offset);
                    offset = new string[2] { "0", (-(placeRectangle.GeometricBounds[2] - placeRectangle.GeometricBounds[0]) / 2).ToString() };
                    placeRectangle.Move(By: offset);
                    offset = new string[2] { "0", importParameter.CenterVertically };
                    placeRectangle.Move(By: offset);
                }
                // The horizontal rules work like the vertical ones, checked in this order: Left,
                // then Right, then CenterHorizontally.
                if (!string.IsNullOrEmpty(importParameter.Left))
                {
                    object[] offset = new string[2] { importParameter.Left, "0" };
                    placeRectangle.Move(By: offset);
                }
                else if (!string.IsNullOrEmpty(importParameter.Right))
                {
                    // The target width is two page widths for panoramic content. With PageWidth
                    // "210", panoramic content and a frame 420 wide, the frame ends at 420 - 420 =
                    // 0 plus Right.
                    object[] offset = new string[2] { isDoublePages ? (Convert.ToDouble(importParameter.PageWidth) * 2).ToString() : importParameter.PageWidth, "0" };
                    placeRectangle.Move(By: offset);

                    offset = new string[2] { "-" + frameWidth, "0" };
                    placeRectangle.Move(By: offset);

                    offset = new string[2] { importParameter.Right, "0" };
                    placeRectangle.Move(By: offset);
                }
                else if (!string.IsNullOrEmpty(importParameter.CenterHorizontally))
                {
                    // Panoramic content is centred on a full page width, otherwise on half of it.
                    // With page width 210 and a 105-wide frame, the left edge goes to 105 - 52.5 =
                    // 52.5, plus CenterHorizontally.
                    object[] offset = new string[2] { (isDoublePages ? page.Parent.Parent.DocumentPreferences.PageWidth : page.Parent.Parent.DocumentPreferences.PageWidth / 2).ToString(), "0" };
                    placeRectangle.Move(By: offset);

                    offset = new string[2] { (-(placeRectangle.GeometricBounds[3] - placeRectangle.GeometricBounds[1]) / 2).ToString(), "0" };
                    placeRectangle.Move(By: offset);

                    offset = new string[2] { importParameter.CenterHorizontally, "0" };
                    placeRectangle.Move(By: offset);
                }
            }
            catch (Exception ex)
            {
                // exitOnError chooses between rethrowing, which stops the caller's import, and
                // logging as an error and carrying on with the next page.
                if (exitOnError)
                {
                    Log.WarnException(string.Format("Could not place the file '{0}'", pdfFullFileName), ex);
                    throw;
                }
                else
                {
                    Log.ErrorException(string.Format("Could not place the file '{0}'", pdfFullFileName), ex);
                }
            }
            return isDoublePages;
        }

        /// <summary>
        /// Returns false instead of throwing for a null document, no preset at all, or a failed
        /// export.
        /// </summary>
        public bool ExportToPdf(Document document, string pdfFullFileName, string pdfPressetName = null)
        {
            Log.Trace(string.Format("Exporting the document to PDf '{0}' with the preset '{1}'", pdfFullFileName,
                pdfPressetName));

            try
            {
                if (document == null)
                {
                    Log.Error("Variable document is not a document");
                    return false;
                }

                if (string.IsNullOrEmpty(pdfPressetName))
                {
                    pdfPressetName = PdfPresetName;
                }

                PDFExportPresets pdfEPs = CurrentAppInstance.PDFExportPresets;
                PDFExportPreset pdfExportPreset = null;
                if (pdfEPs.Count > 0)
                {
                    try
                    {
                        // Looking up a preset by a name that is not present throws. This is
                        // caught, and the first preset is used instead.
                        pdfExportPreset = pdfEPs[pdfPressetName];
                    }
                    catch
                    {
                        Log.Info(string.Format("Preset {0} not found", pdfPressetName));
                    }
                }
                if (pdfExportPreset == null)
                {
                    try
                    {
                        // Reached when the named preset is missing or the collection is empty. If
                        // there is no first item, export is abandoned.
                        pdfExportPreset = pdfEPs.FirstItem();
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorException("No preset found", ex);
                        return false;
                    }
                }
                Log.Info(string.Format("Using preset : {0}", pdfExportPreset.Name));

                var path = Path.GetDirectoryName(pdfFullFileName);
                // Creates the folder when missing; it does nothing when the folder exists.
                Directory.CreateDirectory(path);
                document.Export(idExportFormat.idPDFType, pdfFullFileName, false, pdfExportPreset, Missing.Value, true);
                Log.Trace("ExportToPdf - Export done");
            }
            catch (Exception ex)
            {
                Log.ErrorException(
                    string.Format("Unable to export the pdf '{0}' with the preset '{1}'", pdfFullFileName,
                        pdfPressetName), ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes one JPEG per selected document page. The file name gets a "_n" suffix whenever
        /// the document has more than one page.
        /// </summary>
        public bool ExportToJpg(Document document, string jpgFullFileName, Export exportParameter = null)
        {
            if (exportParameter == null)
            {
                // The Export defaults select Range with no PageIndexes, which becomes "1" below,
                // so a call with no parameters exports only the first page.
                exportParameter = new Export();
            }

            Log.Trace(string.Format("Exporting the document to JPG '{0}' with the preset '{1}'", jpgFullFileName,
                exportParameter.ToString()));

            try
            {
                if (document == null)
                {
                    Log.Error("Variable document is not a document");
                    return false;
                }
                string path = Path.GetDirectoryName(jpgFullFileName);

                Directory.CreateDirectory(path);

                string filename = Path.GetFileNameWithoutExtension(jpgFullFileName);
                string extension = Path.GetExtension(jpgFullFileName);

                JPEGExportPreference jpgPreferences = CurrentAppInstance.JPEGExportPreferences;

                // The application-wide JPEG settings are saved here and restored after export, even
                // when the export throws.
                bool jpgExportingSpread = jpgPreferences.ExportingSpread;
                idExportRangeOrAllPages jpgExportRange = jpgPreferences.JPEGExportRange;

                double jpgExportResolution = jpgPreferences.ExportResolution;
                idJPEGOptionsQuality jpgQuality = jpgPreferences.JPEGQuality;
                idJpegColorSpaceEnum jpgColorSpace = jpgPreferences.JpegColorSpace;
                idJPEGOptionsFormat jpgRenderingStyle = jpgPreferences.JPEGRenderingStyle;

                try
                {
                    jpgPreferences.ExportingSpread = exportParameter.ExportSpread;
                    // The export range is forced in both branches, so the PageString set in each
                    // loop pass chooses the single page that each Export call writes.
                    jpgPreferences.JPEGExportRange = idExportRangeOrAllPages.idExportRange;
                    jpgPreferences.ExportResolution = exportParameter.ExportResolution;
                    jpgPreferences.JPEGQuality = (idJPEGOptionsQuality)exportParameter.ExportQuality;
                    jpgPreferences.JpegColorSpace = (idJpegColorSpaceEnum)exportParameter.ExportColor;
                    jpgPreferences.JPEGRenderingStyle = (idJPEGOptionsFormat)exportParameter.ExportFormat;

                    if (exportParameter.ExportRange == Export.ExportRanges.Range)
                    {
                        if (string.IsNullOrEmpty(exportParameter.PageIndexes))
                        {
                            exportParameter.PageIndexes = "1";
                        }

                        HashSet<int> pageIndexes = new HashSet<int>();
                        // Entries are split on ";" and ranges on "-". "1;3-5;8-6" selects pages 1,
                        // 3, 4, 5, 8, 7 and 6; the set drops repeats.
                        string[] splitPageIndexes = exportParameter.PageIndexes.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string indexPage in splitPageIndexes)
                        {
                            if (indexPage.Contains("-"))
                            {
                                string[] splitRangeIndex = indexPage.Split(new[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

                                if (splitRangeIndex.Length > 1)
                                {
                                    int startIdx = 0;
                                    // A failed parse leaves 0, and 0 causes the entry to be
                                    // skipped, so non-numbers and page 0 are never selected.
                                    int.TryParse(splitRangeIndex[0], out startIdx);
                                    int endIdx = 0;
                                    int.TryParse(splitRangeIndex[splitRangeIndex.Length - 1], out endIdx);

                                    if (startIdx != 0 && endIdx != 0)
                                    {
                                        if (startIdx < endIdx)
                                        {
                                            // Counts up or down to the end inclusive. "8-6" adds
                                            // 8, 7, 6, and "2-2" takes the descending branch and
                                            // adds only 2.
                                            do
                                            {
                                                pageIndexes.Add(startIdx);
                                                startIdx++;
                                            } while (startIdx <= endIdx);
                                        }
                                        else
                                        {
                                            do
                                            {
                                                pageIndexes.Add(startIdx);
                                                startIdx--;
                                            } while (startIdx >= endIdx);
                                        }
                                    }

                                }
                                else if (splitRangeIndex.Length == 1)
                                {
                                    int idx = 0;
                                    int.TryParse(splitRangeIndex[0], out idx);
                                    if (idx != 0)
                                    {
                                        pageIndexes.Add(idx);
                                    }
                                }
                            }
                            else
                            {
                                int idx = 0;
                                int.TryParse(indexPage, out idx);
                                if (idx != 0)
                                {
                                    pageIndexes.Add(idx);
                                }
                            }
                        }

                        // Indexes are positions in the document, checked from 1 to Pages.Count, so
                        // any index beyond the count is ignored.
                        var pages = document.Pages;
                        int nbPages = pages.Count;

                        for (int page = 1; page <= nbPages; page++)
                        {
                            // test with range page in Indd, not PdfPage
                            if (pageIndexes.Contains(page))
                            {
                                Page docPage = pages[page];

                                //set the name
                                string nameForOutput = string.Format("{0}{1}", (docPage.AppliedSection.IncludeSectionPrefix != true ? docPage.AppliedSection.SectionPrefix : ""), docPage.Name);
                                jpgPreferences.PageString = nameForOutput;

                                // The suffix is the page's position, not its name. With "out.jpg"
                                // and a three-page document, page 2 becomes "out_2.jpg", even when
                                // only that page is selected.
                                string jpgPageFileName = Path.Combine(path,
                                    string.Format("{0}{1}{2}", filename,
                                        nbPages > 1 ? string.Format("_{0}", page) : string.Empty, extension));
                                document.Export(idExportFormat.idJPG, jpgPageFileName, false, Missing.Value, Missing.Value, true);
                            }
                        }
                    }
                    else
                    {
                        // All: every page is exported, named as in the Range branch.
                        var pages = document.Pages;
                        int nbPages = pages.Count;

                        for (int page = 1; page <= nbPages; page++)
                        {
                            Page docPage = pages[page];

                            //set the name
                            string nameForOutput = string.Format("{0}{1}", (docPage.AppliedSection.IncludeSectionPrefix != true ? docPage.AppliedSection.SectionPrefix : ""), docPage.Name);
                            jpgPreferences.PageString = nameForOutput;

                            string jpgPageFileName = Path.Combine(path,
                                string.Format("{0}{1}{2}", filename, nbPages > 1 ? string.Format("_{0}", page) : string.Empty,
                                    extension));
                            document.Export(idExportFormat.idJPG, jpgPageFileName, false, Missing.Value, Missing.Value, true);
                        }
                    }
                }
                finally
                {
                    // Puts back the application-wide JPEG settings saved above, whether the export
                    // succeeded or threw.
                    jpgPreferences.ExportingSpread = jpgExportingSpread;
                    jpgPreferences.JPEGExportRange = jpgExportRange;
                    jpgPreferences.ExportResolution = jpgExportResolution;
                    jpgPreferences.JPEGQuality = jpgQuality;
                    jpgPreferences.JpegColorSpace = jpgColorSpace;
                    jpgPreferences.JPEGRenderingStyle = jpgRenderingStyle;
                }

                Log.Trace("ExportToJpg - Export done");
            }
            catch (Exception ex)
            {
                Log.ErrorException(
                    string.Format("Unable to export the jpg '{0}' with the preset '{1}'", jpgFullFileName,
                        exportParameter.ToString()), ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each member's value is the matching idPDFCrop value, so the casts between the two types
        /// keep the meaning. PlacePdf's fallback uses the order CropPdf, CropTrim, CropBleed,
        /// CropMedia.
        /// </summary>
        public enum Boxes
        {
            CropPdf = (int)idPDFCrop.idCropPDF,
            CropTrim = (int)idPDFCrop.idCropTrim,
            CropBleed = (int)idPDFCrop.idCropBleed,
            CropMedia = (int)idPDFCrop.idCropMedia,
            CropArt = (int)idPDFCrop.idCropArt,
            CropContentAllLayers = (int)idPDFCrop.idCropContentAllLayers,
            CropContentVisibleLayers = (int)idPDFCrop.idCropContentVisibleLayers,
        }
        /// <summary>
        /// Holds a document's view settings as SetPreferences read them, for RollBackPreferences to
        /// write back.
        /// </summary>
        public struct PreferencesDocument
        {
            public idMeasurementUnits docHorizontalUnits;
            public idMeasurementUnits docVerticalUnits;
            public idRulerOrigin docRulerOrigine;
            public object zeroPoint;
        }
        /// <summary>
        /// Placement input for the import methods. Sizes and offsets are strings in millimetres,
        /// and an empty or null value means "not set". PageWidth and PageHeight describe one page,
        /// and Bloc sizes describe the frame.
        /// </summary>
        public class Import
        {
            public string PageWidth { get; set; }
            public string PageHeight { get; set; }
            public string BlocWidth { get; set; }
            public string BlocHeight { get; set; }
            public string Top { get; set; }
            public string Left { get; set; }
            public string Bottom { get; set; }
            public string Right { get; set; }
            public string CenterHorizontally { get; set; }
            public string CenterVertically { get; set; }
            public int NbPage { get; set; }
            public int StartPage { get; set; }
            public Boxes Box { get; set; }
            public double Scaling { get; set; }
            public double ScalingHorizontally { get; set; }
            public double ScalingVertically { get; set; }
            public bool FitToPage { get; set; }
            public bool FitToBloc { get; set; }
            public bool CenterToBloc { get; set; }
            public bool ManagePano { get; set; }
            /// <summary>
            /// The scaling factors of 1 mean "leave the size as placed", and CropPdf starts the box
            /// fallback at its first step.
            /// </summary>
            public Import()
            {
                NbPage = 1;
                StartPage = 1;
                Box = Boxes.CropPdf;
                Scaling = 1;
                ScalingHorizontally = 1;
                ScalingVertically = 1;
            }
        }
        /// <summary>
        /// JPEG settings for ExportToJpg. The enum values are the library's own option values, so
        /// they can be cast directly.
        /// </summary>
        public class Export
        {
            public bool ExportSpread { get; set; }
            public ExportRanges ExportRange { get; set; }
            public string PageIndexes { get; set; }
            public double ExportResolution { get; set; }
            public ExportQualities ExportQuality { get; set; }
            public ExportColors ExportColor { get; set; }
            public ExportFormats ExportFormat { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public enum ExportRanges
            {
                All = (int)idExportRangeOrAllPages.idExportAll,
                Range = (int)idExportRangeOrAllPages.idExportRange
            }
            public enum ExportQualities
            {
                Low = (int)idJPEGOptionsQuality.idLow,
                Medium = (int)idJPEGOptionsQuality.idMedium,
                High = (int)idJPEGOptionsQuality.idHigh,
                Maximum = (int)idJPEGOptionsQuality.idMaximum
            }
            public enum ExportColors
            {
                RGB = (int)idJpegColorSpaceEnum.idRGB,
                Gray = (int)idJpegColorSpaceEnum.idGray,
                CMYK = (int)idJpegColorSpaceEnum.idCMYK
            }
            public enum ExportFormats
            {

                Baseline = (int)idJPEGOptionsFormat.idBaselineEncoding,
                Progressive = (int)idJPEGOptionsFormat.idProgressiveEncoding
            }
            /// <summary>
            /// Declared without override, so it is used only when called through an Export-typed
            /// reference, as both log calls in ExportToJpg do.
            /// </summary>
            public string ToString()
            {
                return string.Format("Spread: {0}; Range: {1}; PageName: {2}; Resolution: {3}; Quality: {4}; Color: {5}; Format: {6}", ExportSpread, ExportRange, PageIndexes, ExportResolution, ExportQuality, ExportColor, ExportFormat);
            }
            /// <summary>
            /// The default is Range with no PageIndexes, which ExportToJpg turns into page 1 only,
            /// at 96 resolution, high quality, RGB and progressive encoding.
            /// </summary>
            public Export()
            {
                ExportSpread = false;
                ExportRange = ExportRanges.Range;
                ExportResolution = 96;
                ExportQuality = ExportQualities.High;
                ExportColor = ExportColors.RGB;
                ExportFormat = ExportFormats.Progressive;
                Width = 0;
                Height = 0;
            }
        }
    }
}
