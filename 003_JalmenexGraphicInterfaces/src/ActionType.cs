using System;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Тип совершаемого действия.
    /// </summary>
    [Flags]
    public enum ActionType
    {

        /// <summary>
        /// Переход на один из экранов.
        /// </summary>
        ScreenTransition = 0x01,

        /// <summary>
        /// Установка переменной в значение true.
        /// </summary>
        SetToTrue = 0x02,

        /// <summary>
        /// Установка переменной в значение false.
        /// </summary>
        SetToFalse = 0x04,

        /// <summary>
        /// Инвертация переменной.
        /// </summary>
        InvertValue = 0x08,

        /// <summary>
        /// Удержание переменной в значении true, пока активен элемент.
        /// </summary>
        KeepTrueWhenActive = 0x10,

        /// <summary>
        /// Действия над переменной.
        /// </summary>
        VariableManipulation = SetToTrue | SetToFalse | InvertValue | KeepTrueWhenActive,

        /// <summary>
        /// Имена действий в формате визуализации (011).
        /// </summary>
        Screen = ScreenTransition,
        BitSet = SetToTrue,
        BitReset = SetToFalse,

        /// <summary>
        /// Увеличение переменной.
        /// </summary>
        Plus = 0x20,

        /// <summary>
        /// Уменьшение переменной.
        /// </summary>
        Minus = 0x40,

        /// <summary>
        /// Имена тех же действий в модуле отображения (002).
        /// </summary>
        UserScreen = ScreenTransition, ShowScreen = ScreenTransition, OpenScreen = ScreenTransition,
        GoToScreen = ScreenTransition, InvokeTransition = ScreenTransition,
        VariableSetTrue = SetToTrue, ActivatePositive = SetToTrue, ShortPressed = SetToTrue, ChangeValue = SetToTrue,
        VariableSetFalse = SetToFalse, ActivateNegative = SetToFalse, ShortPressedNegative = SetToFalse, ConditionalChange = SetToFalse,
        VariableInvert = InvertValue, SetIndicatedValueToOpposite = InvertValue, ShortPressedContrary = InvertValue,
        ToggleValue = InvertValue, VariableBooleanChange = InvertValue, EditVariable = InvertValue,
        HoldTrueWhenActive = KeepTrueWhenActive, KeepPositiveWhileKeyIsPressed = KeepTrueWhenActive,
        LongPressed = KeepTrueWhenActive, Pressing = KeepTrueWhenActive,
        VariableActions = VariableManipulation, WriteVariable = VariableManipulation, ReadVariable = VariableManipulation,
        WriteAction = VariableManipulation,

        /// <summary>
        /// Нет действия; управление процессом, перенапряжение, искробезопасность.
        /// </summary>
        Default = 0,
        ProcessControlAction = 0x80,
        OverVoltage = 0x100,
        IntrinsicSafety = 0x200,
    }
}
