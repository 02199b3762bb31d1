/*
 * Message carrying one flag, DoRebuild, set by the constructor and writable afterwards.
 */
namespace OutlookExplorer.Messages
{
    public class RebuildRepositoryMessage
    {
        public RebuildRepositoryMessage(bool doRebuild)
        {
            DoRebuild = doRebuild;
        }

        public bool DoRebuild { get; set; }
    }
}
