/*
 * Defines the abstract base for screen control elements whose settings live in a list of property
 * elements built from factories, optionally seeded from a snapshot. A name-keyed dictionary
 * mirrors that list for lookups and is rebuilt whenever the list is created, cloned or
 * deserialized, or the element is inserted into a document. Property value changes lead to redraws
 * and location moves. Properties bound to variable descriptors register references back to this
 * element. The same list is exposed to property grids through ICustomTypeDescriptor and is
 * persisted through snapshots and the Stack-based state methods.
 */
namespace Jalmenex.Visualization;

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;
using System.Drawing;
using System.Threading;
using Properties;
using Helper;
using Elements.ElementProperties;

using Nevron.Diagram;
using Nevron.GraphicsCore;

using Jalmenex.Compiling;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Factories;

using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.General;

[Serializable]
public abstract class ControlElement :
  BaseElement,
  ICustomTypeDescriptor,
  INotifyPropertyChanged,
  IControlElement,
  IVisualizationItem,
  ISelectableElement
{
  #region Static fields and constants definition
  /// <summary>
  /// Name given to the temporary copy built by CreateHoveringElement.
  /// </summary>
  public const string HoveredElementName = "HoveredElementName";
  #endregion Static fields and constants definition

  #region Fields
  /// <summary>
  /// Width of the element in display symbols; SetCountSymbols keeps it and the desired size in
  /// step.
  /// </summary>
  protected int _countSymbols;
  /// <summary>
  /// Name lookup over _propList; it is not serialized, so OnPropertyListCreated rebuilds it after
  /// deserialization and on every other path that sets _propList.
  /// </summary>
  [NonSerialized]
  private Dictionary<string, BasePropertyElement> _properties;
  /// <summary>
  /// Ordered property elements that own the element's settings; the dictionary above indexes them
  /// by name.
  /// </summary>
  private Elements.ElementList.PropertyCollection _propList;
  private bool _isHoveringElement;
  #endregion Fields

  #region Abstract methods

  /// <summary>
  /// Derived elements read their bound values from the program items and return true only when
  /// something changed that needs a redraw; Simulate relies on that result.
  /// </summary>
  protected abstract bool UpdateFromVariable(IEnumerable<ProgramItem> programItems);

  #endregion Abstract methods

  #region Public properties

  public bool IsHoveringElement => _isHoveringElement;

  public int CountSymbols
  {
    get => _countSymbols;
    set
    {
      // Setting the same count again is a no-op, so the desired size is not recalculated.
      if (value == _countSymbols) return;
      SetCountSymbols(value);
    }
  }

  #endregion Public properties

  #region Constructors

  protected ControlElement()
  {
  }

  protected ControlElement(
    DisplayBaseRendering display,
    IEnumerable<PropertyElementFactory> properties) :
    base(display)
  {
    // Each factory produces one fresh property element, kept in factory order.
    _propList = new Elements.ElementList.PropertyCollection(
      properties.Select(item => item.Create()));
    OnPropertyListCreated();
  }

  protected ControlElement(
    ControlElementSnapshot snapshot,
    DisplayBaseRendering displayRendering,
    IEnumerable<PropertyElementFactory> properties) :
    base(snapshot.ElementSnapshot, displayRendering)
  {
    {
      // Snapshot properties are keyed by name; a duplicate name makes ToDictionary throw.
      var snapshotProperties = snapshot.Properties
        .ToDictionary(p => p.ElementPropertySnapshot.Name);
      _propList = new Elements.ElementList.PropertyCollection(
        properties
          .Select(item =>
          {
            var prop = item.Create();
            // Factory properties missing from the snapshot keep their factory defaults, and
            // snapshot entries with no matching factory are dropped.
            if (snapshotProperties.TryGetValue(prop.Name, out var propSnapshot))
            {
              prop.InitializeFromSnapshot(propSnapshot);
            }
            return prop;
          }));
    }
    OnPropertyListCreated();
  }

  #endregion Constructors

  #region Methods

  #region Public methods

  /// <summary>
  /// Captures the type name, the base element state and one snapshot per property, which the
  /// snapshot constructor and the FromSnapshot methods use to rebuild an equivalent element.
  /// </summary>
  public ControlElementSnapshot CreateSnapshot()
  {
    return new ControlElementSnapshot(
      GetType().Name,
      CreateElementSnapshot(),
      _propList.Select(item => item.CreateSnapshot()));
  }

  /// <summary>
  /// Runs after binary deserialization and rebuilds the non-serialized name map first, because
  /// AttachToEvents looks up CoordinateX and CoordinateY through GetProperty.
  /// </summary>
  [System.Runtime.Serialization.OnDeserialized]
  private void OnDeserialized(System.Runtime.Serialization.StreamingContext sc)
  {
    OnPropertyListCreated();
    AttachToEvents();
  }

  /// <summary>
  /// Lets each property resolve its stored value against the host, then re-registers its variable
  /// reference and subscribes to later binding changes.
  /// </summary>
  internal void InitializeAfterDeserialized(IHostContract host)
  {
    foreach (var property in _propList)
    {
      property.InitializeAfterDeserialized(host);
      InitializeReferences(property);
    }
  }

  /// <summary>
  /// Same as after deserialization, except each property first remaps its variables through
  /// oldVariableToNew, so pasted copies point to the new variables.
  /// </summary>
  internal void InitializeAfterPaste(
    IHostContract host,
    Dictionary<Guid, IVariableDescriptor> oldVariableToNew)
  {
    foreach (var property in _propList)
    {
      property.InitializeAfterPaste(host, oldVariableToNew);
      InitializeReferences(property);
    }
  }

  private void InitializeReferences(BasePropertyElement property)
  {
    // Local copy captured by the lambda below, so the handler names the property it was attached
    // to.
    var prop = property;
    RestoreVariableReference(property);
    // Later bindings register a reference that names this property; unbinding removes this
    // element's reference from the descriptor.
    property.VariableReferenceAdded += (sender, descriptor)
      => descriptor.AddVariableReference(
        CreateVariableReference(prop.Name));
    property.VariableReferenceRemoved += (sender, descriptor)
      => descriptor.RemoveExternalReference(this);
  }

  private void RestoreVariableReference(BasePropertyElement propertyElement)
  {
    // Only a property whose value currently is a variable descriptor gets a reference; other
    // values are skipped.
    if (propertyElement.Value is not IVariableDescriptor descriptor) return;
    descriptor.AddVariableReference(
      CreateVariableReference(propertyElement.Name));
  }

  /// <summary>
  /// References are tagged as coming from a control element and carry the PreventDisplacement and
  /// PreventDeletion actions for the referenced variable.
  /// </summary>
  private BaseReferenceToVariableDescriptor CreateVariableReference(
    string propertyName)
    => new VariableReferenceFromControlElement(
      this,
      propertyName,
      ReferenceToDocumentType.ControlElement,
      ReferenceAction.PreventDisplacement |
      ReferenceAction.PreventDeletion);

  /// <summary>
  /// Overrides call this base version, which wires coordinate edits back to the element location
  /// and raises a "Value" change for any property change.
  /// </summary>
  protected virtual void AttachToEvents()
  {
    GetProperty("CoordinateX").ValueChanged += OnCoordXChanged;
    GetProperty("CoordinateY").ValueChanged += OnCoordYChanged;
    foreach (var property in _propList)
    {
      property.ValueChanged += (sender, args)
        => OnPropertyChanged("Value");
    }
  }

  /// <summary>
  /// Dictionary.Add throws on duplicate names, so property names in _propList must be unique.
  /// </summary>
  private void OnPropertyListCreated()
  {
    _properties = new Dictionary<string, BasePropertyElement>();
    foreach (var property in _propList)
    {
      _properties.Add(property.Name, property);
    }
  }

  /// <summary>
  /// Throws ArgumentException when the map has not been built and InvalidOperationException when no
  /// property has that name.
  /// </summary>
  internal BasePropertyElement GetProperty(string name)
  {
    if (_properties is null)
      throw new ArgumentException(Resources.String48);
    if (!_properties.TryGetValue(name, out var property))
      throw new InvalidOperationException(Resources.String37);
    return property;
  }

  /// <summary>
  /// A null validator leaves the value unchanged; otherwise the validator may replace it through
  /// the ref parameter.
  /// </summary>
  public void VerifyValue(ref object value, IPropertyValidator validator)
  {
    validator?.Validate(ref value, this);
  }

  public IEnumerable<IElementProperty> GetElementProperties()
  {
    return _propList;
  }

  #endregion Public methods

  #region Callback methods

  /// <summary>
  /// Order matters: the map is rebuilt before UpdateCoordinates and AttachToEvents look properties
  /// up by name, and coordinates are synced from the document before the coordinate handlers are
  /// attached.
  /// </summary>
  public override void OnInsertedToDocument(ScreenDrawingDocument document)
  {
    Id = document.GetFreeControlElementId(GetType());
    OnPropertyListCreated();
    UpdateCoordinates();
    AttachToEvents();
    foreach (var item in _propList)
    {
      // A property that is already bound on insertion gets its reference now; the subscriptions
      // below cover bindings made later.
      if (item.Value is IVariableDescriptor v)
        v.AddVariableReference(CreateVariableReference(item.Name));
      item.VariableReferenceAdded += OnVariableReferenceAdded(item);
      item.VariableReferenceRemoved += OnVariableReferenceRemoved();
    }
  }

  private Action<object, IVariableDescriptor> OnVariableReferenceAdded(BasePropertyElement prop)
    => (sender, descriptor) =>
    {
      descriptor.AddVariableReference(
        CreateVariableReference(prop.Name));
    };

  private Action<object, IVariableDescriptor> OnVariableReferenceRemoved()
    => (sender, descriptor) => descriptor.RemoveExternalReference(this);

  /// <summary>
  /// Removes every reference this element holds on variables bound to its properties, then detaches
  /// the binding handlers.
  /// </summary>
  internal void OnRemovedFromDocument()
  {
    foreach (var item in _propList.Select(item => item.Value as IVariableDescriptor).Where(item => item is not null))
      item.RemoveAllVariableReferences(this);
    foreach (var item in _propList)
    {
      item.VariableReferenceAdded -= OnVariableReferenceAdded(item);
      item.VariableReferenceRemoved -= OnVariableReferenceRemoved();
    }
  }

  #endregion Callback methods

  /// <summary>
  /// Copies the element's document location into the CoordinateX and CoordinateY properties, then
  /// raises a change with an empty name.
  /// </summary>
  internal override void UpdateCoordinates()
  {
    var point = GetLocation();

    var xProp = GetProperty("CoordinateX");
    var yProp = GetProperty("CoordinateY");
    xProp.UpdateCurrentValue(point.X);
    yProp.UpdateCurrentValue(point.Y);
    OnPropertyChanged();
  }

  /// <summary>
  /// Changes from a variable binding are ignored; a user edit moves the element to the new X and
  /// keeps its current Y.
  /// </summary>
  protected virtual void OnCoordXChanged(object sender, PropertyValueEventArgs e)
  {
    if (e.IsVariableBinding) return;
    var propVal = (PropertyValue)sender;
    var oldPoint = GetLocation();

    // Convert.ToByte throws OverflowException outside 0 to 255, so the coordinate must lie in that
    // range.
    SetLocation(Convert.ToByte(propVal.Value), oldPoint.Y);
    Drawing.SmartRefreshAllViews();
  }

  protected virtual void OnCoordYChanged(object sender, PropertyValueEventArgs e)
  {
    if (e.IsVariableBinding) return;
    var propVal = (PropertyValue)sender;
    var oldPoint = GetLocation();

    SetLocation(oldPoint.X, Convert.ToByte(propVal.Value));
    Drawing.SmartRefreshAllViews();
  }

  #region General callback methods

  public override void SetSymbolCountFromBounds(NRectangleF newBounds)
  {
    // Rounds the width to the nearest whole symbol. With width 47 and SymbolWidth 10, 4.7 + 0.5 =
    // 5.2, which truncates to 5.
    var countSymb = (int)(newBounds.Width / DisplayBaseRendering.SymbolWidth + 0.5f);
    // The count never goes below 1. A width of 3 with SymbolWidth 10 gives 0.8, which truncates to
    // 0 and is stored as 1.
    GetProperty("ElementLength").Value = Math.Max(1, Math.Max(1, countSymb));
  }

  /// <summary>
  /// Applies a new ElementLength to the symbol count and desired size, then resizes the shape if
  /// its bounds differ.
  /// </summary>
  protected void OnSymbolCountChanged(object sender, PropertyValueEventArgs e)
  {
    if (e.IsVariableBinding) return;

    SetCountSymbols(Convert.ToInt32(((BasePropertyElement)sender).Value));

    var newBounds = new NRectangleF(Bounds.Location, _desireSize);

    // Bounds within 0.001 of the target need no resize, so nothing is posted when the size already
    // matches.
    if (Bounds.EqualsWithTolerance(newBounds, 0.001f)) return;
    // The resize and redraw are posted to the current synchronization context, so they run later
    // and not inside this change notification.
    SynchronizationContext.Current.Post((pl) =>
      {
      Bounds = newBounds;
      Redraw();
      Drawing.SmartRefreshAllViews();
    }, null);
  }

  /// <summary>
  /// For user edits, redraws and signals the document's ModifiedService when one is registered.
  /// </summary>
  protected void OnPropertyValueChanged(object sender, PropertyValueEventArgs e)
  {
    if (e is null) throw new ArgumentNullException("e");
    if (e.IsVariableBinding) return;
    Redraw();
    Drawing.SmartRefreshAllViews();
    ((ModifiedService)Drawing.GetServiceOfType(typeof(ModifiedService)))?.Signal();
  }

  #endregion

  #region Сохранение состояния объекта

  /// <summary>
  /// Pushes the symbol count after the base state, so SetState pops it first; derived overrides
  /// push their own values after this one.
  /// </summary>
  public override void GetState(Stack<object> stack)
  {
    base.GetState(stack);
    stack.Push(_countSymbols);
  }

  /// <summary>
  /// Hook for derived elements to recompute their display; it does nothing here.
  /// </summary>
  internal virtual void Refresh()
  { }

  public override void SetState(Stack<object> stack)
  {
    // Pops in reverse push order: the symbol count comes off before the base state that lies
    // beneath it.
    _countSymbols = (int)stack.Pop();
    base.SetState(stack);
  }

  #endregion

  /// <summary>
  /// The desired size is count symbols wide and one symbol high; a count of 5 with SymbolWidth 10
  /// gives a width of 50.
  /// </summary>
  internal void SetCountSymbols(int count)
  {
    _countSymbols = count;
    _desireSize = new NSizeF(DisplayBaseRendering.SymbolWidth * _countSymbols, DisplayBaseRendering.SymbolHeight);
  }

  /// <summary>
  /// The clone gets its own copies of the property elements and a map rebuilt from them;
  /// OnPropertyListCreated replaces the dictionary assigned just before it.
  /// </summary>
  public override object Clone()
  {
    var res = (ControlElement)base.Clone();
    res._propList = new Elements.ElementList.PropertyCollection(
      _propList.Select(item => (BasePropertyElement)item.Clone()));
    res._properties = _properties;
    res.OnPropertyListCreated();
    return res;
  }
  #endregion

  #region Реализация ICustomTypeDescriptor

  public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

  public string GetClassName() => TypeDescriptor.GetClassName(this, true);

  public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

  public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

  public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

  /// <summary>
  /// No default property is reported to designers.
  /// </summary>
  public PropertyDescriptor GetDefaultProperty() => null;

  public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

  public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

  public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);

  public PropertyDescriptorCollection GetProperties()
  {
    return this.GetProperties(new Attribute[] { });
  }

  /// <summary>
  /// Every public CLR property of each property element becomes its own descriptor, with this
  /// element as the owner.
  /// </summary>
  public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
  {
    var descriptors = new List<PropertyDescriptor>();
    foreach (var property in _propList)
    {
      var propDefaultValue = property.DefaultValue;
      // Grid attributes taken from the property element's own category, display name, description
      // and read-only flag.
      var reqAttrs = new Attribute[] {
        new CategoryAttribute(property.Category),
        new DisplayNameAttribute(property.DisplayName),
        new DescriptionAttribute(property.Description),
        new ReadOnlyAttribute(property.IsReadOnly) };
      var propPropertiesInfo = property.GetType().GetProperties();
      // An attribute declared on the inner property wins; a required attribute is added only when
      // the inner property lacks that attribute type.
      descriptors.AddRange(propPropertiesInfo
        .Select(innerProperty =>
          new
          {
            innerProperty,
            innerAttrsList = innerProperty.GetCustomAttributes(true)
              .Cast<Attribute>()
              .Concat(reqAttrs.Where(attribute => !Attribute
                .IsDefined(innerProperty, attribute.GetType()))).ToArray()
          })
        .Select((a) => (PropertyDescriptor)
          new Elements.ElementProperties.ElementPropertyDescriptor(
            this,
            property,
            a.innerProperty,
            propDefaultValue,
            a.innerAttrsList)));
    }

    return new PropertyDescriptorCollection(descriptors.ToArray());
  }

  public object GetPropertyOwner(PropertyDescriptor pd) => this;

  #endregion

  /// <summary>
  /// Location is stored by the screen document, not by the element; both accessors throw when the
  /// element is not in a document.
  /// </summary>
  internal Point GetLocation()
  {
    if (Drawing is null) throw new ArgumentNullException("Drawing");
    return ((ScreenDrawingDocument)Drawing).GetLocation(this);
  }

  internal void SetLocation(int x, int y)
  {
    if (Drawing is null) throw new ArgumentNullException("Drawing");
    ((ScreenDrawingDocument)Drawing).SetLocation(this, new Point(x, y));
  }

  /// <summary>
  /// The host comes from the document's first view, which must be a ScreenDrawingView.
  /// </summary>
  internal IHostContract GetHost()
  {
    var document = (NDocument)Drawing;
    if (document is null) throw new ArgumentNullException("drawing");
    var screenView = document.Views[0] as ScreenDrawingView;
    if (screenView is null) throw new ArgumentNullException("screenView");
    return screenView.Host;
  }
  #region Реализация INotifyPropertyChanged

  [field: NonSerialized]
  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// A null name becomes the empty string, which INotifyPropertyChanged listeners treat as all
  /// properties changed; both the base notification and this event are raised.
  /// </summary>
  internal void OnPropertyChanged(string name = null)
  {
    var str = name ?? String.Empty;
    base.OnPropertyChanged(str);
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(str));
  }

  #endregion

  /// <summary>
  /// Same pattern as the public VerifyValue, but it calls BasePropertyValidator.Check.
  /// </summary>
  internal void VerifyValue(ref object newValue, BasePropertyValidator validator)
  {
    validator?.Check(ref newValue, this);
  }

  /// <summary>
  /// Redraws only when UpdateFromVariable reports a change.
  /// </summary>
  internal void Simulate(IEnumerable<ProgramItem> programItems)
  {
    if (!UpdateFromVariable(programItems)) return;
    Redraw();
    Drawing.SmartRefreshAllViews();
  }

  /// <summary>
  /// Builds a clone marked as hovering, with the hovered fill, the hovered text color on the
  /// original font style, and an empty stroke.
  /// </summary>
  internal ControlElement CreateHoveringElement()
  {
    var res = (ControlElement)Clone();
    res.Name = HoveredElementName;
    res._isHoveringElement = true;
    // Styles are cloned so the hovering copy does not share style instances with NativeMethods.
    res.Style.FillStyle = (NFillStyle)NativeMethods.HoveredFillRectangle.Clone();
    var txtStyle = Style.TextStyle;
    if (txtStyle is not null)
      res.Style.TextStyle = new NTextStyle(txtStyle.FontStyle, NativeMethods.HoveredTextColor);

    res.Style.StrokeStyle = (NStrokeStyle)NativeMethods.EmptyStroke.Clone();
    return res;
  }

  #region Реализация ISelectableElement

  public object GetSelectableElementProperty() => this;

  #endregion Реализация ISelectableElement

  /// <summary>
  /// Builds a readable path: the device title, then this element's title, each after its resource
  /// label.
  /// </summary>
  internal string GetPathFromScreenDevice(ScreenDevice screenDevice)
  {
    if (screenDevice is null) throw new ArgumentNullException("screenDevice");
    return $"{Resources.String82} \"{screenDevice.Title}\" -> {Resources.String84} \"{Title}\"";
  }

  /// <summary>
  /// Shared transparent fill.
  /// </summary>
  internal static NFillStyle DefaultFillStyle = new NColorFillStyle(Color.Transparent);

  /// <summary>
  /// Sets the protection abilities from the mask and a 20-unit font size; ElementClock passes its
  /// own mask.
  /// </summary>
  protected internal void InitializeStyle(AbilitiesMask abilitiesMask = (AbilitiesMask)1288)
  {
    Protection = new NAbilities(abilitiesMask);
    Style.TextStyle = new NTextStyle() { FontStyle = { EmSize = new NLength(20) } };
  }
}
