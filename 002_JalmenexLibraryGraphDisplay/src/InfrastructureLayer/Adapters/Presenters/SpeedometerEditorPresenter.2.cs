/*
 * Customizes the property editor for a speedometer control on top of EqualResizeControlPresenter.
 * At construction it hides the SectorBeginAngle and SectorEndAngle properties unless the
 * SpeedometerTemplate property holds Sector. The CollapseInnerProperties override hides a fixed
 * set of inner properties by name. IsAutoSized uses the same template test, so a control is
 * auto-sized exactly when its sector angles start hidden.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

public sealed class SpeedometerEditorPresenter : EqualResizeControlPresenter
{
    private readonly Jalmenex.LibraryGraphDisplay.ControlsProperties.BasePropertyElement _speedometerTemplateProperty;

    internal SpeedometerEditorPresenter
    (
        VisualControlModel model,
        IEqualResizeControlService equalResizeControlService
    ) 
        : base(model, equalResizeControlService)
    {
        _speedometerTemplateProperty = model.GetProperty("SpeedometerTemplate");
        // A null or non-template value is treated like any template other than Sector. This test
        // runs only once, here, while IsAutoSized rereads the property on each access.
        if (_speedometerTemplateProperty.Value is not SpeedometerTemplate speedometerTemplate ||
            speedometerTemplate != SpeedometerTemplate.Sector)
        {
            model.CollapseProperty(model.GetProperty("SectorBeginAngle"));
            model.CollapseProperty(model.GetProperty("SectorEndAngle"));
        }
    }

    protected override bool IsAutoSized 
        => _speedometerTemplateProperty.Value is not SpeedometerTemplate speedometerTemplate 
           || speedometerTemplate != SpeedometerTemplate.Sector;

    protected override void CollapseInnerProperties(VisualControlModel model)
    {
        void CollapsePropertyByName(string name)
        {
            model.CollapseProperty(model.GetProperty(name));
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
