/*
 * Declares the COM surface through which managed code drives the application's scripting model,
 * together with the integer constants its members take. Every interface is an IDispatch interface.
 * Where a member carries a DispId, that number alone selects the member on the application's side,
 * whatever the C# member is called. Object parameters cross as VARIANTs, strings as BSTRs and
 * child objects as interface pointers. Navigation runs from Application to Documents and Document,
 * then to Pages, Page, Rectangles and Rectangle. Preference objects hang off the application or a
 * document, and Document.Export or Rectangle.Place act on what has been built.
 */
namespace InDesign
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Values for Document.Export's Format. Format is a VARIANT, so a boxed enum crosses as its
    /// plain int, and the application matches it by number alone. Any edited value therefore
    /// selects a different format or none.
    /// </summary>
    public enum idExportFormat : int
    {
        
        idTaggedText = 1416066168,
        
        idPDFType = 1952403524,
        
        idEPSType = 1952400720,
        
        idRTF = 1381254688,
        
        idTextType = 1952412773,
        
        idXML = 1481460768,
        
        idJPG = 1246775072,
        
        idInteractivePDF = 1952409936,
        
        idPackagedXFL = 1702389356,
        
        idSWF = 1702066022,
        
        idInDesignSnippet = 1936617588,
        
        idInDesignMarkup = 1768189292,
        
        idInCopyMarkup = 1768123756,
        
        idPNGFormat = 1699761735,
    }

    
    /// <summary>
    /// Taken by JPEGExportPreference.JPEGExportRange, which works with PageString to decide which
    /// pages a JPEG export covers.
    /// </summary>
    public enum idExportRangeOrAllPages : int
    {
        
        idExportRange = 1785742674,
        
        idExportAll = 1785742657,
    }
    
    /// <summary>
    /// Argument to Rectangle.Fit. Fit takes a single value per call and these are plain codes, not
    /// bit flags that could be OR-ed together. Combining fitting actions therefore means calling
    /// Fit once for each.
    /// </summary>
    public enum idFitOptions : int
    {

        idContentToFrame = 1668575078,
        
        idCenterContent = 1667591779,
        
        idProportionally = 1668247152,
        
        idFrameToContent = 1718906723,
        
        idFillProportionally = 1718185072,
        
        idApplyFrameFittingOptions = 1634100847,
    }
    
    /// <summary>
    /// Held by JPEGExportPreference.JPEGRenderingStyle, a property whose name differs from this
    /// enum's.
    /// </summary>
    public enum idJPEGOptionsFormat : int
    {
        
        idBaselineEncoding = 1785751394,
        
        idProgressiveEncoding = 1785751408,
    }
    
    /// <summary>
    /// Type of JPEGExportPreference.JPEGQuality. The numbers have no quality order: idHigh
    /// (1701726313) is smaller than idLow (1701727351). Comparing values with &lt; or &gt; says
    /// nothing about quality.
    /// </summary>
    public enum idJPEGOptionsQuality : int
    {
        
        idLow = 1701727351,
        
        idMedium = 1701727588,
        
        idHigh = 1701726313,
        
        idMaximum = 1701727608,
    }
    
    /// <summary>
    /// Type of JPEGExportPreference.JpegColorSpace. Values are matched by number only.
    /// </summary>
    public enum idJpegColorSpaceEnum : int
    {
        
        idRGB = 1666336578,
        
        idCMYK = 1129142603,
        
        idGray = 1766290041,
    }
    
    /// <summary>
    /// Position taken by Pages.Add and Rectangles.Add. Rectangles.Add falls back to idUnknown when
    /// its At argument is left out, while Pages.Add requires one.
    /// </summary>
    public enum idLocationOptions : int
    {
        
        idBefore = 1650812527,
        
        idAfter = 1634104421,
        
        idAtEnd = 1701733408,
        
        idAtBeginning = 1650945639,
        
        idUnknown = 1433299822,
    }
    
    /// <summary>
    /// Type of ViewPreference's horizontal and vertical unit properties. Some members here are
    /// named by one or two letters and are used as they stand.
    /// </summary>
    public enum idMeasurementUnits : int
    {
        
        idPoints = 2054188905,
        
        idPicas = 2054187363,
        
        idInches = 2053729891,
        
        idInchesDecimal = 2053729892,
        
        idMillimeters = 2053991795,
        
        idCentimeters = 2053336435,
        
        idCiceros = 2053335395,
        
        idCustom = 1131639917,
        
        idAgates = 2051106676,
        
        idU = 2051691808,
        
        idBai = 2051170665,
        
        idMils = 2051893612,
        
        idPixels = 2054187384,
        
        idQ = 2054255973,
        
        idHa = 1516790048,
        
        idAmericanPoints = 1514238068,
    }
    
    /// <summary>
    /// Open's OpenOption. When the caller omits it, the C# compiler inserts idDefault at the call
    /// site.
    /// </summary>
    public enum idOpenOptions : int
    {

        idDefault = 1147563124,
        
        idOpenOriginal = 1332760434,
        
        idOpenCopy = 1332757360,
    }
    
    /// <summary>
    /// Type of PDFPlacePreference.PDFCrop.
    /// </summary>
    public enum idPDFCrop : int
    {
        
        idCropArt = 1131573313,
        
        idCropPDF = 1131573328,
        
        idCropTrim = 1131573332,
        
        idCropBleed = 1131573314,
        
        idCropMedia = 1131573325,
        
        idCropContentVisibleLayers = 1131566703,
        
        idCropContentAllLayers = 1131561324,
    }
    
    /// <summary>
    /// Type of ViewPreference.RulerOrigin.
    /// </summary>
    public enum idRulerOrigin : int
    {
        
        idSpreadOrigin = 1380143983,
        
        idPageOrigin = 1380143215,
        
        idSpineOrigin = 1380143984,
    }

    /// <summary>
    /// Save choice for _Application.Quit and Document.Close. Both default to idAsk, and the
    /// compiler writes that default into each call that omits the argument.
    /// </summary>
    public enum idSaveOptions : int
    {
        
        idNo = 1852776480,
        
        idAsk = 1634954016,
        
        idYes = 2036691744,
    }

    /// <summary>
    /// Type of ScriptPreference.UserInteractionLevel.
    /// </summary>
    public enum idUserInteractionLevels : int
    {
        
        idNeverInteract = 1699640946,
        
        idInteractWithAll = 1699311169,
        
        idInteractWithAlerts = 1699311170,
    }

    /// <summary>
    /// Reached through Page.AppliedSection. Each property here uses a single DispId for both get
    /// and set. IDispatch::Invoke tells the two apart by its property-get and property-put flags.
    /// </summary>
    [ComImport()]
    [Guid("EE96406F-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    public interface Section
    {

        [DispId(1399738488)]
        bool IncludeSectionPrefix
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// SectionPrefix is a BSTR in both directions. Assigning a null string sends a null BSTR.
        /// </summary>
        [DispId(1936746104)]
        string SectionPrefix
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Reached through Document.ViewPreferences. It holds the units and ruler origin of one
    /// document rather than of the application.
    /// </summary>
    [ComImport()]
    [Guid("EE964077-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ViewPreference
    {

        /// <summary>
        /// Horizontal and vertical units are separate properties. Setting only one leaves the other
        /// axis in whatever units it had before.
        /// </summary>
        [DispId(1752526452)]
        idMeasurementUnits HorizontalMeasurementUnits
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        [DispId(1987407476)]
        idMeasurementUnits VerticalMeasurementUnits
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        [DispId(1380152432)]
        idRulerOrigin RulerOrigin
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }

    /// <summary>
    /// Root of the object model, used through the Application interface derived from it. All of its
    /// properties are read-only getters that return child objects as interface pointers.
    /// </summary>
    [ComImport()]
    [Guid("ABD4CBB2-0CFE-11D1-801D-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    public interface _Application
    {

        /// <summary>
        /// From is a VARIANT, so a path string crosses as a BSTR inside it. The result is typed
        /// dynamic because the returned VARIANT's object type is not fixed by the signature, and
        /// members used on it bind at run time. ShowingWindow defaults to true and OpenOption to
        /// idDefault.
        /// </summary>
        [DispId(1868853091)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        dynamic Open([In()] [MarshalAs(UnmanagedType.Struct)] object From, [In()] bool ShowingWindow = true, [In()] idOpenOptions OpenOption = idOpenOptions.idDefault);

        [DispId(1903520116)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Quit([In()] idSaveOptions Saving = idSaveOptions.idAsk);

        /// <summary>
        /// These preference objects belong to the application rather than to a document. A value
        /// set on them stays in the application for the calls that follow, not for one document
        /// alone.
        /// </summary>
        [DispId(1886023760)]
        JPEGExportPreference JPEGExportPreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispId(1884513138)]
        ScriptPreference ScriptPreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispId(1145465190)]
        PDFPlacePreference PDFPlacePreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Preset collection. A preset can be fetched by name through its indexer, or without a
        /// name through FirstItem.
        /// </summary>
        [DispId(1346794355)]
        PDFExportPresets PDFExportPresets
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Entry point for creating documents through Documents.Add.
        /// </summary>
        [DispId(1685021555)]
        Documents Documents
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// The application's coclass interface; the library holds the application through it.
    /// </summary>
    [ComImport()]
    [Guid("ABD4CBB2-0CFE-11D1-801D-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application : _Application
    {
    }

    /// <summary>
    /// Reached through _Application.ScriptPreferences.
    /// </summary>
    [ComImport()]
    [Guid("3C5D982B-F5F2-40D7-AC27-991D1A532E04")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ScriptPreference
    {

        [DispId(1430864227)]
        idUserInteractionLevels UserInteractionLevel
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }

    [ComImport()]
    [Guid("1A5E8DB5-3443-11D1-803C-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Documents
    {

        /// <summary>
        /// ShowingWindow is filled with true through DefaultParameterValue when omitted.
        /// DocumentPreset and WithProperties are Optional objects, so C# passes Type.Missing for
        /// them. That marshals as a VARIANT telling the application the argument was not supplied.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Document Add([In()] [Optional] [DefaultParameterValue(true)] bool ShowingWindow, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object DocumentPreset, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object WithProperties);
    }

    [ComImport()]
    [Guid("1A5E8DB4-3443-11D1-803C-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Document
    {

        /// <summary>
        /// Document properties are reached through child preference objects. Sizes are written to
        /// DocumentPreferences and margins to MarginPreferences, in the units held by
        /// ViewPreferences.
        /// </summary>
        [DispId(1987539056)]
        ViewPreference ViewPreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Typed object, so the getter returns whatever boxed VARIANT content the application gives
        /// back, and the setter accepts anything that marshals to a VARIANT.
        /// </summary>
        [DispId(2053468783)]
        object ZeroPoint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(1684238448)]
        DocumentPreference DocumentPreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1768779888)]
        MarginPreference MarginPreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1885431667)]
        Pages Pages
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Saving defaults to idAsk and ForceSave to false. SavingIn and VersionComments, when
        /// omitted, are sent as missing VARIANTs rather than as nulls.
        /// </summary>
        [DispId(1668050803)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Close([In()] [Optional] [DefaultParameterValue(idSaveOptions.idAsk)] idSaveOptions Saving, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object SavingIn, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object VersionComments, [In()] [Optional] [DefaultParameterValue(false)] bool ForceSave);

        /// <summary>
        /// Read-only, so this only reports the save state; it cannot change it.
        /// </summary>
        [DispId(1769174628)]
        bool Saved
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Read-only BSTR holding the document's full name as the application reports it.
        /// </summary>
        [DispId(1718509933)]
        string FullName
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Format is a VARIANT, so an idExportFormat value crosses as its integer, while To is a
        /// plain BSTR. ShowingOptions and ForceSave default to false. Using and VersionComments go
        /// as missing arguments when omitted.
        /// </summary>
        [DispId(1702391924)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Export([In()] [MarshalAs(UnmanagedType.Struct)] object Format, [In()] [MarshalAs(UnmanagedType.BStr)] string To, [In()] [Optional] [DefaultParameterValue(false)] bool ShowingOptions, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object Using, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object VersionComments, [In()] [Optional] [DefaultParameterValue(false)] bool ForceSave);
    }

    /// <summary>
    /// Units are numbers in the current measurement units, or strings that the application
    /// reads in those units.
    /// </summary>
    [ComImport()]
    [Guid("EE964063-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DocumentPreference
    {

        /// <summary>
        /// Page width and height are typed object so that a number or a string can be passed,
        /// following the unit note above. The getter returns a boxed value whose runtime type the
        /// signature does not fix.
        /// </summary>
        [DispId(1886872692)]
        object PageWidth
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(1885890420)]
        object PageHeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// FacingPages and StartPageNumber are plain bool and int, marshalled without a VARIANT.
        /// </summary>
        [DispId(1886417764)]
        bool FacingPages
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        [DispId(1936748143)]
        int StartPageNumber
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }

    [ComImport()]
    [Guid("EE964073-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MarginPreference
    {

        /// <summary>
        /// All four margins are VARIANT-typed like the page sizes, so they take numbers or strings
        /// in the same current units.
        /// </summary>
        [DispId(1835102836)]
        object Top
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(1835102828)]
        object Left
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(1835102818)]
        object Bottom
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(1835102834)]
        object Right
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// ColumnCount is a plain int, unlike the margin values around it.
        /// </summary>
        [DispId(1668246627)]
        int ColumnCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }

    [ComImport()]
    [Guid("49173ED7-8B86-11D1-8065-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Pages
    {

        /// <summary>
        /// Together with the 1-based indexer, Count bounds the valid indexes at 1 through Count.
        /// With 3 pages, this[3] is the last page and this[0] lies outside the collection.
        /// </summary>
        [DispId(1668183141)]
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Unlike Rectangles.Add, At has no default here and must be supplied. Reference and
        /// WithProperties are sent as missing VARIANTs when omitted.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Page Add([In()] idLocationOptions At, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object Reference, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object WithProperties);

        /// <summary>
        /// The index is 1-based, as in the application's scripting collections.
        /// </summary>
        [DispId(0)]
        Page this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            // DispId 0 makes this indexer the default member. Index is a VARIANT, so a C# int
            // crosses as a VARIANT integer and a string as a BSTR.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport()]
    [Guid("49173ED6-8B86-11D1-8065-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Page
    {

        /// <summary>
        /// Collection through which new frames are added to this page.
        /// </summary>
        [DispId(1919247219)]
        Rectangles Rectangles
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// A spread or a master spread, whose own Parent is the document.
        /// </summary>
        [DispId(1885434469)]
        dynamic Parent
        {
            // Typed dynamic, so members of the spread are bound at run time; for example,
            // Parent.Parent reaches the document.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Returns the Section object whose prefix settings apply to this page.
        /// </summary>
        [DispId(1399734628)]
        Section AppliedSection
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1886282093)]
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    [ComImport()]
    [Guid("7761757B-D3DE-11D1-AAA6-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Rectangles
    {

        /// <summary>
        /// Layer, Reference and WithProperties are sent as missing VARIANTs when left out, and At
        /// falls back to idUnknown.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Rectangle Add([In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object Layer, [In()] [Optional] [DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object Reference, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object WithProperties);
    }

    /// <summary>
    /// GeometricBounds is ordered top, left, bottom, right, in the document's current units.
    /// </summary>
    [ComImport()]
    [Guid("7761757A-D3DE-11D1-AAA6-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Rectangle
    {

        /// <summary>
        /// Typed object, so an object style can be assigned as any value that marshals to a
        /// VARIANT.
        /// </summary>
        [DispId(1634689651)]
        object AppliedObjectStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Returns the placed items as a 1-based array.
        /// </summary>
        [DispId(1886151011)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Place([In()] [MarshalAs(UnmanagedType.Struct)] object FileName, [In()] [Optional] [DefaultParameterValue(false)] bool ShowingOptions, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object WithProperties);

        /// <summary>
        /// To and By are both optional, so a call normally gives one of them. Each omitted argument
        /// is sent as missing.
        /// </summary>
        [DispId(1836021349)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Move([In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object To, [In()] [Optional] [MarshalAs(UnmanagedType.Struct)] object By);

        /// <summary>
        /// Typed dynamic so the returned array can be indexed directly. A set takes any object that
        /// marshals to a VARIANT, for example new object[] { 0, 0, 100, 50 }. Read in the stated
        /// order, that is top 0, left 0, bottom 100 and right 50: a frame 100 units tall and 50
        /// wide.
        /// </summary>
        [DispId(1734504036)]
        dynamic GeometricBounds
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Applies one idFitOptions action per call.
        /// </summary>
        [DispId(1718187107)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Fit([In()] idFitOptions Given);
    }

    /// <summary>
    /// Reached through _Application.PDFPlacePreferences, so its values are held by the application
    /// rather than by a single rectangle or document.
    /// </summary>
    [ComImport()]
    [Guid("A373654B-4F5C-11D2-AB07-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFPlacePreference
    {

        /// <summary>
        /// Plain int, marshalled without a VARIANT.
        /// </summary>
        [DispId(1348955746)]
        int PageNumber
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        [DispId(1145463666)]
        idPDFCrop PDFCrop
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }

    [ComImport()]
    [Guid("A373654A-4F5C-11D2-AB07-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFExportPresets
    {

        [DispId(1668183141)]
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// A name that the application does not hold throws.
        /// </summary>
        [DispId(0)]
        PDFExportPreset this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns a preset without needing any name or index.
        /// </summary>
        [DispId(1718186611)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PDFExportPreset FirstItem();
    }

    [ComImport()]
    [Guid("A3736549-4F5C-11D2-AB07-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFExportPreset
    {

        /// <summary>
        /// A name read here can be passed back to the PDFExportPresets indexer to fetch the same
        /// preset.
        /// </summary>
        [DispId(1886282093)]
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// Application-wide JPEG export settings.
    /// </summary>
    // The GUID is generated here and the members have no DispIds: both are to be read off the application's type library.
    [ComImport()]
    [Guid("7B580481-0EC5-4D92-8AAD-323977BB0FB5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface JPEGExportPreference
    {

        /// <summary>
        /// ExportingSpread is a plain bool; the other settings below are enum-typed, apart from
        /// ExportResolution.
        /// </summary>
        bool ExportingSpread
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        idExportRangeOrAllPages JPEGExportRange
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        /// <summary>
        /// ExportResolution is a double, so fractional values cross unchanged rather than being
        /// truncated to an integer.
        /// </summary>
        double ExportResolution
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        idJPEGOptionsQuality JPEGQuality
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        idJpegColorSpaceEnum JpegColorSpace
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        idJPEGOptionsFormat JPEGRenderingStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        /// <summary>
        /// The page names to export, read only when JPEGExportRange is idExportRange.
        /// </summary>
        string PageString
        {
            // PageString crosses as a BSTR in both directions.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
