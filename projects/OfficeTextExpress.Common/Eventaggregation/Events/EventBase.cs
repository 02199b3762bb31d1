using System.Collections.Generic;

namespace OfficeTextExpress.Common.Eventaggregation.Events
{
    /// <summary>
    /// Base of the aggregated events: keeps the subscriptions by their token.
    /// </summary>
    public abstract class EventBase
    {
        private readonly Dictionary<SubscriptionToken, object> _subscriptions = new Dictionary<SubscriptionToken, object>();

        /// <summary>
        /// Current subscriptions; a copy, so handlers may subscribe or unsubscribe while an event
        /// is published.
        /// </summary>
        protected List<object> Subscriptions
        {
            get
            {
                lock (_subscriptions)
                {
                    return new List<object>(_subscriptions.Values);
                }
            }
        }

        protected SubscriptionToken AddSubscription(object subscription)
        {
            SubscriptionToken token = new SubscriptionToken();
            lock (_subscriptions)
            {
                _subscriptions.Add(token, subscription);
            }
            return token;
        }

        /// <summary>
        /// Removes the subscription of this token; an unknown token is ignored.
        /// </summary>
        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.Remove(token);
            }
        }
    }
}
