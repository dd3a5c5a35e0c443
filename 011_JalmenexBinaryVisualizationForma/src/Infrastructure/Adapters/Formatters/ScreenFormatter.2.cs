/*
 * Formats one user screen as a VisualEditorModel FormatObject whose only child is a Form object
 * holding the screen's controls and set device buttons. The screen's properties become its first
 * attributes, followed by two variable counts for that screen and, when it has transitions, a
 * reference to its transitions group. The screen's instance id comes from the manager's
 * GetScreenId, the same lookup that ScreenCollectionFormatter and ScreenTransitionFormatter use
 * for screen references. The Form's id comes from the id generator instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ScreenFormatter : IObjectFormatter<IUserGraphicScreen>
    {
        /// <summary>
        /// Attribute ids written onto the screen object, after the attributes made from its
        /// properties.
        /// </summary>
        private const byte AllVariablesCountId = 11;
        private const byte AllVariableReferncesId = 12;
        private const byte TransitionsByVariablesId = 13;

        private readonly AttributeFormatter _attributeFormatter;
        private readonly IIdGenerator _idGenerator;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly ICommonVisualizationEntitiesManager _variableManager;
        /// <summary>
        /// When true, controls are written in the reverse of ControlElements order; device buttons
        /// are never reversed.
        /// </summary>
        private readonly bool _isDirectZOrder;
        private readonly IObjectFormatter<IControl> _controlsFormatter;
        private readonly IObjectFormatter<IDeviceButton> _deviceButtonsFormatter;
        private readonly CalculateVariablesReferencesService _calculateVariablesReferencesService;

        /// <summary>
        /// Initialize a new <see cref="ScreenFormatter"/> instance.
        /// </summary>
        public ScreenFormatter(AttributeFormatter attributeFormatter,
            IIdGenerator idGenerator,
            IVisualizationTypesRepository visualizationTypesRepository,
            ICommonVisualizationEntitiesManager variableManager,
            CalculateVariablesReferencesService calculateVariablesReferencesService,
            IObjectFormatter<IControl> controlFormatter,
            IObjectFormatter<IDeviceButton> deviceButtonsFormatter,
            bool isDirectZOrder = false)
        {
            _attributeFormatter = attributeFormatter ?? throw new ArgumentNullException(nameof(attributeFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _visualizationTypesRepository = visualizationTypesRepository ??
            throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
            _calculateVariablesReferencesService = calculateVariablesReferencesService;
            _isDirectZOrder = isDirectZOrder;

            _controlsFormatter = controlFormatter;
            _deviceButtonsFormatter = deviceButtonsFormatter;
        }

        /// <inheritdoc />
        public FormatObject MakeFormattedObject(IUserGraphicScreen screen)
        {
            // Each property is formatted against the VisualEditorModel type name, and the
            // properties keep their order.
            List<FormatAttribute> screenAttrs = screen.Properties
                .Select(p => _attributeFormatter.MakeFormattedAttribute(p, "VisualEditorModel"))
                .ToList();

            var childControls = screen.ControlElements
                .Select(_controlsFormatter.MakeFormattedObject)
                .ToList();

            if (_isDirectZOrder)
            {
                // Reversal happens before device buttons are appended. For example, controls [A,
                // B] and button X give the Form children [B, A, X].
                childControls.Reverse();
            }
            // A lazy query that runs once, inside AddRange; buttons marked IsNotSet are left out.
            var childDeviceButtons = screen.DeviceButtons
                    .Where(b => b.IsNotSet == false)
                    .Select(_deviceButtonsFormatter.MakeFormattedObject);

            childControls.AddRange(childDeviceButtons);

            // One type byte, packing the first argument 1 with the ushort value type, is shared by
            // both count attributes.
            byte valueType = AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                1,
                AttributeFormatter.GetValueTypeBinary(typeof(ushort)));
            CalculateVariableReferenceResult calculateVariableReferenceResult =
                _calculateVariablesReferencesService.CalculateByScreenId(screen.Id);

            // The duplicate-free sum goes under id 11 and the total sum under id 12, each as two
            // bytes; any sum above 65535 wraps in the cast.
            FormatAttribute variablesCount = new FormatAttribute(AllVariablesCountId,
                                                                 valueType,
                                                                 BitConverter.GetBytes((ushort)calculateVariableReferenceResult.SumWithoutDuplicate));

            FormatAttribute variableReferences = new FormatAttribute(AllVariableReferncesId,
                                                                     valueType,
                                                                     BitConverter.GetBytes((ushort)calculateVariableReferenceResult.TotalSum));

            // добавляем эти атрибуты к атрибутам скрина
            screenAttrs.Add(variablesCount);
            screenAttrs.Add(variableReferences);

            //добавляем атрибут TransitionsByVariable если есть Transitions

            void AddTransitionsAttributeIfTransitionsCreated(IUserGraphicScreen by,
                List<FormatAttribute> screenAttrs)
            {
                // A screen with no transitions of any kind gets no attribute; otherwise the
                // manager supplies the transitions id for this screen's id.
                if (by.Transitions.Any() is false)
                {
                    return;
                }
                ushort id = _variableManager.GetTransitionForScreen(by.Id);
                FormatAttribute transitionAttribute = new FormatAttribute(TransitionsByVariablesId,
                    AttributeFormatter.VidReferenceType,
                    BitConverter.GetBytes(id));

                screenAttrs.Add(transitionAttribute);
            }

            AddTransitionsAttributeIfTransitionsCreated(screen, screenAttrs);

            // Comes from the manager rather than the generator, so it is the same value other
            // formatters write when they reference this screen through GetScreenId.
            ushort instanceId = _variableManager.GetScreenId(screen.Id);

            return new FormatObject(new List<FormatObject> { BuildForm(childControls) }, screenAttrs,
                _visualizationTypesRepository.GetObjectTypeId("VisualEditorModel"), instanceId);
        }

        /// <summary>
        /// Wraps every child object in one Form object with no attributes and a fresh generator id.
        /// </summary>
        private FormatObject BuildForm(List<FormatObject> formChildFormatObjects)
        {
            return new FormatObject(formChildFormatObjects, new List<FormatAttribute>(),
                _visualizationTypesRepository.GetObjectTypeId("Form"), _idGenerator.GetNextId());
        }
    }
}
