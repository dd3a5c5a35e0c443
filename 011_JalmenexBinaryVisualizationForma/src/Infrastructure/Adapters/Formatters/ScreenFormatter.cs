/*
 * Turns one user screen into a screen FormatObject whose only child is a Form object holding the
 * screen's controls followed by its set device buttons. The screen's attributes start with those
 * made from its properties by AttributeFormatter. Then come two variable counts from
 * CalculateVariablesReferencesService, an optional transitions reference and an optional
 * background color, in that order. The screen's instance id comes from the entities manager; only
 * the Form draws a fresh id from the generator.
 */
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class ScreenFormatter : IObjectFormatter<IUserGraphicScreen>
	{
		/// <summary>
		/// Attribute ids this formatter appends after the screen's property attributes; each
		/// carries one value built below.
		/// </summary>
		private const byte AllVariablesCountId = 11;
		private const byte AllVariableReferncesId = 12;
		private const byte TransitionsByVariablesId = 13;
		private const byte BackgroundAttributeId = 14;

		private readonly AttributeFormatter _attributeFormatter;
		private readonly IIdGenerator _idGenerator;
		private readonly IVisualizationTypesRepository _visualizationTypesRepository;
		private readonly ICommonVisualizationEntitiesManager _variableManager;
		private readonly bool _isDirectZOrder;
		private readonly IObjectFormatter<GraphicInterfaces.IControl> _controlsFormatter;
		private readonly IObjectFormatter<GraphicInterfaces.IDeviceButton> _deviceButtonsFormatter;
		private readonly CalculateVariablesReferencesService _calculateVariablesReferencesService;

		public ScreenFormatter(AttributeFormatter attributeFormatter, IIdGenerator idGenerator,
			IVisualizationTypesRepository visualizationTypesRepository,
			ICommonVisualizationEntitiesManager variableManager,
			CalculateVariablesReferencesService calculateVariablesReferencesService,
			IObjectFormatter<GraphicInterfaces.IControl> controlFormatter,
			IObjectFormatter<GraphicInterfaces.IDeviceButton> deviceButtonsFormatter,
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

		public FormatObject MakeFormattedObject(GraphicInterfaces.IUserGraphicScreen screen)
		{
			var screenAttrs = screen.Properties.Select(p =>
				_attributeFormatter.MakeFormattedAttribute(p, "VisualEditorModel")).ToList();

			var screenControlFormatObjects = screen.ControlElements.Select(_controlsFormatter.MakeFormattedObject)
				.ToList();
			// Only the controls are reversed. Device buttons are appended afterwards, so they stay
			// last in either mode: controls A, B, C with button X give C, B, A, X.
			if (_isDirectZOrder)
			{
				screenControlFormatObjects.Reverse();
			}

			// Buttons flagged IsNotSet are left out of the Form entirely.
			var deviceButtonsFormatObjects = screen.DeviceButtons.Where(b => !b.IsNotSet)
				.Select(_deviceButtonsFormatter.MakeFormattedObject);
			screenControlFormatObjects.AddRange(deviceButtonsFormatObjects);


			// One type byte shared by both count attributes below: the constant-value attribute
			// kind combined with the ushort value type.
			var ushortAttribId = AttributeFormatter.ValueTypeAndAttributeToSingleByte(
				AttributeFormatter.ConstantValueAttributeType,
				AttributeFormatter.GetValueTypeBinary(typeof(ushort)));

			var calculateVariableReferenceResult = _calculateVariablesReferencesService.CalculateByScreenId(screen.Id);

			// Each count is cast to ushort and written by BitConverter as two bytes in machine
			// byte order, matching the ushort type byte.
			var allVariablesAttrib = new FormatAttribute(AllVariablesCountId, ushortAttribId,
				BitConverter.GetBytes((ushort) calculateVariableReferenceResult.SumWithoutDuplicate));
			var referencesAttrib = new FormatAttribute(AllVariableReferncesId, ushortAttribId,
				BitConverter.GetBytes((ushort) calculateVariableReferenceResult.TotalSum));
			screenAttrs.Add(allVariablesAttrib);
			screenAttrs.Add(referencesAttrib);

			AddTransitionAttribute(screen, screenAttrs);

			AddBackgroundColorAttributes(screen, screenAttrs);

			// The screen's instance id is the manager's GetScreenId value, the same lookup
			// ScreenTransitionFormatter uses when it references a target screen.
			ushort screenId = _variableManager.GetScreenId(screen.Id);
			return new FormatObject(new List<FormatObject>
				{
					BuildForm(screenControlFormatObjects)
				}, screenAttrs, _visualizationTypesRepository.GetObjectTypeId("VisualEditorModel"),
				screenId);
		}

		/// <summary>
		/// Adds the transitions reference when the screen has at least one transition of any kind.
		/// The referenced id is read from the entities manager by screen id.
		/// </summary>
		private void AddTransitionAttribute(IUserGraphicScreen screen, List<FormatAttribute> screenAttrs)
		{
			if (!screen.Transitions.Any())
			{
				return;
			}

			var transitionsId = _variableManager.GetTransitionForScreen(screen.Id);
			var transitionsAttrib = new FormatAttribute(TransitionsByVariablesId, AttributeFormatter.VidReferenceType,
				BitConverter.GetBytes(transitionsId));
			screenAttrs.Add(transitionsAttrib);
		}

		/// <summary>
		/// Screens that are not IGraphicalUserScreen get no background attribute. For the rest, the
		/// color goes through Convert.ToUInt32 and is written as four bytes under a uint type byte.
		/// </summary>
		private static void AddBackgroundColorAttributes(IUserGraphicScreen screen, List<FormatAttribute> screenAttrs)
		{
			if (!(screen is GraphicInterfaces.IGraphicalUserScreen graphicalScreen))
			{
				return;
			}

			var uintAttribId = AttributeFormatter.ValueTypeAndAttributeToSingleByte(
				AttributeFormatter.ConstantValueAttributeType,
				AttributeFormatter.GetValueTypeBinary(typeof(uint)));
			var backgroundAttrib = new FormatAttribute(BackgroundAttributeId, uintAttribId,
				BitConverter.GetBytes(Convert.ToUInt32(graphicalScreen.BackgroundColor)));
			screenAttrs.Add(backgroundAttrib);
		}

		/// <summary>
		/// Wraps the given objects, already in their final order, in a Form object with no
		/// attributes and a new instance id from the generator.
		/// </summary>
		private FormatObject BuildForm(List<FormatObject> formChildFormatObjects)
		{
			return new FormatObject(formChildFormatObjects, new List<FormatAttribute>(),
				_visualizationTypesRepository.GetObjectTypeId("Form"),
				_idGenerator.GetNextId());
		}
	}
}
