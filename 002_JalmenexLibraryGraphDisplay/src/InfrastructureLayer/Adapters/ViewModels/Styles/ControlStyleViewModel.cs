using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет базовые свойства представления стиля управляющего элемента.
    /// </summary>
    internal abstract class ControlStyleViewModel : ObservableRecipient
    {
        /// <summary>
        /// One instance serves every style view model.
        /// </summary>
        private static readonly ChangeAlphaChannelService AlphaChannelService = new ChangeAlphaChannelService();

        protected static readonly CalculateHeightForControlWithTextService TextHeightService =
            new CalculateHeightForControlWithTextService();

        protected const int DefaultSelectedBorderWidth = 2;

        private double _width;
        private double _height;
        private bool _isApplied;
        private bool _isAppliedModified;

        protected ControlStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
        {
            // All four names are required; null throws at construction.
            ControlType = controlType ?? throw new ArgumentNullException(nameof(controlType));
            DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
            Description = description ?? throw new ArgumentNullException(nameof(description));
            ImageResourceName = imageResourceName ?? throw new ArgumentNullException(nameof(imageResourceName));
            _isApplied = isApplied;

            // Without a default size, the initial and current sizes are NaN. Derived sizing checks
            // for NaN before using them.
            InitialWidth = defaultSize?.Width ?? double.NaN;
            InitialHeight = defaultSize?.Height ?? double.NaN;
            Width = InitialWidth;
            Height = InitialHeight;

            // Defined only for positive sides: 120×40 gives 3. Null, zero or negative sides give
            // NaN, and ResizeByHeight then changes only the height.
            InitialWidthToHeightRatio = defaultSize is { Width: > 0, Height: > 0 }
                ? defaultSize.Value.Width / defaultSize.Value.Height
                : double.NaN;
            // NaN until a subclass assigns it; FontSizeControlStyleViewModel does this in its
            // constructor.
            InitialHeightToMinHeightRatio = double.NaN;

            Properties = properties ?? throw new System.ArgumentNullException(nameof(properties));

            // Every property change is forwarded to OnStylePropertiesChanged. The handlers stay
            // attached for as long as the property objects live.
            foreach (var item in properties)
                item.PropertyChanged += OnStylePropertyViewModelChanged;
        }

        /// <summary>
        /// Возвращает тип элемента управления представления векторного графического объекта.
        /// </summary>
        public string ControlType { get; }

        /// <summary>
        /// Возвращает отображаемое имя элемента управления представления векторного графического объекта.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Возвращает описание элемента управления представления векторного графического объекта.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Возвращает имя ресурса изображения, которое будет отображено на панели
        /// элементов целевого редактора векторного графического объекта.
        /// </summary>
        public string ImageResourceName { get; }

        /// <summary>
        /// Возвращает начальную ширину элемента управления представления векторного графического объекта.
        /// </summary>
        public double InitialWidth { get; }

        /// <summary>
        /// Возвращает начальную высоту элемента управления представления векторного графического объекта.
        /// </summary>
        public double InitialHeight { get; }

        /// <summary>
        /// Возвращает или задает текущую ширину элемента управления представления векторного графического объекта.
        /// </summary>
        public double Width
        {
            get => _width;
            protected set
            {
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        /// <summary>
        /// Возвращает или задает текущую высоту элемента управления представления векторного графического объекта.
        /// </summary>
        public double Height
        {
            get => _height;
            protected set
            {
                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        /// Возвращает начальное отношение ширины управляющего элемента к его высоте.
        /// </summary>
        public double InitialWidthToHeightRatio { get; }

        /// <summary>
        /// Возвращает отношение начальной высоты управляющего элемента к его минимальной высоте.
        /// </summary>
        public double InitialHeightToMinHeightRatio { get; protected set; }

        /// <summary>
        /// Возвращает свойства представления элемента управления.
        /// </summary>
        public IReadOnlyList<StylePropertyViewModel> Properties { get; }

        /// <summary>
        /// Возвращает или задает признак того, является ли использованным элемент представления управляющего элемента.
        /// </summary>
        public bool IsApplied
        {
            get => _isApplied;
            set
            {
                // Any assignment counts as a modification, even one that repeats the current
                // value, until ResetModified.
                _isApplied = value;
                _isAppliedModified = true;

                OnPropertyChanged(nameof(IsApplied));
            }
        }

        /// <summary>
        /// Возвращает или задает, находится ли стиль в режиме редактирования.
        /// </summary>
        /// <remarks>
        /// Текстовые поля есть не у всех стилей, поэтому свойство виртуальное.
        /// </remarks>
        public virtual bool IsInEditMode
        {
            // Styles without text fields never report edit mode and ignore assignments.
            get => false;
            set { }
        }

        /// <summary>
        /// Возвращает признак того, были ли свойства стиля модифицированы.
        /// </summary>
        public bool IsModified => Properties.Any(item => item.IsModified) || _isAppliedModified;

        /// <summary>
        /// Сбрасывает признак модификации.
        /// </summary>
        internal void ResetModified()
        {
            // Clears both this flag and every property's flag, so IsModified reads false
            // afterwards.
            _isAppliedModified = false;

            foreach (var item in Properties)
                item.ResetModified();
        }

        /// <summary>
        /// Обеспечивает поиск запрошенного свойства представления управляющего элемента.
        /// </summary>
        /// <typeparam name="T">Тип свойства представления управляющего элемента.</typeparam>
        /// <param name="propertyName">Имя свойства представления управляющего элемента.</param>
        /// <returns>Представление свойства.</returns>
        protected T? FindPropertyViewModel<T>(string propertyName)
            where T : StylePropertyViewModel
        {
            // Matches by type and exact name. Among duplicates the first wins; a property of
            // another type with the same name is ignored.
            return Properties.OfType<T>().FirstOrDefault(item => item.Name == propertyName);
        }

        /// <summary>
        /// Обеспечивает поиск значения перечисления свойства.
        /// </summary>
        /// <typeparam name="T">Структура перечисления свойства.</typeparam>
        /// <param name="propertyName">Имя свойства представления управляющего элемента.</param>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <returns>Значение перечисления.</returns>
        protected T FindEnumValue<T>(string propertyName, T defaultValue)
            where T : struct
        {
            // A missing property, a null value, or a value of a different enum type all yield the
            // default.
            var propertyValue = FindPropertyViewModel<EnumStylePropertyViewModel>(propertyName)?.Value;

            return propertyValue is T typedValue ? typedValue : defaultValue;
        }

        /// <summary>
        /// Обеспечивает поиск значения свойства.
        /// </summary>
        /// <param name="propertyName">Имя свойства представления управляющего элемента.</param>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <returns>Значение свойства.</returns>
        protected long FindLongValue(string propertyName, long defaultValue = 0)
        {
            var property = FindPropertyViewModel<LongStylePropertyViewModel>(propertyName);

            // The default applies only when no long property with this name exists.
            return property?.Value ?? defaultValue;
        }

        /// <summary>
        /// Обеспечивает поиск значения свойства.
        /// </summary>
        /// <param name="propertyName">Имя свойства представления управляющего элемента.</param>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <returns>Значение свойства.</returns>
        protected bool FindBooleanValue(string propertyName, bool defaultValue = false)
        {
            var property = FindPropertyViewModel<BooleanStylePropertyViewModel>(propertyName);

            return property?.Value ?? defaultValue;
        }

        /// <summary>
        /// Обеспечивает поиск значения цвета свойства.
        /// </summary>
        /// <param name="propertyName">Имя свойства представления управляющего элемента.</param>
        /// <param name="defaultValue">Значение цвета по умолчанию.</param>
        /// <returns>Значение цвета свойства.</returns>
        protected long FindColorValue(string propertyName, long defaultValue)
        {
            var property = FindPropertyViewModel<ColorStylePropertyViewModel>(propertyName);

            return property?.ColorValue ?? defaultValue;
        }

        /// <summary>
        /// Обеспечивает преобразование целочисленного значения цвета свойства в значение цвета.
        /// </summary>
        /// <param name="colorValue">Значение цвета свойства.</param>
        /// <returns>Преобразованное значение цвета.</returns>
        protected static System.Windows.Media.Color ToColor(long colorValue) =>
            ColorsConverter.ToMediaColor(colorValue);

        /// <summary>
        /// Обеспечивает получение цвета фона схемы.
        /// </summary>
        /// <param name="backgroundColorValue">Цвет фона.</param>
        /// <param name="isBackgroundVisible">Видимость фона схемы.</param>
        /// <returns>Цвет фона схемы.</returns>
        protected System.Windows.Media.Color GetBackgroundColor(long backgroundColorValue, bool isBackgroundVisible) =>
            ToColor(isBackgroundVisible ? backgroundColorValue : AlphaChannelService.ChangeAlphaChannelToMin(backgroundColorValue));

        /// <summary>
        /// Возвращает отступы элемента управления.
        /// </summary>
        /// <param name="borderThickness">Ширина границы элемента управления.</param>
        /// <returns>Отступы элемента управления.</returns>
        protected static Thickness CalculateTextPadding(int borderThickness) =>
            new(2 + Math.Max(0, 2 - borderThickness));

        /// <summary>
        /// Изменяет размеры элемента при изменении только высоты.
        /// </summary>
        /// <param name="newHeight">Новая высота.</param>
        protected void ResizeByHeight(double newHeight)
        {
            Height = newHeight;
            // Without a valid initial ratio only the height changes. Otherwise the width follows:
            // ratio 3 and height 50 give width 150.
            if (!double.IsNaN(InitialWidthToHeightRatio))
            {
                Width = InitialWidthToHeightRatio * Height;
            }
        }

        /// <summary>
        /// Обеспечивает обработку ситуаций обнаружения изменения свойства стилей представления.
        /// </summary>
        /// <param name="sender">Представление свойства.</param>
        /// <param name="e">Параметры события.</param>
        private void OnStylePropertyViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // All properties are announced first, then resizing runs. The check is on the sender's
            // name, so any notification from the FontSize property triggers it.
            OnStylePropertiesChanged();
            if (sender is StylePropertyViewModel { Name: "FontSize" })
                OnFontSizeChanged();
        }

        /// <summary>
        /// Обеспечивает обработку ситуаций обнаружения изменения свойства стилей представления.
        /// </summary>
        protected virtual void OnStylePropertiesChanged() => 
            OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));

        /// <summary>
        /// Обеспечивает обработку ситуаций изменения размера шрифта.
        /// </summary>
        protected virtual void OnFontSizeChanged()
        {
        }
    }
}
