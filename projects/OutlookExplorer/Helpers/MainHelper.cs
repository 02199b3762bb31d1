/*
 * Provides a lazily created single instance whose constructor gets the shared EventAggregator from
 * the common container by the id "EventAggregator", and creates and registers one when the lookup
 * returns none.
 */
using OfficeTextExpress.Common.Eventaggregation.Events;

namespace OutlookExplorer.Helpers
{
    public class MainHelper
    {
        static MainHelper _instance;
        public static Microsoft.Office.Interop.Outlook.Application myApp;
        EventAggregator _eventAggregator;

        private MainHelper()
            : base()
        {
            this._eventAggregator = OfficeTextExpress.Common.Container.Container.Instance.GetInstanceById<EventAggregator>("EventAggregator") as EventAggregator;
            // A null here also covers a registered object that is not an EventAggregator, because
            // the as cast yields null for it.
            if (this._eventAggregator == null)
            {
                this._eventAggregator = new EventAggregator();
                OfficeTextExpress.Common.Container.Container.Instance.RegisterInstance(this._eventAggregator, "EventAggregator");
            }
        }

        public static MainHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MainHelper();
                }

                return _instance;
            }
        }
    }
}
