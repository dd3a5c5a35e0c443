/*
 * Chooses the view model class for a VisualElementModel by matching its Type string against a
 * fixed list of fully qualified model type names. Several model types share one view model class:
 * the integer and float entry models reuse the output view models, and a long run of equipment,
 * pipe, sensor, tank and valve types all use MultiStateViewModel. Each case constructs the view
 * model from the model it was given. Any Type not listed ends in ArgumentException, so each new
 * model type needs a case here before LibraryElementBitmapRenderer can render it.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls;

namespace Jalmenex.LibraryGraphDisplay.Factories
{
    /// <summary>
    /// Stateless, so every call builds a fresh view model.
    /// </summary>
    public static class ViewModelFactory
    {
        /// <summary>
        /// The model must not be null, because model.Type is read before any check.
        /// </summary>
        public static VisualElementViewModel CreateViewModel(VisualElementModel model)
        {
            VisualElementViewModel viewModel;
            // The string switch uses exact, case-sensitive matching. A null Type matches no case
            // and falls through to the default throw.
            switch (model.Type)
            {
                // Button, label, slider and image box models each map to their own dedicated view
                // model.
                case "Jalmenex.LibraryGraphDisplay.Models.ButtonModel":
                    viewModel = new ButtonViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.LabelModel":
                    viewModel = new LabelViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.SliderModel":
                    viewModel = new SliderViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ImageBoxModel":
                    viewModel = new ImageBoxViewModel(model);
                    break;
                // IntOutModel and IntEnterModel both produce an IntOutViewModel.
                case "Jalmenex.LibraryGraphDisplay.Models.IntOutModel":
                    viewModel = new IntOutViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.IntEnterModel":
                    viewModel = new IntOutViewModel(model);
                    break;
                // FloatOutModel and FloatEnterModel both produce a FloatOutViewModel.
                case "Jalmenex.LibraryGraphDisplay.Models.FloatOutModel":
                    viewModel = new FloatOutViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.FloatEnterModel":
                    viewModel = new FloatOutViewModel(model);
                    break;
                // Toggle and variable-text models each map to their own view model.
                case "Jalmenex.LibraryGraphDisplay.Models.ToggleModel":
                    viewModel = new ToggleViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.VarTextModel":
                    viewModel = new VarTextViewModel(model);
                    break;
                // From here through MultiStateModel, every case maps to MultiStateViewModel.
                // Adding another such type needs only one more case in this run.
                case "Jalmenex.LibraryGraphDisplay.Models.FanAModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.FanBModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.FireModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ThermometerModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.PressureSensorAModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.TemperatureModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.CirculatingPumpModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.FreonCoolerModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // Heating and heat-recovery equipment types share the MultiStateViewModel mapping.
                case "Jalmenex.LibraryGraphDisplay.Models.BoilerTorchModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ElectricHeaterModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.GlycolicRecuperatorModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.HeatExchangerModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.PlateRecuperatorModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.RecuperatorModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.TorchModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.WaterHeaterModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // Fan, drive, filter, humidifier, manometer, shutter and suppressor types share
                // the MultiStateViewModel mapping.
                case "Jalmenex.LibraryGraphDisplay.Models.CentrifugalFanModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.DriveModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.FilterModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.HumidifierModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ManometerModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.MeshFilterModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.PlateSuppressorModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ShutterModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.SuppressorModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // The four pipe shapes also map to MultiStateViewModel.
                case "Jalmenex.LibraryGraphDisplay.Models.AngularPipeModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.CrossPipeModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.SimplePipeModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.TPipeModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // Freeze-watch and sensor types map to MultiStateViewModel as well.
                case "Jalmenex.LibraryGraphDisplay.Models.FreezeWatchModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.HumiditySensorModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.TempSensorAModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // Tank and valve variants, including the two-way versions, map to
                // MultiStateViewModel too.
                case "Jalmenex.LibraryGraphDisplay.Models.TankAModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.TankBModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ValveModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ValveTrModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ValveTwoWayModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.ValveTwoWayTrModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // The generic MultiStateModel ends the MultiStateViewModel run.
                case "Jalmenex.LibraryGraphDisplay.Models.MultiStateModel":
                    viewModel = new MultiStateViewModel(model);
                    break;
                // IntGraphModel and HistoryIntGraphModel both produce an IntGraphViewModel.
                case "Jalmenex.LibraryGraphDisplay.Models.IntGraphModel":
                    viewModel = new IntGraphViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.HistoryIntGraphModel":
                    viewModel = new IntGraphViewModel(model);
                    break;
                // The bar, circle and rectangle shape models each get their own view model.
                case "Jalmenex.LibraryGraphDisplay.Models.BarModel":
                    viewModel = new BarViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.CircleModel":
                    viewModel = new CircleViewModel(model);
                    break;
                case "Jalmenex.LibraryGraphDisplay.Models.RectangleModel":
                    viewModel = new RectangleViewModel(model);
                    break;
                // Reached for any Type not listed above, null included. The message does not
                // include the Type that failed.
                default:
                    throw new ArgumentException("unknown control");
            }
            // Every path that reaches this line has assigned viewModel, because the default case
            // throws.
            return viewModel;
        }
    }
}
