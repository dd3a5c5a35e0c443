/*
 * Converts the property values of graphic controls to and from clipboard store models so that
 * controls can be copied and pasted. ToStoreModel picks a store model from the runtime type of the
 * value, and ToModel picks a rebuild path from the store model subclass. Variables are saved by Id
 * and looked up again on paste, through the host variable manager or the variable selector.
 * Screens are saved by full name and looked up in the given visualization root. Rebuilding a
 * screen transition also adds it to the transitions repository, so ToModel has side effects. Data
 * that is missing or does not fit raises InvalidGraphicControlsClipboardFormatException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using DeviceAction = Jalmenex.LibraryGraphDisplay.DeviceActions.DeviceAction;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

/// <summary>
/// Has no state of its own beyond the three injected services, which are only read from.
/// </summary>
internal sealed class PropertyValueStoreModelTranslator : IPropertyValueStoreModelTranslator
{
    /// <summary>
    /// Used only by ToVariable, which resolves plain variable values and the variable of a
    /// ConstantOptionalVariableState.
    /// </summary>
    private readonly IHostVariableManager _hostVariableManager;
    /// <summary>
    /// Resolves variables that are nested inside actions, menu elements, trends and parameters.
    /// </summary>
    private readonly IVariableSelector _variableSelector;
    /// <summary>
    /// Receives every DeviceActionWithScreenTransition that CreateScreenTransition builds while
    /// pasting.
    /// </summary>
    private readonly ITransitionsRepository _transitionsRepository;

    public PropertyValueStoreModelTranslator(
        IHostVariableManager hostVariableManager,
        IVariableSelector variableSelector,
        ITransitionsRepository transitionsRepository)
    {
        // All three services are required, so a missing one fails at construction instead of
        // partway through a paste.
        _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
        _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
        _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
    }

    /// <summary>
    /// Switch arms are tested in order, so the concrete types come before the general Enum arm. A
    /// boxed enum does not match the int arm. Convert.ToInt32 throws OverflowException for an enum
    /// value outside the int range. Any type that is not listed ends in the format exception.
    /// </summary>
    public BasePropertyValueStoreModel ToStoreModel(object value)
    {
        return value switch
        {
            null => ToScalarStoreModel(ScalarValueDiscriminator.Null, default),
            bool booleanValue => ToScalarStoreModel(ScalarValueDiscriminator.Boolean, booleanValue),
            byte byteValue => ToScalarStoreModel(ScalarValueDiscriminator.Byte, byteValue),
            short shortValue => ToScalarStoreModel(ScalarValueDiscriminator.Int16, shortValue),
            int intValue => ToScalarStoreModel(ScalarValueDiscriminator.Int32, intValue),
            long longValue => ToScalarStoreModel(ScalarValueDiscriminator.Int64, longValue),
            ushort ushortValue => ToScalarStoreModel(ScalarValueDiscriminator.UInt16, ushortValue),
            uint uintValue => ToScalarStoreModel(ScalarValueDiscriminator.UInt32, uintValue),
            ulong ulongValue => ToScalarStoreModel(ScalarValueDiscriminator.UInt64, ulongValue),
            float floatValue => ToScalarStoreModel(ScalarValueDiscriminator.Single, floatValue),
            double doubleValue => ToScalarStoreModel(ScalarValueDiscriminator.Double, doubleValue),
            decimal decimalValue => ToScalarStoreModel(ScalarValueDiscriminator.Decimal, decimalValue),
            string stringValue => ToScalarStoreModel(ScalarValueDiscriminator.String, stringValue),
            Guid guidValue => ToScalarStoreModel(ScalarValueDiscriminator.Guid, guidValue),
            List<Point> pointsValue => new PointsValueStoreModel
            {
                Points = pointsValue.Select(point => new PointStoreModel
                {
                    X = point.X,
                    Y = point.Y
                }).ToArray()
            },
            ImageData imageDataValue => new ImageDataValueStoreModel
            {
                ImagePath = imageDataValue.ImagePath,
                ImageHash = imageDataValue.ImageHash,
                ImageWidth = imageDataValue.ImageWidth,
                ImageHeight = imageDataValue.ImageHeight
            },
            EllipseData ellipseDataValue => new EllipseDataValueStoreModel
            {
                Type = (int)ellipseDataValue.Type,
                SectorBeginAngle = ellipseDataValue.SectorBeginAngle,
                SectorEndAngle = ellipseDataValue.SectorEndAngle
            },
            IVariable variableValue => ToStoreModel(variableValue),
            Enum enumValue => new EnumValueStoreModel
            {
                EnumDiscriminator = EnumTypeTranslator.GetDiscriminator(enumValue.GetType().FullName),
                Value = Convert.ToInt32(enumValue)
            },
            StringGroup stringGroup => ToStoreModel(stringGroup),
            ColorGroup colorGroup => ToStoreModel(colorGroup),
            ActionGroup actionGroup => ToStoreModel(actionGroup),
            MenuElementsCollection menuCollection => ToStoreModel(menuCollection),
            TrendCollection trendCollection => ToStoreModel(trendCollection),
            AxesGroup axesGroup => ToStoreModel(axesGroup),
            ParameterCollection parameterCollection => ToStoreModel(parameterCollection),
            ConstantOptionalVariableState constantOptVariable => ToStoreModel(constantOptVariable),
            _ => throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data")
        };
    }

    /// <summary>
    /// Both arguments are required. The visualization root is needed only to rebuild action groups
    /// and menus, because screens are looked up there by full name.
    /// </summary>
    public object ToModel(BasePropertyValueStoreModel value, IVisualizationRoot visualizationRoot)
    {
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }

        if (visualizationRoot == null)
        {
            throw new ArgumentNullException(nameof(visualizationRoot));
        }

        // The scalar arm returns the stored object as it stands, without reading its
        // discriminator. A points model with a null array is rejected instead of producing an
        // empty list.
        return value switch
        {
            ScalarValueStoreModel scalar => scalar.Value,
            PointsValueStoreModel points => (points.Points ?? throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data"))
                .Select(point => new Point(point.X, point.Y)).ToList(),
            ImageDataValueStoreModel imageDataValue => new ImageData
            {
                ImagePath = imageDataValue.ImagePath,
                ImageHash = imageDataValue.ImageHash,
                ImageWidth = imageDataValue.ImageWidth,
                ImageHeight = imageDataValue.ImageHeight
            },
            
            EllipseDataValueStoreModel ellipseDataValue => ToEllipseData(ellipseDataValue),
            VariableValueStoreModel variable => ToVariable(variable),
            EnumValueStoreModel enumValue => ToEnum(enumValue),
            DynamicStringsValueStoreModel stringGroup => ToStringGroup(stringGroup),
            DynamicColorsValueStoreModel colorGroup => ToColorGroup(colorGroup),
            ActionGroupValueStoreModel actionGroup => ToActionGroup(actionGroup, visualizationRoot),
            MenuElementsValueStoreModel menuCollection => ToMenuElements(menuCollection, visualizationRoot),
            TrendsValueStoreModel trendCollection => ToTrendCollection(trendCollection),
            AxesValueStoreModel axesGroup => ToAxesGroup(axesGroup),
            ParametersValueStoreModel parameterCollection => ToParameterCollection(parameterCollection),
            ConstantOptionalVariableStateStoreModel constantOptVariable => ToConstantOptionalVariable(constantOptVariable),
            _ => throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data")
        };
    }

    /// <summary>
    /// A null input reaches this method with the Null discriminator and a null Value.
    /// </summary>
    private static ScalarValueStoreModel ToScalarStoreModel(ScalarValueDiscriminator discriminator, object value)
        => new()
        {
            ValueDiscriminator = discriminator,
            Value = value
        };

    /// <summary>
    /// Of these fields, only Id is read back by this class when pasting. The name and type strings
    /// are stored but not used to find the variable.
    /// </summary>
    private static VariableValueStoreModel ToStoreModel(IVariable variable)
    {
        if (variable == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new VariableValueStoreModel
        {
            Id = variable.Id,
            Name = variable.Name,
            ValueType = variable.Type.ToString(),
            VariableType = variable.GetType().ToString()
        };
    }

    /// <summary>
    /// A Guid.Empty Id maps to the shared EmptyVariable instance and skips the lookup in the host
    /// variable manager.
    /// </summary>
    private IVariable ToVariable(VariableValueStoreModel variable)
    {
        if (variable == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        if (variable.Id == Guid.Empty)
        {
            return EmptyVariable.Instance;
        }

        return _hostVariableManager.GetVariable(variable.Id);
    }

    private static Enum ToEnum(EnumValueStoreModel value)
    {
        // None has no enum type behind it, so it is rejected before
        // EnumTypeTranslator.GetType is called.
        if (value == null || value.EnumDiscriminator == EnumTypeDiscriminator.None)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        // Enum.ToObject does not check that the number names a member, so an undefined value comes
        // back as an enum holding that raw number.
        return (Enum)Enum.ToObject(EnumTypeTranslator.GetType(value.EnumDiscriminator), value.Value);
    }

    private static EllipseData ToEllipseData(EllipseDataValueStoreModel value)
    {
        // Rejects any integer that has no named EllipseType member before the cast below.
        if (!Enum.IsDefined(typeof(EllipseType), value.Type))
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new EllipseData
        {
            Type = (EllipseType)value.Type,
            SectorBeginAngle = value.SectorBeginAngle,
            SectorEndAngle = value.SectorEndAngle
        };
    }

    /// <summary>
    /// A null string is saved as an empty string. ToStringGroup applies the same rule, so a pasted
    /// item never holds a null string.
    /// </summary>
    private static DynamicStringsValueStoreModel ToStoreModel(StringGroup value)
    {
        return new DynamicStringsValueStoreModel
        {
            Strings = value.Strings.Select(item => new DynamicStringStoreModel
            {
                VariableValue = item.BindedVariableValue,
                Value = item.StringValue ?? string.Empty
            }).ToArray()
        };
    }

    /// <summary>
    /// Each stored entry becomes one StringGroupItem, in the same order. A null Strings array is
    /// rejected, but an empty array gives an empty group.
    /// </summary>
    private static StringGroup ToStringGroup(DynamicStringsValueStoreModel value)
    {
        if (value.Strings == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new StringGroup
        {
            StringGroupItems = value.Strings.Select(item => new StringGroupItem
            {
                BindedVariableValue = item.VariableValue,
                StringValue = item.Value ?? string.Empty
            }).ToArray()
        };
    }

    private static DynamicColorsValueStoreModel ToStoreModel(ColorGroup value)
    {
        return new DynamicColorsValueStoreModel
        {
            Colors = value.DynamicColors.Select(item => new DynamicColorStoreModel
            {
                VariableValue = item.BoundVariableValue,
                Color = item.Color
            }).ToArray()
        };
    }

    /// <summary>
    /// DynamicColor takes the color first and the bound variable value second. This is the reverse
    /// of the order of the store model's fields.
    /// </summary>
    private static ColorGroup ToColorGroup(DynamicColorsValueStoreModel value)
    {
        if (value.Colors == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new ColorGroup(value.Colors.Select(item => new DynamicColor(item.Color, item.VariableValue)));
    }

    /// <summary>
    /// Cast&lt;DeviceAction&gt; throws InvalidCastException if the group holds an IAction that is
    /// not a DeviceAction. The method group resolves to the DeviceAction overload below.
    /// </summary>
    private static ActionGroupValueStoreModel ToStoreModel(ActionGroup value)
    {
        return new ActionGroupValueStoreModel
        {
            Actions = value.Actions.Cast<DeviceAction>().Select(ToStoreModel).ToArray()
        };
    }

    /// <summary>
    /// A ScreenTransition action must be a DeviceActionWithScreenTransition. Any other action type
    /// must be contained in the VariableActions flags, and the action must be a
    /// DeviceActionWithVariable. Any other mix falls through to the exception at the end.
    /// </summary>
    private static BaseActionStoreModel ToStoreModel(DeviceAction action)
    {
        if (action.Type == ActionType.ScreenTransition)
        {
            if (action is DeviceActionWithScreenTransition screenTransition)
            {
                return new ScreenActionStoreModel
                {
                    Type = (int)action.Type,
                    ScreenFullName = screenTransition.ScreenFullName,
                    SourceScreenFullName =
                        screenTransition.Source.FullName
                };
            }
        }
        else if (ActionType.VariableActions.HasFlag(action.Type))
        {
            if (action is DeviceActionWithVariable variableAction)
            {
                return new VariableActionStoreModel
                {
                    Type = (int)action.Type,
                    Variable = ToStoreModel(variableAction.Variable)
                };
            }
        }

        // Reached when the action type and the runtime class do not match, for example a
        // ScreenTransition type on an object that is not a DeviceActionWithScreenTransition.
        throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
    }

    /// <summary>
    /// ToAction returns null when a referenced variable or screen cannot be found, and the Where
    /// clause drops those actions. A pasted group can therefore hold fewer actions than were
    /// copied.
    /// </summary>
    private ActionGroup ToActionGroup(ActionGroupValueStoreModel? value, IVisualizationRoot visualizationRoot)
    {
        if (value!.Actions == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new ActionGroup(
            value.Actions.Select(action => ToAction(action, visualizationRoot))
                .Where(action => action != null)
                .Cast<IAction>());
    }

    /// <summary>
    /// The stored type must be a named ActionType member. After that, the choice between screen and
    /// variable actions depends on the store model subclass, not on that number. A variable action
    /// without a Variable is rejected.
    /// </summary>
    private DeviceAction ToAction(BaseActionStoreModel? action, IVisualizationRoot visualizationRoot)
    {
        if (action == null || !Enum.IsDefined(typeof(ActionType), action.Type))
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        if (action is ScreenActionStoreModel screenAction)
        {
            return CreateScreenTransition(screenAction, visualizationRoot);
        }

        if (action is VariableActionStoreModel variableAction && variableAction.Variable != null)
        {
            return CreateVariableAction(variableAction);
        }

        throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
    }

    /// <summary>
    /// The Variable was checked for null in ToAction.
    /// </summary>
    private DeviceAction CreateVariableAction(VariableActionStoreModel action)
    {
        var variable = _variableSelector.GetVariableById(action.Variable!.Id);

        // Compares by reference with the shared empty instance. A null result here is removed by
        // ToActionGroup.
        if (variable == EmptyVariable.Instance)
        {
            return null;
        }

        return new DeviceActionWithVariable((ActionType)action.Type, variable);
    }

    /// <summary>
    /// Screens are matched by full name with an ordinal, case-sensitive comparison. SingleOrDefault
    /// throws InvalidOperationException if two user screens share the same full name.
    /// </summary>
    private DeviceActionWithScreenTransition CreateScreenTransition(ScreenActionStoreModel action, IVisualizationRoot visualizationRoot)
    {
        var screen = visualizationRoot.UserScreens.SingleOrDefault(screen => string.Equals(
            screen.FullName, action.ScreenFullName,
            StringComparison.Ordinal));
        var source = visualizationRoot.UserScreens.SingleOrDefault(screen => string.Equals(
            screen.FullName, action.SourceScreenFullName,
            StringComparison.Ordinal));

        // If either the target or the source screen is gone, null is returned and nothing is added
        // to the repository.
        if (screen == null || source == null)
        {
            return null;
        }

        var transition = new DeviceActionWithScreenTransition(screen.Id, source.Id, visualizationRoot);

        // The transition is registered before it is returned, so each call that gets this far adds
        // one entry, even if the caller later discards the result.
        _transitionsRepository.Add(transition);

        return transition;
    }

    /// <summary>
    /// The converted transition is cast to ScreenActionStoreModel, so a transition that converts to
    /// another action model throws InvalidCastException. A null transition or variable is stored as
    /// null.
    /// </summary>
    private static MenuElementsValueStoreModel ToStoreModel(MenuElementsCollection value)
    {
        return new MenuElementsValueStoreModel
        {
            Elements = value.Elements.Select(element => new MenuElementStoreModel
            {
                Text = element.Text,
                ScreenAction = (ScreenActionStoreModel)(element.Transition == null ? null : ToStoreModel(element.Transition)),
                Variable = element.Variable == null ? null : ToStoreModel(element.Variable)
            }).ToArray()
        };
    }

    /// <summary>
    /// Unlike ToActionGroup, a missing screen does not drop the element. The element is kept with a
    /// null transition. Its variable is resolved through the variable selector by Id alone.
    /// </summary>
    private MenuElementsCollection ToMenuElements(MenuElementsValueStoreModel value, IVisualizationRoot visualizationRoot)
    {
        if (value.Elements == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new MenuElementsCollection(value.Elements.Select(element => new MenuControlElement(element.Text,
                element.ScreenAction == null ? null : CreateScreenTransition(element.ScreenAction, visualizationRoot),
                element.Variable == null ? null : _variableSelector.GetVariableById(element.Variable.Id)))
            .ToArray());
    }

    /// <summary>
    /// An empty trend variable is stored as null, and so is a visibility variable that is null or
    /// empty. ToTrendVariable turns both back into EmptyVariable, so empty variables survive a
    /// round trip.
    /// </summary>
    private static TrendsValueStoreModel ToStoreModel(TrendCollection value)
    {
        return new TrendsValueStoreModel
        {
            Trends = value.Trends.Select(trend => new TrendStoreModel
            {
                Variable = trend.Variable.IsEmpty ? null : ToStoreModel(trend.Variable),
                LineColor = trend.LineColor,
                LineThickness = (int)trend.LineThickness,
                VisibilityVariable = trend.VisibilityVariable == null || trend.VisibilityVariable.IsEmpty ? null : ToStoreModel(trend.VisibilityVariable)
            }).ToArray()
        };
    }

    /// <summary>
    /// Each trend's thickness must be a named TrendThickness member. ToArray runs the lambda at
    /// once, so a bad entry throws here before any TrendCollection is built.
    /// </summary>
    private TrendCollection ToTrendCollection(TrendsValueStoreModel value)
    {
        if (value.Trends == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new TrendCollection(value.Trends.Select(trend =>
        {
            if (!Enum.IsDefined(typeof(TrendThickness), trend.LineThickness))
            {
                throw new InvalidGraphicControlsClipboardFormatException(
                    "Clipboard contains unsupported graphic control data");
            }

            return new Trend(ToTrendVariable(trend.Variable), trend.LineColor, (TrendThickness)trend.LineThickness,
                ToTrendVariable(trend.VisibilityVariable));
        }).ToArray());
    }

    /// <summary>
    /// A null model and a Guid.Empty Id are handled the same way, which matches the way
    /// ToStoreModel writes empty trend variables as null.
    /// </summary>
    private IVariable ToTrendVariable(VariableValueStoreModel variable)
    {
        if (variable == null || variable.Id == Guid.Empty)
        {
            return EmptyVariable.Instance;
        }

        return _variableSelector.GetVariableById(variable.Id);
    }

    /// <summary>
    /// Both axes must be present when copying. A null axis throws in the overload below.
    /// </summary>
    private static AxesValueStoreModel ToStoreModel(AxesGroup value)
    {
        return new AxesValueStoreModel
        {
            AxisX = ToStoreModel(value.AxisX),
            AxisY = ToStoreModel(value.AxisY)
        };
    }

    /// <summary>
    /// The font size and the thickness are stored as integers, and ToAxis checks them against their
    /// enums when pasting.
    /// </summary>
    private static AxisStoreModel ToStoreModel(Axis value)
    {
        if (value == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new AxisStoreModel
        {
            FontSize = (int)value.FontSize,
            Color = value.Color,
            Thickness = (int)value.Thickness,
            IsVisible = value.IsVisible,
            AreMinorTicksVisible = value.AreMinorTicksVisible,
            MinValue = value.MinValue,
            MaxValue = value.MaxValue
        };
    }

    /// <summary>
    /// The axis type is not stored. It comes from the position instead: AxisX is rebuilt as XAxis
    /// and AxisY as YAxis.
    /// </summary>
    private static AxesGroup ToAxesGroup(AxesValueStoreModel value)
    {
        if (value.AxisX == null || value.AxisY == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new AxesGroup(
            ToAxis(value.AxisX, AxisType.XAxis),
            ToAxis(value.AxisY, AxisType.YAxis));
    }

    private static Axis ToAxis(AxisStoreModel value, AxisType axisType)
    {
        // Both numbers must name members of their enums. For example, a thickness that
        // AxisThickness does not define rejects the whole axes group.
        if (!Enum.IsDefined(typeof(DefaultFontsSizes), value.FontSize) ||
            !Enum.IsDefined(typeof(AxisThickness), value.Thickness))
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new Axis(axisType, (DefaultFontsSizes)value.FontSize, value.Color, (AxisThickness)value.Thickness,
            value.IsVisible, value.AreMinorTicksVisible,
            value.MinValue, value.MaxValue);
    }

    /// <summary>
    /// Each parameter's Variable and Visibility go through ToStoreModel(IVariable), so a null one
    /// throws the format exception while copying. Its Strings go through the StringGroup overload.
    /// </summary>
    private static ParametersValueStoreModel ToStoreModel(ParameterCollection value)
    {
        return new ParametersValueStoreModel
        {
            Parameters = value.Parameters.Select(parameter => new ParameterStoreModel
            {
                Variable = ToStoreModel(parameter.Variable),
                Name = parameter.Name,
                MeasuringUnit = parameter.MeasuringUnit,
                CharactersCount = parameter.CharactersCount,
                DecimalPlaces = parameter.DecimalPlaces,
                DisplayFormat = (int)parameter.DisplayFormat,
                StringList = ToStoreModel(parameter.Strings),
                Visibility = ToStoreModel(parameter.Visibility)
            }).ToArray()
        };
    }

    /// <summary>
    /// Only the variable part is optional. A null variable is stored as null, and the constant is
    /// always kept.
    /// </summary>
    private static ConstantOptionalVariableStateStoreModel ToStoreModel(ConstantOptionalVariableState value)
        => new()
        {
            ConstantValue = value.Constant,
            Variable = value.Variable == null ? null : ToStoreModel(value.Variable)
        };

    /// <summary>
    /// Unlike the other nested variables, this one is resolved by ToVariable through the host
    /// variable manager. A Guid.Empty Id maps to EmptyVariable.
    /// </summary>
    private ConstantOptionalVariableState ToConstantOptionalVariable(ConstantOptionalVariableStateStoreModel storeModel)
        => new()
        {
            Constant = storeModel.ConstantValue,
            Variable = storeModel.Variable == null ? null : ToVariable(storeModel.Variable),
        };

    /// <summary>
    /// Every parameter must have a variable, a visibility variable, a string list and a named
    /// ParameterDisplayFormat, or the whole paste fails. The string list is rebuilt by
    /// ToStringGroup, so its null rules apply as well.
    /// </summary>
    private ParameterCollection ToParameterCollection(ParametersValueStoreModel value)
    {
        if (value.Parameters == null)
        {
            throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
        }

        return new ParameterCollection(value.Parameters.Select(parameter =>
        {
            if (parameter.Variable == null || parameter.Visibility == null || parameter.StringList == null
                || !Enum.IsDefined(typeof(ParameterDisplayFormat), parameter.DisplayFormat))
            {
                throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
            }

            return new Parameter(parameter.Name, parameter.MeasuringUnit, parameter.CharactersCount,
                parameter.DecimalPlaces, ToParameterVariable(parameter.Variable),
                ToParameterVariable(parameter.Visibility), (ParameterDisplayFormat)parameter.DisplayFormat,
                ToStringGroup(parameter.StringList));
        }).ToArray());
    }

    /// <summary>
    /// Callers check for null before calling, so only Guid.Empty is handled here, by mapping it to
    /// EmptyVariable.
    /// </summary>
    private IVariable ToParameterVariable(VariableValueStoreModel variable)
    {
        if (variable.Id == Guid.Empty)
        {
            return EmptyVariable.Instance;
        }

        return _variableSelector.GetVariableById(variable.Id);
    }
}
