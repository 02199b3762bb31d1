/*
 * Carries an RTF file name and a place index as one payload object; both properties stay settable
 * after construction.
 */
namespace OutlookExplorer.CustomEventArgs
{
    #region AddToFavouritesEventArgs
    public class AddToFavouritesEventArgs
    {
        public AddToFavouritesEventArgs(string rtfFileName, int place)
        {
            this.RtfFileName = rtfFileName;
            this.Place = place;
        }

        public string RtfFileName { get; set; }
        public int Place { get; set; }
    }
    #endregion
}
