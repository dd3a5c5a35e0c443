/*
 * Defines a fixed-text element that draws Text, resizes when ElementLength changes and redraws
 * when Text changes. GetVisualObject emits one label visual object carrying the text, cut to
 * ElementLength characters and encoded with the display's code page, together with visibility and
 * coordinates. Undo state pushes Text on top of the base state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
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
  public sealed class ElementLabel : ControlElement
  {
    public ElementLabel()
    {}

    /// <summary>
    /// Sets the group and title texts and creates a rendering bound to this element, then sizes it
    /// from ElementLength.
    /// </summary>
    public ElementLabel(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties)
      : base(display, properties)
    {
      _groupName = Resources.String3;
      _title = Resources.String16;
      _rendering = new LabelRendering(this);

      var propertyElementLength = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(propertyElementLength.Value));
    }

    private ElementLabel(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
      : base(snapshot, displayRendering, properties)
    {
      _rendering = new LabelRendering(this);

      var propertyElementLength = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(propertyElementLength.Value));
    }

    /// <summary>
    /// The element is built, styled and has its primitives rebuilt from the saved element snapshot
    /// before any property handler is attached.
    /// </summary>
    internal static ElementLabel FromSnapshot(
      ControlElementSnapshot snapshot,
      DisplayBaseRendering displayRendering,
      IEnumerable<PropertyElementFactory> properties)
    {
      var ret = new ElementLabel(snapshot, displayRendering, properties);
      ret.InitializeStyle(defaultAbilitiesMask);
      ret.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
      ret.AttachToEvents();
      return ret;
    }

    public override NMaster CreateMaster()
    {
      _display.Draw(_rendering);
      InitializeStyle(defaultAbilitiesMask);

      return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String17);
    }

    /// <summary>
    /// Text changes go to the inherited general handler, and ElementLength changes go to the
    /// symbol-count handler.
    /// </summary>
    protected override void AttachToEvents()
    {
      base.AttachToEvents();

      BasePropertyElement propertyElementText = GetProperty("Text");
      propertyElementText.ValueChanged += OnPropertyValueChanged;

      BasePropertyElement propertyElementLength = GetProperty("ElementLength");
      propertyElementLength.ValueChanged += OnSymbolCountChanged;
    }

    internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
    {
      var propertyElementText = GetProperty("Text");
      var propertyElementLength = GetProperty("ElementLength");

      // The text is cut by characters, not bytes, before encoding. With ElementLength 4,
      // "Temperature" becomes "Temp", and in a multi-byte code page the resulting array can be
      // longer than four bytes.
      byte[] encodedStr = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage).GetBytes(propertyElementText.Value.ToString().Take(Convert.ToInt32(propertyElementLength.Value)).ToArray());

      var propVisible = GetProperty("IsVisible");

      // Visibility may only be bound to a Boolean variable. If no reference to this element is
      // found, InvalidOperationException is thrown instead.
      if (propVisible.Value is IVariableDescriptor descriptor &&
          descriptor.TypeVariable != VariableType.Boolean)
        throw new InvalidReferenceException(descriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), descriptor);

      yield return new LabelVisualObject(
        new VisualBaseProperty[]
        {
          BasePropertyElement.GetBinding(32, encodedStr, VariableType.Line, buildingFacade),
          propVisible.GetBinding(2, buildingFacade),
          GetProperty("CoordinateY").GetBinding(3, buildingFacade),
          GetProperty("CoordinateX").GetBinding(4, buildingFacade)
        }
      );
    }

    #region Clone implementation

    /// <summary>
    /// Gives the clone a rendering constructed for the clone itself.
    /// </summary>
    public override object Clone()
    {
      ElementLabel clone = (ElementLabel)base.Clone();
      clone._rendering = new LabelRendering(clone);

      return clone;
    }

    protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
    {
      return false;
    }

    #endregion //Clone implementation

    #region Undo-Redo

    /// <summary>
    /// Text is pushed after the base state, so SetState pops it first, before the base restores its
    /// entries.
    /// </summary>
    public override void GetState(Stack<object> stack)
    {
      base.GetState(stack);

      BasePropertyElement propertyText = GetProperty("Text");
      stack.Push(propertyText.Value);
    }

    public override void SetState(Stack<object> stack)
    {
      BasePropertyElement propertyText = GetProperty("Text");
      propertyText.Value = stack.Pop();

      base.SetState(stack);
    }

    #endregion //Undo-Redo
  }
}
