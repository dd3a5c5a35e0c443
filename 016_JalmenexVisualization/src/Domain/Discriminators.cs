namespace Jalmenex.Visualization;

/// <summary>
/// A store model that names its concrete type by number, read by the JSON converters.
/// </summary>
public interface IDiscriminator
{
    int Discriminator { get; }
}

public enum ElementDiscriminator
{
    ElementBooleanInput = 1,
    ElementButton = 2,
    ElementClock = 3,
    ElementComboBox = 4,
    ElementDynamicText = 5,
    ElementIntFloat = 6,
    ElementLabel = 7,
}

/// <summary>
/// The numbers the property store models write (PropertyListString 2, PropertyVariable 3,
/// PropertyConstant 4); the short names are the ones the Series200 store models use.
/// </summary>
public enum ElementPropertyDiscriminator
{
    PropertyValue = 1,
    IntValue = PropertyValue,
    PropertyListString = 2,
    PropertyVariable = 3,
    PropertyConstant = 4,
    PropertyEnum = 5,
    Enum = PropertyEnum,
    PropertyDateTime = 6,
    DateTime = PropertyDateTime,
    PropertyDecimalPlaces = 7,
    DecimalPlaces = PropertyDecimalPlaces,
}

public enum PropertyEnumDiscriminator
{
    BindingVariableType = 1,
    Boolean = 2,
}

public enum PropertyValidatorDiscriminator
{
    BooleanTextAfter = 1,
    BooleanTextBefore,
    BooleanTextFalse,
    BooleanTextTrue,
    XCoordinate,
    YCoordinate,
    DateTime,
    DecimalPlaces,
    DisplayText,
    ElementWidth,
    IntFloatMaxValue,
    IntFloatMinValue,
    IntFloatTextAfter,
    IntFloatTextBefore,
    IntFloatWidth,
}

/// <summary>
/// The primitives' numbers; the store models and the converter use the two names of each.
/// </summary>
public enum PrimitiveDiscriminator
{
    TextPrimitive = 1,
    CustomPath = 2,
}

public enum PrimitivesDiscriminator
{
    Text = PrimitiveDiscriminator.TextPrimitive,
    CustomPath = PrimitiveDiscriminator.CustomPath,
}

/// <summary>
/// The transition conditions' numbers, as the condition store models write them.
/// </summary>
public enum TransitionConditionDiscriminator
{
    ButtonEvent = 1,
    Variable = 2,
}

public enum TransitionDirection
{
    Down,
    Up,
}
