/*
 * Editor presenter for a speedometer control that hides a set of inner properties and links the
 * sector-angle fields and auto sizing to the chosen template. The constructor hides both sector
 * angle properties unless the template is Sector. IsAutoSized is true in the same non-Sector
 * cases, so a Sector speedometer is the only one that is not auto-sized.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

public sealed class SpeedometerEditorPresenter : EqualResizeControlPresenter
{
    private readonly BasePropertyElement _speedometerTemplateProperty;

    internal SpeedometerEditorPresenter(
        VisualControlModel model,
        IEqualResizeControlService equalResizeControlService)
        : base(model, equalResizeControlService)
    {
        _speedometerTemplateProperty = model.GetProperty("SpeedometerTemplate");

        var speedometerTemplate = _speedometerTemplateProperty.Value;
        // A value that is not a SpeedometerTemplate at all, such as null, counts as non-Sector, so
        // the angles are hidden. This check runs only during construction, so later template
        // changes do not show or hide these properties from here.
        if (speedometerTemplate is not SpeedometerTemplate typedSpeedometerTemplate ||
            typedSpeedometerTemplate != SpeedometerTemplate.Sector)
        {
            model.CollapseProperty(model.GetProperty("SectorBeginAngle"));
            model.CollapseProperty(model.GetProperty("SectorEndAngle"));
        }
    }

    protected override bool IsAutoSized
    {
        get
        {
            var speedometerTemplate = _speedometerTemplateProperty.Value;
            // Read on every access, so it follows the template's current value, not the value it
            // had at construction.
            return speedometerTemplate is not SpeedometerTemplate typedSpeedometerTemplate ||
                   typedSpeedometerTemplate != SpeedometerTemplate.Sector;
        }
    }

    /// <summary>
    /// Hides thirteen properties by name, looking them up on the model passed in rather than on a
    /// stored reference.
    /// </summary>
    protected override void CollapseInnerProperties(VisualControlModel model)
    {
        void CollapsePropertyByName(string name)
        {
            var property = model.GetProperty(name);
            model.CollapseProperty(property);
        }

        CollapsePropertyByName("EllipseData"); 
        CollapsePropertyByName("IsFilled");
        CollapsePropertyByName("Color");
        CollapsePropertyByName("ColorFalse");
        CollapsePropertyByName("EllipseType");
        CollapsePropertyByName("MajorTicksStepCount");
        CollapsePropertyByName("AllTicksCount");
        CollapsePropertyByName("MajorTicksLength");
        CollapsePropertyByName("Precision");

        CollapsePropertyByName("PossibleWidth");
        CollapsePropertyByName("PossibleHeight");
        CollapsePropertyByName("ReplacedCoordinateX");
        CollapsePropertyByName("ReplacedCoordinateY");
    }

}
