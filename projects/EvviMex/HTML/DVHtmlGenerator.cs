/*
 * Builds an HTML document as text by appending fragments to one shared StringBuilder, and GetHTML
 * returns everything appended so far. Start and end methods append their tags separately and
 * nothing tracks what is open, so callers must pair and nest body, paragraph and span calls
 * themselves. CreateStyle turns an HTMLInfo into an inline style attribute. When no info is given,
 * paragraphs and hyperlinks use defaults stored by the SetDefaultStyle methods. A default only
 * affects calls made after it is set, because the style is resolved when each fragment is
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EvviMex.HTML
{
    public class DVHtmlGenerator
    {
        private string _paragraphDefaultStyle;
        private string _hyperlinkDefaultStyle;
        /// <summary>
        /// Nothing here clears this buffer, so output accumulates for the life of the instance.
        /// </summary>
        StringBuilder sb = new StringBuilder(40960);
        public DVHtmlGenerator()
        {

        }
        // Constants
        private const string QQ = "\"";

        /// <summary>
        /// With null info, CreateStyle returns empty and a bare &lt;body&gt; tag is written.
        /// </summary>
        public void StartBody(HTMLInfo info = null)
        {
            var style = CreateStyle(info);
            var text = "<body" + (string.IsNullOrEmpty(style) ? "" : " " + style) + ">\r\n";
            sb.Append(text);
        }

        public void EndBody()
        {
            sb.Append("</body>\r\n");
        }
        public void SetDefaultStyleForParagraph(HTMLInfo info)
        {
            _paragraphDefaultStyle = CreateStyle(info);
        }

        public void SetDefaultStyleForHyperlink(HTMLInfo info)
        {
            _hyperlinkDefaultStyle = CreateStyle(info);
        }
        public void AddParagraph(string text = "", HTMLInfo info = null, bool keepSpace = false)
        {
            // Gives an empty paragraph a non-breaking space so the element still has content.
            if (string.IsNullOrEmpty(text))
            {
                text = "&nbsp;";
            }
            if(keepSpace)
            {
                // Turns each space into &nbsp; so runs of spaces are not collapsed by HTML: "a  b"
                // becomes "a&nbsp;&nbsp;b".
                text = text.Replace(" ", "&nbsp;");
            }
            string style;
            if (info != null)
            {
                style = CreateStyle(info);
            }
            else
            {
                // Stays null until SetDefaultStyleForParagraph is called; IsNullOrEmpty below
                // treats null like empty and writes a bare <p>.
                style = _paragraphDefaultStyle;
            }
            string startTag = "<p" + (string.IsNullOrEmpty(style) ? "" : " " + style) + ">";
            sb.Append(startTag);
            sb.Append(text);
            sb.Append("</p>\r\n");
        }
        /// <summary>
        /// Leaves the paragraph open so spans or links can follow; EndParagraph must close it.
        /// </summary>
        public void StartParagraph(string text = "", HTMLInfo info = null)
        {
            string style;
            if (info != null)
            {
                style = CreateStyle(info);
            }
            else
            {
                style = _paragraphDefaultStyle;
            }
            string startTag = "<p" + (string.IsNullOrEmpty(style) ? "" : " " + style) + ">";
            sb.Append(startTag);
            sb.Append(text);
        }
        public void EndParagraph(string text = "")
        {
            sb.Append(text);
            sb.Append("</p>\r\n");
        }
        /// <summary>
        /// Spans have no default style, so null info gives a bare &lt;span&gt;.
        /// </summary>
        public void StartSpan(string text = "", HTMLInfo info = null)
        {
            var style = CreateStyle(info);
            string startTag = "<span" + (string.IsNullOrEmpty(style) ? "" : " " + style) + ">";
            sb.Append(startTag);
            sb.Append(text);
        }
        public void EndSpan(string text = "")
        {
            sb.Append(text);
            sb.Append("</span>");
        }
        public void AddHyperlink(string linkText, string linkAddress, string linkTarget = "_blank", HTMLInfo info = null)
        {
            string style;
            if (info != null)
            {
                style = CreateStyle(info);
            }
            else
            {
                style = _hyperlinkDefaultStyle;
            }
            // Each attribute ends with a space, so the style attribute or the closing > can follow
            // directly.
            string value = "<a href=\"" + linkAddress + "\" ";
            // Null or empty linkTarget leaves out the target attribute.
            if (!string.IsNullOrEmpty(linkTarget))
            {
                value = value + "target=\"" + linkTarget + "\" ";
            }
            if (!string.IsNullOrEmpty(style))
            {
                value = value + style;
            }
            value = value + ">" + linkText + "</a>";
            sb.Append(value);
        }
        public string GetHTML()
        {
            return sb.ToString();
        }

        /// <summary>
        /// Adds one CSS declaration for each field that is set: -999 marks an unset number and
        /// empty or whitespace an unset font. Bold with FontSize "12pt" gives
        /// style="font-size:12pt; font-weight:bold;".
        /// </summary>
        private string CreateStyle(HTMLInfo info)
        {
            if (info == null)
            {
                return string.Empty;
            }
            IList<string> list = new List<string>();
            if (!string.IsNullOrWhiteSpace(info.Font))
            {
                list.Add($"font-family:'{info.Font}'");
            }
            if (!string.IsNullOrWhiteSpace(info.FontSize))
            {
                list.Add($"font-size:{info.FontSize}");
            }
            if (info.Bold)
            {
                list.Add("font-weight:bold");
            }
            if (info.Italic)
            {
                list.Add("font-style:italic");
            }
            if (info.Underline)
            {
                list.Add("text-decoration:underline");
            }
            if (info.Margin != -999)
            {
                // Margin and padding are written as bare numbers without a unit.
                list.Add($"margin:{info.Margin}");
            }
            if (info.PaddingTop != -999)
            {
                list.Add($"padding-top:{info.PaddingTop}");
            }
            if (info.PaddingBottom != -999)
            {
                list.Add($"padding-bottom:{info.PaddingBottom}");
            }
            if (!string.IsNullOrEmpty(info.TextColor))
            {
                // A value starting with # is used as given; anything else goes to Convert.ToInt32,
                // which throws if it is not numeric.
                if (info.TextColor.Substring(0, 1) == "#")
                {
                    list.Add("color:" + info.TextColor); 
                }
                else
                {
                    int num = Convert.ToInt32(info.TextColor);
                    if (num >= 0)
                    {
                        // Red is taken from the low byte, then green, then blue: 255 gives
                        // rgb(255,0,0) and 65280 gives rgb(0,255,0). Negative numbers add no
                        // colour.
                        int num2 = num % 256;
                        int num3 = num / 256 % 256;
                        int num4 = num / 65536 % 256;
                        list.Add($"color:rgb({num2},{num3},{num4})");
                    }
                }
            }
            // Returns empty rather than an empty style attribute.
            if (list.Count <= 0)
            {
                return string.Empty;
            }
            return "style=\"" + string.Join("; ", list) + ";\"";
        }
    }
}
