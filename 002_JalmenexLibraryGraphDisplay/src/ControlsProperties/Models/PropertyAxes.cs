/*
 * Property element that holds a group of X and Y axes for a chart-like control, edited through the
 * axes dialog. Both constructors replace the stored value with a default axis group. AxesGroup
 * exposes the value as that type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
internal sealed class PropertyAxes : BasePropertyElement
{
    public PropertyAxes(string name, VariableType typeProperty)
        : base(name, typeProperty)
    {
        _value = CreateDefaultAxisGroup();
    }

    public PropertyAxes(BasePropertyElement other)
        : base(other)
    {
        // Replaces whatever value the base copy constructor set with a fresh default group.
        _value = CreateDefaultAxisGroup();
    }

    [TypeConverter(typeof(EditablePropertyTypeConverter))]
    [Editor(typeof(AxesGroupEditor), typeof(UITypeEditor))]
    public override object Value
    {
        get { return _value; }
        set { SetValue(value); }
    }

    [Browsable(false)]
    public AxesGroup AxesGroup => Value as AxesGroup ?? CreateDefaultAxisGroup();
    
    private AxesGroup CreateDefaultAxisGroup()
    {
        // Both axes are visible, black, thickness 1, font size 16 and show minor ticks. X runs
        // from 0 to 20 and Y from -12 to 12.
        return new AxesGroup(
            axisX: new Axis(
                axisType: AxisType.X, 
                fontSize: DefaultFontsSizes.Size16, 
                color: AxesColors.Black, 
                thickness: AxisThickness.Thickness1, 
                isVisible: true, 
                areMinorTicksVisible: true, 
                minValue: 0d, 
                maxValue: 20d), 
            axisY: new Axis(
                axisType: AxisType.Y, 
                fontSize: DefaultFontsSizes.Size16, 
                color: AxesColors.Black, 
                thickness: AxisThickness.Thickness1, 
                isVisible: true, 
                areMinorTicksVisible: true, 
                minValue: -12d, 
                maxValue: 12d)
            );
    }
}
