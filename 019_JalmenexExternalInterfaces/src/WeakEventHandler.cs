/*
 * Event handler that keeps only a weak reference to the subscriber, so a subscription does not
 * keep the subscriber alive; once it is collected, Handler returns without calling anything.
 */
using System;
using System.Reflection;

namespace Jalmenex.ExternalInterfaces
{
    public class WeakEventHandler<TEventArgs> where TEventArgs : EventArgs
    {
        private readonly WeakReference _targetReference;
        private readonly MethodInfo _method;

        public WeakEventHandler(EventHandler<TEventArgs> callback)
        {
            _method = callback.Method;
            _targetReference = new WeakReference(callback.Target, false);
        }

        public void Handler(object sender, TEventArgs e)
        {
            // A static callback has a null Target, so it is never invoked.
            object target = _targetReference.Target;
            if (null == target)
            {
                return;
            }
            // Binding failure throws instead of returning null; the delegate is rebuilt for the
            // live target on each call.
            const bool throwOnBindFailure = true;

            var action = (Action<object, TEventArgs>) Delegate.CreateDelegate(typeof(Action<object, TEventArgs>),
                                                                               target, _method, throwOnBindFailure);
            action?.Invoke(sender, e);
        }
    }
}
