/*
 * Defines a diagram element backed by a list of strings held in its Variable property.
 * Construction creates the rendering and sizes the element from ElementLength. FromSnapshot
 * restores a saved element and attaches handlers last. GetVisualObject turns the string list,
 * position and visibility into a single combo-box visual object, using the display's code page.
 * The undo stack keeps the Variable value on top of the base state.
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
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Elements.Elements
{
  [Serializable]
  internal sealed class ElementDynamicText : ControlElement, IVariableDescriptorContainer
  {
    public ElementDynamicText()
    {}

    /// <summary>
    /// Sets the group and title texts and creates a rendering bound to this element, then sizes it
    /// to the ElementLength property's character count.
    /// </summary>
    public ElementDynamicText(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties)
      : base(display, properties)
    {
      _groupName = Resources.String3;
      _title = Resources.String52;
      _rendering = new DynamicTextRendering(this);

      BasePropertyElement propertyElementLength = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(propertyElementLength.Value));
    }

    private ElementDynamicText(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
      : base(snapshot, displayRendering, properties)
    {
      _rendering = new DynamicTextRendering(this);

      BasePropertyElement propertyElementLength = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(propertyElementLength.Value));
    }

    /// <summary>
    /// Order matters here. The element is built, styled and has its primitives rebuilt from the
    /// saved element snapshot before any property handler is attached.
    /// </summary>
    internal static ElementDynamicText FromSnapshot(
      ControlElementSnapshot snapshot,
      DisplayBaseRendering displayRendering,
      IEnumerable<PropertyElementFactory> properties)
    {
      var ret = new ElementDynamicText(snapshot, displayRendering, properties);
      ret.InitializeStyle(defaultAbilitiesMask);
      ret.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
      ret.AttachToEvents();
      return ret;
    }

    /// <summary>
    /// Draws the rendering onto the display, applies the default style, then wraps the element in a
    /// pixel-unit master.
    /// </summary>
    public override NMaster CreateMaster()
    {
      _display.Draw(_rendering);
      InitializeStyle(defaultAbilitiesMask);

      return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String51);
    }

    protected override void AttachToEvents()
    {
      base.AttachToEvents();

      BasePropertyElement propertyElementLength = GetProperty("ElementLength");
      propertyElementLength.ValueChanged += OnSymbolCountChanged;
    }

    internal override void Refresh()
    {
      Redraw();
      Drawing.SmartRefreshAllViews();
    }

    /// <summary>
    /// Replaces the clone's rendering with one constructed for the clone, so the copy's rendering
    /// refers to the copy.
    /// </summary>
    public override object Clone()
    {
      ElementDynamicText clone = (ElementDynamicText)base.Clone();
      clone._rendering = new DynamicTextRendering(clone);

      return clone;
    }

    protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
    {
      return true;
    }

    #region Undo-Redo

    /// <summary>
    /// Variable is pushed after the base state. SetState pops it first, matching the stack's
    /// last-in, first-out order.
    /// </summary>
    public override void GetState(Stack<object> stack)
    {
      base.GetState(stack);

      var propertyVariable = GetProperty("Variable");
      stack.Push(propertyVariable.Value);
    }

    public override void SetState(Stack<object> stack)
    {
      var propertyVariable = GetProperty("Variable");
      propertyVariable.Value = stack.Pop();

      base.SetState(stack);
    }

    #endregion //Undo-Redo

    /// <summary>
    /// As an iterator, this method runs the visibility check and the encoding only when the result
    /// is enumerated.
    /// </summary>
    internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
    {
      var propertyVariable = (Jalmenex.Visualization.Elements.ElementProperties.PropertyListString)GetProperty("Variable");

      List<byte> bytesList = new List<byte>();

      Encoding visualizationEncoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
      foreach (string item in propertyVariable.StringList.Values)
      {
        bytesList.AddRange(visualizationEncoding.GetBytes(item));
        bytesList.Add(0x00);
      }

      var propertyVisible = GetProperty("IsVisible");

      // Visibility may only be bound to a Boolean variable. If the variable holds no reference to
      // this element, InvalidOperationException is thrown instead of InvalidReferenceException.
      if (propertyVisible.Value is IVariableDescriptor descriptor &&
          descriptor.TypeVariable != VariableType.Boolean)
        throw new InvalidReferenceException(descriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), descriptor);

      // The list entries are converted to bytes with the display's code page and bound together
      // with a constant, visibility, the coordinates and the Variable binding.
      yield return new ComboBoxVisualObject(new VisualBaseProperty[]
      {
        new ConstantProperty(1, 0, VariableType.Byte),
        propertyVisible.GetBinding(2, buildingFacade),
        GetProperty("CoordinateY").GetBinding(3, buildingFacade),
        GetProperty("CoordinateX").GetBinding(4, buildingFacade),
        BasePropertyElement.GetBinding(32, NativeMethods.StringsToBytes(propertyVariable.StringList.Values, visualizationEncoding), VariableType.Line, buildingFacade),
        propertyVariable.GetBinding(33, buildingFacade)
      });
    }

    public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
    {
      var variableDescriptor = GetProperty("Variable")?.Value as IVariableDescriptor;
      if (variableDescriptor != null)
        yield return variableDescriptor;
    }

    /// <summary>
    /// propertyName is ignored. The descriptor is always stored in Variable, and nothing happens
    /// when that property is absent.
    /// </summary>
    public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
    {
      var propertyVariable = GetProperty("Variable");
      if (propertyVariable != null)
        propertyVariable.Value = variableDescriptor;
    }
  }
}
