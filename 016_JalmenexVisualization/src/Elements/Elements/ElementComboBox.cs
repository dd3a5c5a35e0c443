/*
 * Defines a screen control that shows a drop-down list of fixed strings bound to the Variable
 * property. It is built either fresh or through FromSnapshot, which restores style, then
 * primitives, then subscriptions. ElementLength sets the symbol count. GetVisualObject turns the
 * string list and bindings into one combo-box visual object for the device image.
 */
using System;
using System.Collections.Generic;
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
	internal sealed class ElementComboBox : ControlElement, IVariableDescriptorContainer
	{
		public ElementComboBox()
		{
		}

		/// <summary>
		/// Uses DynamicTextRendering and sizes the element from ElementLength, which must convert
		/// to an int.
		/// </summary>
		public ElementComboBox(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties) : base(display, properties)
		{
			_groupName = Resources.String3;
			_title = Resources.String54;
			_rendering = new DynamicTextRendering(this);
			BasePropertyElement property = GetProperty("ElementLength");
			SetCountSymbols(Convert.ToInt32(property.Value));
		}

		private ElementComboBox(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties) : base(snapshot, displayRendering, properties)
		{
			_rendering = new DynamicTextRendering(this);
			BasePropertyElement property = GetProperty("ElementLength");
			SetCountSymbols(Convert.ToInt32(property.Value));
		}

		/// <summary>
		/// Event handlers are attached only after style and primitives are restored from the
		/// snapshot.
		/// </summary>
		internal static ElementComboBox FromSnapshot(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
		{
			ElementComboBox elementComboBox = new ElementComboBox(snapshot, displayRendering, properties);
			elementComboBox.InitializeStyle((AbilitiesMask)1288);
			elementComboBox.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
			elementComboBox.AttachToEvents();
			return elementComboBox;
		}

		public override NMaster CreateMaster()
		{
			_display.Draw(_rendering);
			InitializeStyle((AbilitiesMask)1288);
			return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String55);
		}

		/// <summary>
		/// Only ElementLength is watched here, on top of whatever the base subscribes to.
		/// </summary>
		protected override void AttachToEvents()
		{
			base.AttachToEvents();
			GetProperty("ElementLength").ValueChanged += OnSymbolCountChanged;
		}

		/// <summary>
		/// Redraws the element first so that the refresh of all views shows the new drawing.
		/// </summary>
		internal override void Refresh()
		{
			Redraw();
			base.Drawing.SmartRefreshAllViews();
		}

		/// <summary>
		/// Replaces the copied rendering with one bound to the clone.
		/// </summary>
		public override object Clone()
		{
			ElementComboBox elementComboBox = (ElementComboBox)base.Clone();
			elementComboBox._rendering = new DynamicTextRendering(elementComboBox);
			return elementComboBox;
		}

		/// <summary>
		/// Reads no program data and reports a change on every call.
		/// </summary>
		protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
		{
			return true;
		}

		public override void GetState(Stack<object> stack)
		{
			base.GetState(stack);
			BasePropertyElement property = GetProperty("Variable");
			stack.Push(property.Value);
		}

		/// <summary>
		/// Pops Variable before the base state, mirroring the push order in GetState.
		/// </summary>
		public override void SetState(Stack<object> stack)
		{
			GetProperty("Variable").Value = stack.Pop();
			base.SetState(stack);
		}

		/// <summary>
		/// Runs lazily. The cast throws InvalidCastException when Variable is not a
		/// PropertyListString.
		/// </summary>
		internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
		{
			PropertyListString propertyListString = (PropertyListString)GetProperty("Variable");
			List<byte> list = new List<byte>();
			Encoding encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
			{
				foreach (string value in propertyListString.StringList.Values)
				{
					list.AddRange(encoding.GetBytes(value));
					list.Add(0);
				}
				BasePropertyElement property = GetProperty("IsVisible");
				// If IsVisible holds a typed variable descriptor, enumeration throws
				// InvalidReferenceException, or InvalidOperationException when this element has no
				// matching reference.
				if (property.Value is IVariableDescriptor variableDescriptor && variableDescriptor.TypeVariable != VariableType.Non)
				{
					BaseReferenceToVariableDescriptor referenceToVariableDescriptor = variableDescriptor.FindReferenceByTarget(this);
					throw new InvalidReferenceException(referenceToVariableDescriptor ?? throw new InvalidOperationException(), variableDescriptor);
				}
				// Passes a ushort constant of 1 under id 1, then visibility, Y and X under ids 2
				// to 4, the list's strings in the display code page under id 32, and the list
				// binding under id 33.
				yield return new ComboBoxVisualObject(new VisualBaseProperty[6]
				{
					new ConstantProperty(1, 1, VariableType.Ushort_),
					property.GetBinding(2, buildingFacade),
					GetProperty("CoordinateY").GetBinding(3, buildingFacade),
					GetProperty("CoordinateX").GetBinding(4, buildingFacade),
					BasePropertyElement.GetBinding(32, NativeMethods.StringsToBytes(propertyListString.StringList.Values, encoding), VariableType.Str_, buildingFacade),
					propertyListString.GetBinding(33, buildingFacade)
				});
			}
		}

		/// <summary>
		/// Yields at most one descriptor, and none when Variable is absent or holds another kind of
		/// value.
		/// </summary>
		public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
		{
			if (GetProperty("Variable")?.Value is IVariableDescriptor variableDescriptor)
			{
				yield return variableDescriptor;
			}
		}

		/// <summary>
		/// propertyName is ignored, and the descriptor is always written to Variable if that
		/// property exists.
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
