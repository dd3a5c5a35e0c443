/*
 * Implements a push-button control element drawn by ButtonRendering, whose width follows its
 * ElementLength property. Both constructors size the button from ElementLength. FromSnapshot then
 * applies style and primitives before it attaches handlers. Pressed, TextTrue and TextFalse
 * changes redraw the button, and Pressed is saved on the state stack. Simulation and visual object
 * generation are not supported.
 */
using Nevron.Diagram;
using Nevron.GraphicsCore;
using System;
using System.Collections.Generic;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Properties;
using View200;
using Jalmenex.Compiling;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;

namespace Jalmenex.Visualization
{
  [Serializable]
  internal sealed class ElementButton : ControlElement
  {
    public ElementButton()
    { }
    /// <summary>
    /// A fresh button takes its group and title from resources and sizes itself from the factory's
    /// ElementLength value.
    /// </summary>
    public ElementButton(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties) : base(display, properties)
    {
      _groupName = Resources.String3;
      _title = Resources.String56;
      _rendering = new ButtonRendering(this);

      var prop = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(prop.Value));
    }

    private ElementButton(ControlElementSnapshot snapshot,
      DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
      : base(snapshot, displayRendering, properties)
    {
      _rendering = new ButtonRendering(this);

      var prop = GetProperty("ElementLength");
      SetCountSymbols(Convert.ToInt32(prop.Value));
    }

    /// <summary>
    /// Handlers are attached last, so values restored from the snapshot in the constructor do not
    /// trigger redraws or resizes.
    /// </summary>
    internal static ElementButton FromSnapshot(
      ControlElementSnapshot snapshot,
      DisplayBaseRendering displayRendering,
      IEnumerable<PropertyElementFactory> properties)
    {
      var result = new ElementButton(snapshot, displayRendering, properties);
      result.InitializeStyle();
      result.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
      result.AttachToEvents();
      return result;
    }

    #region Реализация ICustomTypeDescriptor

    /// <summary>
    /// Draws the rendering on the display and sets the fixed protection mask and a 20-unit font
    /// before wrapping the element in a master.
    /// </summary>
    public override NMaster CreateMaster()
    {
      _display.Draw(_rendering);

      Protection = new NAbilities((AbilitiesMask)1288);

      Style.TextStyle = new NTextStyle() { FontStyle = { EmSize = new NLength(20) } };
      return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String57);
    }

    protected override void AttachToEvents()
    {
      // Подписываемся на события у свойств
      base.AttachToEvents();
      GetProperty("Pressed").ValueChanged += OnPropertyValueChanged;
      GetProperty("TextTrue").ValueChanged += OnPropertyValueChanged;
      GetProperty("TextFalse").ValueChanged += OnPropertyValueChanged;
      // ElementLength edits resize the button through OnSymbolCountChanged.
      GetProperty("ElementLength").ValueChanged += OnSymbolCountChanged;
    }
    #endregion Реализация ICustomTypeDescriptor

    public override object Clone()
    {
      var res = (ElementButton)base.Clone();
      // The clone gets a rendering bound to itself.
      res._rendering = new ButtonRendering(res);
      return res;
    }

    protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
    {
      throw new NotSupportedException();
    }

    #region Сохранение состояния объекта
    /// Объект разбирается на составляющие в состояние: 
    /// 1) Сборка Nevron,
    /// 2) Элемента управления (одиночной буквой Ш|А|Ч|М)
    /// 3) Состояние логического элемента 1 или 0 (нажата ли кнопка, например)
    /// 4) Состояние свойств элемента управления
    /// В функции ниже собирается всё вместе
    public override void GetState(Stack<object> stack)
    {
      // Push up base states
      base.GetState(stack);

      // Pressed is pushed on top of the base state, so SetState pops it before it restores the
      // base.
      var prop = GetProperty("Pressed");
      stack.Push(prop.Value);
    }

    public override void SetState(Stack<object> stack)
    {
      var prop = GetProperty("Pressed");
      prop.Value = stack.Pop();

      base.SetState(stack);
    }
    #endregion

    internal override IEnumerable<VisualBaseProperty> GetVisualObject(
      ISeries200BuilderFacade buildingFacade) => throw new NotSupportedException();
  }
}
