using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Editor with basic editing operations and storing objects.(See implementin's subclasses.)
    /// </summary>
    public abstract class BaseScreenEditorModel
    {
        #region Приватные поля свойств

        private int _width;
        private int _height;

        #endregion

        protected BaseScreenEditorModel(int width, int height)
        {
            // Assigning through the properties raises PropertyChanged, but no handler can be
            // attached yet during construction.
            Width = width;
            Height = height;
        }
        /// <summary>
        ///     Ширина редактора
        /// </summary>
        public int Width
        {
            get => _width;
            set
            {
                // Setting an equal value is ignored, so bound views are only notified of real
                // changes and no update loop starts.
                if (_width == value) return;
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        /// <summary>
        ///     Высота редактора
        /// </summary>
        public int Height
        {
            get => _height;
            set
            {
                if (_height == value) return;
                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        ///     Предоставляет механизм для обработчиков изменений свойств.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes notification to the <see cref="PropertyChanged"/> handler with the given source and argument
        /// </summary>
        /// <param name="name"> The parameter name that has changed </param>
        internal void OnPropertyChanged(string name)
        {
            // The handler is read once, so a subscriber removed mid-call cannot cause a null
            // invocation.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        
}
}
