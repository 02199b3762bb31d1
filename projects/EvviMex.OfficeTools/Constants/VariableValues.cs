namespace EvviMex.OfficeTools.Constants
{
  public class VariableValues
  {
    /// <summary>
    /// Stored value, not a variable name, so it has no "dv" prefix.
    /// </summary>
    public const string TemplateToolDocument = "TT";
  }
}
