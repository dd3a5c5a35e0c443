/*
 * Sets the drawing document's IsModified flag in response to changes, but only while the service
 * is Started. Start attaches each supplied IModifiedEventHandler to the drawing, Stop and Pause
 * detach them, and Signal sets IsModified only in the Started state. Pause saves the current
 * IsModified value and Resume writes it back before starting again. Pause(Action) runs one action
 * with the handlers detached and then restores both the flag and the Started state.
 */
using System.Collections.Generic;
using Nevron;
using Nevron.Diagram;
using Nevron.Dom;
using System;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class ModifiedService : INService, INReferenceProvider
    {
        private readonly NDrawingDocument _drawing;
        private readonly List<IModifiedEventHandler> _modifiedHandlers;
        private bool _isModified;
        public ModifiedService(NDrawingDocument drawing, IEnumerable<IModifiedEventHandler> modifiedHandler)
        {
            _drawing = drawing;
            // The handlers are copied into a new list, so changes to the passed sequence
            // afterwards do not reach the service.
            _modifiedHandlers = new List<IModifiedEventHandler>(modifiedHandler);
        }
        public string Name { get; set; }
        public void Signal()
        {
            // Signals that arrive while the service is paused or stopped are ignored.
            if (_status != ServiceStatus.Started)
            {
                return;
            }
            _drawing.IsModified = true;
        }
        private void AttachToModifiedEvent()
        {
            foreach (IModifiedEventHandler handler in _modifiedHandlers)
            {
                handler.AttachToModifiedEvent(_drawing);
            }
        }
        private void DetachFromModifiedEvent()
        {
            foreach (IModifiedEventHandler handler in _modifiedHandlers)
            {
                handler.DetachFromModifiedEvent(_drawing);
            }
        }
        public void Pause(Action action)
        {
            // When not Started, the action simply runs, with nothing to detach or restore.
            if (_status != ServiceStatus.Started)
            {
                action();
                return;
            }
            DetachFromModifiedEvent();
            var tempStatus = _status;
            _status = ServiceStatus.Paused;
            // The finally block restores this value even when the action throws, so changes the
            // action makes to IsModified are discarded.
            var tempIsModified = _drawing.IsModified;
            try
            {
                action();
            }
            finally
            {
                _drawing.IsModified = tempIsModified;
                AttachToModifiedEvent();
                _status = tempStatus;
            }
        }
        public void Pause()
        {
            if (_status != ServiceStatus.Started)
            {
                return;
            }
            DetachFromModifiedEvent();
            _status = ServiceStatus.Paused;
            // Resume writes this saved value back to the drawing.
            _isModified = _drawing.IsModified;
        }
        public void Restart()
        {
            if (_status == ServiceStatus.Started)
            {
                Stop();
            }
            Start();
        }
        public void Resume()
        {
            if (_status != ServiceStatus.Paused)
            {
                return;
            }
            // The flag is restored before Start, which then clears only the saved field and
            // reattaches the handlers.
            _drawing.IsModified = _isModified;
            Start();
        }
        public void Start()
        {
            if (_status == ServiceStatus.Started)
            {
                return;
            }
            _isModified = false;
            AttachToModifiedEvent();
            _status = ServiceStatus.Started;
        }
        public void Stop()
        {
            if (_status == ServiceStatus.Started)
            {
                // Handlers are attached only in the Started state; from Paused they are already
                // detached, so they are not detached twice.
                DetachFromModifiedEvent();
            }
            _status = ServiceStatus.Stopped;
        }
        public ServiceStatus Status
        {
            get { return _status; }
        }
        /// <summary>
        /// The service begins Stopped, so no handler is attached until Start is called.
        /// </summary>
        private ServiceStatus _status = ServiceStatus.Stopped;
        public object ProvideReference(Type referenceType)
        {
            return null;
        }
    }
}
