/*
 * Carries one full file name, which is set only through the constructor.
 */
namespace OutlookExplorer.CustomEventArgs
{
    #region LoadFileEventArgs
    public class LoadFileEventArgs
    {
        public LoadFileEventArgs(string s)
        {
            this.FullFileName = s;
        }

        public string FullFileName { get; private set; }
    }
    #endregion
}
