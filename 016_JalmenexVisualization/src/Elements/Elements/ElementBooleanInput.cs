/*
 * Defines a screen control that shows a boolean variable as a drop-down between a before-label and
 * an after-label. An element is made either fresh from property factories or through FromSnapshot,
 * which restores style, then primitives, then event subscriptions. ElementLength sets the symbol
 * count at construction and again on each change. During simulation UpdateFromVariable copies the
 * bound variable's value into the Variable property as bytes. When the device image is built,
 * GetVisualObject groups visibility and coordinate bindings with the label, combo and label
 * objects from GetVisualProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.Compiling;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Elements.Elements
{
	[Serializable]
	internal sealed class ElementBooleanInput : ControlElement, IVariableDescriptorContainer
	{

		public ElementBooleanInput()
		{
		}

		/// <summary>
		/// The path for a newly placed element: group name and title come from resources, and the
		/// symbol count is taken from ElementLength, which must convert to an int.
		/// </summary>
		public ElementBooleanInput(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties) : base(display, properties)
		{
			_groupName = Resources.String3;
			_title = Resources.String50;
			_rendering = new BooleanInputRendering(this);
			BasePropertyElement property = GetProperty("ElementLength");
			SetCountSymbols(Convert.ToInt32(property.Value));
		}

		/// <summary>
		/// The snapshot path sets no group name or title here, and it assigns _display in addition
		/// to passing it to the base.
		/// </summary>
		private ElementBooleanInput(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties) : base(snapshot, displayRendering, properties)
		{
			_rendering = new BooleanInputRendering(this);
			_display = displayRendering;
			BasePropertyElement property = GetProperty("ElementLength");
			SetCountSymbols(Convert.ToInt32(property.Value));
		}

		/// <summary>
		/// Event handlers are attached last, only after style and primitives have been restored
		/// from the snapshot; the abilities mask is the same one CreateMaster applies.
		/// </summary>
		internal static ElementBooleanInput FromSnapshot(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
		{
			ElementBooleanInput elementBooleanInput = new ElementBooleanInput(snapshot, displayRendering, properties);
			elementBooleanInput.InitializeStyle((AbilitiesMask)1288);
			elementBooleanInput.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
			elementBooleanInput.AttachToEvents();
			return elementBooleanInput;
		}

		/// <summary>
		/// The rendering is drawn onto the display before the style is applied; the master is built
		/// in pixel units.
		/// </summary>
		public override NMaster CreateMaster()
		{
			_display.Draw(_rendering);
			InitializeStyle((AbilitiesMask)1288);
			return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String49);
		}

		/// <summary>
		/// The four text properties share the general change handler, while ElementLength goes to
		/// the symbol-count handler.
		/// </summary>
		protected override void AttachToEvents()
		{
			base.AttachToEvents();
			GetProperty("TextTrue").ValueChanged += OnPropertyValueChanged;
			GetProperty("TextFalse").ValueChanged += OnPropertyValueChanged;
			GetProperty("TextBefore").ValueChanged += OnPropertyValueChanged;
			GetProperty("TextAfter").ValueChanged += OnPropertyValueChanged;
			GetProperty("ElementLength").ValueChanged += OnSymbolCountChanged;
		}

		/// <summary>
		/// Gives the copy its own rendering bound to the copy, so it does not draw through a
		/// rendering that refers to the source element.
		/// </summary>
		public override object Clone()
		{
			ElementBooleanInput elementBooleanInput = (ElementBooleanInput)base.Clone();
			elementBooleanInput._rendering = new BooleanInputRendering(elementBooleanInput);
			return elementBooleanInput;
		}

		/// <summary>
		/// Returns true only when the simulated bytes changed. Single throws unless exactly one
		/// program item belongs to the descriptor's owner document. A value that is not already a
		/// byte array passes through Convert.ToUInt32 and BitConverter.GetBytes, giving four bytes
		/// in machine order: true becomes 1, which is {1,0,0,0} on a little-endian machine.
		/// </summary>
		protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
		{
			PropertyVariable propertyVariable = (PropertyVariable)GetProperty("Variable");
			if (propertyVariable.Value is not IVariableDescriptor variableDescriptor)
			{
				return false;
			}
			ProgramCode program = programItems.Single((ProgramItem item) => item.OwnerDocumentId == variableDescriptor.OwnerUniqueId).Program;
			object variable = variableDescriptor.GetVariable(program).ValueSimulator;
			byte[] array = variable as byte[] ?? BitConverter.GetBytes(Convert.ToUInt32(variable));
			if (propertyVariable.ValueSimulator.SequenceEqual(array))
			{
				return false;
			}
			propertyVariable.ValueSimulator = array;
			return true;
		}

		/// <summary>
		/// Variable is pushed after the base state, so SetState must pop it before calling the
		/// base.
		/// </summary>
		public override void GetState(Stack<object> stack)
		{
			base.GetState(stack);
			BasePropertyElement property = GetProperty("Variable");
			stack.Push(property.Value);
		}

		public override void SetState(Stack<object> stack)
		{
			GetProperty("Variable").Value = stack.Pop();
			base.SetState(stack);
			// Raises the change notification with null instead of a property name after the whole
			// state is restored.
			OnPropertyChanged(null);
		}

		/// <summary>
		/// Runs lazily, so nothing below executes until the result is enumerated. If IsVisible
		/// holds a typed variable descriptor, enumeration throws InvalidReferenceException for this
		/// element's reference, or InvalidOperationException when no such reference exists.
		/// </summary>
		internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
		{
			BasePropertyElement property = GetProperty("IsVisible");
			if (property.Value is IVariableDescriptor variableDescriptor && variableDescriptor.TypeVariable != VariableType.Non)
			{
				BaseReferenceToVariableDescriptor referenceToVariableDescriptor = variableDescriptor.FindReferenceByTarget(this);
				throw new InvalidReferenceException(referenceToVariableDescriptor ?? throw new InvalidOperationException(), variableDescriptor);
			}
			// The bindings for visibility, Y and X take ids 2, 3 and 4 in that order, and the
			// marker decorator wraps the label, combo and label sequence.
			yield return new GroupVisualObject(new VisualBaseProperty[4]
			{
				property.GetBinding(2, buildingFacade),
				GetProperty("CoordinateY").GetBinding(3, buildingFacade),
				GetProperty("CoordinateX").GetBinding(4, buildingFacade),
				new MarkerDecoratorVisualObject(GetVisualProperties(buildingFacade))
			});
		}

		private IEnumerable<VisualBaseProperty> GetVisualProperties(ISeries200BuilderFacade buildingFacade)
		{
			BasePropertyElement propertyTextBefore = GetProperty("TextBefore");
			BasePropertyElement propertyTextAfter = GetProperty("TextAfter");
			BasePropertyElement propTextTrue = GetProperty("TextTrue");
			BasePropertyElement propTextFalse = GetProperty("TextFalse");
			BasePropertyElement propertyEditable = GetProperty("Editable");
			BasePropertyElement propertyVariable = GetProperty("Variable");
			// All texts are encoded in the display's code page, so characters outside it encode
			// the way that Encoding chooses.
			Encoding encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
			yield return new LabelVisualObject(new VisualBaseProperty[1] { BasePropertyElement.GetBinding(32, encoding.GetBytes(propertyTextBefore.Value.ToString()), propertyTextBefore.TypeProperty, buildingFacade) });
			// The before-label has already been yielded when this check throws, so a consumer can
			// receive it before the exception.
			if (propertyVariable.Value is IVariableDescriptor variableDescriptor && variableDescriptor.TypeVariable != VariableType.Non)
			{
				BaseReferenceToVariableDescriptor referenceToVariableDescriptor = variableDescriptor.FindReferenceByTarget(this);
				throw new InvalidReferenceException(referenceToVariableDescriptor ?? throw new InvalidOperationException(), variableDescriptor);
			}
			// The combo's item list puts the False text first and the True text second, so item 0
			// stands for false and item 1 for true.
			yield return new ComboBoxVisualObject(new VisualBaseProperty[3]
			{
				propertyEditable.GetBinding(1, buildingFacade),
				BasePropertyElement.GetBinding(32, NativeMethods.StringsToBytes(new string[2]
				{
					propTextFalse.Value.ToString(),
					propTextTrue.Value.ToString()
				}, encoding), VariableType.Str_, buildingFacade),
				propertyVariable.GetBinding(33, buildingFacade)
			});
			yield return new LabelVisualObject(new VisualBaseProperty[1] { BasePropertyElement.GetBinding(32, encoding.GetBytes(propertyTextAfter.Value.ToString()), propertyTextAfter.TypeProperty, buildingFacade) });
		}

		/// <summary>
		/// Yields no descriptor or one descriptor; a missing Variable property and a non-descriptor
		/// value both give an empty sequence.
		/// </summary>
		public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
		{
			if (GetProperty("Variable")?.Value is IVariableDescriptor variableDescriptor)
			{
				yield return variableDescriptor;
			}
		}

		/// <summary>
		/// propertyName is not read: the descriptor always goes to Variable, and nothing happens
		/// when the element has no such property.
		/// </summary>
		public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
		{
			BasePropertyElement property = GetProperty("Variable");
			if (property != null)
			{
				property.Value = variableDescriptor;
			}
		}
	}
}
