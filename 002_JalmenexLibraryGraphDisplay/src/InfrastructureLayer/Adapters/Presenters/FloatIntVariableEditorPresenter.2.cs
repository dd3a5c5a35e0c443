using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;


using VariableType = Jalmenex.GraphicInterfaces.VariableType;


namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;


/// <summary>
/// Сервис для управления свойствами редактора переменных типа можественное число.
/// </summary>
public sealed class FloatIntVariableEditorPresenter
{
    /// <summary>
    /// Сервис для изменения минимального границы для типа элемента управления.
    /// </summary>
    private readonly ChangeMinValueService _changeMinValueService;

    /// <summary>
    /// Сервис для изменения верхней границы для типа элемента управления.
    /// </summary>
    private readonly ChangeMaxValueService _changeMaxValueService;

    /// <summary>
    /// Сервис для назначения количество символов в зависимости от типа выбранной переменной.
    /// </summary>
    private readonly ChangeCharactersCountService _changeCharactersCountService;

    /// <summary>
    /// Сервис для назначения имени по умолчанию взависимости от типа выбранной переменной.
    /// </summary>
    private readonly ChangeNamePropertyService _changeNamePropertyService;

    /// <summary>
    /// Сервис для округления чисел с плавающей точкой.
    /// </summary>
    private readonly RoundFloatValueService _roundFloatValueService;

    /// <summary>
    /// Минимальное значение элемента управления третьей группы.
    /// </summary>
    private readonly BasePropertyElement _minValue;

    /// <summary>
    /// Максимальное значение элемента управления третьей группы.
    /// </summary>
    private readonly BasePropertyElement _maxValue;

    /// <summary>
    /// Количество символов, отображаемых в элементе управления.
    /// </summary>
    private readonly BasePropertyElement _charactersCount;

    /// <summary>
    /// Имя переменной.
    /// </summary>
    private readonly BasePropertyElement _nameProperty;

    /// <summary>
    /// Отображение нулей.
    /// </summary>
    private readonly BasePropertyElement _isZeroVisibleProperty;

    /// <summary>
    /// Точность округления.
    /// </summary>
    private readonly BasePropertyElement _precisionProperty;

    /// <summary>
    /// Позволять ли менять значение переменной в онлайн.
    /// </summary>
    private readonly BasePropertyElement _readOnlyProperty;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="model">Информация об элементах контрола из его редактора.</param>
    /// <param name="changeMinValueService">Сервис для изменения минимального границы для типа элемента управления.</param>
    /// <param name="changeMaxValueService">Сервис для изменения верхней границы для типа элемента управления.</param>
    /// <param name="changeCharactersCountService">Сервис для назначения количество символов в зависимости от типа выбранной переменной.</param>
    /// <param name="changeNamePropertyService">Сервис для назначения имени элемента по умолчанию взависимости от типа выбранной переменной.</param>
    /// <param name="roundFloatValueService">Сервис для округления чисел с плавающей точкой.</param>
    public FloatIntVariableEditorPresenter(
        IPropertyProvider model,
        ChangeMinValueService changeMinValueService,
        ChangeMaxValueService changeMaxValueService,
        ChangeCharactersCountService changeCharactersCountService,
        ChangeNamePropertyService changeNamePropertyService,
        RoundFloatValueService roundFloatValueService)
    {
        _changeMinValueService = changeMinValueService;
        _changeMaxValueService = changeMaxValueService;
        _changeCharactersCountService = changeCharactersCountService;
        _changeNamePropertyService = changeNamePropertyService;
        _roundFloatValueService = roundFloatValueService;
        _minValue = model.GetProperty("MinValue");
        _maxValue = model.GetProperty("MaxValue");
        _charactersCount = model.GetProperty("CharactersCount");
        _nameProperty = model.GetProperty("Name");
        _isZeroVisibleProperty = model.GetProperty("IsZeroVisible");
        _precisionProperty = model.GetProperty("Precision");
        _readOnlyProperty = model.GetProperty("ReadOnly");
        _minValue.ValueChanged += OnMinMaxValueChanged;
        _maxValue.ValueChanged += OnMinMaxValueChanged;
        _precisionProperty.ValueChanged += OnPrecisionChanged;
    }

    private void OnMinMaxValueChanged(object sender, PropertyValueEventArgs e)
    {
        // Integer variables and non-double values never need rounding, so only double bounds of a
        // non-integer type go further.
        if (sender is not BasePropertyElement property ||
            property.TypeProperty == VariableType.Int ||
            property.Value is not double value)
        {
            return;
        }
        
        // Precision is cast directly, so the property must hold a boxed int here or the cast
        // throws.
        int precision = (int)_precisionProperty.Value;
        if (!_roundFloatValueService.IsRoundingRequired(value, precision))
        {
            return;
        }

        // Setting the rounded value raises ValueChanged again; the handler is detached so it does
        // not re-enter itself while writing.
        property.ValueChanged -= OnMinMaxValueChanged;
        property.SetValue(_roundFloatValueService.Round(value, precision), true, true);
        // Reattached only on the rounding path; the early returns never detach it.
        property.ValueChanged += OnMinMaxValueChanged;
    }

    /// <summary>
    /// A new precision can make stored bounds too precise, so both are re-checked. For example,
    /// with precision 1 a bound of 2.345 is passed to Round with 1.
    /// </summary>
    private void OnPrecisionChanged(object sender, PropertyValueEventArgs e)
    {
        // The property is passed as sender so the shared handler can tell which bound to round.
        OnMinMaxValueChanged(_minValue, e);
        OnMinMaxValueChanged(_maxValue, e);
    }

    /// <summary>
    /// Изменить свойства редактора в зависимости от выбранного типа переменной.
    /// </summary>
    /// <param name="variableType">Тип переменной.</param>
    public void ChangePropertiesParameters(VariableType variableType)
    {
        // Min and max limits and the character-count validator are adjusted per variable type;
        // this call does not reset their values.
        _changeMinValueService.ChangeProperty(_minValue, variableType);
        _changeMaxValueService.ChangeProperty(_maxValue, variableType);
        _changeCharactersCountService.ChangeValidator(_charactersCount, variableType);
    }

    /// <summary>
    /// Восстановление значений свойств по умолчанию.
    /// </summary>
    /// <param name="variableType">Тип переменной.</param>
    public void RestorePropertiesValuesToDefault(VariableType variableType)
    {
        // Values are reset before the name so that rounding triggered by min, max and precision
        // changes runs against the default precision last.
        _minValue.SetValue(_minValue.DefaultValue, true, true);
        _maxValue.SetValue(_maxValue.DefaultValue, true, true);
        _charactersCount.SetValue(_charactersCount.DefaultValue, true, true);
        _isZeroVisibleProperty.SetValue(_isZeroVisibleProperty.DefaultValue, true, true);
        // Precision is restored after the bounds, so its change handler re-rounds the freshly
        // restored min and max once more.
        _precisionProperty.SetValue(_precisionProperty.DefaultValue, true, true);
        _readOnlyProperty.SetValue(_readOnlyProperty.DefaultValue, true, true);
        _changeNamePropertyService.ChangeValue(_nameProperty, variableType);
    }

    /// <summary>
    /// Изменить имя на аналогичные от других типов переменной.
    /// </summary>
    /// <param name="variableType">Тип переменной.</param>
    public void ChangeNameIfItsDefault(VariableType variableType)
    {
        // Only the default title is replaced, so a name the user typed is kept when the variable
        // type changes.
        if (_nameProperty.Value.Equals(Resources.LibraryElementTitleFloatIntEditor))
        {
            _changeNamePropertyService.ChangeValue(_nameProperty, variableType);
        }
    }

    /// <summary>
    /// Detaches every handler attached in the constructor; call it before dropping the presenter,
    /// since the properties otherwise keep it alive and keep rounding.
    /// </summary>
    public void Unsubscribe()
    {
        _minValue.ValueChanged -= OnMinMaxValueChanged;
        _maxValue.ValueChanged -= OnMinMaxValueChanged;
        _precisionProperty.ValueChanged -= OnPrecisionChanged;
    }
}
