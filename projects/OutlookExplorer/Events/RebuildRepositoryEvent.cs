/*
 * Event type for the event aggregator, published with a RebuildRepositoryMessage payload; it adds
 * no members.
 */
using OfficeTextExpress.Common.Eventaggregation.Presentation.Events;
using OutlookExplorer.Messages;

namespace OutlookExplorer.Events
{
    public class RebuildRepositoryEvent : CompositePresentationEvent<RebuildRepositoryMessage>
    {
    }
}
