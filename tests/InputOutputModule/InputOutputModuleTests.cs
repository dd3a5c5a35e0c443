/*
 * Exercises the input/output modules' property sheets and models through TypeDescriptor, the way a
 * property grid would, using small hand-made doubles for the diagram element, host and converter
 * context. Set writes through the sheet's property descriptors so their converters and side
 * effects run; Serialize reads the sheet's saved text. The tests cover a save and load round trip
 * for each module kind, properties that appear or hide as the sensor or mode changes, converters
 * that hold a rejected value's exception instead of throwing, copying between sheets, each
 * module's panel, and described modules whose parameters come from type descriptions.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.Json;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Enums;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Tests.InputOutputModule
{
    public class InputOutputModuleTests
    {
        // The block on the diagram: keeps the port type its property sheet gives it.
        private sealed class Element : IDynamicElement
        {
            /// <summary>
            /// Records the last type given by SetPortType; the port id is ignored.
            /// </summary>
            public VariableType PortType = VariableType.None;
            public string Title { get; set; }
            public int Index => 0;
            public IDynamicElementProperties Properties => null;
            public NPortCollection Ports => null;
            public void SetPortType(VariableType newType, int portId = -1) => PortType = newType;
            public void OnPropertyTypeValueChanged(object sender, string propertyName, object oldValue) { }
        }

        /// <summary>
        /// A plain settable description, and the type that Host deserializes saved data into.
        /// </summary>
        public sealed class Parameter : IContainerInputOutputParameterDescription
        {
            public string MaxValue { get; set; }
            public string MinValue { get; set; }
            public int UniqueId { get; set; }
            public string DefaultValue { get; set; }
            public string ContainerName { get; set; }
            public string PropertyName { get; set; }
            public string Name { get; set; }
        }

        // The host: describes the device, gives a pin's parameter descriptions and reads them back.
        private sealed class Host : IInputOutputParameterHost, IModelDeserializable<IContainerInputOutputParameterDescription>
        {
            public NCommand[] GetContextCommands(TreeNodeEx ownerNode) => new NCommand[0];
            public uint GetFreeSlotNumber() => 0;
            public NTreeNode GetSelectedTreeNode() => null;
            public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image) => DialogResult.OK;
            public DialogResult ShowErrorMessageWithDetails(Exception exception, string title = null) => DialogResult.OK;
            /// <summary>
            /// A description with CanFilterInput set, so modules that check it can offer a filter.
            /// </summary>
            public DeviceDescription GetDeviceDescription() => new DeviceDescription { CanFilterInput = true };
            /// <summary>
            /// Every pin gets the same single parameter, with unique id 7, named Mode, in container
            /// DI.
            /// </summary>
            public IEnumerable<IContainerInputOutputParameterDescription> GetInOutContainerParameterDescriptions(InputOutputDescription description) =>
                new[] { new Parameter { UniqueId = 7, Name = "Mode", PropertyName = "MODE", ContainerName = "DI" } };
            /// <summary>
            /// Uses System.Text.Json, so the saved text must match Parameter's public property
            /// names.
            /// </summary>
            public IContainerInputOutputParameterDescription Deserialize(string data) => JsonSerializer.Deserialize<Parameter>(data);
        }

        /// <summary>
        /// Carries only the sheet instance and its descriptor for converters; it offers no services
        /// and always allows a change.
        /// </summary>
        private sealed class Context : ITypeDescriptorContext
        {
            public Context(object instance, PropertyDescriptor descriptor) { Instance = instance; PropertyDescriptor = descriptor; }
            public IContainer Container => null;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) => null;
        }

        /// <summary>
        /// Writes through TypeDescriptor rather than the property, so the sheet's own descriptors
        /// run; an unknown name gives a null descriptor and a NullReferenceException.
        /// </summary>
        private static void Set(object properties, string name, object value) => TypeDescriptor.GetProperties(properties)[name].SetValue(properties, value);

        private static string Serialize(IDynamicElementProperties properties) => ((IModelSerializable)properties).Serialize();

        [Fact]
        public void EachModuleKindSavesItsBlockAndLoadsItBack()
        {
            // Each case pairs a module with an edit to its sheet; the dynamic case's Single()
            // needs exactly one parameter model, and Host gives one description per pin.
            var cases = new (IInputOutputModule Module, Action<IDynamicElementProperties> Edit)[]
            {
                (new AnaloqueInputModule(), p => { Set(p, "WorkMode", TypeInputEnum.Discret); Set(p, "Level0", 3f); }),
                (new AnaloqueOutputModule(), p => { }),
                (new DiscreteInputModule(), p => Set(p, "Filter", 20)),
                (new DiscreteOutputModule(), p => { }),
                (new PwmAnaloqueOutputModule(), p => { Set(p, "TypeDiscrete", ModeDiscreteOutput.PWM); Set(p, "PeriodPwm", 500); }),
                (new DynamicInputOutputModule(), p => ((DynamicInputOutputModel)p.Model).ParameterModels.Single().ParameterValue = 2),
            };
            foreach (var (module, edit) in cases)
            {
                var element = new Element();
                // Each module is initialised with the Host before it builds a model, since the
                // dynamic module takes its parameters from it.
                module.Initialize(new Host());
                var properties = module.CreateElementProperties(element, ((IInOutModelFactory)module).CreateModel(new InputOutputDescription { ParameterId = 3, VariableIndex = 1 }));
                var created = Serialize(properties);
                edit(properties);
                properties.Comment = "pin 3";

                var saved = Serialize(properties);
                // The saved text goes back through the module's deserializer, and a new sheet is
                // built on the same element.
                var loaded = module.CreateElementProperties(element, ((IModelDeserializable<IModelInfo>)module).Deserialize(saved));

                Assert.NotEqual(created, saved);
                Assert.Contains("pin 3", saved);
                // The reloaded sheet must produce exactly the same text as the saved one.
                Assert.Equal(saved, Serialize(loaded));
            }
        }

        [Fact]
        public void AnalogInputSheetRetypesThePortAndAResistanceSensorPinsTheScale()
        {
            var element = new Element();
            var module = new AnaloqueInputModule();
            // The module is not initialised here, so the model is built without a host.
            var model = (AnalogInputModel)module.CreateModel(new InputOutputDescription { ParameterId = 0 });
            var properties = module.CreateElementProperties(element, model);
            Set(properties, "TypeSensor", TypeSensorEnum.Current);
            Set(properties, "HighLimit", 20f);
            Assert.Contains("HighLimit", TypeDescriptor.GetProperties(properties).Cast<PropertyDescriptor>().Select(pd => pd.Name));

            // Switching to a resistance sensor hides HighLimit and sets the model's limits to 0
            // and 1.
            Set(properties, "TypeSensor", TypeSensorEnum.Resistance);
            Assert.DoesNotContain("HighLimit", TypeDescriptor.GetProperties(properties).Cast<PropertyDescriptor>().Select(pd => pd.Name));
            Assert.Equal((0f, 1f), (model.LowLimit, model.HighLimit));
            // A low limit of 2 is above the pinned high limit of 1, so the presenter throws.
            Assert.Throws<OverflowException>(() => new AnalogInputPresenter(model).ApplyLowLimit("2"));

            // The discrete mode types the port Boolean and narrows the filter to 0..0.255.
            Set(properties, "WorkMode", TypeInputEnum.Discret);
            // The element's port type is changed by the sheet, not by the test.
            Assert.Equal(VariableType.Boolean, element.PortType);
            var filter = TypeDescriptor.GetProperties(properties)["Filter"];
            // The converter returns 0.01 instead of 0.5, and keeps the OverflowException for
            // Release instead of throwing it.
            Assert.Equal(0.01f, filter.Converter.ConvertFrom(new Context(properties, filter), CultureInfo.InvariantCulture, "0.5"));
            Assert.IsType<OverflowException>(((IExceptionInterceptor)filter.Converter).Release());
        }

        [Fact]
        public void SheetRejectsAValueOutOfRangeAndKeepsTheOldOne()
        {
            var module = new AnaloqueInputModule();
            var properties = module.CreateElementProperties(new Element(), module.CreateModel(new InputOutputDescription { ParameterId = 0 }));
            var dotValue = TypeDescriptor.GetProperties(properties)["DotValue"];
            var context = new Context(properties, dotValue);

            // An out-of-range 7 gives back 0, and the OverflowException is held for Release.
            Assert.Equal(0, dotValue.Converter.ConvertFrom(context, CultureInfo.InvariantCulture, "7"));
            Assert.IsType<OverflowException>(((IExceptionInterceptor)dotValue.Converter).Release());
            // Text that is not a number also gives back 0, this time with a FormatException.
            Assert.Equal(0, dotValue.Converter.ConvertFrom(context, CultureInfo.InvariantCulture, "two"));
            Assert.IsType<FormatException>(((IExceptionInterceptor)dotValue.Converter).Release());
            // A value in range converts normally.
            Assert.Equal(2, dotValue.Converter.ConvertFrom(context, CultureInfo.InvariantCulture, "2"));
        }

        [Fact]
        public void SheetCopiesItsValuesOntoAnotherSheet()
        {
            // Onto its own clone: the clone has a model to take them.
            var module = new DiscreteInputModule();
            module.Initialize(new Host());
            var properties = module.CreateElementProperties(new Element(), module.CreateModel(new InputOutputDescription { ParameterId = 3 }));
            Set(properties, "Filter", 20);
            properties.Comment = "pin 3";
            // The clone comes from the sheet itself, so it has a model for CopyTo to write into.
            var clone = (IDynamicElementProperties)((ICloneable)properties).Clone();
            ((ICopyable)properties).CopyTo(clone);
            Assert.Equal(("pin 3", 20), (clone.Comment, (int)TypeDescriptor.GetProperties(clone)["Filter"].GetValue(clone)));

            // Onto a sheet of another work mode: the mode comes with the filter that goes with it.
            var analogModule = new AnaloqueInputModule();
            var discrete = analogModule.CreateElementProperties(new Element(), analogModule.CreateModel(new InputOutputDescription { ParameterId = 0 }));
            Set(discrete, "WorkMode", TypeInputEnum.Discret);
            Set(discrete, "Filter", 0.2f);
            var target = (AnalogInputModel)analogModule.CreateModel(new InputOutputDescription { ParameterId = 1 });
            ((ICopyable)discrete).CopyTo(analogModule.CreateElementProperties(new Element(), target));
            // Both the mode and the discrete-range filter of 0.2 arrive on the target model.
            Assert.Equal((TypeInputEnum.Discret, 0.2f), (target.WorkMode, target.Filter));
        }

        [Fact]
        public void EachModuleGivesThePanelThatEditsItsBlock()
        {
            var description = new InputOutputDescription { ParameterId = 0 };
            // Only these four modules are checked for a panel here; PWM and dynamic are handled
            // below.
            foreach (var module in new IInputOutputModule[] { new AnaloqueInputModule(), new AnaloqueOutputModule(), new DiscreteInputModule(), new DiscreteOutputModule() })
            {
                module.Initialize(new Host());
                var model = ((IInOutModelFactory)module).CreateModel(description);
                // using var disposes each container at the end of its loop pass.
                using var container = module.CreateNodeContainer(model);
                // Each panel holds the very model it was built for.
                Assert.Same(model, container.GetModelInfo());
            }
            // The dynamic module has no panel and returns null, even for a null model.
            Assert.Null(new DynamicInputOutputModule().CreateNodeContainer(null));

            // Choosing PWM in the panel's mode box switches the output and enables the PWM group.
            var pwm = new PwmAnaloqueOutputModule();
            var pwmModel = (PwmAnalogOutputModel)pwm.CreateModel(description);
            using var view = pwm.CreateNodeContainer(pwmModel);
            // Find searches nested controls; the first match is taken.
            var combo = (ComboBox)view.Content.Controls.Find("workModeCombobox", true)[0];
            combo.SelectedIndex = 1;
            Assert.Equal(ModeDiscreteOutput.PWM, pwmModel.DiscreteMode);
            Assert.True(view.Content.Controls.Find("pwmGroupBox", true)[0].Enabled);
        }

        [Fact]
        public void DescribedModuleSheetShowsAParameterOnlyWhileItsConditionHolds()
        {
            // Mode is an enum with Off at index 0 and On at index 1; level is a single-precision
            // value.
            var types = new[]
            {
                new ParameterTypeDescription { Name = "mode", Type = "enum", TypeValues = new List<ItemEnum> { new() { Index = 0, Value = "Off" }, new() { Index = 1, Value = "On" } } },
                new ParameterTypeDescription { Name = "level", Type = "single" },
            };
            // Level is usable only while the parameter named Mode equals On.
            var level = new ParameterDescription("Level", "level", 1) { UsageDependsOn = new ParameterDescriptionDependency { ParameterByName = "Mode", UsableWhenValueIs = "On", ShouldBeEqual = true } };
            // Mode starts at 0 (Off), and Level starts at 1.5.
            var model = new UniversalInputOutputModule.Models.InputOutputModel(new[] { new UniversalInputOutputModule.Models.ParameterModel(new ParameterDescription("Mode", "mode", 0), 0), new UniversalInputOutputModule.Models.ParameterModel(level, 1.5f) }, types);
            var properties = new DynamicInputOutputModule().CreateElementProperties(new Element(), model);

            var sheet = TypeDescriptor.GetProperties(properties);
            // Described parameters come in model order, followed by Comment.
            Assert.Equal(new[] { "Mode", "Level", "Comment" }, sheet.Cast<PropertyDescriptor>().Select(pd => pd.Name));
            // Level is listed but not browsable while Mode is Off.
            Assert.False(sheet["Level"].IsBrowsable);
            // Mode's own converter turns the text On into its value before it is set.
            sheet["Mode"].SetValue(properties, sheet["Mode"].Converter.ConvertFrom("On"));
            // The properties are read again, because the browsable state is worked out each time
            // they are asked for.
            Assert.True(TypeDescriptor.GetProperties(properties)["Level"].IsBrowsable);
            properties.Comment = "pin 4";
            // Mode is saved as its index, 1; Level keeps 1.5 even though it was hidden when the
            // sheet was built.
            Assert.Equal("{\"Comment\":\"pin 4\",\"ParameterValues\":{\"Mode\":1,\"Level\":1.5}}", Serialize(properties));
        }

        [Fact]
        public void DescribedModuleSheetTakesTheGridsTextThroughTheRowsConverterAndRange()
        {
            var types = new[]
            {
                new ParameterTypeDescription { Name = "mode", Type = "enum", TypeValues = new List<ItemEnum> { new() { Index = 0, Value = "Off" }, new() { Index = 1, Value = "On" } } },
                new ParameterTypeDescription { Name = "time", Type = "uint16" },
            };
            var model = new UniversalInputOutputModule.Models.InputOutputModel(new[] { new UniversalInputOutputModule.Models.ParameterModel(new ParameterDescription("Mode", "mode", 0), 0), new UniversalInputOutputModule.Models.ParameterModel(new ParameterDescription("Time", "time", 1), (ushort)10) }, types);
            var properties = new DynamicInputOutputModule().CreateElementProperties(new Element(), model);
            var sheet = TypeDescriptor.GetProperties(properties);

            // Mono's grid hands on the text that was typed or picked.
            sheet["Mode"].SetValue(properties, "On");
            sheet["Time"].SetValue(properties, "20");
            // 70000 is above 65535, the largest uint16, so the write throws.
            Assert.ThrowsAny<Exception>(() => sheet["Time"].SetValue(properties, "70000"));

            // The rejected write left Time at 20, and Comment is null because it was never set.
            Assert.Equal("{\"Comment\":null,\"ParameterValues\":{\"Mode\":1,\"Time\":20}}", Serialize(properties));
        }
    }
}
