namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

using ControlsProperties.Models;
using ControlsProperties.Models.BindedVariables;
using DeviceActions;
using DomainLayer;
using DomainLayer.Enums;
using ExternalVariables;
using GraphicInterfaces;
using StoreModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Models;
using ScreensTransitions;

using static Infrastructure.ExceptionHelpers.SerializationExceptions;

/// <summary>
/// Class <see cref="PropertyValueStoreModelTranslator"/> is responsible for translate data between property values and <br/>
/// store model.
/// </summary>
internal sealed class PropertyValueStoreModelTranslator(
    IHostVariableManager hostVariableManager,
    IVariableSelector variableSelector,
    ITransitionsRepository transitionsRepository) : IPropertyValueStoreModelTranslator
{
    #region Private fields

    /// <summary>
    /// Represents <see cref="IHostVariableManager"/>.
    /// </summary>
    private readonly IHostVariableManager _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));

    /// <summary>
    /// Represents <see cref="IVariableSelector"/>.
    /// </summary>
    private readonly IVariableSelector _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));

    /// <summary>
    /// Represents <see cref="ITransitionsRepository"/>.
    /// </summary>
    private readonly ITransitionsRepository _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));

    #endregion

    #region Interface implementations

    /// <inheritdoc />
    public BasePropertyValueStoreModel ToStoreModel(object? value)
    {
        // Arms are tried in order, so a value matching several patterns takes the first one. Null
        // comes first so it is kept as a Null scalar and does not fall to the throwing default.
        // The broad Enum arm sits after the concrete value types. Any type not listed throws, so a
        // paste never carries data that is silently dropped.
        return value switch
        {
            null => ToScalarStoreModel(ScalarValueDiscriminator.Null, null),
            bool booleanValue => ToScalarStoreModel(ScalarValueDiscriminator.Boolean, booleanValue),
            byte byteValue => ToScalarStoreModel(ScalarValueDiscriminator.Byte, byteValue),
            short int16Value => ToScalarStoreModel(ScalarValueDiscriminator.Int16, int16Value),
            int int32Value => ToScalarStoreModel(ScalarValueDiscriminator.Int32, int32Value),
            long int64Value => ToScalarStoreModel(ScalarValueDiscriminator.Int64, int64Value),
            ushort uint16Value => ToScalarStoreModel(ScalarValueDiscriminator.UInt16, uint16Value),
            uint uint32Value => ToScalarStoreModel(ScalarValueDiscriminator.UInt32, uint32Value),
            ulong uint64Value => ToScalarStoreModel(ScalarValueDiscriminator.UInt64, uint64Value),
            float singleValue => ToScalarStoreModel(ScalarValueDiscriminator.Single, singleValue),
            double doubleValue => ToScalarStoreModel(ScalarValueDiscriminator.Double, doubleValue),
            decimal decimalValue => ToScalarStoreModel(ScalarValueDiscriminator.Decimal, decimalValue),
            string stringValue => ToScalarStoreModel(ScalarValueDiscriminator.String, stringValue),
            Guid guidValue => ToScalarStoreModel(ScalarValueDiscriminator.Guid, guidValue),
            List<Point> points => new PointsValueStoreModel
            {
                Points = points.Select(point => new PointStoreModel
                {
                    X = point.X,
                    Y = point.Y,
                }).ToArray()
            },
            ImageData svgData => new ImageDataValueStoreModel
            {
                ImagePath = svgData.ImagePath,
                ImageHash = svgData.ImageHash,
                ImageWidth = svgData.ImageWidth,
                ImageHeight = svgData.ImageHeight
            },
            EllipseData ellipseData => new EllipseDataValueStoreModel
            {
                Type = (int)ellipseData.Type,
                SectorBeginAngle = ellipseData.SectorBeginAngle,
                SectorEndAngle = ellipseData.SectorEndAngle
            },
            IVariable variable => ToStoreModel(variable),
            Enum enumeration => new EnumValueStoreModel
            {
                EnumDiscriminator = EnumTypeTranslator.GetDiscriminator(enumeration.GetType().FullName),
                Value = Convert.ToInt32(enumeration, CultureInfo.InvariantCulture)
            },
            StringGroup stringGroup => ToStoreModel(stringGroup),
            ActionGroup actionGroup => ToStoreModel(actionGroup),
            MenuElementsCollection menuElementsCollection => ToStoreModel(menuElementsCollection),
            TrendCollection trendCollection => ToStoreModel(trendCollection),
            AxesGroup axesGroup => ToStoreModel(axesGroup),
            ParameterCollection parameterCollection => ToStoreModel(parameterCollection),
            ConstantOptionalVariableState constantOptionalVariable => ToStoreModel(constantOptionalVariable),
            _ => throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data"),
        };
    }

    /// <inheritdoc />
    public object? ToModel(BasePropertyValueStoreModel value, IVisualizationRoot visualizationRoot)
    {
        // Both arguments are required even for values that never use the visualization root.
        ArgumentNullException.ThrowIfNull(value);
        ArgumentNullException.ThrowIfNull(visualizationRoot);

        // A scalar is returned exactly as stored. Its discriminator is not consulted here.
        return value switch
        {
            ScalarValueStoreModel scalar => scalar.Value,
            PointsValueStoreModel points =>
                (points.Points ?? throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data"))
                    .Select(point => new Point(point.X, point.Y))
                    .ToList(),
            ImageDataValueStoreModel svgData => new ImageData
            {
                ImagePath = svgData.ImagePath,
                ImageHash = svgData.ImageHash,
                ImageWidth = svgData.ImageWidth,
                ImageHeight = svgData.ImageHeight
            },
            EllipseDataValueStoreModel ellipseData => ToEllipseData(ellipseData),
            VariableValueStoreModel variableValue => ToVariable(variableValue),
            EnumValueStoreModel enumValue => ToEnum(enumValue),
            DynamicStringsValueStoreModel dynamicStrings => ToStringGroup(dynamicStrings),
            ActionGroupValueStoreModel actionGroupValue => ToActionGroup(actionGroupValue, visualizationRoot),
            MenuElementsValueStoreModel menuElementsValue => ToMenuElements(menuElementsValue, visualizationRoot),
            TrendsValueStoreModel trendsValue => ToTrendCollection(trendsValue),
            AxesValueStoreModel axesValue => ToAxesGroup(axesValue),
            ParametersValueStoreModel parametersValue => ToParameterCollection(parametersValue),
            ConstantOptionalVariableStateStoreModel constantOptionalVariableStateValue => ToConstantOptionalVariable(constantOptionalVariableStateValue),
            _ => throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data"),
        };
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Converts cpecified scalar to instance of <see cref="ScalarValueStoreModel"/>.
    /// </summary>
    /// <param name="discriminator">Scalar type discriminator.</param>
    /// <param name="value">Scalar value.</param>
    /// <returns>Instance of <see cref="ScalarValueStoreModel"/>.</returns>
    private static ScalarValueStoreModel ToScalarStoreModel(ScalarValueDiscriminator discriminator, object? value)
        => new()
        {
            ValueDiscriminator = discriminator,
            Value = value
        };

    /// <summary>
    /// Convert specified variable to instance of <see cref="VariableValueStoreModel"/>.
    /// </summary>
    /// <param name="variable">Variable to convert.</param>
    /// <returns>Instance of <see cref="VariableValueStoreModel"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static VariableValueStoreModel ToStoreModel(IVariable variable)
    {
        // A null variable is reported as a clipboard format error, not as an
        // ArgumentNullException.
        if (variable is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // Only the id is used when reading back. Name and type strings are stored alongside it.
        return new()
        {
            Id = variable.Id,
            Name = variable.Name,
            ValueType = variable.Type.ToString(),
            VariableType = variable.GetType().ToString()
        };
    }

    /// <summary>
    /// Convert specified variable to instance od <see cref="IVariable"/>.
    /// </summary>
    /// <param name="variable">Variable store model.</param>
    /// <returns>Instance of <see cref="IVariable"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private IVariable ToVariable(VariableValueStoreModel variable)
    {
        if (variable is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // An empty Guid means no variable is bound and maps to the shared EmptyVariable without a
        // lookup. This path resolves through the host variable manager, while the trend,
        // parameter, menu and action paths use the variable selector.
        return variable.Id != Guid.Empty
            ? _hostVariableManager.GetVariable(variable.Id)
            : EmptyVariable.Instance;
    }

    /// <summary>
    /// Convert spciefied store model to instance of <see cref="Enum"/>.
    /// </summary>
    /// <param name="value">Store model.</param>
    /// <returns>Instance of enumeration.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static Enum ToEnum(EnumValueStoreModel value)
    {
        // None has no enum type behind it, so it is rejected before the type lookup.
        if (value is null || value.EnumDiscriminator is EnumDiscriminator.None)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // The discriminator was written from the enum type's full name on copy.
        var enumType = EnumTypeTranslator.GetType(value.EnumDiscriminator);

        // Enum.ToObject does not check that the number names a member. A stored value outside the
        // enum yields an undefined member instead of an error. For example, value 2 becomes
        // whatever member of the resolved type has value 2.
        return (Enum)Enum.ToObject(enumType, value.Value);
    }

    /// <summary>
    /// Converts specified store model to instance of <see cref="EllipseData"/>.
    /// </summary>
    /// <param name="value">Store model to convert.</param>
    /// <returns>Instance of <see cref="EllipseData"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static EllipseData ToEllipseData(EllipseDataValueStoreModel value)
    {
        // IsDefined is given the stored int, so only values that name an EllipseType member are
        // accepted before the cast.
        if (!Enum.IsDefined(typeof(EllipseType), value.Type))
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        return new EllipseData
        {
            Type = (EllipseType)value.Type,
            SectorBeginAngle = value.SectorBeginAngle,
            SectorEndAngle = value.SectorEndAngle
        };
    }

    /// <summary>
    /// Convert speciffied <see cref="StringGroup"/> to instance of 
    /// <see cref="DynamicStringsValueStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="DynamicStringsValueStoreModel"/>.</returns>
    private static DynamicStringsValueStoreModel ToStoreModel(StringGroup value)
    {
        // A null string value is stored as empty, matching the empty default used when reading
        // back.
        return new()
        {
            Strings = value.Strings.Select(item => new DynamicStringStoreModel
            {
                VariableValue = item.BindedVariableValue,
                Value = item.StringValue ?? string.Empty
            }).ToArray()
        };
    }

    /// <summary>
    /// Convert specified instance of <see cref="DynamicStringsValueStoreModel"/> to <see cref="StringGroup"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="StringGroup"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static StringGroup ToStringGroup(DynamicStringsValueStoreModel value)
    {
        // A null list means malformed clipboard data. An empty array is accepted and yields an
        // empty group.
        if (value.Strings is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        return new()
        {
            StringGroupItems = value.Strings.Select(item => new StringGroupItem
            {
                BindedVariableValue = item.VariableValue,
                StringValue = item.Value ?? string.Empty
            }).ToArray()
        };
    }

    /// <summary>
    /// Convert specified <see cref="ActionGroup"/> to instance of <see cref="ActionGroupValueStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="ActionGroupValueStoreModel"/>.</returns>
    private static ActionGroupValueStoreModel ToStoreModel(ActionGroup value)
    {
        // Cast throws InvalidCastException for any action that is not a DeviceAction. That is a
        // different exception from the clipboard format exception.
        return new()
        {
            Actions = value.Actions
                .Cast<DeviceAction>()
                .Select(ToStoreModel).ToArray()
        };
    }

    /// <summary>
    /// Convert specified <see cref="DeviceAction"/> to instance of <see cref="BaseActionStoreModel"/>.
    /// </summary>
    /// <param name="action">Device action to convert.</param>
    /// <returns>Instance of <see cref="BaseActionStoreModel"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static BaseActionStoreModel ToStoreModel(DeviceAction action)
    {
        // An OpenScreen action is stored only when its runtime type carries the screen names. Any
        // other OpenScreen instance falls through to the Write check and may throw below.
        if (action.Type == ActionType.OpenScreen)
        {
            if (action is DeviceActionWithScreenTransition actionWithTransition)
            {
                return new ScreenActionStoreModel
                {
                    Type = (int)action.Type,
                    ScreenFullName = actionWithTransition.ScreenFullName,
                    SourceScreenFullName = actionWithTransition.Source.FullName,
                };
            }
        }

        // HasFlag is true when every bit of action.Type is also set in Write. A type whose value
        // is zero therefore always passes this check.
        if (ActionType.Write.HasFlag(action.Type))
        {
            if (action is DeviceActionWithVariable actionWithVariable)
            {
                return new VariableActionStoreModel
                {
                    Type = (int)action.Type,
                    Variable = ToStoreModel(actionWithVariable.Variable)
                };
            }
        }

#pragma warning disable CA1303 // Do not pass literals as localized parameters
        throw new InvalidGraphicControlsClipboardFormatException(
            "Clipboard contains unsupported graphic control data");
#pragma warning restore CA1303 // Do not pass literals as localized parameters
    }

    /// <summary>
    /// Convert specified instance of <see cref="ActionGroupValueStoreModel"/> to <see cref="ActionGroup"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <param name="visualizationRoot">Instance of <see cref="IVisualizationRoot"/>.</param>
    /// <returns>Instance of <see cref="ActionGroup"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private ActionGroup ToActionGroup(ActionGroupValueStoreModel value, IVisualizationRoot visualizationRoot)
    {
        // A null action list is rejected. An empty one yields an empty group.
        if (value.Actions is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // The query is lazy, so ToAction runs, and can throw, only when ActionGroup enumerates it.
        // Actions whose screen or variable cannot be resolved come back null and are dropped here,
        // so a paste keeps the rest of the group.
        var actions = value.Actions.Select(action => ToAction(action, visualizationRoot))
            .Where(action => action is not null)
            .Cast<IAction>();

        return new ActionGroup(actions);
    }

    /// <summary>
    /// Convert specified instance of <see cref="BaseActionStoreModel"/> to <see cref="DeviceAction"/>.
    /// </summary>
    /// <param name="action">Value to convert.</param>
    /// <param name="visualizationRoot">Instance of <see cref="IVisualizationRoot"/>.</param>
    /// <returns>Instance of <see cref="DeviceAction"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private DeviceAction? ToAction(BaseActionStoreModel action, IVisualizationRoot visualizationRoot)
    {
        // The action type is validated before any concrete action object is built from it.
        if (action is null || !Enum.IsDefined(typeof(ActionType), action.Type))
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // The non-null Variable pattern is what makes the null-forgiving access in
        // CreateVariableAction hold.
        return action switch
        {
            ScreenActionStoreModel screenActionStoreModel
                =>  CreateScreenTransition(screenActionStoreModel, visualizationRoot),
            VariableActionStoreModel { Variable: not null } variableActionStoreModel
                => CreateVariableAction(variableActionStoreModel),
            _ => throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data"),
        };
    }

    /// <summary>
    /// Create instance of <see cref="DeviceActionWithVariable"/> with
    /// instance of <see cref="VariableActionStoreModel"/>.
    /// </summary>
    /// <param name="action">Instance of action to convert.</param>
    /// <returns>Instance of <see cref="DeviceActionWithVariable"/>.</returns>
    private DeviceAction? CreateVariableAction(VariableActionStoreModel action)
    {
        var variable = _variableSelector.GetVariableById(action.Variable!.Id);

        // A variable that cannot be resolved returns null, and ToActionGroup drops it.
        return variable != EmptyVariable.Instance
            ? new DeviceActionWithVariable((ActionType)action.Type, variable)
            : default;
    }

    /// <summary>
    /// Create instance of <see cref="DeviceActionWithScreenTransition"/> with
    /// instance of <see cref="ScreenActionStoreModel"/>.
    /// </summary>
    /// <param name="action">Instance of action to convert.</param>
    /// <param name="visualizationRoot">Instance of <see cref="IVisualizationRoot"/>.</param>
    /// <returns>Instance of <see cref="DeviceActionWithScreenTransition"/>.</returns>
    private DeviceActionWithScreenTransition? CreateScreenTransition(ScreenActionStoreModel action,
        IVisualizationRoot visualizationRoot)
    {
        // SingleOrDefault throws InvalidOperationException if two user screens share a full name.
        // Matching is ordinal, so names that differ only in case do not match.
        var screen = visualizationRoot.UserScreens
            .SingleOrDefault(screen => string.Equals(screen.FullName, action.ScreenFullName, StringComparison.Ordinal));
        var sourceScreen = visualizationRoot.UserScreens
            .SingleOrDefault(screen => string.Equals(screen.FullName, action.SourceScreenFullName, StringComparison.Ordinal));

        // A missing target or source screen yields null instead of an error, so the pasted action
        // or menu transition is left out.
        if (screen is null || sourceScreen is null)
        {
            return null;
        }

        var transition = new DeviceActionWithScreenTransition(screen.Id, sourceScreen.Id, visualizationRoot);
        // The transition is registered only after both screens resolve. Every successful call does
        // this, including calls made for menu elements, so converting adds entries to the
        // repository.
        _transitionsRepository.Add(transition);

        return transition;
    }

    /// <summary>
    /// Convert specified <see cref="MenuElementsCollection"/> to instance of
    /// <see cref="MenuElementsValueStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="MenuElementsValueStoreModel"/>.</returns>
    private static MenuElementsValueStoreModel ToStoreModel(MenuElementsCollection value)
    {
        return new()
        {
            Elements = value.Elements.Select(element => new MenuElementStoreModel
            {
                Text = element.Text,
                ScreenAction = element.Transition is not null
                    ? (ScreenActionStoreModel)ToStoreModel(element.Transition)
                    : null,
                Variable = element.Variable is not null
                    ? ToStoreModel(element.Variable)
                    : null
            }).ToArray()
        };
    }

    /// <summary>
    /// Convert specified instance of <see cref="MenuElementsValueStoreModel"/> to <see cref="MenuElementsCollection"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <param name="visualizationRoot">Instance of <see cref="IVisualizationRoot"/>.</param>
    /// <returns>Instance of <see cref="MenuElementsCollection"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private MenuElementsCollection ToMenuElements(MenuElementsValueStoreModel value, IVisualizationRoot visualizationRoot)
    {
        // A null element list is rejected. An empty one yields an empty menu.
        if (value.Elements is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        return new MenuElementsCollection(value.Elements.Select(element =>
        {
            // The transition may come back null when a screen is missing. The element is still
            // created without it.
            var transition = element.ScreenAction is not null
                ? CreateScreenTransition(element.ScreenAction, visualizationRoot)
                : null;
            // The id is resolved without an empty check, so whatever the selector returns for it
            // is kept.
            var variable = element.Variable is not null
                ? _variableSelector.GetVariableById(element.Variable.Id)
                : null;

            return new MenuControlElement(
                element.Text,
                transition,
                variable);
        }).ToArray());
    }

    /// <summary>
    /// Convert specified <see cref="TrendCollection"/> to instance of <see cref="TrendsValueStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="TrendsValueStoreModel"/>.</returns>
    private static TrendsValueStoreModel ToStoreModel(TrendCollection value)
    {
        // The thickness enum is stored as its int value, and ToTrendCollection validates it when
        // reading back.
        return new()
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
    /// Converts specified instance of <see cref="TrendsValueStoreModel"/> to <see cref="TrendCollection"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="TrendCollection"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private TrendCollection ToTrendCollection(TrendsValueStoreModel value)
    {
        // A null trend list is rejected. An empty one yields an empty collection.
        if (value.Trends is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        return new TrendCollection(value.Trends.Select(trend =>
        {
            // The thickness is checked per trend, so one bad entry fails the whole collection once
            // it is enumerated by ToArray.
            if (!Enum.IsDefined(typeof(TrendThickness), trend.LineThickness))
            {
                throw new InvalidGraphicControlsClipboardFormatException(
                    "Clipboard contains unsupported graphic control data");
            }

            return new Trend(
                ToTrendVariable(trend.Variable),
                trend.LineColor,
                (TrendThickness)trend.LineThickness,
                ToTrendVariable(trend.VisibilityVariable));
        }).ToArray());
    }

    /// <summary>
    /// Convert variable to instance of <see cref="IVariable"/>.
    /// </summary>
    /// <param name="variable">Instance of variable store model.</param>
    /// <returns>Instance of <see cref="IVariable"/>.</returns>
    private IVariable ToTrendVariable(VariableValueStoreModel? variable)
    {
        // A missing or empty-id variable becomes EmptyVariable, so a trend always holds a variable
        // object.
        return variable is not null && variable.Id != Guid.Empty 
            ? _variableSelector.GetVariableById(variable.Id)
            : EmptyVariable.Instance;
    }

    /// <summary>
    /// Convert specified <see cref="AxesGroup"/> to instance of <see cref="AxesValueStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="AxesValueStoreModel"/>.</returns>
    private static AxesValueStoreModel ToStoreModel(AxesGroup value)
    {
        return new()
        {
            AxisX = ToStoreModel(value.AxisX),
            AxisY = ToStoreModel(value.AxisY),
        };
    }

    /// <summary>
    /// Convert specified <see cref="Axis"/> to instance of <see cref="AxisStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="AxisStoreModel"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static AxisStoreModel ToStoreModel(Axis value)
    {
        // A null axis is reported as a clipboard format error, not as an ArgumentNullException.
        if (value is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // The enum values are stored as ints, and ToAxis validates them on the way back.
        return new()
        {
            FontSize = (int)value.FontSize,
            Color = value.Color,
            Thickness = (int)value.Thickness,
            IsVisible = value.IsVisible,
            AreMinorTicksVisible = value.AreMinorTicksVisible,
            MinValue = value.MinValue,
            MaxValue = value.MaxValue,
        };
    }

    /// <summary>
    /// Convert specified instance of <see cref="AxesValueStoreModel"/> to <see cref="AxesGroup"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="AxesGroup"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static AxesGroup ToAxesGroup(AxesValueStoreModel value)
    {
        // Both axes are required, since the group is always built with an X and a Y axis.
        if (value.AxisX is null || value.AxisY is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        // The axis type is not stored in the clipboard model. X and Y are assigned from the
        // property each axis was read from.
        return new AxesGroup(
            ToAxis(value.AxisX, AxisType.X),
            ToAxis(value.AxisY, AxisType.Y)
        );
    }

    /// <summary>
    /// Convert specified instance of <see cref="AxisStoreModel"/> to <see cref="Axis"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <param name="axisType">Value of type <see cref="AxisType"/>.</param>
    /// <returns>Instance of <see cref="Axis"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private static Axis ToAxis(AxisStoreModel value, AxisType axisType)
    {
        // Both numbers must name members of their enums before the casts below. For example, a
        // FontSize with no matching member throws.
        if (!Enum.IsDefined(typeof(Fonts.DefaultFontsSizes), value.FontSize)
           || !Enum.IsDefined(typeof(AxisThickness), value.Thickness))
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        return new Axis(
            axisType,
            (Fonts.DefaultFontsSizes)value.FontSize,
            value.Color,
            (AxisThickness)value.Thickness,
            value.IsVisible,
            value.AreMinorTicksVisible,
            value.MinValue,
            value.MaxValue);
    }

    /// <summary>
    /// Convert specified <see cref="ParameterCollection"/> to instance of <see cref="ParametersValueStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="ParametersValueStoreModel"/>.</returns>
    private static ParametersValueStoreModel ToStoreModel(ParameterCollection value)
    {
        return new()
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
                Visibility = ToStoreModel(parameter.Visibility),
            }).ToArray()
        };
    }

    /// <summary>
    /// Convert specified <see cref="ConstantOptionalVariableState"/> to instance
    /// of <see cref="ConstantOptionalVariableStateStoreModel"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="ConstantOptionalVariableStateStoreModel"/>.</returns>
    private static ConstantOptionalVariableStateStoreModel ToStoreModel(ConstantOptionalVariableState value)
    {
        return new()
        {
            ConstantValue = value.Constant,
            Variable = value.Variable is not null
                ? ToStoreModel(value.Variable)
                : null
        };
    }

    /// <summary>
    /// Converts specified instance of <see cref="ConstantOptionalVariableStateStoreModel"/> to
    /// <see cref="ConstantOptionalVariableState"/>.
    /// </summary>
    /// <param name="storeModel">Value to convert.</param>
    /// <returns>Instance of <see cref="ConstantOptionalVariableState"/>.</returns>
    private ConstantOptionalVariableState ToConstantOptionalVariable(ConstantOptionalVariableStateStoreModel storeModel)
    {
        // A null stored variable stays null instead of becoming EmptyVariable.
        return new ConstantOptionalVariableState()
        {
            Constant = storeModel.ConstantValue,
            Variable = storeModel.Variable is not null 
                ? ToVariable(storeModel.Variable)
                : null,
        };
    }

    /// <summary>
    /// Convert specified instance of <see cref="ParametersValueStoreModel"/> to <see cref="ParameterCollection"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Instance of <see cref="ParameterCollection"/>.</returns>
    /// <exception cref="InvalidGraphicControlsClipboardFormatException">
    /// Throw when clipboard contains unsupported graphic control data.
    /// </exception>
    private ParameterCollection ToParameterCollection(ParametersValueStoreModel value)
    {
        // A null parameter list is rejected. An empty one yields an empty collection.
        if (value.Parameters is null)
        {
            throw new InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data");
        }

        return new ParameterCollection(value.Parameters.Select(parameter =>
        {
            // Variable, visibility and string list are required for every parameter. The display
            // format must be a defined member before the cast.
            if (parameter.Variable is null || parameter.Visibility is null || parameter.StringList is null
                || !Enum.IsDefined(typeof(ParameterDisplayFormat), parameter.DisplayFormat))
            {
                throw new InvalidGraphicControlsClipboardFormatException(
                    "Clipboard contains unsupported graphic control data");
            }

            return new Parameter(
                parameter.Name,
                parameter.MeasuringUnit,
                parameter.CharactersCount,
                parameter.DecimalPlaces,
                ToParameterVariable(parameter.Variable),
                ToParameterVariable(parameter.Visibility),
                (ParameterDisplayFormat)parameter.DisplayFormat,
                ToStringGroup(parameter.StringList));
        }).ToArray());
    }

    /// <summary>
    /// Convert specified instance of <see cref="VariableValueStoreModel"/> ot <see cref="IVariable"/>
    /// </summary>
    /// <param name="variable">Value to convert.</param>
    /// <returns>Instance of <see cref="IVariable"/>.</returns>
    private IVariable ToParameterVariable(VariableValueStoreModel variable)
    {
        // An empty id maps to EmptyVariable. Any other id is resolved through the variable
        // selector.
        return variable.Id != Guid.Empty
            ? _variableSelector.GetVariableById(variable.Id)
            : EmptyVariable.Instance;
    }

    #endregion
}
