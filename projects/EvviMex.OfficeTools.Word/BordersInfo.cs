/*
 * Holds a snapshot of a Word border set and moves it between Word Borders objects and a variable
 * collection. The snapshot has a line style, width and colour for each side, plus four text
 * distances. Fill copies from a Borders object into the per-side BorderInfo entries, Apply writes
 * them back, and Reset clears a Borders object. WriteToVC and ReadFromVC store the same data as
 * variables whose keys join a condition prefix, a property name and a side name. Each loop runs
 * over border numbers from -4, or -6 when tableBorders is set, up to -1, cast to WdBorderType. So
 * the inside-table Horizontal and Vertical lines are handled only for table borders, and the
 * distances only otherwise.
 */
using EvviMex.Collections;
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;

namespace EvviMex.OfficeTools.Word
{
    /// <summary>
    /// Plain holder for one border line; the default constructor leaves LineStyle at the enum's
    /// zero value, a 0.25 pt width and the automatic colour.
    /// </summary>
    public class BorderInfo
    {
        public WdLineStyle LineStyle;
        public WdLineWidth LineWidth = WdLineWidth.wdLineWidth025pt;
        /// <summary>
        /// Stored as an int rather than WdColor so that colour values parsed from text or read from
        /// Word fit without a cast at the call site.
        /// </summary>
        public int Color = (int)WdColor.wdColorAutomatic;

        public BorderInfo()
        { }

        public BorderInfo(WdLineStyle lineStyle, WdLineWidth lineWidth, int color)
        {
            LineStyle = lineStyle;
            LineWidth = lineWidth;
            Color = color;
        }
    }

    public class BordersInfo
    {
        /// <summary>
        /// Keyed by the integer value of WdBorderType, so the loops below can index it with the
        /// same counter they cast to WdBorderType.
        /// </summary>
        Dictionary<int, BorderInfo> borders = new Dictionary<int, BorderInfo>();

        /// <summary>
        /// Spacing between border and text, in points, used only for non-table borders.
        /// </summary>
        public int DistanceFromTop = 4; //default: 4pt
        public int DistancFromBottom = 4;
        public int DistanceFromLeft = 4;
        public int DistanceFromRight = 4;


        /// <summary>
        /// All six keys are created up front so that every lookup from -6 to -1 in the loops and
        /// the indexer finds an entry; the getter for any other key throws.
        /// </summary>
        public BordersInfo()
        {
            borders.Add(-1, new BorderInfo()); //Top
            borders.Add(-3, new BorderInfo()); //Bottom
            borders.Add(-2, new BorderInfo()); //Left
            borders.Add(-4, new BorderInfo()); //Right
            borders.Add(-6, new BorderInfo()); //Vertical, only for table styles
            borders.Add(-5, new BorderInfo()); //Horizontal, only for table styles

        }
        /// <summary>
        /// Getting a key outside -6..-1 throws KeyNotFoundException, while setting one adds a new
        /// entry that no loop ever visits.
        /// </summary>
        public BorderInfo this[int index]
        {
            get { return borders[index]; }
            set { borders[index] = value; }
        }

        /// <summary>
        /// Copies only sides whose source line style is not none; a side with no line keeps
        /// whatever was stored before, such as the constructor defaults or an earlier Fill. Table
        /// borders carry no distances, so those are read only when tableBorders is false.
        /// </summary>
        public void Fill(Borders styleBorders, bool tableBorders = false)
        {
            if (!tableBorders)
            {
                DistanceFromLeft = styleBorders.DistanceFromLeft;
                DistanceFromRight = styleBorders.DistanceFromRight;
                DistanceFromTop = styleBorders.DistanceFromTop;
                DistancFromBottom = styleBorders.DistanceFromBottom;
            }

            // Starting at -4 covers Right, Bottom, Left and Top; starting at -6 also adds Vertical
            // and Horizontal.
            int minimumLineNrToIterate = -4; // Right = -4
            if (tableBorders)
                minimumLineNrToIterate = -6; // Vertical = -6

            //i = -1: Top
            //i = -2: Left
            //i = -3: Bottom
            //i = -4: Right
            //i = -5: Horizontal (Lines inside table) Only in Table Styles
            //i = -6: Vertical (Lines inside table) Only in Table Styles
            for (int i = minimumLineNrToIterate; i < 0; i++)
            {
                if (styleBorders[(WdBorderType)i].LineStyle != WdLineStyle.wdLineStyleNone)
                {
                    borders[i].LineStyle = styleBorders[(WdBorderType)i].LineStyle;
                    borders[i].LineWidth = styleBorders[(WdBorderType)i].LineWidth;
                    borders[i].Color = (int)styleBorders[(WdBorderType)i].Color;
                }
            }
        }

        /// <summary>
        /// Writes the snapshot into a Word Borders object, skipping any side whose style is the
        /// undefined marker so that Word's current value is left alone. Width and colour are set
        /// only when the side has a visible line; a none style is written without them.
        /// </summary>
        public void Apply(Borders styleBorders, bool tableBorders = false)
        {
            int minimumLineNrToIterate = -4; // Right = -4
            if (tableBorders)
                minimumLineNrToIterate = -6; // Vertical = -6

            for (int i = minimumLineNrToIterate; i < 0; i++)
            {
                //i = -1: Top
                //i = -2: Left
                //i = -3: Bottom
                //i = -4: Right
                //i = -5: Horizontal (Lines inside table) Only in Table Styles
                //i = -6: Vertical (Lines inside table) Only in Table Styles
                if ((int)borders[i].LineStyle != (int)WdConstants.wdUndefined)
                {
                    // The style is set before width and colour, so a side switched from none to a
                    // visible line already has a line when its width and colour are applied.
                    styleBorders[(WdBorderType)i].LineStyle = borders[i].LineStyle;

                    if (borders[i].LineStyle != WdLineStyle.wdLineStyleNone)
                    {
                        styleBorders[(WdBorderType)i].LineWidth = borders[i].LineWidth;

                        styleBorders[(WdBorderType)i].Color = (WdColor)borders[i].Color;
                    }
                }
            }

            //Only for non-TableBorders:
            if (!tableBorders)
            {
                // A distance equal to the undefined marker is left unchanged on the Word side.
                if (DistanceFromLeft != (int)WdConstants.wdUndefined)
                    styleBorders.DistanceFromLeft = DistanceFromLeft;

                if (DistanceFromRight != (int)WdConstants.wdUndefined)
                    styleBorders.DistanceFromRight = DistanceFromRight;

                if (DistanceFromTop != (int)WdConstants.wdUndefined)
                    styleBorders.DistanceFromTop = DistanceFromTop;

                if (DistancFromBottom != (int)WdConstants.wdUndefined)
                    styleBorders.DistanceFromBottom = DistancFromBottom;
            }
        }

        /// <summary>
        /// Clears every border line to none, including the inside lines when tableBorders is set,
        /// and for non-table borders puts all four distances back to 4 pt, the same value the
        /// fields start with.
        /// </summary>
        public void Reset(Borders styleBorders, bool tableBorders = false)
        {
            int minimumLineNrToIterate = -4; // Right = -4
            if (tableBorders)
                minimumLineNrToIterate = -6; // Vertical = -6

            for (int i = minimumLineNrToIterate; i < 0; i++)
            {
                //i = -1: Top
                //i = -2: Left
                //i = -3: Bottom
                //i = -4: Right
                //i = -5: Horizontal (Lines inside table) Only in Table Styles
                //i = -6: Vertical (Lines inside table) Only in Table Styles
                styleBorders[(WdBorderType)i].LineStyle = WdLineStyle.wdLineStyleNone;
            }

            //Only for non-TableBorders:
            if (!tableBorders)
            {
                styleBorders.DistanceFromLeft = 4;
                styleBorders.DistanceFromRight = 4;
                styleBorders.DistanceFromTop = 4;
                styleBorders.DistanceFromBottom = 4;
            }
        }

        /// <summary>
        /// Writes one variable per property and side, keyed prefix + property + side name, for
        /// example prefix + "LineStyleTop". In user-friendly form the values are readable text;
        /// otherwise they are the raw enum or int values. Width, colour and distance are written
        /// only for sides that have a line, so a side with none leaves those keys unset.
        /// </summary>
        public void WriteToVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = (int)WdConstants.wdUndefined, bool tableBorders = false)
        {
            string borderName;
            string prefix = StyleInfo.GetConditionStringPrefix(conditionIndex);

            int minimumLineNrToIterate = -4; // Right = -4
            if (tableBorders)
                minimumLineNrToIterate = -6; // Vertical = -6

            for (int lineNr = minimumLineNrToIterate; lineNr < 0; lineNr++)
            {
                //lineNr = -1: Top
                //lineNr = -2: Left
                //lineNr = -3: Bottom
                //lineNr = -4: Right
                //lineNr = -5: Horizontal (Lines inside table) Only in Table Styles
                //lineNr = -6: Vertical (Lines inside table) Only in Table Styles
                borderName = LineNrToName(lineNr);

                vc[prefix + "LineStyle" + borderName] = GetUserFriendlyLineStyle(userfriendly, borders[lineNr].LineStyle);

                if (borders[lineNr].LineStyle != WdLineStyle.wdLineStyleNone)
                {
                    vc[prefix + "LineWidth" + borderName] = GetUserFriendlyLineWidth(userfriendly, borders[lineNr].LineWidth);

                    vc[prefix + "LineColor" + borderName] = StyleInfo.GetColorValueUserFriendly(userfriendly, borders[lineNr].Color);

                    if (!tableBorders)
                    {
                        // Distances exist only for the four outer sides, which is why this is
                        // skipped for table borders where -5 and -6 are also visited.
                        vc[prefix + "LineDistance" + borderName] = GetLineDistance(lineNr, userfriendly);
                    }
                }
            }
        }

        /// <summary>
        /// Reads back what WriteToVC wrote, using defaults for missing keys. A missing style gives
        /// none, a missing width gives 0.5 pt through AnalyzeLineWidth, and a missing colour gives
        /// automatic. Every visited side is overwritten, unlike Fill.
        /// </summary>
        public void ReadFromVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = (int)WdConstants.wdUndefined, bool tableBorders = false)
        {
            string borderName;
            string prefix = StyleInfo.GetConditionStringPrefix(conditionIndex);

            int minimumLineNrToIterate = -4; // Right = -4
            if (tableBorders)
                minimumLineNrToIterate = -6; // Vertical = -6

            for (int lineNr = minimumLineNrToIterate; lineNr < 0; lineNr++)
            {
                borderName = LineNrToName(lineNr);

                this[lineNr].LineStyle = vc.GetVariable(prefix + "LineStyle" + borderName, WdLineStyle.wdLineStyleNone);
                
                // Width is read as text so that both the raw enum form and the "1.50 pt"
                // user-friendly form can be parsed.
                this[lineNr].LineWidth = AnalyzeLineWidth(vc.GetVariable(prefix + "LineWidth" + borderName, string.Empty));

                this[lineNr].Color = StringTools.AnalyzeColorValue(vc.GetVariable(prefix + "LineColor" + borderName, string.Empty), (int)WdColor.wdColorAutomatic);
            }

            if (!tableBorders)
            {
                // -1 marks a missing key; any negative value leaves the current distance in place,
                // so only 0 or more is taken.
                int iValue = vc.GetVariable(prefix + "LineDistanceLeft", -1);
                if (iValue >= 0)
                    DistanceFromLeft = iValue;

                iValue = vc.GetVariable(prefix + "LineDistanceRight", -1);
                if (iValue >= 0)
                    DistanceFromRight = iValue;

                iValue = vc.GetVariable(prefix + "LineDistanceTop", -1);
                if (iValue >= 0)
                    DistanceFromTop = iValue;

                iValue = vc.GetVariable(prefix + "LineDistanceBottom", -1);
                if (iValue >= 0)
                    DistancFromBottom = iValue;
            }
        }

        /// <summary>
        /// Maps a border number to its distance. In user-friendly form the undefined marker becomes
        /// an empty string and other values are returned as ints. A number outside -4..-1, such as
        /// -5, falls through both switches and yields 0.
        /// </summary>
        private object GetLineDistance(int borderNr, bool userfriendly = false)
        {
            int distance = 0;

            if (userfriendly)
            {
                switch (borderNr)
                {
                    case -3: // Bottom
                        distance = DistancFromBottom;
                        break;
                    case -1: // Top
                        distance = DistanceFromTop;
                        break;
                    case -2: // Left
                        distance = DistanceFromLeft;
                        break;
                    case -4: // Right
                        distance = DistanceFromRight;
                        break;
                }

                if (distance != (int)WdConstants.wdUndefined)
                    return distance;
                else 
                    return string.Empty;
            }
            else
            {
                switch (borderNr)
                {
                    case -3: // Bottom
                        return DistancFromBottom;
                    case -1: // Top
                        return DistanceFromTop;
                    case -2: // Left
                        return DistanceFromLeft;
                    case -4: // Right
                        return DistanceFromRight;
                }
            }

            return distance;
        }

        /// <summary>
        /// Inverse of LineNrToName for the four outer sides only; "Horizontal", "Vertical" and any
        /// other text give 0, which is not a valid key of the borders dictionary.
        /// </summary>
        public int LineNameToNr(string lineName)
        {
            switch (lineName)
            {
                case "Top":
                    return -1;
                case "Left":
                    return -2;
                case "Bottom":
                    return -3;
                case "Right":
                    return -4;
            }

            return 0;
        }

        /// <summary>
        /// Supplies the side part of the variable keys; a number outside -6..-1 gives an empty
        /// string.
        /// </summary>
        public string LineNrToName(int nr)
        {
            switch (nr)
            {
                case -1:
                    return "Top";
                case -2:
                    return "Left";
                case -3:
                    return "Bottom";
                case -4:
                    return "Right";
                case -5:
                    return "Horizontal";
                case -6:
                    return "Vertical";
            }

            return string.Empty;
        }

        /// <summary>
        /// In user-friendly form both none and the undefined marker become an empty string and
        /// other styles become the enum member name; otherwise the enum value itself is returned
        /// boxed.
        /// </summary>
        private object GetUserFriendlyLineStyle(bool userfriendly, WdLineStyle lineStyle)
        {
            if (userfriendly)
            {
                if (lineStyle == WdLineStyle.wdLineStyleNone || (int)lineStyle == (int)WdConstants.wdUndefined)
                    return string.Empty;
                else
                    return lineStyle.ToString();
            }
            else
                return lineStyle;
        }

        /// <summary>
        /// Turns a width into text such as "2.25 pt", which AnalyzeLineWidth can parse back; widths
        /// not listed give an empty string. The non-friendly form returns the enum boxed.
        /// </summary>
        private object GetUserFriendlyLineWidth(bool userfriendly, WdLineWidth lineWidth)
        {
            if (userfriendly)
            {
                switch (lineWidth)
                {
                    case WdLineWidth.wdLineWidth025pt:
                        return "0.25 pt";
                    case WdLineWidth.wdLineWidth050pt:
                        return "0.50 pt";
                    case WdLineWidth.wdLineWidth075pt:
                        return "0.75 pt";
                    case WdLineWidth.wdLineWidth100pt:
                        return "1.00 pt";
                    case WdLineWidth.wdLineWidth150pt:
                        return "1.50 pt";
                    case WdLineWidth.wdLineWidth225pt:
                        return "2.25 pt";
                    case WdLineWidth.wdLineWidth300pt:
                        return "3.00 pt";
                    case WdLineWidth.wdLineWidth450pt:
                        return "4.50 pt";
                    case WdLineWidth.wdLineWidth600pt:
                        return "6.00 pt";
                    default:
                        return string.Empty;
                }
            }
            else
                return lineWidth;
        }

        /// <summary>
        /// Tries the input forms in order. Empty input gives 0.5 pt. An integer is cast straight to
        /// the enum. Next comes an enum member name, then decimal text with or without "pt".
        /// Anything unmatched also falls back to 0.5 pt.
        /// </summary>
        private WdLineWidth AnalyzeLineWidth(string sLineWidth)
        {
            if (string.IsNullOrEmpty(sLineWidth))
                return WdLineWidth.wdLineWidth050pt;

            // This runs before Enum.TryParse, so a numeric string is cast here and never reaches
            // the name lookup.
            if (int.TryParse(sLineWidth, out int iLineWidth))
                return (WdLineWidth)iLineWidth;

            if (System.Enum.TryParse(sLineWidth, out WdLineWidth oLineWidth))
                return oLineWidth;

            // Stripping "pt" and trimming lets the user-friendly text round-trip: "1.50 pt"
            // becomes "1.50 " and then "1.50", which matches wdLineWidth150pt.
            sLineWidth = sLineWidth.Replace("pt", "");
            switch (sLineWidth.Trim())
            {
                case "0.25":
                    return WdLineWidth.wdLineWidth025pt;
                case "0.50":
                case "0.5":
                    return WdLineWidth.wdLineWidth050pt;
                case "0.75":
                    return WdLineWidth.wdLineWidth075pt;
                case "1.00":
                case "1.0":
                case "1":
                    return WdLineWidth.wdLineWidth100pt;
                case "1.50":
                case "1.5":
                    return WdLineWidth.wdLineWidth150pt;
                case "2.25":
                    return WdLineWidth.wdLineWidth225pt;
                case "3.00":
                case "3.0":
                case "3":
                    return WdLineWidth.wdLineWidth300pt;
                case "4.50":
                case "4.5":
                    return WdLineWidth.wdLineWidth450pt;
                case "6.00":
                case "6.0":
                case "6":
                    return WdLineWidth.wdLineWidth600pt;
                default:
                    break;
            }

            // Reached for text such as "2" or "0.3" that matches none of the listed forms.
            return WdLineWidth.wdLineWidth050pt;
        }
    }
}
