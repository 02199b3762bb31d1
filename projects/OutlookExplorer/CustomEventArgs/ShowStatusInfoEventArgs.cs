/*
 * Carries two text block counts, a maximum and an actual count, as plain integers; both properties
 * stay settable after construction.
 */
namespace OutlookExplorer.CustomEventArgs
{
    #region ShowStatusInfoEventArgs
    public class ShowStatusInfoEventArgs
    {
        public ShowStatusInfoEventArgs(int maxTbCount, int actTbCount)
        {
            this.MaxTBcount = maxTbCount;
            this.ActTBcount = actTbCount;
        }

        public int MaxTBcount { get; set; }
        public int ActTBcount { get; set; }
    }
    #endregion
}
