/*
 * Puts screen devices back into transition fields after reading. Known devices are indexed by
 * UniqueId, and each discovered event writes its matching device into the event's field on the
 * target through reflection.
 */
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jalmenex.Visualization.ApplicationLayer
{
    /// <summary>
    /// Восстанавливает прнадлежность(ссылку) перехода на экран после чтения из RES.
    /// </summary>
    public sealed class RestoreTransitionNumberScreen
    {
        private readonly Dictionary<Guid, ScreenDevice> _screens;

        public RestoreTransitionNumberScreen(IEnumerable<ScreenDevice> screenDevices)
        {
            // Duplicate UniqueIds make ToDictionary throw ArgumentException.
            _screens = screenDevices.ToDictionary(item => item.UniqueId);
        }

        public void Handle(ScreenDeviceDiscoveredEvent ev)
        {
            // An event that names an unknown screen throws InvalidOperationException.
            if (!_screens.TryGetValue(ev.ScreenDeviceUId, out var screenDevice))
            {
                throw new InvalidOperationException();
            }

            var fieldInfo = FieldInfo.GetFieldFromHandle(ev.FieldHandle);
            // The device is wrapped in a new PropertyValue with an empty name.
            fieldInfo.SetValue(ev.Target, new PropertyValue(string.Empty, Jalmenex.ProgrammableRelay.VariableType.Composite) { Value = screenDevice });
        }
    }
}
