using System;
using System.Reflection;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Weak-target wrapper for any delegate. The arguments are forwarded through MethodInfo.Invoke.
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

            // The method is invoked on the live target with the given arguments, whatever its
            // parameter list.
            _method.Invoke(target, args);
        }
    }
}
