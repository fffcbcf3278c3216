// Stand-in for Prism's event aggregator (Prism.Events), which is not served here: one event
// object per type, delivering each published payload to its subscribers on the publisher's thread.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase found))
                    _events[typeof(TEventType)] = found = new TEventType();
                return (TEventType)found;
            }
        }
    }

    public abstract class EventBase
    {
    }

    public class PubSubEvent : EventBase
    {
        private readonly List<Action> _subscribers = new List<Action>();

        /// <summary>
        /// Holds a strong reference and returns nothing, unlike Prism, which by default holds a
        /// weak one and returns a SubscriptionToken.
        /// </summary>
        public void Subscribe(Action action)
        {
            lock (_subscribers) _subscribers.Add(action);
        }

        public void Publish()
        {
            Action[] subscribers;
            lock (_subscribers) subscribers = _subscribers.ToArray();
            foreach (Action action in subscribers)
                action();
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Same strong references and no token as above.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscribers) _subscribers.Add(action);
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (_subscribers) subscribers = _subscribers.ToArray();
            foreach (Action<TPayload> action in subscribers)
                action(payload);
        }
    }
}
