/*
 * Holds a single shading color and moves it between a Word Shading object and an
 * IVariableCollection: Fill reads it, Apply writes it, and WriteToVC and ReadFromVC store and load
 * it under 'ShadingBackgroundPatternColor' with the condition prefix.
 */
using Microsoft.Office.Interop.Word;
using EvviMex.Tools;
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Word
{
    public class ShadingInfo
    {
        public int BackgroundPatternColor = (int)WdColor.wdColorAutomatic;

        public ShadingInfo() { }

        public void Fill(Shading myStyle)
        {
            this.BackgroundPatternColor = (int)myStyle.BackgroundPatternColor;
        }

        public void Apply(Shading myStyle)
        {
            // Only the undefined marker is skipped, so a new instance, which starts at automatic,
            // sets the color to automatic.
            if (this.BackgroundPatternColor != (int)WdConstants.wdUndefined) myStyle.BackgroundPatternColor = (WdColor)this.BackgroundPatternColor;
        }
        public void WriteToVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = (int)WdConstants.wdUndefined)
        {
            // Write Values
            string condition = StyleInfo.GetConditionStringPrefix(conditionIndex);
            // An automatic color writes no key.
            if (this.BackgroundPatternColor != (int)WdColor.wdColorAutomatic) vc[condition + "ShadingBackgroundPatternColor"] = StyleInfo.GetColorValueUserFriendly(userfriendly, this.BackgroundPatternColor);
        }

        public void ReadFromVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = (int)WdConstants.wdUndefined)
        {
            string condition = StyleInfo.GetConditionStringPrefix(conditionIndex);
            // The undefined marker is passed as the fallback color, so an Apply after a read
            // without this key leaves the shading alone.
            this.BackgroundPatternColor = StringTools.AnalyzeColorValue(vc.GetVariable<string>(condition + "ShadingBackgroundPatternColor", ""), (int)WdConstants.wdUndefined);
        }

    }
}
