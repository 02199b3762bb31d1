/*
 * Holds the padding, font, borders and shading of a Word table style or one of its conditional
 * parts. Fill copies them from a Word object, Apply writes them back onto one, and WriteToVC and
 * ReadFromVC move them to and from a variable collection under keys built from a condition prefix.
 * A sentinel marks padding as unset, and Apply and WriteToVC skip any padding left at it.
 * CleanRedundantInfos sets padding that equals a master style's back to the sentinel, so later
 * steps only carry differences.
 */
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Word {
    public class ConditionalStyleInfo {
        /// <summary>
        /// Serves both as the unset marker for padding and as the default conditionIndex, which the
        /// VC methods treat as having no condition and therefore skip Font.
        /// </summary>
        const int undefined = 9999999;
        public FontInfo Font;
        public BordersInfo Borders;
        public ShadingInfo Shading;
        public float BottomPadding = undefined;
        public float TopPadding = undefined;
        public float LeftPadding = undefined;
        public float RightPadding = undefined;
        public int BackgroundPatternColor;

        #region Constructor
        /// <summary>
        /// Sub-objects are created here so Fill, Apply and the VC methods can call into them
        /// without null checks.
        /// </summary>
        public ConditionalStyleInfo() {
            this.Font = new FontInfo();
            this.Borders = new BordersInfo();
            this.Shading = new ShadingInfo();
        }
        #endregion Constructor
        #region Fill

        /// <summary>
        /// The dynamic parameter lets the same code read a ConditionalStyle or another Word style
        /// element with matching members.
        /// </summary>
        public void Fill(dynamic myStyle) {
            this.BottomPadding = myStyle.BottomPadding;
            this.TopPadding = myStyle.TopPadding;
            this.LeftPadding = myStyle.LeftPadding;
            this.RightPadding = myStyle.RightPadding;

            if(myStyle is Microsoft.Office.Interop.Word.ConditionalStyle) { //Font is not present in the Document StyleElement even when Condition exists
                this.Font.Fill(myStyle.Font);
            }
            this.Borders.Fill(myStyle.Borders, true);
            this.Shading.Fill(myStyle.Shading);
        }
        #endregion Fill
        #region Apply

        public void Apply(dynamic myStyle) {
            if(myStyle is Microsoft.Office.Interop.Word.ConditionalStyle) { //Font is not present in the Document StyleElement even when Condition exists
                this.Font.Apply(myStyle.Font);
            }
            this.Borders.Apply(myStyle.Borders, true);
            this.Shading.Apply(myStyle.Shading);

            // Only padding that holds a value overwrites the target; a sentinel leaves Word's
            // existing padding untouched, so a cleaned style overrides only what differs.
            if(this.BottomPadding != undefined) { myStyle.BottomPadding = this.BottomPadding; }
            if(this.TopPadding != undefined) { myStyle.TopPadding = this.TopPadding; }
            if(this.LeftPadding != undefined) { myStyle.LeftPadding = this.LeftPadding; }
            if(this.RightPadding != undefined) { myStyle.RightPadding = this.RightPadding; }
        }
        #endregion
        #region WriteToVC, ReadFromVC

        public void WriteToVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = undefined) {
            string Prefix = StyleInfo.GetConditionStringPrefix(conditionIndex);
            // Each key is the condition prefix plus the property name, and each value goes through
            // PointsToCm together with the userfriendly flag.
            if(this.BottomPadding != undefined) { vc[Prefix + "BottomPadding"] = StyleInfo.PointsToCm(userfriendly, this.BottomPadding); }
            if(this.TopPadding != undefined) { vc[Prefix + "TopPadding"] = StyleInfo.PointsToCm(userfriendly, this.TopPadding); }
            if(this.LeftPadding != undefined) { vc[Prefix + "LeftPadding"] = StyleInfo.PointsToCm(userfriendly, this.LeftPadding); }
            if(this.RightPadding != undefined) { vc[Prefix + "RightPadding"] = StyleInfo.PointsToCm(userfriendly, this.RightPadding); }

            this.Borders.WriteToVC(vc, userfriendly, conditionIndex, true);
            this.Shading.WriteToVC(vc, userfriendly, conditionIndex);
            if(conditionIndex != undefined) { this.Font.WriteToVC(vc, userfriendly, conditionIndex); } //Font is not present in the Document StyleElement
        }

        public void ReadFromVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = undefined) {
            string Prefix = StyleInfo.GetConditionStringPrefix(conditionIndex);
            // Every padding is assigned from the collection, so whatever AnalyzePointOrCmValue
            // returns for a missing variable replaces the current value.
            this.BottomPadding = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(Prefix + "BottomPadding"));
            this.TopPadding = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(Prefix + "TopPadding"));
            this.LeftPadding = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(Prefix + "LeftPadding"));
            this.RightPadding = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(Prefix + "RightPadding"));

            this.Borders.ReadFromVC(vc, userfriendly, conditionIndex, true);
            this.Shading.ReadFromVC(vc, userfriendly, conditionIndex);
            // Font is read only when a condition index is given, the same as in WriteToVC.
            if(conditionIndex != undefined) { this.Font.ReadFromVC(vc, userfriendly, conditionIndex); } //Font is not present in the Document StyleElement
        }
        #endregion
        #region CleanRedundantInfos

        /// <summary>
        /// Compares floats exactly and touches only padding. For example, TopPadding 5 against a
        /// master's 5 becomes the sentinel, while 6 against 5 is kept. Borders, Shading and Font
        /// are left as they are.
        /// </summary>
        public void CleanRedundantInfos(ConditionalStyleInfo masterStyle) {
            if(this.BottomPadding == masterStyle.BottomPadding) { this.BottomPadding = undefined; }
            if(this.TopPadding == masterStyle.TopPadding) { this.TopPadding = undefined; }
            if(this.LeftPadding == masterStyle.LeftPadding) { this.LeftPadding = undefined; }
            if(this.RightPadding == masterStyle.RightPadding) { this.RightPadding = undefined; }
        }
        #endregion CleanRedundantInfos
    }
}
