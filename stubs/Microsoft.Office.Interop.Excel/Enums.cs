// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): enumerations, with Excel's own numbers.
namespace Microsoft.Office.Interop.Excel
{
    public enum Constants { xlAutomatic = -4105, xlBottom = -4107, xlCenter = -4108, xlColorIndexNone = -4142, xlLeft = -4131, xlManual = -4135, xlNone = -4142, xlRight = -4152, xlSolid = 1, xlTop = -4160 }
    public enum XlApplicationInternational { xlCountryCode = 1, xlCountrySetting = 2, xlDecimalSeparator = 3, xlThousandsSeparator = 4, xlListSeparator = 5 }
    public enum XlAutoFilterOperator { xlAnd = 1, xlOr = 2, xlTop10Items = 3, xlBottom10Items = 4, xlTop10Percent = 5, xlBottom10Percent = 6, xlFilterValues = 7, xlFilterCellColor = 8, xlFilterFontColor = 9, xlFilterIcon = 10, xlFilterDynamic = 11, xlFilterNoFill = 12, xlFilterAutomaticFontColor = 13, xlFilterNoIcon = 14 }
    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2, xlSeriesAxis = 3 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlThick = 4, xlMedium = -4138 }
    public enum XlBordersIndex { xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12 }
    public enum XlBuiltInDialog { xlDialogSaveAs = 5, xlDialogSort = 39, xlDialogNew = 119, xlDialogNameManager = 977 }
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135, xlCalculationSemiautomatic = 2 }
    public enum XlCellType { xlCellTypeConstants = 2, xlCellTypeBlanks = 4, xlCellTypeLastCell = 11, xlCellTypeVisible = 12, xlCellTypeFormulas = -4123, xlCellTypeComments = -4144, xlCellTypeAllFormatConditions = -4172, xlCellTypeSameFormatConditions = -4173, xlCellTypeAllValidation = -4174, xlCellTypeSameValidation = -4175 }
    /// <summary>
    /// Only six of Excel's chart types are declared here, so code that names any other, such as a
    /// stacked or 3-D chart, does not compile against this stub.
    /// </summary>
    public enum XlChartType { xlColumnClustered = 51, xlBarClustered = 57, xlLine = 4, xlPie = 5, xlArea = 1, xlXYScatter = -4169 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }
    public enum XlCommentDisplayMode { xlCommentIndicatorOnly = -1, xlNoIndicator = 0, xlCommentAndIndicator = 1 }
    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }
    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }
    public enum XlDirection { xlDown = -4121, xlToLeft = -4159, xlToRight = -4161, xlUp = -4162 }
    public enum XlDVAlertStyle { xlValidAlertStop = 1, xlValidAlertWarning = 2, xlValidAlertInformation = 3 }
    public enum XlDVType { xlValidateInputOnly = 0, xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3, xlValidateDate = 4, xlValidateTime = 5, xlValidateTextLength = 6, xlValidateCustom = 7 }
    public enum XlDynamicFilterCriteria { xlFilterToday = 1, xlFilterYesterday = 2, xlFilterTomorrow = 3, xlFilterThisWeek = 4, xlFilterLastWeek = 5, xlFilterNextWeek = 6, xlFilterThisMonth = 7, xlFilterLastMonth = 8, xlFilterNextMonth = 9, xlFilterThisQuarter = 10, xlFilterLastQuarter = 11, xlFilterNextQuarter = 12, xlFilterThisYear = 13, xlFilterLastYear = 14, xlFilterNextYear = 15, xlFilterYearToDate = 16, xlFilterAboveAverage = 33, xlFilterBelowAverage = 34 }
    public enum XlErrorChecks { xlEvaluateToError = 1, xlTextDate = 2, xlNumberAsText = 3, xlInconsistentFormula = 4, xlOmittedCells = 5, xlUnlockedFormulaCells = 6, xlEmptyCellReferences = 7, xlListDataValidation = 8, xlInconsistentListFormula = 9 }
    public enum XlFileFormat { xlCSV = 6, xlTemplate = 17, xlAddIn = 18, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52, xlOpenXMLTemplateMacroEnabled = 53, xlOpenXMLTemplate = 54, xlOpenXMLAddIn = 55, xlExcel8 = 56, xlWorkbookNormal = -4143 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0, xlQualityMinimum = 1 }
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }
    public enum XlFormatConditionOperator { xlBetween = 1, xlNotBetween = 2, xlEqual = 3, xlNotEqual = 4, xlGreater = 5, xlLess = 6, xlGreaterEqual = 7, xlLessEqual = 8 }
    public enum XlFormatConditionType { xlCellValue = 1, xlExpression = 2, xlColorScale = 3, xlDatabar = 4, xlTop10 = 5, xlIconSets = 6, xlUniqueValues = 8, xlTextString = 9, xlBlanksCondition = 10 }
    public enum XlHAlign { xlHAlignGeneral = 1, xlHAlignFill = 5, xlHAlignCenterAcrossSelection = 7, xlHAlignCenter = -4108, xlHAlignDistributed = -4117, xlHAlignJustify = -4130, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlHtmlType { xlHtmlStatic = 0, xlHtmlCalc = 1, xlHtmlList = 2, xlHtmlChart = 3 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }
    public enum XlLineStyle { xlContinuous = 1, xlDashDot = 4, xlDashDotDot = 5, xlSlantDashDot = 13, xlDash = -4115, xlDot = -4118, xlDouble = -4119, xlLineStyleNone = -4142 }
    public enum XlListObjectSourceType { xlSrcExternal = 0, xlSrcRange = 1, xlSrcXml = 2, xlSrcQuery = 3, xlSrcModel = 4 }
    public enum XlMarkerStyle { xlMarkerStyleAutomatic = -4105, xlMarkerStyleNone = -4142, xlMarkerStyleSquare = 1, xlMarkerStyleDiamond = 2, xlMarkerStyleTriangle = 3, xlMarkerStyleCircle = 8 }
    public enum XlOrientation { xlDownward = -4170, xlHorizontal = -4128, xlUpward = -4171, xlVertical = -4166 }
    public enum XlPageBreak { xlPageBreakAutomatic = -4105, xlPageBreakManual = -4135, xlPageBreakNone = -4142 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPattern { xlPatternSolid = 1, xlPatternAutomatic = -4105, xlPatternNone = -4142 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlRunAutoMacro { xlAutoOpen = 1, xlAutoClose = 2, xlAutoActivate = 3, xlAutoDeactivate = 4 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    /// <summary>
    /// Excel also has dialog sheet and Excel 4 macro sheet types, which this stub does not declare.
    /// </summary>
    public enum XlSheetType { xlWorksheet = -4167, xlChart = -4109 }
    public enum XlSheetVisibility { xlSheetHidden = 0, xlSheetVeryHidden = 2, xlSheetVisible = -1 }
    public enum XlSortDataOption { xlSortNormal = 0, xlSortTextAsNumbers = 1 }
    public enum XlSortMethod { xlPinYin = 1, xlStroke = 2 }
    public enum XlSortOn { xlSortOnValues = 0, xlSortOnCellColor = 1, xlSortOnFontColor = 2, xlSortOnIcon = 3 }
    public enum XlSortOrder { xlAscending = 1, xlDescending = 2 }
    public enum XlSortOrientation { xlSortColumns = 1, xlSortRows = 2 }
    public enum XlSourceType { xlSourceWorkbook = 0, xlSourceSheet = 1, xlSourcePrintArea = 2, xlSourceAutoFilter = 3, xlSourceRange = 4, xlSourceChart = 5, xlSourcePivotTable = 6, xlSourceQuery = 7 }
    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignDistributed = -4117, xlVAlignJustify = -4130, xlVAlignTop = -4160 }
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlWindowView { xlNormalView = 1, xlPageBreakPreview = 2, xlPageLayoutView = 3 }
    public enum XlYesNoGuess { xlGuess = 0, xlYes = 1, xlNo = 2 }
}
