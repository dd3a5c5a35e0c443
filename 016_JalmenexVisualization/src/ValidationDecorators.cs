namespace Jalmenex.Visualization;

using System;

using Enums;
using Properties;
using ProgrammableRelay;
using Elements.Elements;
using Elements.ElementProperties;

/// <summary>
/// Класс-валидатор, выбрасывающий исключение при попытке установить
/// кол-во знаков после запятой для уже созданных элементов
/// Класс не имеет защиты от неверного приведения типов, так как вызов выполняется
/// только из методов параметров, в которых заранее проверяется тип родительского элемента
/// </summary>
[Serializable]
sealed class ValidatorIntFloatTextBefore : BasePropertyValidator
{
    public ValidatorIntFloatTextBefore(BasePropertyValidator next) : base(next) { }

    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (parent is not ElementIntFloatInput element)
            throw new ArgumentException(message: string.Format(format: Resources.TypeNotSupported, arg0: parent.GetType()));

        // The offset adds 2 when VariableType converts to 1; the total is text before plus text
        // after plus SignsCount plus that offset. Example: "T=" (2) + "°C" (2) + 5 signs + 2 = 11.
        int offset = Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)element.GetProperty(name: "VariableType")).Value) == 1 ? 2 : 0;
        int textBefore = newValue.ToString()!.Length;
        int textAfter = element.GetProperty(name: "TextAfter").ToString()!.Length;
        BasePropertyElement signsCount = element.GetProperty(name: "SignsCount");
        object totalLength = textBefore + textAfter + Convert.ToInt32(signsCount.Value) + offset;

        // Reuses the element width check with no next validator, so only the width rule applies to
        // the computed total.
        ValidatorElementWidth widthValidator = new(null);
        widthValidator.Check(ref totalLength, parent);
    }
}

/// <summary>
/// Класс-валидатор, выбрасывающий исключение при попытке установить
/// процент экрана, превышающий его ширину
/// Класс не имеет защиты от неверного приведения типов, так как вызов выполняется
/// только из методов параметров, в которых заранее проверяется тип родительского элемента
/// </summary>
[Serializable]
sealed class ValidatorIntFloatWidth : BasePropertyValidator
{
    internal const int MinFloatTotalSigns = 4;
    internal const int MaxFloatTotalSigns = 9;

    internal const int MinIntegerTotalSigns = 1;
    internal const int MaxIntegerTotalSigns = 11;

    public ValidatorIntFloatWidth(BasePropertyValidator next) : base(next) { }

    protected override void CheckValue(ref object elementLength, ControlElement parent)
    {
        if (parent is not ElementIntFloatInput elementIntFloatInput)
            throw new ArgumentException(message: string.Format(format: Resources.TypeNotSupported, arg0: parent.GetType()));

        BindingVariableType variableType =
            (BindingVariableType)Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)elementIntFloatInput.GetProperty(name: "VariableType")).Value);
        // Convert.ToByte throws OverflowException for lengths above 255 or below zero.
        byte valueLength = Convert.ToByte(elementLength);
        // Keeps the length as given, before the float adjustment, for the decimal places check
        // below.
        byte supposedIntegerLength = valueLength;

        //Проверка валидности общего кол-ва знаков
        switch (variableType)
        {
            case BindingVariableType.Float:
                //Для float значения добавляем два знака (в запросе не указывается)
                valueLength = (byte)(valueLength + 2);

                if (valueLength is < MinFloatTotalSigns or > MaxFloatTotalSigns)
                    throw new ArgumentException(message: string.Format(format: Resources.SymbolCountError, arg0: 2,
                        arg1: MaxFloatTotalSigns - 2));
                break;

            case BindingVariableType.Integer:
                if (valueLength is < MinIntegerTotalSigns or > MaxIntegerTotalSigns)
                    throw new ArgumentException(message: string.Format(format: Resources.SymbolCountError, arg0: 1,
                        arg1: MaxIntegerTotalSigns));
                break;
        }

        BaseDisplayDescriptor parentDisplayDescriptor = parent.Display!.DisplayDescriptor;
        // Compared after the float adjustment, so a float needs two more columns than the
        // requested count.
        if (valueLength > parentDisplayDescriptor.Width)
            throw new ArgumentException(message: Resources.OutOfCanvas);

        PropertyDecimalPlaces decimalPlaces = (PropertyDecimalPlaces)elementIntFloatInput.GetProperty(name: "DecimalPlaces");

        // Auto decimal places are not clamped.
        if (decimalPlaces.Auto)
            return;

        byte actualDecimalPlaces = Convert.ToByte(decimalPlaces.Value);
        // Decimal places may be at most the requested length minus one. Example: length 4 allows
        // up to 3.
        if (actualDecimalPlaces <= supposedIntegerLength - 1)
            return;

        // Clamps the value and raises the change notification so views pick it up.
        decimalPlaces.SetValue(value: supposedIntegerLength - 1);
        parent.OnPropertyChanged(propertyName: decimalPlaces.Name);
    }
}

/// <summary>
/// Снимок цепочки валидаторов
/// </summary>
public sealed class ValidatorSnapshot
{
    /// <summary>
    /// Имя типа валидатора
    /// </summary>
    public string TypeName { get; }

    /// <summary>
    /// Снимок следующего валидатора в цепочке
    /// </summary>
    public ValidatorSnapshot? NextValidator { get; }

    /// <summary>
    /// A chain is stored as nested snapshots; a null next value ends the chain.
    /// </summary>
    public ValidatorSnapshot(string typeName, ValidatorSnapshot? nextValidator)
    {
        TypeName = typeName;
        NextValidator = nextValidator;
    }
}
