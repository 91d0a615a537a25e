/*
 * Publish/subscribe contract keyed by message type; Unsubscribe takes the object whose handlers
 * are dropped.
 */
using System;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging {
    public interface IMessageBus {
        void Publish<T>() where T : MessageBase;
        void Publish<T>(T message) where T : MessageBase;
        void Subscribe<T>(Action<T> action) where T : MessageBase;
        void Unsubscribe(object subscriber);
    }
}
