/*
 * Holds a menu control's list of elements as an editable property value and keeps the variable and
 * screen-transition references inside it in step with the model. Reads go through
 * ElementsCollection, which falls back to an empty collection, and every query and removal works
 * from its element list. Removals never change elements in place: they build a new
 * MenuElementsCollection and store it through SetValue with a last argument of false, whereas the
 * Value setter passes true. Variable bindings of this property are reported read-only for any
 * control.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.MenuElements;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
  [Serializable]
  internal sealed class PropertyMenuElements : BasePropertyElement, IVariableProperty, IElementProperty, IScreenTransitionProperty
  {
    public PropertyMenuElements(string name, VariableType typeProperty) : base(name, typeProperty)
    {
      // _value starts as an empty collection, so Value is non-null until something assigns
      // otherwise; the copy constructor sets it the same way after the base constructor has run.
      _value = new MenuElementsCollection();
    }

    public PropertyMenuElements(BasePropertyElement other) : base(other)
    {
      _value = new MenuElementsCollection();
    }

    [TypeConverter(typeof(EditablePropertyTypeConverter))]
    [Editor(typeof(MenuElementsEditor), typeof(UITypeEditor))]
    public override object Value
    {
      get { return this._value; }
      set
      {
        SetValue(value, true, true);
      }
    }

    [Browsable(false)]
    public MenuElementsCollection ElementsCollection
    {
      // When Value holds anything other than a MenuElementsCollection, null included, a new empty
      // collection is returned but not stored, so changes made to it are lost.
      get
      {
        return Value is MenuElementsCollection element
          ? element
          : new MenuElementsCollection();
      }
    }

    [Browsable(false)]
    public IEnumerable<Guid> VariablesIds => ElementsCollection.Elements
      .Select(item => item.Variable)
      .Where(item => item != null && !item.IsEmpty)
      .Select(item => item.Id);


    public IEnumerable<IVariable> SelectNotEmptyVariables() =>
      ElementsCollection.Elements
        .Select(item => item.Variable)
        .Where(variable => variable != null && !variable.IsEmpty)
        .Select(variable => variable);


    public void RemoveVariableById(Guid variableId)
    {
      var parameters = ElementsCollection.Elements.ToArray();
      var newValue = new MenuControlElement[parameters.Length];

      for (int i = 0; i < parameters.Length; i++)
      {
        // Elements bound to the removed id are rebuilt with the same Text and Transition and a
        // null variable, while the rest are reused, so count and order stay the same. For three
        // elements where only the second binds the id, the new array holds the first, a rebuilt
        // second and the third.
        newValue[i] = parameters[i].Variable?.Id == variableId
          ? new MenuControlElement(parameters[i].Text, parameters[i].Transition, null)
          : parameters[i];
      }

      SetValue(new MenuElementsCollection(newValue), true, false);
    }

    public IEnumerable<Guid> GetVariableIdsFromOldValue(object oldValue)
    {
      // Any value that is not a MenuElementsCollection, null included, yields no ids.
      if (oldValue is not MenuElementsCollection collection)
      {
        return Enumerable.Empty<Guid>();
      }
      return collection.Elements
        .Select(item => item.Variable)
        .Where(item => item != null && !item.IsEmpty)
        .Select(item => item.Id);
    }

    [Browsable(false)]
    public override bool IsReadWriteBinding => false;

    public bool IsVariableReadOnly(IControl control)
    {
      return true;
    }

    public void RemoveTransitionByScreenId(Guid screenId)
    {
      MenuControlElement TransformElement(MenuControlElement element)
      {
        if (IsScreenTransition(element))
        {
          return new MenuControlElement(element.Text, null, element.Variable);
        }
        return element;
      }

      bool IsScreenTransition(MenuControlElement element)
      {
        // A transition counts when either its Source or its Target has the screen's id.
        return element!.Transition != null &&
               ((element.Transition.Source.Id == screenId || element.Transition.Target.Id == screenId));
      }

      // Returns without calling SetValue when no element's transition starts or ends on the
      // screen, so the value is left as it was.
      if (!ElementsCollection.Elements.Any(IsScreenTransition))
      {
        return;
      }
      // Matching elements keep their Text and Variable and lose the transition; the others are
      // reused in their original order.
      var newMenu = new MenuElementsCollection(ElementsCollection.Elements
        .Select(TransformElement).ToArray());

      SetValue(newMenu, true, false);
    }
  }
}
