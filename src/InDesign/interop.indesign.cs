namespace InDesign
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Numeric values must match the application's own enumeration constants exactly; they are
    /// passed across COM as plain ints, so a wrong value is sent without any compile-time or
    /// marshalling error.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idExportFormat")]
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
    /// Chooses whether an export honours a page-range string or writes every page; the range is
    /// only read when idExportRange is selected.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idExportRangeOrAllPages")]
    public enum idExportRangeOrAllPages : int
    {
        
        idExportRange = 1785742674,
        
        idExportAll = 1785742657,
    }
    
    /// <summary>
    /// Values go to the application's fit method; the choice decides whether a placed PDF page is
    /// scaled, cropped by its frame, or the frame is resized around it.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idFitOptions")]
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
    /// Selects how exported JPEG data is encoded; this is separate from quality, which is set
    /// through idJPEGOptionsQuality.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idJPEGOptionsFormat")]
    public enum idJPEGOptionsFormat : int
    {
        
        idBaselineEncoding = 1785751394,
        
        idProgressiveEncoding = 1785751408,
    }
    
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idJPEGOptionsQuality")]
    public enum idJPEGOptionsQuality : int
    {
        
        idLow = 1701727351,
        
        idMedium = 1701727588,
        
        idHigh = 1701726313,
        
        idMaximum = 1701727608,
    }
    
    /// <summary>
    /// Colour space for JPEG export.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idJpegColorSpaceEnum")]
    public enum idJpegColorSpaceEnum : int
    {
        
        idRGB = 1666336578,
        
        idCMYK = 1129142603,
        
        idGray = 1766290041,
    }
    
    /// <summary>
    /// Used where the application inserts an object relative to another, such as adding pages;
    /// idUnknown is returned rather than passed.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idLocationOptions")]
    public enum idLocationOptions : int
    {
        
        idBefore = 1650812527,
        
        idAfter = 1634104421,
        
        idAtEnd = 1701733408,
        
        idAtBeginning = 1650945639,
        
        idUnknown = 1433299822,
    }
    
    /// <summary>
    /// Applied per axis through ViewPreference, so horizontal and vertical units can differ unless
    /// both are set.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idMeasurementUnits")]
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
    /// Passed as the third argument of _Application.Open; idDefault leaves the choice between
    /// original and copy to the application.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idOpenOptions")]
    public enum idOpenOptions : int
    {

        idDefault = 1147563124,
        
        idOpenOriginal = 1332760434,
        
        idOpenCopy = 1332757360,
    }
    
    /// <summary>
    /// Read by the application's PDF place preferences to decide which box of a placed PDF page
    /// becomes its bounds.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idPDFCrop")]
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
    /// Sets where ruler zero lies, which changes the coordinates that later geometry values are
    /// measured from.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idRulerOrigin")]
    public enum idRulerOrigin : int
    {
        
        idSpreadOrigin = 1380143983,
        
        idPageOrigin = 1380143215,
        
        idSpineOrigin = 1380143984,
    }

    /// <summary>
    /// Argument to _Application.Quit; the default idAsk can raise a dialog, which blocks an
    /// unattended run.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idSaveOptions")]
    public enum idSaveOptions : int
    {
        
        idNo = 1852776480,
        
        idAsk = 1634954016,
        
        idYes = 2036691744,
    }

    /// <summary>
    /// idNeverInteract suppresses dialogs so automation does not stall waiting for a user.
    /// </summary>
    [TypeIdentifierAttribute("0eae2841-eabd-4550-bc0b-2c5097031493", "InDesign.idUserInteractionLevels")]
    public enum idUserInteractionLevels : int
    {
        
        idNeverInteract = 1699640946,
        
        idInteractWithAll = 1699311169,
        
        idInteractWithAlerts = 1699311170,
    }

    /// <summary>
    /// Late-bound IDispatch view of the application's section object; member calls resolve through
    /// the DispId values, so they must match the application's type library.
    /// </summary>
    [ComImport()]
    [Guid("EE96406F-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifierAttribute()]
    [DefaultMemberAttribute("Name")]
    public interface Section
    {

        /// <summary>
        /// The prefix is only shown in page numbers while this is true.
        /// </summary>
        [DispId(1399738488)]
        bool IncludeSectionPrefix
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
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
    /// Document view settings; set units and ruler origin before writing any coordinates, because
    /// values are read in the current units.
    /// </summary>
    [ComImport()]
    [Guid("EE964077-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifierAttribute()]
    public interface ViewPreference
    {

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
    /// Entry point to the application's automation model; every other interface here is reached
    /// through it.
    /// </summary>
    [ComImport()]
    [Guid("ABD4CBB2-0CFE-11D1-801D-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    [TypeIdentifierAttribute()]
    public interface _Application
    {

        /// <summary>
        /// Returns a late-bound object; the caller must cast it to the expected document type.
        /// ShowingWindow defaults to true, so pass false for background work.
        /// </summary>
        [DispId(1868853091)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Open([In()] [MarshalAs(UnmanagedType.Struct)] object From, [In()] bool ShowingWindow = true, [In()] idOpenOptions OpenOption = idOpenOptions.idDefault);

        /// <summary>
        /// Pass an explicit save option; relying on the idAsk default can leave the process waiting
        /// on a prompt.
        /// </summary>
        [DispId(1903520116)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Quit([In()] idSaveOptions Saving = idSaveOptions.idAsk);

        [DispId(1886023760)]
        JPEGExportPreference JPEGExportPreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Holds the user interaction level; set it before opening documents so load warnings do
        /// not open dialogs.
        /// </summary>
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
        
        [DispId(1346794355)]
        PDFExportPresets PDFExportPresets
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1685021555)]
        Documents Documents
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
