using Jalmenex.General;
using Jalmenex.General.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms.Integration;

namespace Jalmenex.Visualization.Proxies
{
    /// <summary>
    /// Адаптер хоста элементов WinForm для визуального объекта.
    /// </summary>
    internal sealed class ElementHostAdapter : ElementHost, IVisualizationItemView, IActivatedView, IDocumentContainer
    {
        #region Private Fields

        private readonly IVisualizationItemView _screenView;

        #endregion //Private Fields

        #region Public Events

        /// <summary>
        /// Событие возникает после изменения выделения.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            // Subscriptions go straight to the wrapped view, so the sender seen by handlers is
            // that view, not this adapter.
            add => _screenView.SelectionChanged += value;
            remove => _screenView.SelectionChanged -= value;
        }

        /// <summary>
        /// Событие возникает после изменения документа.
        /// </summary>
        public event EventHandler DocumentModified
        {
            add => _screenView.DocumentModified += value;
            remove => _screenView.DocumentModified -= value;
        }

        /// <summary>
        /// Событие возникает после изменения масштаба документа.
        /// </summary>
        public event EventHandler ScaleChanged
        {
            add => _screenView.ScaleChanged += value;
            remove => _screenView.ScaleChanged -= value;
        }

        #endregion //Public Events
        #region Public Constructors

        /// <summary>
        /// Создает экземпляр класса ElementHostAdapter.
        /// </summary>
        public ElementHostAdapter(IVisualizationItemView screenView)
        {
            // The activation methods below cast the wrapped view to IActivatedView, so a view
            // without it is rejected here rather than failing later on tab activation.
            if(!(screenView is IActivatedView))
                throw new ArgumentException("Представление не реализует интерфейс IActivatedView.", "screenView");
            _screenView = screenView;
        }

        #endregion //Public Constructors
        #region IDocumentContainer implementations

        /// <summary>
        /// Cast without a check: a wrapped view that does not implement IDocumentContainer throws
        /// InvalidCastException on first access.
        /// </summary>
        IDocument IDocumentContainer.Document => ((IDocumentContainer)_screenView).Document;

        /// <summary>
        /// Инициализирует библиотеку документа.
        /// </summary>
        /// <param name="typeLibraryDocument">Тип документа библиотеки.</param>
        public void InitializeLibrary(Type typeLibraryDocument)
        {
            ((IDocumentContainer)_screenView).InitializeLibrary(typeLibraryDocument);
        }

        #endregion //IDocumentContainer implementations
        #region IVisualizationItemView implementations

        /// <summary>
        /// Масштаб.
        /// </summary>
        public float Scale => _screenView.Scale;

        /// <summary>
        /// Задает масштаб.
        /// </summary>
        /// <param name="value">Новый масштаб.</param>
        /// <returns>True, если масштаб установлен.</returns>
        public bool Zoom(float value)
        {
            // Zoom calls are forwarded unchanged; the wrapped view decides whether the scale
            // actually changes.
            return _screenView.Zoom(value);
        }

        /// <summary>
        /// Уменьшение масштаба.
        /// </summary>
        /// <returns>True, если масштаб уменьшен.</returns>
        public bool ZoomOut()
        {
            return _screenView.ZoomOut();
        }

        /// <summary>
        /// Увеличение масштаба.
        /// </summary>
        /// <returns>True, если масштаб увеличен.</returns>
        public bool ZoomIn()
        {
            return _screenView.ZoomIn();
        }

        /// <summary>
        /// Возвращает список выделенных элементов экрана.
        /// </summary>
        /// <returns>Список выделенных элементов экрана.</returns>
        public IEnumerable<ISelectableElement> GetSelectedElements() => _screenView.GetSelectedElements();

        #endregion //IVisualizationItemView implementations
        #region IActivatedView Implementations

        /// <summary>
        /// Метод вызывается перед активацией представления.
        /// </summary>
        public void OnActivatedView()
        {
            ((IActivatedView)_screenView).OnActivatedView();
        }

        /// <summary>
        /// Метод вызывается перед деактивацией представления.
        /// </summary>
        public void OnDeactivatedView()
        {
            ((IActivatedView)_screenView).OnDeactivatedView();
        }

        #endregion //IActivatedView Implementations
    }
}
