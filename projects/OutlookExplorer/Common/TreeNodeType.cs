/*
 * Numbers tree node kinds explicitly: None 0, File 1, Folder 2, so default(TreeNodeType) is None.
 */
namespace OutlookExplorer.Common
{
    public enum TreeNodeType
    {
        None = 0,
        File = 1,
        Folder = 2,
    };
}
