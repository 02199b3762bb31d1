/*
 * Holds a snapshot of Word paragraph formatting and moves it in four directions. Fill reads a
 * ParagraphFormat into the public fields and Apply writes them back. WriteToVC and ReadFromVC
 * store and load the same values in an IVariableCollection under string keys. Every scalar field
 * starts at WdConstants.wdUndefined as a 'not set' marker: Apply and WriteToVC skip such fields,
 * and several readers return the marker for missing or unrecognised text. Shading and borders are
 * only touched when the format's Parent is a Word Style, and borders always go through the shared
 * BordersInfo object. The private helper pairs translate between Word enum values and German
 * display text when userfriendly is true.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using EvviMex.Tools;
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Word
{
    public class ParagraphInfo
    {
        /// <summary>
        /// Sentinel used in the int comparisons and as the default conditionIndex; the float fields
        /// compare against the same constant cast to int, so both kinds share one marker value.
        /// </summary>
        private const int undefined = (int)WdConstants.wdUndefined;
        
        /// <summary>
        /// Each field starts unset so that Apply and WriteToVC only pass on values that Fill or
        /// ReadFromVC actually supplied; the float fields hold Word point values.
        /// </summary>
        public float SpaceBefore = (int)WdConstants.wdUndefined;
        public float SpaceAfter = (int)WdConstants.wdUndefined;
        public int Alignment = (int)WdConstants.wdUndefined;
        public int OutlineLevel = (int)WdConstants.wdUndefined;
        public float LineSpacing = (int)WdConstants.wdUndefined;
        public int LineSpacingRule = (int)WdConstants.wdUndefined;
        public float LeftIndent = (int)WdConstants.wdUndefined;
        public float RightIndent = (int)WdConstants.wdUndefined;
        public float FirstLineIndent = (int)WdConstants.wdUndefined;
        public int WidowControl = (int)WdConstants.wdUndefined;
        public int KeepTogether = (int)WdConstants.wdUndefined;
        public int KeepWithNext = (int)WdConstants.wdUndefined;
        public int PageBreakBefore = (int)WdConstants.wdUndefined;
        /// <summary>
        /// Starts at automatic color rather than the undefined marker; WriteToVC treats automatic
        /// as nothing to write.
        /// </summary>
        public int BackgroundPatternColor = (int)WdColor.wdColorAutomatic;

        /// <summary>
        /// Tab stops in the order they were read; Apply only replaces the target's tab stops when
        /// this list is not empty.
        /// </summary>
        public List<TabInfo> TabStops = new List<TabInfo>();
        /// <summary>
        /// Border settings delegated to BordersInfo; Fill, Apply and Reset only hand it the Borders
        /// of a Style-owned format, and the VC methods skip it for table styles.
        /// </summary>
        public BordersInfo Borders = new BordersInfo();

        public ParagraphInfo() { }

        /// <summary>
        /// Reads all values of the given format, the counterpart of Apply: shading and borders only
        /// when the format belongs to a Style, and the tab stops replace the ones held so far.
        /// </summary>
        public void Fill(ParagraphFormat myStyle)
        {
            this.SpaceBefore = myStyle.SpaceBefore;
            this.SpaceAfter = myStyle.SpaceAfter;
            this.Alignment = (int)myStyle.Alignment;
            this.OutlineLevel = (int)myStyle.OutlineLevel;
            this.LineSpacing = myStyle.LineSpacing;
            this.LineSpacingRule = (int)myStyle.LineSpacingRule;
            this.LeftIndent = myStyle.LeftIndent;
            this.RightIndent = myStyle.RightIndent;
            this.FirstLineIndent = myStyle.FirstLineIndent;
            this.WidowControl = myStyle.WidowControl;
            this.KeepTogether = myStyle.KeepTogether;
            this.KeepWithNext = myStyle.KeepWithNext;
            this.PageBreakBefore = myStyle.PageBreakBefore;
            // The cast yields null when Parent is not a Style, and that null gates both the
            // shading read here and the borders read at the end.
            Microsoft.Office.Interop.Word.Style myWordStyle = myStyle.Parent as Microsoft.Office.Interop.Word.Style;
            if (myWordStyle != null)
                this.BackgroundPatternColor = (int)myStyle.Shading.BackgroundPatternColor;

            // Word's TabStops collection is 1-based, hence the loop from 1 to Count inclusive.
            this.TabStops.Clear();
            for (int tabindex = 1; tabindex <= myStyle.TabStops.Count; tabindex++)
            {
                TabStop ts = myStyle.TabStops[tabindex];
                this.TabStops.Add(new TabInfo(ts.Position, ts.Alignment, ts.Leader));
            }

            if (myWordStyle != null) Borders.Fill(myStyle.Borders, false);
        }

        /// <summary>
        /// Writes every field that is not at the undefined marker into the given format and leaves
        /// the rest as Word has them; e.g. an instance where only SpaceAfter = 6 was set changes
        /// just SpaceAfter.
        /// </summary>
        public void Apply(ParagraphFormat myStyle)
        {
            if (this.SpaceBefore != (int)WdConstants.wdUndefined) myStyle.SpaceBefore = this.SpaceBefore;
            if (this.SpaceAfter != (int)WdConstants.wdUndefined) myStyle.SpaceAfter = this.SpaceAfter;
            if (this.Alignment != undefined) myStyle.Alignment = (WdParagraphAlignment)this.Alignment;
            if (this.OutlineLevel != undefined) myStyle.OutlineLevel = (WdOutlineLevel)this.OutlineLevel;
            if (this.LineSpacing != (int)WdConstants.wdUndefined) myStyle.LineSpacing = this.LineSpacing;
            if (this.LineSpacingRule != undefined) myStyle.LineSpacingRule = (WdLineSpacing)this.LineSpacingRule;

            if (this.LeftIndent != (int)WdConstants.wdUndefined) myStyle.LeftIndent = this.LeftIndent;
            if (this.RightIndent != (int)WdConstants.wdUndefined) myStyle.RightIndent = this.RightIndent;
            if (this.FirstLineIndent != (int)WdConstants.wdUndefined) myStyle.FirstLineIndent = this.FirstLineIndent;
            if (this.WidowControl != undefined) myStyle.WidowControl = this.WidowControl;
            if (this.KeepTogether != undefined) myStyle.KeepTogether = this.KeepTogether;
            if (this.KeepWithNext != undefined) myStyle.KeepWithNext = this.KeepWithNext;
            if (this.PageBreakBefore != undefined) myStyle.PageBreakBefore = this.PageBreakBefore;
            Microsoft.Office.Interop.Word.Style myWordStyle = myStyle.Parent as Microsoft.Office.Interop.Word.Style;
            // Shading is written only for a Style-owned format and only when the stored color is
            // not -1, the fallback ReadFromVC passes to StringTools.AnalyzeColorValue.
            if (myWordStyle != null)
                if (this.BackgroundPatternColor != -1) 
                    myStyle.Shading.BackgroundPatternColor = (WdColor)this.BackgroundPatternColor;
            
            // An empty list leaves the target's tab stops untouched; otherwise all existing tabs
            // are cleared first and the stored ones re-added in list order, so the result is the
            // stored set rather than a merge.
            if (this.TabStops.Count > 0)
            {
                myStyle.TabStops.ClearAll();
                TabStops existingTabStops = myStyle.TabStops;
                for (int tabindex = 0; tabindex < this.TabStops.Count; tabindex++)
                {
                    existingTabStops.Add(this.TabStops[tabindex].Position,
                                         this.TabStops[tabindex].Alignment,
                                         this.TabStops[tabindex].Leader);
                }
            }

            if (myWordStyle != null) Borders.Apply(myStyle.Borders, false);
        }

        /// <summary>
        /// Puts the format back to fixed defaults: no spacing or indents, left alignment, body-text
        /// outline level, single line spacing, widow control on, the other pagination flags off and
        /// no tab stops. It reads none of this instance's fields and only involves the instance
        /// through Borders.Reset.
        /// </summary>
        public void Reset(ParagraphFormat myStyle)
        {
            myStyle.SpaceBefore = 0;
            myStyle.SpaceAfter = 0;
            myStyle.Alignment = 0;
            myStyle.OutlineLevel = WdOutlineLevel.wdOutlineLevelBodyText;
            myStyle.LineSpacing = 1.0F;
            myStyle.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;

            myStyle.LeftIndent = 0;
            myStyle.RightIndent = 0;
            myStyle.FirstLineIndent = 0;
            // Word's boolean properties are ints where -1 means true and 0 false, so -1 switches
            // widow control on.
            myStyle.WidowControl = -1;
            myStyle.KeepTogether = 0;
            myStyle.KeepWithNext = 0;
            myStyle.PageBreakBefore = 0;
            
            Microsoft.Office.Interop.Word.Style myWordStyle = myStyle.Parent as Microsoft.Office.Interop.Word.Style;
            // Shading and borders are reset only for a Style-owned format, in line with Fill and
            // Apply.
            if (myWordStyle != null)
                myStyle.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;
            myStyle.TabStops.ClearAll();
            if (myWordStyle != null)
                Borders.Reset(myStyle.Borders, false);
        }



        /// <summary>
        /// Stores each set field under the key condition + name, with condition taken from
        /// StyleInfo.GetConditionStringPrefix(conditionIndex); unset fields and an automatic
        /// background color produce no key. With userfriendly the values go through the text
        /// helpers below and StyleInfo's converters, otherwise the raw numbers or enum values are
        /// stored.
        /// </summary>
        public void WriteToVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = undefined, WdStyleType styleType = WdStyleType.wdStyleTypeParagraph)
        { 
            // Write Values
            string condition = StyleInfo.GetConditionStringPrefix(conditionIndex);
            if (this.SpaceBefore != (int)WdConstants.wdUndefined) vc[condition + "ParagraphSpaceBefore"] = SpaceBefore;
            if (this.SpaceAfter != (int)WdConstants.wdUndefined) vc[condition + "ParagraphSpaceAfter"] = SpaceAfter;
            if (this.Alignment != undefined) vc[condition + "ParagraphAlignment"] = ParagraphAlignmentToText(userfriendly, this.Alignment);
            if (this.OutlineLevel != undefined) vc[condition + "ParagraphOutlineLevel"] = (WdOutlineLevel)this.OutlineLevel;
            // Spacing is formatted together with the rule because the rule decides whether the
            // value appears in lines ('ze') or in points ('pt').
            if (this.LineSpacing != (int)WdConstants.wdUndefined) vc[condition + "ParagraphLineSpacing"] = LineSpacingToText(userfriendly, this.LineSpacing, this.LineSpacingRule);
            if (this.LineSpacingRule != undefined) vc[condition + "ParagraphLineSpacingRule"] = LineSpacingRuleToText(userfriendly, this.LineSpacingRule);
            if (this.LeftIndent != (int)WdConstants.wdUndefined) vc[condition + "ParagraphLeftIndent"] = StyleInfo.PointsToCm(userfriendly, LeftIndent);
            if (this.RightIndent != (int)WdConstants.wdUndefined) vc[condition + "ParagraphRightIndent"] = StyleInfo.PointsToCm(userfriendly, RightIndent);
            if (this.FirstLineIndent != (int)WdConstants.wdUndefined) vc[condition + "ParagraphFirstLineIndent"] = StyleInfo.PointsToCm(userfriendly, FirstLineIndent);
            if (this.WidowControl != undefined) vc[condition + "ParagraphWidowControl"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, this.WidowControl);
            if (this.KeepTogether != undefined) vc[condition + "ParagraphKeepTogether"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, this.KeepTogether);
            if (this.KeepWithNext != undefined) vc[condition + "ParagraphKeepWithNext"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, this.KeepWithNext);
            if (this.PageBreakBefore != undefined) vc[condition + "ParagraphPageBreakBefore"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, this.PageBreakBefore);
            if (this.BackgroundPatternColor != (int)WdColor.wdColorAutomatic) vc[condition + "ParagraphBackgroundPatternColor"] = StyleInfo.GetColorValueUserFriendly(userfriendly, this.BackgroundPatternColor);
            
            // Tab keys are numbered from 1 (TabPosition1, TabAlignment1, TabLeader1, then ...2)
            // while the list is 0-based, hence tabIndex - 1; ReadFromVC depends on this unbroken
            // numbering.
            for (int tabIndex = 1; tabIndex <= this.TabStops.Count; tabIndex++)
            {
                vc[condition + "TabPosition" + tabIndex.ToString()] = StyleInfo.PointsToCm(userfriendly, this.TabStops[tabIndex - 1].Position);
                vc[condition + "TabAlignment" + tabIndex.ToString()] = TabAlignmentToText(userfriendly, this.TabStops[tabIndex - 1].Alignment);
                vc[condition + "TabLeader" + tabIndex.ToString()] = TabLeaderToText(userfriendly, this.TabStops[tabIndex - 1].Leader);
            }

            // In Tabellen-Styles gibt es einen Laufzeitfehler wenn man versucht die Borders zu holen
            if (styleType != WdStyleType.wdStyleTypeTable)
                Borders.WriteToVC(vc, userfriendly, undefined, false);
        }

        /// <summary>
        /// Loads the fields from the same keys WriteToVC uses; where a default is passed to
        /// GetVariable, a missing key yields the undefined marker (or -1 for background color),
        /// which Apply then skips.
        /// </summary>
        public void ReadFromVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = undefined, WdStyleType styleType = WdStyleType.wdStyleTypeParagraph)
        {
            string condition = StyleInfo.GetConditionStringPrefix(conditionIndex);
            this.SpaceBefore = vc.GetVariable<float>(condition + "ParagraphSpaceBefore", (float)WdConstants.wdUndefined);
            this.SpaceAfter = vc.GetVariable<float>(condition + "ParagraphSpaceAfter", (float)WdConstants.wdUndefined);
            // Alignment is the only field whose reading path depends on userfriendly: raw mode
            // expects an int, friendly mode parses German text and still accepts digits.
            if (userfriendly == false)
                this.Alignment = vc.GetVariable<int>(condition + "ParagraphAlignment", undefined);
            else
                this.Alignment = AnalyzeParagraphAlignment(vc.GetVariable<string>(condition + "ParagraphAlignment", ""));
            this.OutlineLevel = vc.GetVariable<int>(condition + "ParagraphOutlineLevel", undefined);
            // The rule is read first, but AnalyzeLineSpacing does not consult it; it converts 'ze'
            // values to points on its own.
            this.LineSpacingRule = AnalyzeLineSpacingRule(vc.GetVariable<string>(condition + "ParagraphLineSpacingRule"));
            this.LineSpacing = AnalyzeLineSpacing(vc.GetVariable<string>(condition + "ParagraphLineSpacing", string.Empty));
            this.LeftIndent = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(condition + "ParagraphLeftIndent"));
            this.RightIndent = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(condition + "ParagraphRightIndent"));
            this.FirstLineIndent = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(condition + "ParagraphFirstLineIndent"));
            this.WidowControl = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(condition + "ParagraphWidowControl"));
            this.KeepTogether = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(condition + "ParagraphKeepTogether"));
            this.KeepWithNext = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(condition + "ParagraphKeepWithNext"));
            this.PageBreakBefore = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(condition + "ParagraphPageBreakBefore"));
            this.BackgroundPatternColor = StringTools.AnalyzeColorValue(vc.GetVariable<string>(condition+"ParagraphBackgroundPatternColor", ""), -1);

            // Reads TabPosition1, TabPosition2 and so on until the first missing position key;
            // e.g. keys for 1, 2 and 4 yield two tab stops, which are appended to TabStops.
            for (int tabIndex = 1; vc.Contains(condition + "TabPosition" + tabIndex.ToString()); tabIndex++)
            {
                TabInfo ti = new TabInfo();
                ti.Position = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(condition + "TabPosition" + tabIndex.ToString(), "0"));
                ti.Alignment = AnalzyeTabAlignment(vc.GetVariable<string>(condition + "TabAlignment" + tabIndex.ToString()));
                ti.Leader = AnalyzeTabLeader(vc.GetVariable<string>(condition + "TabLeader" + tabIndex.ToString()));
                this.TabStops.Add(ti);
            }

            if (styleType != WdStyleType.wdStyleTypeTable)
                Borders.ReadFromVC(vc, userfriendly, undefined, false);

        }


        /// <summary>
        /// Raw mode returns the enum itself; friendly mode maps each alignment to the German word
        /// AnalzyeTabAlignment parses back, and unknown values to an empty string.
        /// </summary>
        private object TabAlignmentToText(bool userfriendly, WdTabAlignment iAlignment)  
        {
            if(userfriendly == false) return iAlignment;
            switch(iAlignment)
            { 
                case WdTabAlignment.wdAlignTabBar:
                    return "Bar"; 
                case WdTabAlignment.wdAlignTabCenter:
                    return "Zentriert"; 
                case WdTabAlignment.wdAlignTabDecimal:
                    return "Dezimal"; 
                case WdTabAlignment.wdAlignTabLeft:
                    return "Links"; 
                case WdTabAlignment.wdAlignTabList:
                    return "Liste"; 
                case WdTabAlignment.wdAlignTabRight:
                    return "Rechts"; 
                default:
                    return String.Empty;
            }  
        }

        /// <summary>
        /// Empty text gives left, digits are cast straight to the enum, and German words are
        /// matched after lower-casing and trimming; anything unrecognised also gives left. E.g. '
        /// Rechts ' gives wdAlignTabRight.
        /// </summary>
        private WdTabAlignment AnalzyeTabAlignment(string sAlignment)
        {
            if(sAlignment == String.Empty) return WdTabAlignment.wdAlignTabLeft;
            Int32 alignment = 0;
            if(Int32.TryParse(sAlignment, out alignment)) return (WdTabAlignment)alignment;
            switch(sAlignment.ToLower().Trim())
            {
                case "bar":
                    return WdTabAlignment.wdAlignTabBar; 
                case "zentriert":
                    return WdTabAlignment.wdAlignTabCenter; 
                case "dezimal":
                    return WdTabAlignment.wdAlignTabDecimal; 
                case "links":
                    return WdTabAlignment.wdAlignTabLeft; 
                case "liste":
                    return WdTabAlignment.wdAlignTabList; 
                case "rechts":
                    return WdTabAlignment.wdAlignTabRight; 
                default:
                    return WdTabAlignment.wdAlignTabLeft;
            }  
        }

        /// <summary>
        /// Friendly names are exactly those AnalyzeTabLeader parses back, such as 'Leerschläge' for
        /// spaces; raw mode returns the enum.
        /// </summary>
        private object TabLeaderToText(bool userfriendly, WdTabLeader leader)
        {
            if (userfriendly == false) return leader;
            switch(leader)
            { 
                case WdTabLeader.wdTabLeaderDashes:
                    return "Striche"; 
                case WdTabLeader.wdTabLeaderDots:
                    return "Punkte"; 
                case WdTabLeader.wdTabLeaderHeavy:
                    return "Heavy"; 
                case WdTabLeader.wdTabLeaderLines:
                    return "Linie"; 
                case WdTabLeader.wdTabLeaderMiddleDot:
                    return "Striche und Punkte"; 
                case WdTabLeader.wdTabLeaderSpaces:
                    return "Leerschläge"; 
                default:
                    return String.Empty;
            }  
        }

        /// <summary>
        /// Null or empty text and unknown words both give spaces; digits are cast directly to the
        /// enum without a range check.
        /// </summary>
        private WdTabLeader AnalyzeTabLeader(string sLeader)
        {
            if(String.IsNullOrEmpty(sLeader)) return WdTabLeader.wdTabLeaderSpaces;
            Int32 leader;
            if(Int32.TryParse(sLeader, out leader)) return (WdTabLeader)leader;
            switch(sLeader.ToLower().Trim())
            {
                case "striche":
                    return WdTabLeader.wdTabLeaderDashes; 
                case "punkte":
                    return WdTabLeader.wdTabLeaderDots; 
                case "heavy":
                    return WdTabLeader.wdTabLeaderHeavy; 
                case "linie":
                    return WdTabLeader.wdTabLeaderLines; 
                case "striche und punkte":
                    return WdTabLeader.wdTabLeaderMiddleDot; 
                case "leerschläge":
                    return WdTabLeader.wdTabLeaderSpaces; 
                default:
                    return WdTabLeader.wdTabLeaderSpaces;
            }  
        }


        /// <summary>
        /// Only the four basic alignments have friendly names; any other value, such as a
        /// distribute alignment, becomes an empty string, which AnalyzeParagraphAlignment reads
        /// back as undefined.
        /// </summary>
        private object ParagraphAlignmentToText(bool userfriendly, int iAlignment)
        {
            if(userfriendly == false) return iAlignment;
            switch(iAlignment)
            { 
                case (int)WdParagraphAlignment.wdAlignParagraphLeft:
                    return "Links"; 
                case (int)WdParagraphAlignment.wdAlignParagraphCenter:
                    return "Zentriert"; 
                case (int)WdParagraphAlignment.wdAlignParagraphRight:
                    return "Rechts"; 
                case (int)WdParagraphAlignment.wdAlignParagraphJustify:
                    return "Block"; 
                default:
                    return String.Empty;
            }  
        }

        /// <summary>
        /// Empty or unknown text returns the undefined marker so that Apply leaves alignment
        /// untouched; digits pass through as they are.
        /// </summary>
        private int AnalyzeParagraphAlignment(string sAlignment)
        {
            if (String.IsNullOrEmpty(sAlignment)) return undefined;
            int iAlignment;
            if(Int32.TryParse(sAlignment, out iAlignment)) return iAlignment;
            switch(sAlignment.ToLower().Trim())
            {
                case "links":
                    return (int)WdParagraphAlignment.wdAlignParagraphLeft; 
                case "zentriert":
                    return (int)WdParagraphAlignment.wdAlignParagraphCenter; 
                case "rechts":
                    return (int)WdParagraphAlignment.wdAlignParagraphRight; 
                case "block":
                    return (int)WdParagraphAlignment.wdAlignParagraphJustify; 
                default:
                    return undefined;
            }  
        }

        // LineSpacingRule
        private object LineSpacingRuleToText(bool userfriendly, int iRule)
        {
            // The friendly text for 1.5 lines carries a leading apostrophe; AnalyzeLineSpacingRule
            // accepts it with or without that apostrophe and also with a dot.
            if(userfriendly == false) return iRule;

            switch(iRule)
            { 
                case (int)WdLineSpacing.wdLineSpaceSingle:
                    return "Einfach";
                case (int)WdLineSpacing.wdLineSpace1pt5:
                    return "'1,5 Zeilen";
                case (int)WdLineSpacing.wdLineSpaceAtLeast:
                    return "Mindestens";
                case (int)WdLineSpacing.wdLineSpaceDouble:
                    return "Doppelt";
                case (int)WdLineSpacing.wdLineSpaceExactly:
                    return "Exakt";
                case (int)WdLineSpacing.wdLineSpaceMultiple:
                    return "Mehrfach";
                default:
                    return String.Empty;
            }  
        }

        /// <summary>
        /// Friendly output depends on the rule: single, 1.5, double and multiple spacing are shown
        /// in lines ('ze') via WordBase.PointsToLines, at-least and exact spacing in points ('pt');
        /// an unknown or undefined rule gives an empty string.
        /// </summary>
        private object LineSpacingToText(bool userfriendly, float lineSpacing, int iRule)
        {
            if (userfriendly == false) return lineSpacing;
            switch (iRule)
            {
                case (int)WdLineSpacing.wdLineSpaceSingle:
                    return WordBase.PointsToLines(lineSpacing).ToString() + " ze";
                case (int)WdLineSpacing.wdLineSpace1pt5:
                    return WordBase.PointsToLines(lineSpacing).ToString() + " ze";
                case (int)WdLineSpacing.wdLineSpaceAtLeast:
                    return lineSpacing.ToString() + " pt";
                case (int)WdLineSpacing.wdLineSpaceDouble:
                    return WordBase.PointsToLines(lineSpacing).ToString() + " ze";
                case (int)WdLineSpacing.wdLineSpaceExactly:
                    return lineSpacing.ToString() + " pt";
                case (int)WdLineSpacing.wdLineSpaceMultiple:
                    return WordBase.PointsToLines(lineSpacing).ToString() + " ze";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Turns stored text into points. Empty text gives the undefined marker and plain numbers
        /// are taken as points. Otherwise the unit text from StringTools.NoNumbersRight decides:
        /// 'pt' keeps the number from StringTools.ExtractValueLeft, 'ze' converts it from lines
        /// with WordBase.LinesToPoints, and any other unit gives undefined.
        /// </summary>
        private float AnalyzeLineSpacing(string value)
        {
            if (value == String.Empty) return (float)WdConstants.wdUndefined;
            if (StringTools.IsNumeric(value)) return Convert.ToSingle(value);
            switch (StringTools.NoNumbersRight(value).Trim().ToLower())
            {
                case "pt":
                case "pt.":
                    return Convert.ToSingle(StringTools.ExtractValueLeft(value));
                case "ze":
                case "ze.":
                    return WordBase.LinesToPoints(Convert.ToSingle(StringTools.ExtractValueLeft(value)));
                default:
                    return (float)WdConstants.wdUndefined;

            }

        }

        /// <summary>
        /// Empty text gives undefined and digits pass through; German names are matched after
        /// lower-casing and trimming, with 'genau' as a second word for exact and three spellings
        /// for 1.5 lines.
        /// </summary>
        private int AnalyzeLineSpacingRule(string iRule)
        {
            if (iRule == String.Empty) return undefined;
            Int32 lineSpacingRule;
            if (Int32.TryParse(iRule, out lineSpacingRule)) return lineSpacingRule;
            switch (iRule.ToLower().Trim())
            {
                case "einfach":
                    return (int)WdLineSpacing.wdLineSpaceSingle;
                case "1,5 zeilen":
                case "'1,5 zeilen":
                case "1.5 zeilen":
                    return (int)WdLineSpacing.wdLineSpace1pt5;
                case "mindestens":
                    return (int)WdLineSpacing.wdLineSpaceAtLeast;
                case "doppelt":
                    return (int)WdLineSpacing.wdLineSpaceDouble;
                case "exakt":
                case "genau":
                    return (int)WdLineSpacing.wdLineSpaceExactly;
                case "mehrfach":
                    return (int)WdLineSpacing.wdLineSpaceMultiple;
                default:
                    return undefined;
            }
        }


    }
}
