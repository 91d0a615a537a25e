/*
 * In-process bus that maps each message type to a list of weakly held handlers. Publish looks up
 * handlers by the static type T, so handlers subscribed to a derived type never see a message
 * published as its base type. Handlers run synchronously on the publishing thread, in subscription
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging
{
    public class MessageBus : IMessageBus
    {
        private readonly Dictionary<Type, List<WeakAction>> _messageToActions = new Dictionary<Type, List<WeakAction>>();

        public void Publish<T>() where T : MessageBase
        {
            // T needs a public parameterless constructor, or Activator throws.
            Publish(Activator.CreateInstance<T>());
        }

        public void Publish<T>(T message) where T : MessageBase
        {
            Type type = typeof(T);

            if (!_messageToActions.ContainsKey(type))
            {
                return;
            }

            // Iterates a copy, so a handler can subscribe or unsubscribe during delivery without
            // breaking the loop.
            foreach (WeakAction each in new List<WeakAction>(_messageToActions[type]))
            {
                each.Invoke(message);
            }
        }

        public void Subscribe<T>(Action<T> action) where T : MessageBase
        {
            Type type = typeof(T);

            if (!_messageToActions.ContainsKey(type))
            {
                _messageToActions.Add(type, new List<WeakAction>());
            }

            _messageToActions[type].Add(new WeakAction(action));
        }

        public void Unsubscribe(object subscriber)
        {
            foreach (KeyValuePair<Type, List<WeakAction>> current in _messageToActions)
            {
                // Removes every entry whose delegate target is this exact object, across all
                // message types.
                current.Value.RemoveAll(x => x.Subscriber.Target == subscriber);
            }
        }
    }
}
