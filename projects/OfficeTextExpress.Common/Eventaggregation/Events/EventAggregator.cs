using System;
using System.Collections.Generic;

namespace OfficeTextExpress.Common.Eventaggregation.Events
{
    /// <summary>
    /// Hands out one event object per event type, so publishers and subscribers meet without
    /// knowing each other.
    /// </summary>
    public class EventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        /// <summary>
        /// The event of this type, created on the first request.
        /// </summary>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existingEvent;
                if (!_events.TryGetValue(typeof(TEventType), out existingEvent))
                {
                    existingEvent = new TEventType();
                    _events.Add(typeof(TEventType), existingEvent);
                }
                return (TEventType)existingEvent;
            }
        }
    }
}
