using System;
using System.Reflection;
using OfficeTextExpress.Common.Eventaggregation.Events;

namespace OfficeTextExpress.Common.Eventaggregation.Presentation.Events
{
    /// <summary>
    /// Event with a payload of type TPayload. Without keepSubscriberReferenceAlive the event holds
    /// its subscriber only weakly: once the subscriber is collected, it is no longer called.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        /// <summary>
        /// The filter decides per payload whether the action runs; null lets every payload through.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            return AddSubscription(new Subscription(action, filter, keepSubscriberReferenceAlive));
        }

        /// <summary>
        /// Calls every live subscriber whose filter accepts the payload, on the publishing thread.
        /// </summary>
        public void Publish(TPayload payload)
        {
            foreach (Subscription subscription in Subscriptions)
            {
                Action<TPayload> action = subscription.Action.GetDelegate() as Action<TPayload>;
                Predicate<TPayload> filter = subscription.Filter == null ? null : subscription.Filter.GetDelegate() as Predicate<TPayload>;
                if (action != null && (subscription.Filter == null || (filter != null && filter(payload))))
                {
                    action(payload);
                }
            }
        }

        #region Private types
        private sealed class Subscription
        {
            public Subscription(Action<TPayload> action, Predicate<TPayload> filter, bool keepAlive)
            {
                Action = new DelegateReference(action, keepAlive);
                Filter = filter == null ? null : new DelegateReference(filter, keepAlive);
            }

            public DelegateReference Action { get; private set; }

            public DelegateReference Filter { get; private set; }
        }

        /// <summary>
        /// Holds a delegate strongly, or only its target weakly (static methods are always held).
        /// </summary>
        private sealed class DelegateReference
        {
            private readonly Delegate _delegate;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Type _delegateType;

            public DelegateReference(Delegate @delegate, bool keepAlive)
            {
                if (keepAlive || @delegate.Target == null)
                {
                    _delegate = @delegate;
                }
                else
                {
                    _target = new WeakReference(@delegate.Target);
                    _method = @delegate.Method;
                    _delegateType = @delegate.GetType();
                }
            }

            /// <summary>
            /// The delegate, or null once a weakly held target has been collected.
            /// </summary>
            public Delegate GetDelegate()
            {
                if (_delegate != null)
                {
                    return _delegate;
                }
                object target = _target.Target;
                return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
            }
        }
        #endregion Private types
    }
}
