using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;
using Jalmenex.LibraryGraphDisplay.Messages;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    /// <summary>Представление редактора целочисленных и вещественных переменных.</summary>
    public class FloatIntVariableEditorViewModel : VariableEditorViewModel
    {
        /// <summary>Свойство из модели, указывающее точность вывода чисел с плавающей точкой.</summary>
        protected readonly BasePropertyElement PrecisionProperty;
        /// <summary>Свойство из модели, указывающее тип переменной.</summary>
        protected readonly BasePropertyElement VariableTypeProperty;
        /// <summary>Презентер.</summary>
        private readonly FloatIntVariableEditorPresenter _presenter;
        /// <summary>Форматеры текста на значения.</summary>
        private readonly Dictionary<VariableType, ITextFormatter> _formatters;
        /// <summary>Сервис изменения типа переменной.</summary>
        private readonly ChangeVariableTypeService _changeVariableTypeService;
        /// <summary>Инициализирует новый экземпляр класса <see cref="FloatIntVariableEditorViewModel"/>.</summary>
        /// <param name="model">Модель данных элемента.</param>
        /// <param name="presenter">Презентер.</param>
        /// <param name="themeManager">Менеджер тем.</param>
        /// <param name="variableSelector">Сервис выбора переменной.</param>
        /// <param name="changeAlphaChannelService">Сервис для смены альфа-канала цвета переменной.</param>
        /// <param name="textFormatter">Форматер числовых значений в текст.</param>
        /// <param name="changeVariableTypeService">Сервис изменения типа переменной.</param>
        public FloatIntVariableEditorViewModel(VisualControlModel model, FloatIntVariableEditorPresenter presenter,
            IReadOnlyThemeManager themeManager, IVariableSelector variableSelector,
            ChangeAlphaChannelService changeAlphaChannelService, ITextFormatter textFormatter,
            ChangeVariableTypeService changeVariableTypeService)
            : base(model, themeManager, variableSelector, changeAlphaChannelService, textFormatter)
        {
            _changeVariableTypeService = changeVariableTypeService;
            _presenter = presenter;
            _formatters = new Dictionary<VariableType, ITextFormatter>
            {
                {VariableType.Int, new IntStringFormatter()},
                {VariableType.Float, new FloatStringFormatter()}
            };
            PrecisionProperty = model.GetProperty("Precision");
            VariableTypeProperty = Model.GetProperty("VariableType");
            if (VariableTypeProperty == null)
            {
                return;
            }
            VariableTypeProperty.ValueChanged += OnVariableTypeChanged;
            VariableTypeProperty.ValueChanging += OnVariableTypeChanging;
            Initialize();
        }
        /// <summary>Событие изменения типа переменной.</summary>
        /// <param name="sender">Это сервиса изменения типа переменной.</param>
        /// <param name="e">Отмена.</param>
        /// <remarks>Если есть блокирующие ошибки редактирования, то блокируется смена типа переменной.</remarks>
        private void OnVariableTypeChanging(object sender, ValueChangingEventArgs e)
        {
            // Cancels the type change when the service returns false; the false argument is passed
            // through unchanged, and the switch only goes ahead when the service accepts it.
            e.Canceled = !_changeVariableTypeService.ChangeProperty(Model, (VariableType)e.NewValue, false);
        }
        /// <summary>Инициализация редактора переменной.</summary>
        private void Initialize()
        {
            if (VariableTypeProperty == null)
            {
                return;
            }
            // Unboxing cast: the property value must hold a VariableType, otherwise this throws an
            // InvalidCastException.
            var variableType = (VariableType)VariableTypeProperty.Value;
            _presenter.ChangeNameIfItsDefault(variableType);
            // For Float nothing more is adjusted at start, so the formatter passed to the base
            // constructor stays in use and the precision visibility is left as the model has it.
            if (variableType == VariableType.Float)
            {
                return;
            }
            // For Int the formatter and the related property settings are switched at start, so
            // the editor matches the stored type before any change is made.
            ChangePropertiesParameters(variableType);
            ChangePrecisionPropertyVisibility(variableType);
        }
        /// <summary>Событие изменения типа переменной.</summary>
        /// <param name="sender">Это установленного для переменной типа.</param>
        /// <param name="e">Аргумент, хранящий новое значения типа.</param>
        private void OnVariableTypeChanged(object sender, PropertyValueEventArgs e)
        {
            if (VariableTypeProperty == null)
            {
                return;
            }
            // The type is read from the property rather than from the event argument, so the value
            // the property actually holds is used.
            var variableType = (VariableType)VariableTypeProperty.Value;
            // The formatter and property parameters are switched before values are reset to
            // defaults, so the reset runs against the settings for the new type.
            ChangePropertiesParameters(variableType);
            _presenter.RestorePropertiesValuesToDefault(variableType);
            ChangePrecisionPropertyVisibility(variableType);
        }
        /// <summary>Меняет параметры представлений свойств в модели.</summary>
        /// <param name="variableType">Тип переменной.</param>
        private void ChangePropertiesParameters(VariableType variableType)
        {
            // Throws KeyNotFoundException for any type other than Int or Float, because only those
            // two have a formatter.
            TextFormatter = _formatters[variableType];
            _presenter.ChangePropertiesParameters(variableType);
        }
        /// <summary>Меняет видимость свойства точности чисел с плавающей точкой.</summary>
        /// <param name="variableType">Тип переменной.</param>
        /// <remarks>Если тип переменной - число с плавающей точкой, то свойство должно отображаться. В противном случае - не отображается.</remarks>
        private void ChangePrecisionPropertyVisibility(VariableType variableType)
        {
            if (PrecisionProperty == null)
            {
                return;
            }
            // Only Int hides precision; any other type shows it.
            if (variableType == VariableType.Int)
            {
                Model.CollapseProperty(PrecisionProperty);
            }
            else
            {
                Model.ShowProperty(PrecisionProperty);
            }
            // Sent after every visibility change so that views listening for this model's Id
            // rebuild their property list.
            Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
        }
        /// <summary>Очищает используемые ресурсы.</summary>
        public override void Cleanup()
        {
            // Cleanup runs the same unsubscription as deactivation, so it can be called without
            // going through the deactivate path.
            OnDeactivated();
        }
        /// <summary>Метод, вызывающийся, чтобы выполнить логику, перед деактивацией этой модели представления.</summary>
        protected override void OnDeactivated()
        {
            // The handlers are attached only when the property exists, so they are detached under
            // the same condition.
            if (VariableTypeProperty != null)
            {
                VariableTypeProperty.ValueChanged -= OnVariableTypeChanged;
                VariableTypeProperty.ValueChanging -= OnVariableTypeChanging;
            }
            base.OnDeactivated();
        }
    }
}
