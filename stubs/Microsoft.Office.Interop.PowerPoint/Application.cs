// Stand-in for Microsoft.Office.Interop.PowerPoint: the project only declares an alias of this
// namespace and calls nothing in it, so the namespace holds just the application type.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// PowerPoint's application; no member is used.
    /// </summary>
    public class Application
    {
    }
}
