/*
 * Defines string keys as public constants so every caller uses one spelling for each. Most values
 * are the identifier with a dv prefix, and a few equal the identifier itself.
 */
namespace EvviMex.OfficeTools.Constants
{
  public class VariableNames
  {
    public const string TemplateLanguage = "dvTemplateLanguage";
    public const string AutoLanguage = "dvAutoLanguage";
    public const string TemplateVersion = "dvTemplateVersion";
    public const string TemplateType = "dvTemplateType";
    public const string TemplateName = "dvTemplateName";
    public const string TTAutoRunFlag = "dvTTAutoRunFlag";
    /// <summary>
    /// The value is the shorter dvDocPW rather than dv plus the identifier, so search for that
    /// string when tracing where it is used.
    /// </summary>
    public const string DocumentPassword = "dvDocPW";
    public const string SupportedLanguages = "dvSupportedLanguages";

    public const string HasLetterDate = "dvHasLetterDate";

    public const string DocCreateDate = "dvDocCreateDate";
    public const string DefaultStyleNamePrefix = "dvDefaultStyleNamePrefix";
    public const string AuthorStyle = "dvAuthorStyle";
    public const string AuthorStylesCount = "dvAuthorStylesCount";
    /// <summary>
    /// Unlike most names here, this and the Salesforce names carry no "dv" prefix.
    /// </summary>
    public const string DocumentID = "DocumentID";

    public const string DefaultBulletStyleName = "dvDefaultBulletStyleName";
    public const string DefaultNumberStyleName = "dvDefaultNumberStyleName";
    public const string DefaultHeadingStyleName = "dvDefaulHeadingStyleName";


    /// <summary>
    /// These four values equal their identifiers exactly.
    /// </summary>
    public const string SalesforceP1P2Selector = "SalesforceP1P2Selector";
    public const string SalesforceP1Name = "SalesforceP1Name";
    public const string SalesforceP2Name = "SalesforceP2Name";
    public const string SalesforceShowP1P2Form = "SalesforceShowP1P2Form";

    /// <summary>
    /// This value also has no dv prefix and equals the identifier.
    /// </summary>
    public const string MarkUnprotectedCCFields = "MarkUnprotectedCCFields";
    /// <summary>
    /// The value ends in an underscore because it is a prefix, so appending 2 would give
    /// dvSheetToPrint_2.
    /// </summary>
    public const string PrefixSheetToPrint = "dvSheetToPrint_";

    /// <summary>
    /// The Prop_ part of these identifiers does not appear in their values, which start with dv
    /// instead.
    /// </summary>
    public const string Prop_SlideUpdateRootPath = "dvSlideUpdateRootPah";
    public const string Prop_DoSlideUpdate = "dvDoSlideUpdate";
    public const string Prop_AutoInsertSlideCheckbox = "dvAutoInsertSlideCheckbox";
    public const string Prop_IncludeFirstAndLastSlideInPDF = "dvIncludeFirstAndLastSlideInPDF";
  }
}
