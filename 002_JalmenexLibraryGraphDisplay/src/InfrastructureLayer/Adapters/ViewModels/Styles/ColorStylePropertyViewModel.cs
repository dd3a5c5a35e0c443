using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;
using Color = System.Windows.Media.Color;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства цветового стиля представления.
    /// </summary>
    internal sealed class ColorStylePropertyViewModel : StylePropertyViewModel
    {
        /// <summary>
        /// The root holds the dialog's custom colour slots, so they carry over from one picker to
        /// the next.
        /// </summary>
        private readonly IVisualizationRoot _visualizationRoot;
        private long _colorValue;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="ColorStylePropertyViewModel"/>.
        /// </summary>
        /// <param name="name">Имя свойства.</param>
        /// <param name="displayName">Отображаемое имя свойства.</param>
        /// <param name="color">Значение цвета свойства.</param>
        /// <param name="visualizationRoot">Корневой узел объектной модели представления векторного графического объекта.</param>
        /// <param name="isApplied">Признак того, является ли примененным элемент управления представления векторного графического объекта.</param>
        public ColorStylePropertyViewModel(
            string name,
            string displayName,
            long color,
            IVisualizationRoot visualizationRoot,
            bool isApplied)
            : base(name, displayName, isApplied)
        {
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
            _colorValue = color;

            SelectColorCommand = new RelayCommand(SelectColor);
        }

        /// <summary>
        /// Возвращает или задает значение цвета свойства.
        /// </summary>
        public long ColorValue
        {
            get => _colorValue;
            internal set
            {
                bool isModified = _colorValue != value;

                _colorValue = value;
                // Color and DisplayValue are derived from ColorValue and must be announced with
                // it.
                OnPropertyChanged(nameof(ColorValue));
                OnPropertyChanged(nameof(Color));
                OnPropertyChanged(nameof(DisplayValue));

                if (isModified)
                    MarkAsModified();
            }
        }

        /// <summary>
        /// Возвращает цвет свойства.
        /// </summary>
        public Color Color => ColorsConverter.ToMediaColor(ColorValue);

        /// <summary>
        /// Возвращает отображаемое значение свойства.
        /// </summary>
        public override string DisplayValue => $"[R={Color.R}, G={Color.G}, B={Color.B}]";

        /// <summary>
        /// Возвращает команду выбора цвета.
        /// </summary>
        public ICommand SelectColorCommand { get; }

        /// <summary>
        /// Осуществляет выбор цвета.
        /// </summary>
        private void SelectColor()
        {
            // The dialog is disposed as soon as a choice is made or cancelled.
            using (ColorDialog colorDialog = new ColorDialog())
            {
                // The root's custom colours are copied into an array; null when the root has none.
                colorDialog.CustomColors = _visualizationRoot.ColorEditorCustomColors?.ToArray();
                colorDialog.Color = ColorsConverter.ToDrawingColor(ColorValue);

                // Cancelling leaves both the colour and the saved custom colours unchanged,
                // including any custom slots edited in the dialog.
                if (colorDialog.ShowDialog() != DialogResult.OK)
                    return;

                // The colour is stored first; custom colours are written back to the root only
                // after OK.
                ColorValue = ColorsConverter.ToLong(colorDialog.Color);
                _visualizationRoot.ColorEditorCustomColors = colorDialog.CustomColors;
            }
        }
    }
}
