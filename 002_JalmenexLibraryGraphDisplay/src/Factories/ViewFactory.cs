/*
 * Maps a control model's type name to the WPF view that displays it. Several editor types share
 * VariableEditorView, and LoadingImageModel reuses ImageView. Unknown names get a plain centered
 * UserControl that shows the last dot-separated part of the name, so "A.B.UnknownModel" displays
 * "UnknownModel".
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Editor;
using Jalmenex.LibraryGraphDisplay.Views;

namespace Jalmenex.LibraryGraphDisplay.Factories;

public static class ViewFactory
{
    public static UserControl CreateView(VisualControlModel model) => CreateView(model.Type);

    /// <summary>
    /// Matching is exact and case-sensitive, and each call returns a new view instance.
    /// </summary>
    public static UserControl CreateView(string controlType) =>
        controlType switch
        {
            "LabelModel" => new LabelView(),
            "DynamicTextModel" => new DynamicTextView(),
            "FloatIntegerEditorModel" => new VariableEditorView(),
            "TimeModel" => new VariableEditorView(),
            "IpModel" => new VariableEditorView(),
            "IndicationModel" => new IndicationView(),
            "BarModel" => new BarView(),
            "LineModel" => new LineView(),
            "PolygonModel" => new PolygonView(),
            "ButtonModel" => new ButtonView(),
            "TumblerModel" => new TumblerView(),
            "EllipseModel" => new EllipseView(),
            "ImageModel" => new ImageView(),
            "MenuModel" => new MenuView(),
            "ParametersListModel" => new ParameterListView(),
            "RealTimeGraphModel" => new RealTimeGraphView(),
            "ToggleButtonsModel" => new ToggleButtonsView(),
            "LoadingImageModel" => new ImageView(),
            "SpeedometerModel" => new SpeedometerView(),
            _ => new UserControl
            {
                Content = controlType.Split('.').LastOrDefault(),
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
            },
        };
}
