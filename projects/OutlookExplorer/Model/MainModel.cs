/*
 * Model for the main view; its constructor and Dispose(bool) do nothing.
 */
using OfficeTextExpress.Common.MVP;

namespace OutlookExplorer.Model
{
    public class MainModel : ModelBase
    {
        public MainModel()
        {
        }

        internal void Dispose(bool disposing)
        {

        }
    }
}
