using System;
using System.Reflection;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging
{
    /// <summary>
    /// Holds the handler target weakly so subscribing does not keep a view or presenter alive.
    /// </summary>
    internal class WeakAction
    {
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public WeakReference Subscriber { get; private set; }

        public WeakAction(Delegate theDelegate)
        {
            _method = theDelegate.Method;
            _delegateType = theDelegate.GetType();
            Subscriber = new WeakReference(theDelegate.Target);
        }

        public void Invoke(MessageBase message)
        {
            // Once the target is collected the handler is silently skipped; the entry itself is
            // never removed here. A static handler has no target to collect.
            if (_method.IsStatic || Subscriber.IsAlive)
            {
                GetDelegate().DynamicInvoke(message);
            }
        }

        private Delegate GetDelegate()
        {
            // The delegate is rebuilt on every invoke from the method and the live target.
            return _method.IsStatic ? Delegate.CreateDelegate(_delegateType, null, _method) : Delegate.CreateDelegate(_delegateType, Subscriber.Target, _method);
        }
    }
}
