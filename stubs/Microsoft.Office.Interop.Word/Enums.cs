// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): enumerations with Word's own numbers.
namespace Microsoft.Office.Interop.Word
{
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1, wdAutoFitWindow = 2 }
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4, wdBorderHorizontal = -5, wdBorderVertical = -6, wdBorderDiagonalDown = -7, wdBorderDiagonalUp = -8 }
    public enum WdBuiltinStyle
    {
        wdStyleNormal = -1, wdStyleHeading1 = -2, wdStyleHeading2 = -3, wdStyleHeading3 = -4, wdStyleHeading4 = -5, wdStyleHeading5 = -6,
        wdStyleHeading6 = -7, wdStyleHeading7 = -8, wdStyleHeading8 = -9, wdStyleHeading9 = -10, wdStyleHeader = -32, wdStyleFooter = -33,
        wdStyleTitle = -63, wdStyleDefaultParagraphFont = -66, wdStyleHyperlink = -86, wdStyleNormalTable = -106, wdStyleTableLightGrid = -160, wdStyleListParagraph = -180
    }
    public enum WdCellVerticalAlignment { wdCellAlignVerticalTop = 0, wdCellAlignVerticalCenter = 1, wdCellAlignVerticalBottom = 3 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdColor
    {
        wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorDarkRed = 128, wdColorRed = 255, wdColorOrange = 26367, wdColorGreen = 32768,
        wdColorDarkYellow = 32896, wdColorBrightGreen = 65280, wdColorYellow = 65535, wdColorDarkBlue = 8388608, wdColorViolet = 8388736,
        wdColorTeal = 8421376, wdColorGray50 = 8421504, wdColorGray25 = 12632256, wdColorBlue = 16711680, wdColorPink = 16711935,
        wdColorTurquoise = 16776960, wdColorWhite = 16777215
    }
    public enum WdColorIndex
    {
        wdByAuthor = -1, wdAuto = 0, wdNoHighlight = 0, wdBlack = 1, wdBlue = 2, wdTurquoise = 3, wdBrightGreen = 4, wdPink = 5, wdRed = 6, wdYellow = 7,
        wdWhite = 8, wdDarkBlue = 9, wdTeal = 10, wdGreen = 11, wdViolet = 12, wdDarkRed = 13, wdDarkYellow = 14, wdGray50 = 15, wdGray25 = 16
    }
    public enum WdConditionCode
    {
        wdFirstRow = 0, wdLastRow = 1, wdOddRowBanding = 2, wdEvenRowBanding = 3, wdFirstColumn = 4, wdLastColumn = 5, wdOddColumnBanding = 6,
        wdEvenColumnBanding = 7, wdNECell = 8, wdNWCell = 9, wdSECell = 10, wdSWCell = 11
    }
    public enum WdConstants { wdAutoPosition = 0, wdFirst = 1, wdToggle = 9999998, wdUndefined = 9999999, wdForward = 1073741823, wdBackward = -1073741823 }
    public enum WdContentControlDateStorageFormat { wdContentControlDateStorageText = 0, wdContentControlDateStorageDate = 1, wdContentControlDateStorageDateTime = 2 }
    public enum WdContentControlType
    {
        wdContentControlRichText = 0, wdContentControlText = 1, wdContentControlPicture = 2, wdContentControlComboBox = 3, wdContentControlDropdownList = 4,
        wdContentControlBuildingBlockGallery = 5, wdContentControlDate = 6, wdContentControlGroup = 7, wdContentControlCheckBox = 8, wdContentControlRepeatingSection = 9
    }
    public enum WdDefaultFilePath
    {
        wdDocumentsPath = 0, wdPicturesPath = 1, wdUserTemplatesPath = 2, wdWorkgroupTemplatesPath = 3, wdUserOptionsPath = 4, wdAutoRecoverPath = 5,
        wdToolsPath = 6, wdTutorialPath = 7, wdStartupPath = 8, wdProgramPath = 9, wdGraphicsFiltersPath = 10, wdTextConvertersPath = 11,
        wdProofingToolsPath = 12, wdTempFilePath = 13, wdCurrentFolderPath = 14, wdStyleGalleryPath = 15, wdBorderArtPath = 19
    }
    public enum WdDocumentKind { wdDocumentNotSpecified = 0, wdDocumentLetter = 1, wdDocumentEmail = 2 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0, wdExportCreateHeadingBookmarks = 1, wdExportCreateWordBookmarks = 2 }
    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }
    public enum WdExportItem { wdExportDocumentContent = 0, wdExportDocumentWithMarkup = 7 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }
    public enum WdExportRange { wdExportAllDocument = 0, wdExportSelection = 1, wdExportCurrentPage = 2, wdExportFromTo = 3 }
    public enum WdFieldShading { wdFieldShadingNever = 0, wdFieldShadingAlways = 1, wdFieldShadingWhenSelected = 2 }
    /// <summary>
    /// Only some of Word's field types are listed here; Word's WdFieldType has many more, and a
    /// number with no member here still casts to this enum but prints as a bare number.
    /// </summary>
    public enum WdFieldType
    {
        wdFieldEmpty = -1, wdFieldRef = 3, wdFieldSet = 6, wdFieldIf = 7, wdFieldStyleRef = 10, wdFieldSequence = 12, wdFieldTOC = 13, wdFieldTitle = 15,
        wdFieldSubject = 16, wdFieldAuthor = 17, wdFieldCreateDate = 21, wdFieldSaveDate = 22, wdFieldPrintDate = 23, wdFieldNumPages = 26, wdFieldFileName = 29,
        wdFieldTemplate = 30, wdFieldDate = 31, wdFieldTime = 32, wdFieldPage = 33, wdFieldExpression = 34, wdFieldQuote = 35, wdFieldPageRef = 37,
        wdFieldFillIn = 39, wdFieldGoToButton = 50, wdFieldMacroButton = 51, wdFieldSymbol = 57, wdFieldMergeField = 59, wdFieldUserName = 60,
        wdFieldDocVariable = 64, wdFieldSection = 65, wdFieldIncludePicture = 67, wdFieldIncludeText = 68, wdFieldFormTextInput = 70,
        wdFieldFormCheckBox = 71, wdFieldFormDropDown = 83, wdFieldDocProperty = 85, wdFieldHyperlink = 88, wdFieldListNum = 90
    }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1, wdFindAsk = 2 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }
    /// <summary>
    /// Only part of Word's WdInformation is listed; Word's enum has further members, such as the
    /// page-relative position queries.
    /// </summary>
    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber = 1, wdActiveEndSectionNumber = 2, wdActiveEndPageNumber = 3, wdNumberOfPagesInDocument = 4,
        wdFirstCharacterColumnNumber = 9, wdFirstCharacterLineNumber = 10, wdWithInTable = 12, wdStartOfRangeRowNumber = 13, wdEndOfRangeRowNumber = 14,
        wdMaximumNumberOfRows = 15, wdStartOfRangeColumnNumber = 16, wdEndOfRangeColumnNumber = 17, wdMaximumNumberOfColumns = 18,
        wdInHeaderFooter = 28, wdAtEndOfRowMarker = 31, wdHeaderFooterType = 33, wdInWordMail = 37, wdInFieldCode = 44, wdInFieldResult = 45, wdInContentControl = 46
    }
    public enum WdKeyCategory
    {
        wdKeyCategoryNil = -1, wdKeyCategoryDisable = 0, wdKeyCategoryCommand = 1, wdKeyCategoryMacro = 2, wdKeyCategoryFont = 3,
        wdKeyCategoryAutoText = 4, wdKeyCategoryStyle = 5, wdKeyCategorySymbol = 6, wdKeyCategoryPrefix = 7
    }
    /// <summary>
    /// Only a subset of Word's language IDs is listed; Word defines many more locale numbers than
    /// these.
    /// </summary>
    public enum WdLanguageID
    {
        wdLanguageNone = 0, wdNoProofing = 1024, wdArabic = 1025, wdCatalan = 1027, wdCzech = 1029, wdDanish = 1030, wdGerman = 1031, wdGreek = 1032,
        wdEnglishUS = 1033, wdSpanish = 1034, wdFinnish = 1035, wdFrench = 1036, wdHebrew = 1037, wdHungarian = 1038, wdItalian = 1040, wdJapanese = 1041,
        wdKorean = 1042, wdDutch = 1043, wdNorwegianBokmol = 1044, wdPolish = 1045, wdBrazilianPortuguese = 1046, wdRomanian = 1048, wdRussian = 1049,
        wdCroatian = 1050, wdSlovak = 1051, wdSwedish = 1053, wdTurkish = 1055, wdUkrainian = 1058, wdSlovenian = 1060, wdSimplifiedChinese = 2052,
        wdSwissGerman = 2055, wdEnglishUK = 2057, wdMexicanSpanish = 2058, wdBelgianFrench = 2060, wdSwissItalian = 2064, wdBelgianDutch = 2067,
        wdPortuguese = 2070, wdAustrianGerman = 3079, wdEnglishAUS = 3081, wdSpanishModernSort = 3082, wdCanadianFrench = 3084,
        wdLuxembourgGerman = 4103, wdEnglishCanadian = 4105, wdSwissFrench = 4108, wdLiechtensteinGerman = 5127
    }
    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3, wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5 }
    public enum WdLineStyle
    {
        wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleDot = 2, wdLineStyleDashSmallGap = 3, wdLineStyleDashLargeGap = 4, wdLineStyleDashDot = 5,
        wdLineStyleDashDotDot = 6, wdLineStyleDouble = 7, wdLineStyleTriple = 8
    }
    public enum WdLineWidth
    {
        wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12, wdLineWidth225pt = 18,
        wdLineWidth300pt = 24, wdLineWidth450pt = 36, wdLineWidth600pt = 48
    }
    public enum WdListLevelAlignment { wdListLevelAlignLeft = 0, wdListLevelAlignCenter = 1, wdListLevelAlignRight = 2 }
    public enum WdListNumberStyle
    {
        wdListNumberStyleArabic = 0, wdListNumberStyleUppercaseRoman = 1, wdListNumberStyleLowercaseRoman = 2, wdListNumberStyleUppercaseLetter = 3,
        wdListNumberStyleLowercaseLetter = 4, wdListNumberStyleOrdinal = 5, wdListNumberStyleCardinalText = 6, wdListNumberStyleOrdinalText = 7,
        wdListNumberStyleArabicFullWidth = 14, wdListNumberStyleArabicLZ = 22, wdListNumberStyleBullet = 23, wdListNumberStylePictureBullet = 249,
        wdListNumberStyleLegal = 253, wdListNumberStyleLegalLZ = 254, wdListNumberStyleNone = 255
    }
    public enum WdNumberType { wdNumberParagraph = 1, wdNumberListNum = 2, wdNumberAllNumbers = 3 }
    public enum WdOutlineLevel
    {
        wdOutlineLevel1 = 1, wdOutlineLevel2 = 2, wdOutlineLevel3 = 3, wdOutlineLevel4 = 4, wdOutlineLevel5 = 5, wdOutlineLevel6 = 6,
        wdOutlineLevel7 = 7, wdOutlineLevel8 = 8, wdOutlineLevel9 = 9, wdOutlineLevelBodyText = 10
    }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3, wdAlignParagraphDistribute = 4 }
    public enum WdPreferredWidthType { wdPreferredWidthAuto = 1, wdPreferredWidthPercent = 2, wdPreferredWidthPoints = 3 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyRevisions = 0, wdAllowOnlyComments = 1, wdAllowOnlyFormFields = 2, wdAllowOnlyReading = 3 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdRowAlignment { wdAlignRowLeft = 0, wdAlignRowCenter = 1, wdAlignRowRight = 2 }
    public enum WdRowHeightRule { wdRowHeightAuto = 0, wdRowHeightAtLeast = 1, wdRowHeightExactly = 2 }
    /// <summary>
    /// Word's WdSaveFormat has further members beyond wdFormatOpenDocumentText, such as the strict
    /// Open XML format, which this stub does not define.
    /// </summary>
    public enum WdSaveFormat
    {
        wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatTextLineBreaks = 3, wdFormatDOSText = 4, wdFormatDOSTextLineBreaks = 5,
        wdFormatRTF = 6, wdFormatUnicodeText = 7, wdFormatEncodedText = 7, wdFormatHTML = 8, wdFormatWebArchive = 9, wdFormatFilteredHTML = 10,
        wdFormatXML = 11, wdFormatXMLDocument = 12, wdFormatXMLDocumentMacroEnabled = 13, wdFormatXMLTemplate = 14, wdFormatXMLTemplateMacroEnabled = 15,
        wdFormatDocumentDefault = 16, wdFormatPDF = 17, wdFormatXPS = 18, wdFormatFlatXML = 19, wdFormatOpenDocumentText = 23
    }
    public enum WdSelectionType
    {
        wdNoSelection = 0, wdSelectionIP = 1, wdSelectionNormal = 2, wdSelectionFrame = 3, wdSelectionColumn = 4, wdSelectionRow = 5,
        wdSelectionBlock = 6, wdSelectionInlineShape = 7, wdSelectionShape = 8
    }
    public enum WdShowFilter
    {
        wdShowFilterStylesAvailable = 0, wdShowFilterStylesInUse = 1, wdShowFilterStylesAll = 2, wdShowFilterFormattingInUse = 3,
        wdShowFilterFormattingAvailable = 4, wdShowFilterFormattingRecommended = 5
    }
    public enum WdStoryType
    {
        wdMainTextStory = 1, wdFootnotesStory = 2, wdEndnotesStory = 3, wdCommentsStory = 4, wdTextFrameStory = 5, wdEvenPagesHeaderStory = 6,
        wdPrimaryHeaderStory = 7, wdEvenPagesFooterStory = 8, wdPrimaryFooterStory = 9, wdFirstPageHeaderStory = 10, wdFirstPageFooterStory = 11
    }
    public enum WdStyleSort { wdStyleSortByName = 0, wdStyleSortRecommended = 1, wdStyleSortByFont = 2, wdStyleSortByBasedOn = 3, wdStyleSortByType = 4 }
    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2, wdStyleTypeTable = 3, wdStyleTypeList = 4, wdStyleTypeParagraphOnly = 5, wdStyleTypeLinkedStyle = 6 }
    public enum WdTabAlignment { wdAlignTabLeft = 0, wdAlignTabCenter = 1, wdAlignTabRight = 2, wdAlignTabDecimal = 3, wdAlignTabBar = 4, wdAlignTabList = 6 }
    public enum WdTabLeader { wdTabLeaderSpaces = 0, wdTabLeaderDots = 1, wdTabLeaderDashes = 2, wdTabLeaderLines = 3, wdTabLeaderHeavy = 4, wdTabLeaderMiddleDot = 5 }
    public enum WdTrailingCharacter { wdTrailingTab = 0, wdTrailingSpace = 1, wdTrailingNone = 2 }
    /// <summary>
    /// Word's WdUnderline also has heavy, long-dash and double-wavy styles that are not listed
    /// here.
    /// </summary>
    public enum WdUnderline
    {
        wdUnderlineNone = 0, wdUnderlineSingle = 1, wdUnderlineWords = 2, wdUnderlineDouble = 3, wdUnderlineDotted = 4, wdUnderlineThick = 6,
        wdUnderlineDash = 7, wdUnderlineDotDash = 9, wdUnderlineDotDotDash = 10, wdUnderlineWavy = 11
    }
    public enum WdUnits
    {
        wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6, wdScreen = 7, wdSection = 8, wdColumn = 9, wdRow = 10,
        wdWindow = 11, wdCell = 12, wdCharacterFormatting = 13, wdParagraphFormatting = 14, wdTable = 15, wdItem = 16
    }
    public enum WdVerticalAlignment { wdAlignVerticalTop = 0, wdAlignVerticalCenter = 1, wdAlignVerticalJustify = 2, wdAlignVerticalBottom = 3 }
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3, wdPrintPreview = 4, wdMasterView = 5, wdWebView = 6, wdReadingView = 7 }
    /// <summary>
    /// Word's WdWordDialog names several hundred dialogs; this stub has only these four, so code
    /// using any other dialog constant will not compile against it.
    /// </summary>
    public enum WdWordDialog { wdDialogFileNew = 79, wdDialogFileOpen = 80, wdDialogFileSaveAs = 84, wdDialogInsertSymbol = 162 }
    public enum WdWordDialogTab { wdDialogInsertSymbolTabSymbols = 200017, wdDialogInsertSymbolTabSpecialCharacters = 300017 }
    public enum WdWrapType { wdWrapSquare = 0, wdWrapTight = 1, wdWrapThrough = 2, wdWrapNone = 3, wdWrapFront = 3, wdWrapTopBottom = 4, wdWrapBehind = 5, wdWrapInline = 7 }
}
