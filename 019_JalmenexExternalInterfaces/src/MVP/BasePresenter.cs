using System;
using System.Threading;

namespace MVP
{
    [Serializable]
    public class BasePresenter<T> where T : class
    {
        protected readonly T _view;

        public T View { get { return _view; } }

        /// <summary>
        /// Captured on the constructing thread, so a presenter built off the UI thread may get null
        /// here.
        /// </summary>
        protected readonly SynchronizationContext _syncContext = SynchronizationContext.Current;

        /// <summary>
        /// Не дать сделать NullReference exception в derived классах - все равно сделает, когда будет UI.
        /// </summary>
        protected BasePresenter() { }

        protected BasePresenter(T view)
        {
            _view = view;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
