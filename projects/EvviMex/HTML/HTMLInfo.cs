/*
 * Carries optional formatting for DVHtmlGenerator's CreateStyle; empty strings, false flags and
 * the -999 default mark values left out of the style.
 */
namespace EvviMex.HTML
{
    public class HTMLInfo
    {
        public string Font { get; set; } = string.Empty;
        public string FontSize { get; set; } = string.Empty;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public string TextColor { get; set; } = string.Empty;
        public int Margin { get; set; } = -999;
        public int PaddingTop { get; set; } = -999;
        public int PaddingBottom { get; set; } = -999;
    }
}
