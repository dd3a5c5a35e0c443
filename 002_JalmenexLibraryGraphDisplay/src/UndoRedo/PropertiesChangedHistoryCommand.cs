using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// Класс, представляющий команду для изменения значений свойств.
    /// </summary>
    internal class PropertiesChangedHistoryCommand : IHistoryCommand
    {
        private readonly List<(BasePropertyElement Property, object OldValue, object NewValue)> _properties;
        private readonly IGraphicalUserScreen _screen;
        private readonly long? _oldBackground;
        private readonly long? _newBackground;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PropertiesChangedHistoryCommand"/>
        /// </summary>
        /// <param name="properties">Изменённые свойства с прежним и новым значением</param>
        /// <param name="screen">Экран, цвет фона которого изменён</param>
        /// <param name="oldBackground">Прежний цвет фона экрана</param>
        /// <param name="newBackground">Новый цвет фона экрана</param>
        public PropertiesChangedHistoryCommand(
            IEnumerable<(BasePropertyElement Property, object OldValue, object NewValue)> properties,
            IGraphicalUserScreen screen = null,
            long? oldBackground = null,
            long? newBackground = null)
        {
            // The property tuples are copied into a list, so the step keeps its old and new values
            // even if the source changes.
            _properties = properties?.ToList() ?? throw new ArgumentNullException(nameof(properties));
            _screen = screen;
            _oldBackground = oldBackground;
            _newBackground = newBackground;
        }

        /// <inheritdoc/>
        public void Execute()
        {
            // Properties are set in list order. UnExecute uses the same forward order, not the
            // reverse.
            _properties.ForEach(p => p.Property.SetValue(p.NewValue, true, true));

            // The background is touched only when both a screen and a value are given. For
            // example, if only oldBackground is set, Execute leaves the color unchanged and
            // UnExecute restores the old color.
            if (_screen is not null && _newBackground.HasValue)
            {
                _screen.BackgroundColor = _newBackground.Value;
            }
        }

        /// <inheritdoc/>
        public void UnExecute()
        {
            _properties.ForEach(p => p.Property.SetValue(p.OldValue, true, true));

            if (_screen is not null && _oldBackground.HasValue)
            {
                _screen.BackgroundColor = _oldBackground.Value;
            }
        }
    }
}
