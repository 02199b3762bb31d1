/*
 * Holds named constants for Word styling. These are string keys for style, font, paragraph, tab,
 * border line, list level and table settings, names of document properties and fixed styles, and
 * default measures, font names and character codes for bullet, numbering and outline levels. Every
 * member is a compile-time const, so callers use them without an instance. Each value is copied
 * into referencing code when it compiles, so changing one needs a rebuild of that code.
 */
namespace EvviMex.OfficeTools.Word
{
    public class StyleConst
    {
        /// <summary>
        /// Each key's text equals its member name. A member can be renamed without changing the
        /// stored text, but editing the text changes what every caller reads or writes.
        /// </summary>
        public const string StyleName = "StyleName";
        public const string StyleType = "StyleType";
        public const string BaseStyleName = "BaseStyleName";
        public const string NextParagraphStyle = "NextParagraphStyle";

        public const string LanguageID = "LanguageID";
        public const string NoProofing = "NoProofing";

        public const string FontName = "FontName";
        public const string FontSize = "FontSize";
        public const string FontItalic = "FontItalic";
        public const string FontBold = "FontBold";

        public const string FontSuperscript = "FontSuperscript";
        public const string FontSubscript = "FontSubscript";

        /// <summary>
        /// Underline and hidden share the Font prefix with the size and style keys, so all font
        /// settings can be told apart from paragraph keys by prefix.
        /// </summary>
        public const string FontUnderline = "FontUnderline";
        public const string FontHidden = "FontHidden";

        public const string FontTextColor = "FontTextColor";

        public const string ParagraphSpaceBefore = "ParagraphSpaceBefore";
        public const string ParagraphSpaceAfter = "ParagraphSpaceAfter";
        public const string ParagraphAlignment = "ParagraphAlignment";
        public const string ParagraphOutlineLevel = "ParagraphOutlineLevel";
        public const string ParagraphLineSpacingRule = "ParagraphLineSpacingRule";
        public const string ParagraphLineSpacing = "ParagraphLineSpacing";
        public const string ParagraphLeftIndent = "ParagraphLeftIndent";
        public const string ParagraphRightIndent = "ParagraphRightIndent";
        public const string ParagraphFirstLineIndent = "ParagraphFirstLineIndent";
        public const string ParagraphWidowControl = "ParagraphWidowControl";
        public const string ParagraphKeepTogether = "ParagraphKeepTogether";
        public const string ParagraphKeepWithNext = "ParagraphKeepWithNext";
        public const string ParagraphPageBreakBefore = "ParagraphPageBreakBefore";

        /// <summary>
        /// Background pattern color has two distinct keys, one under the Paragraph prefix and one
        /// under Shading, and they are not interchangeable text.
        /// </summary>
        public const string ParagraphBackgroundPatternColor = "ParagraphBackgroundPatternColor";
        public const string ShadingBackgroundPatternColor = "ShadingBackgroundPatternColor";

        public const string TabPosition = "TabPosition";
        public const string TabAlignment = "TabAlignment";
        public const string TabLeader = "TabLeader";

        public const string LineStyle = "LineStyle";
        public const string LineWidth = "LineWidth";
        public const string LineColor = "LineColor";
        public const string LineDistance = "LineDistance";

        /// <summary>
        /// These position keys break the name-equals-text pattern and hold only the side word, such
        /// as "Top", with no Line prefix.
        /// </summary>
        public const string LinePositionTop = "Top";
        public const string LinePositionBottom = "Bottom";
        public const string LinePositionLeft = "Left";
        public const string LinePositionRight = "Right";
        public const string LinePositionHorizontal = "Horizontal";
        public const string LinePositionVertical = "Vertical";

        public const string ListLevelFontName = "ListLevelFontName";
        public const string ListLevelNumberPosition = "ListLevelNumberPosition";
        public const string ListLevelNumberFormat = "ListLevelNumberFormat";
        public const string ListLevelTrailingCharacter = "ListLevelTrailingCharacter";
        public const string ListLevelAlignment = "ListLevelAlignment";
        public const string ListLevelNumberStyle = "ListLevelNumberStyle";
        public const string ListLevelTextPosition = "ListLevelTextPosition";
        public const string ListLevelTabPosition = "ListLevelTabPosition";
        public const string ListLevelResetOnHigher = "ListLevelResetOnHigher";
        public const string ListLevelLinkStyle = "ListLevelLinkStyle";

        public const string TableColumnStripe = "TableColumnStripe";
        public const string TableRowStripe = "TableRowStripe";
        public const string TableLeftIndent = "TableLeftIndent";
        public const string TableAlignment = "TableAlignment";
        public const string BottomPadding = "BottomPadding";
        public const string TopPadding = "TopPadding";
        public const string LeftPadding = "LeftPadding";
        public const string RightPadding = "RightPadding";

        //Mandatory document properties
        public const string DocProperty_IndentLevel1 = "IndentLevel1_";
        /// <summary>
        /// The indent property names here and the header indent names below end in an underscore
        /// that is part of the value, unlike BulletFont, BulletUnicode and HeaderNumbers.
        /// </summary>
        public const string DocProperty_IndentNumberToText = "IndentNumberToText_";
        public const string DocProperty_IndentNextLevel = "IndentNextLevel_";

        public const string DocProperty_BulletFont = "BulletFont";
        public const string DocProperty_BulletUnicode = "BulletUnicode";

        public const string DocProperty_HeaderIndentLevel1 = "HeaderIndentLevel1_";
        public const string DocProperty_HeaderIndentNumberToText = "HeaderIndentNumberToText_";
        public const string DocProperty_HeaderIndentIncrementLeft = "HeaderIndentIncrementLeft_";
        public const string DocProperty_HeaderIndentIncrementText = "HeaderIndentIncrementText_";
        public const string DocProperty_HeaderNumbers = "HeaderNumbers";

        /// <summary>
        /// Style name values contain spaces and a non-ASCII letter, so any comparison with names
        /// taken from a document must match this exact text.
        /// </summary>
        public const string StyleName_DV_Aufzählung = "DV Aufzählung";

        /// <summary>
        /// Bullet level one starts at 1 where numbering starts at 0, and the bullet indent and
        /// per-level increment are both 0.5; no unit is attached to these floats.
        /// </summary>
        public const float DefaultBulletLeftLevel1 = 1f;
        public const float DefaultBulletIndent = 0.5f;
        public const float DefaultBulletLevelIncrement = 0.5f;

        /// <summary>
        /// Eine Stufe
        /// </summary>
        public const string DefaultBullet1Fontname = "Wingdings";

        /// <summary>
        /// Stored as an int and paired by name with DefaultBullet1Fontname.
        /// </summary>
        public const int DefaultBullet1UniCode = -3929;

        /// <summary>
        /// Alle Folgestufen
        /// </summary>
        public const string DefaultBullet2Fontname = "Symbol";

        public const int DefaultBullet2UniCode = -4051;


        /// <summary>
        /// The third level repeats the second level's font name and code, so levels two and three
        /// default to the same font and code.
        /// </summary>
        public const string DefaultBullet3Fontname = "Symbol";
        public const int DefaultBullet3UniCode = -4051;

        public const string StyleName_DV_Nummerierung = "DV Nummerierung";

        /// <summary>
        /// Numbering uses 0.65 for both indent and per-level increment, the same value as the
        /// header number-to-text default below.
        /// </summary>
        public const float DefaultNumberLeftLevel1 = 0f;
        public const float DefaultNumberIndent = 0.65f;
        public const float DefaultNumberLevelIncrement = 0.65f;

        public const string StyleName_DV_Gliederung = "DV Gliederung";
        public const float DefaultHeaderNumberToText = 0.65f;
        /// <summary>
        /// Header defaults add nothing to the left position per level (0) while the text increment
        /// is 0.25.
        /// </summary>
        public const float DefaultHeaderIndentIncrementLeft = 0f;
        public const float DefaultHeaderIncrementText = 0.25f;

        public const string DefaultAnkerStyle = "AA Anker";


    }
}
