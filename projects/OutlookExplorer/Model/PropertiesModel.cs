/*
 * Model for the properties view; its constructor and Dispose(bool) are both empty, so disposal
 * releases nothing.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Common;

namespace OutlookExplorer.Model
{
    public class PropertiesModel : ModelBase
    {
        public PropertiesModel()
        {
        }

        internal void Dispose(bool disposing)
        {

        }

    }
}
