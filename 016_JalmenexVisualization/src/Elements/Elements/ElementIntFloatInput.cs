/*
 * Defines a diagram element for entering an integer or floating-point number, with optional text
 * before and after it. Property handlers keep it consistent. Changing VariableType asks before
 * dropping a bound variable, then retypes Variable, MinValue, MaxValue and DecimalPlaces and
 * redraws. GetVisualObject validates the bound variables and emits a group holding a before-label,
 * a text box and an after-label. The text box id and symbol count come from the type, SignsCount
 * and DecimalPlaces. Undo state adds the Variable value on top of the base state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.Compiling;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization.Enums;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Elements.Elements
{
  [Serializable]
  internal sealed class ElementIntFloatInput : ControlElement, IVariableDescriptorContainer
  {
    /// <summary>
    /// Lower bound that both MinValue and MaxValue are clamped to when the type is Integer.
    /// </summary>
    internal const int MinIntegerValue = 0;

    public ElementIntFloatInput()
    {}

    /// <summary>
    /// Creates a new element from the property factories and sizes it to the ElementLength
    /// property's character count.
    /// </summary>
    public ElementIntFloatInput(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties)
      : base(display, properties)
    {
      _groupName = Resources.String3;
      _title = Resources.String44;
      _rendering = new IntFloatInputRendering(this);

      BasePropertyElement propertyElementLength = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(propertyElementLength.Value));
    }

    /// <summary>
    /// Reached only through FromSnapshot. This constructor creates the rendering and sets the size,
    /// but attaches no handlers itself.
    /// </summary>
    private ElementIntFloatInput(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
      : base(snapshot, displayRendering, properties)
    {
      _rendering = new IntFloatInputRendering(this);

      BasePropertyElement propertyElementLength = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(propertyElementLength.Value));
    }

    /// <summary>
    /// Restores an element in a fixed order: construct, apply the default style, rebuild the
    /// drawing primitives from the saved element snapshot, and only then subscribe to property
    /// events.
    /// </summary>
    internal static ElementIntFloatInput FromSnapshot(
      ControlElementSnapshot snapshot,
      DisplayBaseRendering displayRendering,
      IEnumerable<PropertyElementFactory> properties)
    {
      var ret = new ElementIntFloatInput(snapshot, displayRendering, properties);
      ret.InitializeStyle(defaultAbilitiesMask);
      ret.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
      ret.AttachToEvents();
      return ret;
    }

    /// <summary>
    /// Draws the rendering onto the display before applying the style, then wraps the element in a
    /// pixel-unit master titled with _title.
    /// </summary>
    public override NMaster CreateMaster()
    {
      _display.Draw(_rendering);
      InitializeStyle(defaultAbilitiesMask);

      return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String43);
    }

    /// <summary>
    /// SignsCount, TextBefore, TextAfter and ElementLength changes go to inherited handlers.
    /// DecimalPlaces redraws, RangeControl toggles the bounds' read-only state, and VariableType
    /// and Variable retype the dependent properties.
    /// </summary>
    protected override void AttachToEvents()
    {
      base.AttachToEvents();

      GetProperty("SignsCount").ValueChanged += OnPropertyValueChanged;
      GetProperty("DecimalPlaces").ValueChanged += OnDecimalPlacesChanged;
      GetProperty("TextBefore").ValueChanged += OnPropertyValueChanged;
      GetProperty("TextAfter").ValueChanged += OnPropertyValueChanged;
      GetProperty("RangeControl").ValueChanged += OnRangeControlChanged;
      GetProperty("ElementLength").ValueChanged += OnSymbolCountChanged;

      var propVariable = GetProperty("Variable");

      var propVariableType = GetProperty("VariableType");
      // Runs before a VariableType change is committed. With no variable bound, the change goes
      // through. Otherwise the user must confirm: Yes resets Variable to its default before the
      // type changes, and No cancels the change.
      propVariableType.ValueChanging += (sender, args) =>
      {
        if (!(propVariable.Value is IVariableDescriptor))
          return;

        if (GetHost().ShowMessage(string.Format(Resources.VariableTypeWarning, propVariable.Value),
              MessageBoxButtons.YesNo, JalmenexSystemImages.Exclamation) == DialogResult.Yes)
        {
          propVariable.Value = propVariable.DefaultValue;
          return;
        }

        args.Canceled = true;
      };
      // After the type changes, the dependent properties are retyped and the element is redrawn so
      // the text box reflects the new format.
      propVariableType.ValueChanged += (a, b) =>
      {
        ApplyPropertyVariableType();
        UpdateDisplayedText();
      };
      // Binding or clearing a variable reapplies the type, so in Integer mode the variable's
      // maximum value can narrow MaxValue.
      propVariable.ValueChanged += (a, b) =>
      {
        ApplyPropertyVariableType();
      };
    }

    /// <summary>
    /// Makes Variable, MinValue, MaxValue and DecimalPlaces agree with the VariableType property.
    /// Any value other than Integer or Float unlocks DecimalPlaces and then throws
    /// NotSupportedException.
    /// </summary>
    private void ApplyPropertyVariableType()
    {
      var propVariable = GetProperty("Variable");

      var propDecimalPlaces = (Jalmenex.Visualization.Elements.ElementProperties.PropertyDecimalPlaces)GetProperty("DecimalPlaces");
      var propVariableType = (Jalmenex.Visualization.Elements.ElementProperties.PropertyConstantEnum<BindingVariableType>)GetProperty("VariableType");
      byte numberTypeProperty = Convert.ToByte(propVariableType.Value);

      var propMinValue = GetProperty("MinValue");
      var propMaxValue = GetProperty("MaxValue");
      switch ((BindingVariableType)numberTypeProperty)
      {
        case BindingVariableType.Integer:
          // Integer mode fixes DecimalPlaces at 0, turns Auto off and locks the property.
          propVariable.TypeProperty = VariableType.UInt32;

          propDecimalPlaces.Value = 0;
          propDecimalPlaces.Auto = false;
          propDecimalPlaces.IsReadOnly = true;

          uint maxValue = GetIntegerMaximumValue();

          propMinValue.TypeProperty = VariableType.UInt32;
          // Both bounds are clamped to at least zero. MaxValue is also capped at the bound
          // variable's maximum, or at uint.MaxValue when no ranged variable is bound. For example,
          // MaxValue -5 becomes 0, and 5e9 with nothing bound becomes 4294967295.
          propMinValue.Value = (uint)Math.Max(Math.Max(Convert.ToDouble(propMinValue.Value), MinIntegerValue), MinIntegerValue);

          propMaxValue.TypeProperty = VariableType.UInt32;
          propMaxValue.Value = (uint)Math.Min(Math.Max(Convert.ToDouble(propMaxValue.Value), MinIntegerValue), maxValue);
          break;

        case BindingVariableType.Float:
          // Only a switch from a non-Float variable type runs this block, so reapplying Float
          // leaves the current DecimalPlaces and SignsCount untouched.
          if (propVariable.TypeProperty != VariableType.Float)
          {
            var propSignsCount = (Jalmenex.Visualization.Elements.ElementProperties.PropertyConstantValue)GetProperty("SignsCount");
            byte totalSigns = Convert.ToByte(propSignsCount.Value);

            // Two signs are added to SignsCount before checking the validator's float limits; for
            // example, SignsCount 4 gives a total of 6. Below the minimum, SignsCount is reset to
            // 2, and above the maximum to 7. Each reset then raises OnPropertyChanged explicitly.
            totalSigns += 2;

            propVariable.TypeProperty = VariableType.Float;

            propDecimalPlaces.Value = 1;
            propDecimalPlaces.IsReadOnly = false;

            propMinValue.TypeProperty = VariableType.Float;
            propMaxValue.TypeProperty = VariableType.Float;

            if (totalSigns < ValidatorIntFloatWidth.MinFloatTotalSigns)
            {
              propSignsCount.SetValue(2, false);
              OnPropertyChanged("SignsCount");
            }
            else if (totalSigns > ValidatorIntFloatWidth.MaxFloatTotalSigns)
            {
              propSignsCount.SetValue(7, false);
              OnPropertyChanged("SignsCount");
            }
          }
          break;

        default:
          propDecimalPlaces.IsReadOnly = false;
          throw new NotSupportedException(string.Format(Resources.TypeNotSupported, propVariableType.VariableType));
      }
    }

    private void OnDecimalPlacesChanged(object sender, PropertyValueEventArgs e)
    {
      UpdateDisplayedText();
    }

    /// <summary>
    /// Ignores changes delivered through a variable binding. Otherwise MinValue and MaxValue are
    /// editable only while RangeControl is true.
    /// </summary>
    private void OnRangeControlChanged(object sender, PropertyValueEventArgs e)
    {
      if (e.IsVariableBinding)
        return;

      bool isReadOnly = !Convert.ToBoolean(((BasePropertyElement)sender).Value);

      GetProperty("MinValue").IsReadOnly = isReadOnly;
      GetProperty("MaxValue").IsReadOnly = isReadOnly;
    }

    private void UpdateDisplayedText()
    {
      Redraw();
      Drawing.SmartRefreshAllViews();
    }

    /// <summary>
    /// Being an iterator, this method performs its checks and throws only when the result is
    /// enumerated, not when it is called.
    /// </summary>
    internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
    {
      var propTextBefore = GetProperty("TextBefore");
      var propTextAfter = GetProperty("TextAfter");

      var propSignsCount = GetProperty("SignsCount");
      var propDecimalPlaces = (Jalmenex.Visualization.Elements.ElementProperties.PropertyDecimalPlaces)GetProperty("DecimalPlaces");
      var propVariable = GetProperty("Variable");
      var propType = (Jalmenex.Visualization.Elements.ElementProperties.PropertyConstantEnum<BindingVariableType>)GetProperty("VariableType");
      // The value -1 stands for automatic decimal places. It selects the same text box id and
      // symbol count as a nonzero value, and it leaves out the DecimalPlaces binding.
      int decimalPoint = propDecimalPlaces.Auto ? -1 : Convert.ToInt32(propDecimalPlaces.Value);
      int idTextBox = GetTextBoxIdByVariableType((BindingVariableType)System.Enum.ToObject(typeof(BindingVariableType), Convert.ToInt32(propType.Value)), decimalPoint);
      BindingVariableType bindingVariableType = (BindingVariableType)Convert.ToByte(((Jalmenex.Visualization.Elements.ElementProperties.PropertyConstantEnum<BindingVariableType>)GetProperty("VariableType")).Value);

      var propValue = propVariable.Value as IVariableDescriptor;
      // A bound variable whose type doesn't match the binding type is rejected. If the variable
      // holds no reference to this element, InvalidOperationException is thrown instead.
      if (propValue != null && IsVariableTypeNotCompatible(propValue.TypeVariable, bindingVariableType))
        throw new InvalidReferenceException(propValue.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), propValue);

      int signsCount = Convert.ToInt32(propSignsCount.Value);
      // For example, SignsCount 5 gives 5 symbols for Integer. For Float it gives 7 with nonzero
      // or automatic decimal places, and 6 with zero.
      object symbolCount = GetSymbolsCountByVariableType(bindingVariableType, decimalPoint, signsCount);

      List<VisualBaseProperty> textBoxInProperties = new List<VisualBaseProperty>(new VisualBaseProperty[]
      {
        propVariable.GetBinding(32, buildingFacade),
        GetProperty("MinValue").GetBinding(33, buildingFacade),
        GetProperty("MaxValue").GetBinding(34, buildingFacade),
        GetProperty("Editable").GetBinding(1, buildingFacade),
        BasePropertyElement.GetBinding(35, symbolCount, propSignsCount.TypeProperty, buildingFacade)
      });
      if (!propDecimalPlaces.Auto)
      {
        textBoxInProperties.Add(
          propDecimalPlaces.GetBinding(36, buildingFacade));
      }

      Encoding textEncoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
      var propVisible = GetProperty("IsVisible");

      // The visibility property may be bound only to a Boolean variable.
      if (propVisible.Value is IVariableDescriptor descriptor &&
          descriptor.TypeVariable != VariableType.Boolean)
        throw new InvalidReferenceException(descriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), descriptor);

      // The group positions all three parts together. The before and after labels carry their
      // fixed texts encoded with the display's code page.
      yield return new GroupVisualObject(new VisualBaseProperty[]
      {
        propVisible.GetBinding(2, buildingFacade),
        GetProperty("CoordinateY").GetBinding(3, buildingFacade),
        GetProperty("CoordinateX").GetBinding(4, buildingFacade),
        new MarkerDecoratorVisualObject(new VisualBaseProperty[]
        {
          new LabelVisualObject(new VisualBaseProperty[]
          {
            BasePropertyElement.GetBinding(32, textEncoding.GetBytes(propTextBefore.Value.ToString()), propTextBefore.TypeProperty, buildingFacade)
          }),
          new TextBoxVisualObject(idTextBox, textBoxInProperties),
          new LabelVisualObject(new VisualBaseProperty[]
          {
            BasePropertyElement.GetBinding(32, textEncoding.GetBytes(propTextAfter.Value.ToString()), propTextAfter.TypeProperty, buildingFacade)
          })
        })
      });
    }

    /// <summary>
    /// Unknown is accepted for either mode, Byte and Int32 require Integer, and Float requires
    /// Float. Any other variable type throws NotSupportedException.
    /// </summary>
    private static bool IsVariableTypeNotCompatible(VariableType variableType, BindingVariableType bindingVariableType)
    {
      switch (variableType)
      {
        case VariableType.Unknown:
          return false;

        case VariableType.Byte:
        case VariableType.Int32:
          return bindingVariableType != BindingVariableType.Integer;

        case VariableType.Float:
          return bindingVariableType != BindingVariableType.Float;

        default:
          throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Replaces the clone's rendering with one constructed for the clone, so drawing the copy
    /// renders the copy.
    /// </summary>
    public override object Clone()
    {
      ElementIntFloatInput clone = (ElementIntFloatInput)base.Clone();
      clone._rendering = new IntFloatInputRendering(clone);

      return clone;
    }

    protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
    {
      return true;
    }

    #region Undo-Redo

    /// <summary>
    /// Variable is pushed after the base state, so SetState must pop it first, before the base
    /// restores its own entries.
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
    /// Throws when the element has no Variable property. Returns uint.MaxValue when the value isn't
    /// a variable with a value range, for example when nothing is bound.
    /// </summary>
    internal uint GetIntegerMaximumValue()
    {
      BasePropertyElement propertyVariable = GetProperty("Variable");
      if (propertyVariable == null)
        throw new InvalidOperationException();

      IVariableValueRange variableDescriptor = propertyVariable.Value as IVariableValueRange;
      if (variableDescriptor == null)
        return uint.MaxValue;

      return variableDescriptor.GetMaximumValue<uint>();
    }

    public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
    {
      var variableDescriptor = GetProperty("Variable")?.Value as IVariableDescriptor;
      if (variableDescriptor != null)
        yield return variableDescriptor;
    }

    /// <summary>
    /// propertyName is ignored. The descriptor always goes to the Variable property, and nothing
    /// happens if that property is missing.
    /// </summary>
    public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
    {
      var propertyVariable = GetProperty("Variable");
      if (propertyVariable != null)
        propertyVariable.Value = variableDescriptor;
    }

    /// <summary>
    /// Integer maps to one id. Float maps to one id when decimal places are zero and to another
    /// otherwise, including the automatic value -1.
    /// </summary>
    private static int GetTextBoxIdByVariableType(BindingVariableType variableType, int decimalPlaces)
    {
      switch (variableType)
      {
        case BindingVariableType.Integer:
          return 81;
        case BindingVariableType.Float:
          return decimalPlaces != 0 ? 82 : 83;
        default:
          throw new NotSupportedException(string.Format(Resources.TypeNotSupported, variableType));
      }
    }

    private static int GetSymbolsCountByVariableType(BindingVariableType variableType, int decimalPlaces, int signsCount)
    {
      switch (variableType)
      {
        case BindingVariableType.Integer:
          return signsCount;
        case BindingVariableType.Float:
          return decimalPlaces != 0 ? signsCount + 2 : signsCount + 1;
        default:
          throw new NotSupportedException();
      }
    }
  }
}
