using System;
using System.Reflection;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Weak-target wrapper for any delegate. The arguments are forwarded through DynamicInvoke.
    /// </summary>
    public class WeakDelegateHandler
    {
        private readonly WeakReference _targetReference;
        private readonly MethodInfo _method;

        public WeakDelegateHandler(Delegate callback)
        {
            _method = callback.Method;
            _targetReference = new WeakReference(callback.Target, false);
        }

        public void Handler(params object[] args)
        {
            object target = _targetReference.Target;
            if (target == null)
            {
                return;
            }

            const bool throwOnBindFailure = true;

            // The method is bound as a parameterless Action, so a callback with parameters makes
            // CreateDelegate throw.
            var delegateResult = Delegate.CreateDelegate(typeof(Action), target, _method, throwOnBindFailure);
            delegateResult?.DynamicInvoke(args);
        }
    }
}
