using System;
using System.Collections.Generic;

using Nevron.Dom;

using Wintellect.Threading.ResourceLocks;


namespace Managers
{
    /// <summary>
    /// Управляет событиями. Каждое представление должно иметь по этому менеджеру для того, чтобы презентер мог один зарегистрировать обработчики.
    /// </summary>
    public class EventManager : IDisposable
    {
        /// <summary>
        /// Взять или установить состояние сервиса событий.
        /// </summary>
        private ServiceStatus _status;

        /// <summary>
        /// Массив обработчиков событий.
        /// </summary>
        protected Dictionary<object, Delegate> mapEvents = new Dictionary<object, Delegate>();

        private readonly OneManyResourceLock resourceLock = new OneManyResourceLock();

        /// <summary>
        /// Returns null when no handler is registered for the key.
        /// </summary>
        public Delegate this[object key]
        {
            get{return GetHandler(key);}
        }

        /// <summary>
        /// Добавляет обработчик события. Вызывается для каждого события точно один раз.
        /// </summary>
        /// <param name="key">Идентификатор/Имя обработчика - лучше всего вызывать по этому идентификатору.</param>
        /// <param name="value">Обработчк события - метод обработки события.</param>
        public void AddHandler(object key, Delegate value)
        {
            resourceLock.Enter(true);
            Delegate tempDelegate;
            bool isDelegateExists = mapEvents.TryGetValue(key, out tempDelegate);

            // A handler already in the invocation list for this key is traced and ignored, so each
            // handler is attached at most once per key.
            if (isDelegateExists && tempDelegate != null && Array.Exists(tempDelegate.GetInvocationList(), (d) => object.Equals(d, value)))
            {
                System.Diagnostics.Trace.WriteLine("Попытка присоединить уже существующий обработчик события.");
                resourceLock.Leave();
                return;
            }

            // For a new key tempDelegate is null, and combining with null stores value alone.
            mapEvents[key] = Delegate.Combine(tempDelegate, value);
            resourceLock.Leave();
        }

        /// <summary>
        /// Удаляет обработчик события.
        /// </summary>
        /// <param name="key">Идентификатор/Имя обработчика - лучше всего вызывать по этому идентификатору.</param>
        /// <param name="value">Обработчк события - метод обработки события.</param>
        public void RemoveHandler(object key, Delegate value)
        {
            Delegate tempDelegate;
            resourceLock.Enter(true);
            if (mapEvents.TryGetValue(key, out tempDelegate) && tempDelegate != null)
            {
                Delegate removedValue = Delegate.Remove(tempDelegate, value);

                // When the last handler goes, the key is dropped, so the indexer returns null for
                // it.
                if (removedValue == null)
                    mapEvents.Remove(key);
                else
                    mapEvents[key] = removedValue;
            }
            resourceLock.Leave();
        }

        private Delegate GetHandler(object key)
        {
            resourceLock.Enter(false);
            Delegate result;
            mapEvents.TryGetValue(key, out result);
            resourceLock.Leave();

            return result;
        }

        /// <summary>
        /// Вызывает обработчик события с заданным параметром. Не исключение, что метод будет вызван несколько раз - зависит от реализации метода.
        /// </summary>
        /// <param name="key">Идентификатор/Имя обработчика - лучше всего вызывать по этому идентификатору.</param>
        /// <param name="sender">Отправитель.</param>
        /// <param name="args">Аргументы.</param>
        public void Fire(object key, object sender, EventArgs args)
        {
            // Handlers run only while the status is Running; Pause suppresses delivery without
            // removing registrations, and Resume restores it.
            if (_status != ServiceStatus.Running)
                return;

            // The handler is read under the lock but invoked outside it, so the lock is not held
            // while handlers run.
            Delegate tempDelegate = GetHandler(key);
            if (tempDelegate != null)
            {
                // DynamicInvoke passes exactly sender and args, so every delegate under the key
                // must take two parameters accepting them; handler exceptions arrive wrapped in
                // TargetInvocationException.
                tempDelegate.DynamicInvoke(sender, args);
            }
        }


        private void Clear()
        {
            resourceLock.Enter(true);
            mapEvents.Clear();
            resourceLock.Leave();
        }

        public void Pause()
        {
            _status = ServiceStatus.Paused;
        }

        public void Resume()
        {
            _status = ServiceStatus.Running;
        }

        #region Освобождение ресурсов.

        private bool disposed = false;

        protected void DisposeEvents()
        {
            // Guards against disposing the lock a second time.
            if (disposed)
                return;

            Clear();

            resourceLock.Dispose();

            disposed = true;
        }

        #region IDisposable.

        public void Dispose()
        {
            DisposeEvents();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Опредедяем деструктор, если f-reachable queue находит данный объект, то вызывается соответственно этот деструктор.

        ~EventManager()
        {
            DisposeEvents();
        }

        #endregion

        #endregion
    }
}
