using Jalmenex.General.Interfaces;
using System;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// Дескриптор дисплея устройства.
    /// </summary>
    [Serializable]
    public sealed class DisplayDescriptor : IDisplayDescriptor
    {
        #region Private Fields

        /// <summary>
        /// Plain backing fields with no validation: height, width and code page accept any int,
        /// including zero or negative values.
        /// </summary>
        private int _height;
        private int _width;
        private int _codePage;
        /// <summary>
        /// May be null until assigned; the class is marked Serializable, so this text travels with
        /// the descriptor when it is serialized.
        /// </summary>
        private string _resourceVisualObjects;

        #endregion //Private Fields

        #region Public Properties

        /// <summary>
        /// Высота экрана.
        /// </summary>
        public int Height
        {
            get => _height;
            set => _height = value;
        }

        /// <summary>
        /// Ширина экрана.
        /// </summary>
        public int Width
        {
            get => _width;
            set => _width = value;
        }

        /// <summary>
        /// Кодовая страница кодировки символов.
        /// </summary>
        public int CodePage
        {
            get => _codePage;
            set => _codePage = value;
        }

        /// <summary>
        /// Текст ресурса библиотеки визуальных объектов.
        /// </summary>
        public string ResourceVisualObjects
        {
            get => _resourceVisualObjects;
            set => _resourceVisualObjects = value;
        }

        #endregion //Public Properties
    }
}
