/*
 * Gives a lazily created single instance that passes repository-rebuild requests on as
 * RebuildRepositoryEvent publications, using the EventAggregator found in or added to the common
 * container under the id "EventAggregator". MainHelper uses the same id, so whichever helper is
 * built first registers the aggregator that the other can then look up.
 */
using OfficeTextExpress.Common.Eventaggregation.Events;
using OutlookExplorer.Events;
using OutlookExplorer.Messages;

namespace OutlookExplorer.Helpers
{
    public class RepositoryHelper
    {
        static RepositoryHelper _instance;
        EventAggregator _eventAggregator;

        public static RepositoryHelper Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new RepositoryHelper();
                }

                return _instance;
            }
        }

        private RepositoryHelper()
            : base()
        {
            this._eventAggregator = OfficeTextExpress.Common.Container.Container.Instance.GetInstanceById<EventAggregator>("EventAggregator") as EventAggregator;
            if (this._eventAggregator == null)
            {
                this._eventAggregator = new EventAggregator();
                OfficeTextExpress.Common.Container.Container.Instance.RegisterInstance(this._eventAggregator, "EventAggregator");
            }
        }

        public void RebuildRepositoryView(bool doRefresh)
        {
            // Publishes a RebuildRepositoryMessage carrying doRefresh to the event's subscribers,
            // and sends nothing if the aggregator field is null.
            if (_eventAggregator != null)
            {
                _eventAggregator.GetEvent<RebuildRepositoryEvent>().Publish(new RebuildRepositoryMessage(doRefresh));
            }
        }
    }
}
