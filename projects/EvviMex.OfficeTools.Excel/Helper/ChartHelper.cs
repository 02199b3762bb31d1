/*
 * Formats the fonts of Excel chart axes, axis titles and data labels, and sets series colours,
 * through the Excel interop object model. GetAllAxis collects whichever of the six primary or
 * secondary category, series and value axes exist. FormatAllChartAxis passes each of those axes to
 * FormatAxisFont and, when HasAxisTitle finds a title, passes the title to FormatChartTitleFont.
 * FormatAllDataLabels reuses FormatChartTitleFont for each point's data label. The font methods
 * treat an empty name, a size of 0 or less, null bold or italic, and colour -1 as "leave
 * unchanged", while SetBackgroundColorForSeries reads -1 as "hide". No state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using EvviMex.Base;
using EvviMex.OfficeTools.Excel;
using Microsoft.Office.Core;

namespace EvviMex.OfficeTools.Excel.Helper
{
   using Excel = Microsoft.Office.Interop.Excel;

   public class ChartHelper
    {

        /// <summary>
        /// Changes only the tick-label font properties that are given. For example,
        /// FormatAxisFont(axis, fontSize: 10) sets the size to 10 and leaves the name, bold, italic
        /// and colour as they were.
        /// </summary>
        public static void FormatAxisFont(Excel.Axis myAxis, string fontName = "", float fontSize = 0, bool? bold = null, bool? italic = null, int rgbColor = -1)
        {

            if (!string.IsNullOrEmpty(fontName))
            {
                myAxis.TickLabels.Font.Name = fontName;
            }

            if (fontSize > 0)
            {
                myAxis.TickLabels.Font.Size = fontSize;
            }

            if (bold != null)
            {
                myAxis.TickLabels.Font.Bold = (bool)bold;
            }

            if (italic != null)
            {
                myAxis.TickLabels.Font.Italic = (bool)italic;
            }

            // Any value other than -1 is written to Font.Color, which Excel reads as a packed RGB
            // integer with red in the low byte, so 255 gives pure red.
            if (rgbColor != -1)
            {
                myAxis.TickLabels.Font.Color = rgbColor;
            }
        }

        /// <summary>
        /// Returns the existing axes in a fixed order: primary category, series and value, then the
        /// secondary ones. The list is empty when the chart has no axes. Each indexed HasAxis value
        /// is converted through DVConvert.ToBoolean before it is tested.
        /// </summary>
        public static List<Excel.Axis> GetAllAxis(Excel.Chart myChart)
        {

            List<Excel.Axis> @out = new List<Excel.Axis>();

            if (DVConvert.ToBoolean(myChart.HasAxis[Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary]))
            {


                @out.Add(myChart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary) as Excel.Axis);

            }
            if (DVConvert.ToBoolean(myChart.HasAxis[Excel.XlAxisType.xlSeriesAxis, Excel.XlAxisGroup.xlPrimary]))
            {


                @out.Add(myChart.Axes(Excel.XlAxisType.xlSeriesAxis, Excel.XlAxisGroup.xlPrimary) as Excel.Axis);

            }
            if (DVConvert.ToBoolean(myChart.HasAxis[Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary]))
            {


                @out.Add(myChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary) as Excel.Axis);

            }
            if (DVConvert.ToBoolean(myChart.HasAxis[Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlSecondary]))
            {


                @out.Add(myChart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlSecondary) as Excel.Axis);

            }
            if (DVConvert.ToBoolean(myChart.HasAxis[Excel.XlAxisType.xlSeriesAxis, Excel.XlAxisGroup.xlSecondary]))
            {


                @out.Add(myChart.Axes(Excel.XlAxisType.xlSeriesAxis, Excel.XlAxisGroup.xlSecondary) as Excel.Axis);

            }
            if (DVConvert.ToBoolean(myChart.HasAxis[Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlSecondary]))
            {


                @out.Add(myChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlSecondary) as Excel.Axis);

            }

            return @out;
        }


        /// <summary>
        /// For each axis, the tick-label font is set first, then the axis title if there is one,
        /// using the same settings.
        /// </summary>
        public static void FormatAllChartAxis(Excel.Chart myChart, string fontName = "", float fontSize = 0, bool? bold = null, bool? italic = null, int rgbColor = -1)
        {

            List<Excel.Axis> myAxes = GetAllAxis(myChart);

            for (int i = 0; i < myAxes.Count; i++)
            {

                ChartHelper.FormatAxisFont(myAxes[i], fontName: fontName, fontSize, bold, italic, rgbColor);

                // Titles are only touched after this check, because reading AxisTitle on an axis
                // can throw.
                if (ChartHelper.HasAxisTitle(myAxes[i]))
                {
                    ChartHelper.FormatChartTitleFont(myAxes[i].AxisTitle, fontName, fontSize, bold, italic, rgbColor);
                }

            }
        }

        /// <summary>
        /// Any exception raised while reading the axis title or its Format yields false instead of
        /// propagating.
        /// </summary>
        public static bool HasAxisTitle(Excel.Axis myAxis)
        {
            try
            {
                return myAxis.AxisTitle.Format != null;
            }
            catch
            {

                return false;
            }
        }
        /// <summary>
        /// The parameter is dynamic, so axis titles and data labels can share this code. The
        /// members are bound at run time, and an object without Format.TextFrame2 fails only when
        /// the call is made.
        /// </summary>
        public static void FormatChartTitleFont(dynamic myTitle, string fontName = "", float fontSize = 0, bool? bold = null, bool? italic = null, int rgbColor = -1)
        {
            if (!string.IsNullOrEmpty(fontName))
            {
                myTitle.Format.TextFrame2.TextRange.Font.Name = fontName;
            }

            if (fontSize > 0)
            {
                myTitle.Format.TextFrame2.TextRange.Font.Size = fontSize;
            }

            // TextFrame2 fonts take MsoTriState for bold and italic rather than bool, so the value
            // is converted through ExcelAdapter.
            if (bold != null)
            {
                myTitle.Format.TextFrame2.TextRange.Font.Bold = ExcelAdapter.ConverBoolToTriStateBool((bool)bold);
            }

            if (italic != null)
            {
                myTitle.Format.TextFrame2.TextRange.Font.Italic = ExcelAdapter.ConverBoolToTriStateBool((bool)italic);
            }

            // The fill is made visible first, then given the colour, made fully opaque and set to
            // solid. This way the colour shows even if the text fill was hidden or transparent
            // before.
            if (rgbColor != -1)
            {
                myTitle.Format.TextFrame2.TextRange.Font.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                myTitle.Format.TextFrame2.TextRange.Font.Fill.ForeColor.RGB = rgbColor;
                myTitle.Format.TextFrame2.TextRange.Font.Fill.Transparency = 0;
                myTitle.Format.TextFrame2.TextRange.Font.Fill.Solid();
            }
        }

        /// <summary>
        /// Formats the shown data labels of all series of the chart, like FormatChartTitleFont
        /// </summary>
        public static void FormatAllDataLabels(Excel.Chart myChart, string fontName = "", float fontSize = 0, bool? bold = null, bool? italic = null, int rgbColor = -1)
        {
            // SeriesCollection and Points are one-based COM collections, so both loops run from 1
            // up to and including Count.
            Excel.SeriesCollection allSeries = myChart.SeriesCollection() as Excel.SeriesCollection;
            for (int i = 1; i <= allSeries.Count; i++)
            {
                Excel.Series mySeries = allSeries.Item(i);
                Excel.Points myPoints = mySeries.Points() as Excel.Points;
                for (int j = 1; j <= myPoints.Count; j++)
                {
                    // A point is formatted when its series shows labels for all points or when
                    // that single point has its own label. For example, with three points, series
                    // labels off and only point 2 labelled, only point 2 is changed.
                    if (mySeries.HasDataLabels || myPoints.Item(j).HasDataLabel)
                    {
                        ChartHelper.FormatChartTitleFont(myPoints.Item(j).DataLabel, fontName, fontSize, bold, italic, rgbColor);
                    }
                }
            }
        }

        /// <summary>
        /// With -1, line and scatter series have their line hidden and all other types have their
        /// fill hidden. Any exception is caught and ignored, so a step that fails leaves the
        /// earlier changes in place and the caller is not told.
        /// </summary>
        public static void SetBackgroundColorForSeries(Excel.Series mySeries, int rgbColor)
        {
            try
            {
                if (rgbColor == -1)
                {
                    switch (mySeries.Type)
                    {
                        case (int)Excel.XlChartType.xlXYScatter:
                        case (int)Excel.XlChartType.xlLine:
                            mySeries.Format.Line.Visible = MsoTriState.msoFalse;
                            break;
                        default:
                            mySeries.Format.Fill.Visible = MsoTriState.msoFalse;
                            break;
                    }
                }
                else
                {
                    switch (mySeries.Type)
                    {
                        case (int)Excel.XlChartType.xlXYScatter:
                        case (int)Excel.XlChartType.xlLine:
                            // Scatter shares this case but gets no line colour; only line charts
                            // do. Both types then get their marker colours.
                            if (mySeries.Type == (int)Excel.XlChartType.xlLine)
                            {
                                mySeries.Format.Line.Visible = MsoTriState.msoTrue;
                                mySeries.Format.Line.ForeColor.RGB = rgbColor;
                                mySeries.Format.Line.Transparency = 0f;
                            }
                            // Markers are recoloured only when the series shows markers, and each
                            // marker part only when its colour index is not xlNone, so marker
                            // parts that are switched off stay off.
                            if ((int)mySeries.MarkerStyle != (int)Excel.XlMarkerStyle.xlMarkerStyleNone)
                            {
                                if ((int)mySeries.MarkerBackgroundColorIndex != (int)Excel.Constants.xlNone)
                                {
                                    mySeries.MarkerBackgroundColor = rgbColor;
                                }

                                if ((int)mySeries.MarkerForegroundColorIndex != (int)Excel.Constants.xlNone)
                                {
                                    mySeries.MarkerForegroundColor = rgbColor;
                                }
                            }
                            break;
                        // Every other chart type gets a visible, opaque, solid fill in the given
                        // colour.
                        default:
                            mySeries.Format.Fill.Visible = MsoTriState.msoTrue;
                            mySeries.Format.Fill.ForeColor.RGB = rgbColor;
                            mySeries.Format.Fill.Transparency = 0f;
                            mySeries.Format.Fill.Solid();
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

    }
}
