/*
 * Keeps in-memory indexes that link variable-capable properties to their owning controls, and
 * those controls to screens, so that a property can be named by a dotted path of screen, control
 * and property names. Controls enter through AddControl or AddControls and leave through
 * RemoveControl, and path queries succeed only for properties registered in between. Screen names
 * are not stored but are looked up from the screen name service at query time. Control names are
 * cached and refreshed through UpdateControlName.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

internal class VariableReferencePathResolver
{
    private readonly Dictionary<Guid, Guid> _propertyToControlId = new();

    /// <summary>
    /// Besides variable properties, this also holds each registered control's ReadOnly property id,
    /// so a lookup by that id returns the control even though the id has no path.
    /// </summary>
    private readonly Dictionary<Guid, IControl> _propertyToControl = new();

    private readonly Dictionary<Guid, IEnumerable<Guid>> _controlToProperties = new();

    private readonly Dictionary<Guid, Guid> _controlToScreen = new();

    private readonly Dictionary<Guid, string> _controlIdToName = new();

    private readonly Dictionary<Guid, string> _propertyToName = new();

    private readonly IScreenNameService _screenNameService;

    public VariableReferencePathResolver(IScreenNameService screenNameService)
    {
        _screenNameService = screenNameService
            ?? throw new ArgumentNullException(nameof(screenNameService));
    }

    /// <summary>
    /// Follows the links from property to control to screen, and any missing link throws
    /// ArgumentException. For screen "Main", control "Pump1" and property "Speed", the result is
    /// "Main.Pump1.Speed".
    /// </summary>
    internal string FullPathToProperty(Guid propertyId)
    {
        if (!_propertyToName.TryGetValue(propertyId, out var propertyName))
        {
            throw new ArgumentException("Property name not found");
        }

        if (!_propertyToControlId.TryGetValue(propertyId, out var controlId))
        {
            throw new ArgumentException("Control not found");
        }

        if (!_controlIdToName.TryGetValue(controlId, out var controlName))
        {
            throw new ArgumentException("Control not found");
        }

        if (!_controlToScreen.TryGetValue(controlId, out var screenId))
        {
            throw new ArgumentException("Screen not found");
        }

        var screenName = _screenNameService.GetScreenNameById(screenId);

        return $"{screenName}.{controlName}.{propertyName}";
    }

    internal IEnumerable<PropertyWithFullName> FullPathsToControlsProperties(Guid controlId)
    {
        if (!_controlToProperties.TryGetValue(controlId, out var propertyIds))
        {
            return Enumerable.Empty<PropertyWithFullName>();
        }

        // The sequence is lazy, so paths are built, and missing entries throw, only when the
        // caller enumerates it.
        return propertyIds
            .Select(p => new PropertyWithFullName(p, FullPathToProperty(p)));
    }

    internal IEnumerable<PropertyWithFullName> FullPathToPropertiesFromControlsOnScreen(Guid screenId)
    {
        // Scans every registered control, so the cost grows with the total number of controls
        // rather than with the number on this screen.
        return _controlToScreen
            .Where(kvp => kvp.Value == screenId)
            .Select(kvp => kvp.Key)
            .SelectMany(FullPathsToControlsProperties);
    }

    internal void AddControl(IControl control, Guid screenId)
    {
        var properties = SelectPropertiesWithVariables(control).ToList();

        // Controls without variable properties are never registered, so later queries and removal
        // treat them as unknown.
        if (properties.Count == 0)
        {
            return;
        }

        properties.ForEach(p =>
        {
            _propertyToControlId[p.Id] = control.Id;
            _propertyToName[p.Id] = p.DisplayName;
            _propertyToControl[p.Id] = control;
        });

        _controlIdToName[control.Id] = control.Title;

        _controlToProperties[control.Id] = properties.Select(p => p.Id);

        _controlToScreen[control.Id] = screenId;

        // The ReadOnly property goes only into the control map, not into the name or path maps, so
        // FullPathToProperty throws for its id.
        if (control.GetProperty("ReadOnly") is BasePropertyElement readOnlyProperty)
        {
            _propertyToControl[readOnlyProperty.Id] = control;
        }
    }

    internal void AddControls(IDictionary<Guid, IEnumerable<IControl>> screenIdToControls)
    {
        screenIdToControls.ForEach(c => AddControls(c.Value, c.Key));
    }

    internal void AddControls(IEnumerable<IControl> controls, Guid screenId)
    {
        controls.ForEach(c => AddControl(c, screenId));
    }

    internal void RemoveControl(Guid controlId)
    {
        if (!_controlToScreen.ContainsKey(controlId))
        {
            return;
        }

        // This must run before the loop below removes the property entries. A registered control
        // always has at least one entry in this map, so First finds it here.
        var foundControl = _propertyToControl.Values.First(item => item.Id == controlId);
        var property = foundControl.GetProperty("ReadOnly");

        // The ReadOnly id is not listed in _controlToProperties, so it has to be removed
        // separately.
        if (property is BasePropertyElement readOnlyProperty)
        {
            _propertyToControl.Remove(readOnlyProperty.Id);
        }

        _controlToProperties[controlId].ToList().ForEach(p =>
        {
            _propertyToControlId.Remove(p);
            _propertyToName.Remove(p);
            _propertyToControl.Remove(p);
        });

        _controlToProperties.Remove(controlId);

        _controlToScreen.Remove(controlId);

        _controlIdToName.Remove(controlId);
    }

    internal void RemoveControls(IEnumerable<Guid> controls)
    {
        // Copies the ids first, so a lazy sequence is read in full before any removal starts.
        controls.ToList().ForEach(RemoveControl);
    }

    internal void UpdateControlName(Guid control, string name)
    {
        // Unknown controls are ignored rather than added.
        if (_controlIdToName.ContainsKey(control))
        {
            _controlIdToName[control] = name;
        }
    }

    internal IControl GetControlByPropertyId(Guid propertyId)
    {
        if (_propertyToControl.TryGetValue(propertyId, out var control))
        {
            return control;
        }

        // Unregistered ids throw instead of returning null.
        throw new InvalidOperationException();
    }

    private static IEnumerable<IVariableProperty> SelectPropertiesWithVariables(IControl control)
    {
        return control.Properties.OfType<IVariableProperty>();
    }
}
