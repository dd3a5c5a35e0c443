using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms.Design;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Views;

namespace Jalmenex.Visualization.Helper
{
    /// <summary>
    /// Property grid editor of a number property: a constant or a variable (SettingPropertyControl).
    /// </summary>
    internal sealed class PropertyValueEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider.GetService(typeof(IWindowsFormsEditorService)) is not IWindowsFormsEditorService editorService)
                return value;
            var controlElement = context.Instance as ControlElement ?? throw new ArgumentNullException("controlElement");
            var propertyElement = ((ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement;
            var presenter = new PropertyValueEditorPresenter(value, propertyElement.TypeProperty, propertyElement.DefaultValue, controlElement.GetHost());
            editorService.DropDownControl(new SettingPropertyControl(presenter));
            // Mono's property grid hides its drop-down without the control's Leave, which ends the edit.
            presenter.EndEdit();
            var newValue = presenter.PropertyValue;
            controlElement.VerifyValue(ref newValue, propertyElement.PropertyValidator);
            return newValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// Property grid editor of a yes/no property: a constant or a variable (SettingPropertyBooleanControl); a number row's
    /// is PropertyValueEditor's.
    /// </summary>
    internal sealed class PropertyVariableEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider.GetService(typeof(IWindowsFormsEditorService)) is not IWindowsFormsEditorService editorService)
                return value;
            var controlElement = context.Instance as ControlElement ?? throw new ArgumentNullException("controlElement");
            var propertyElement = ((ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement;
            // A number row (the dynamic text's and combo box's Variable, a string's index) takes a number or a variable.
            if (propertyElement.TypeProperty != VariableType.Boolean)
                return new PropertyValueEditor().EditValue(context, provider, value);
            var presenter = new BindingEditPresenter(propertyElement, controlElement.GetHost());
            var control = new SettingPropertyBooleanControl(presenter, editorService,
                variableDescriptor => VariableTypeCast.Check(variableDescriptor.TypeVariable, propertyElement.TypeProperty));
            editorService.DropDownControl(control);
            // Mono's property grid hides its drop-down without the control's Leave, which writes a constant.
            control.SettingPropertyBoolControl_Leave(control, EventArgs.Empty);
            var newValue = presenter.Value;
            controlElement.VerifyValue(ref newValue, propertyElement.PropertyValidator);
            return newValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// Shows a property's value in the grid: a bound variable by its name, a constant as itself.
    /// </summary>
    internal class PropertyVariableConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            => destinationType == typeof(string) ? Convert.ToString(value, culture) : base.ConvertTo(context, culture, value, destinationType);
    }

    internal sealed class PropertyDateTimeConverter : PropertyVariableConverter
    {
    }

    /// <summary>
    /// Decimal places: a number, or "auto" (String62).
    /// </summary>
    internal sealed class PropertyDecimalPlacesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            => value is string text && !string.Equals(text, Properties.Resources.String62, StringComparison.CurrentCulture)
                ? int.Parse(text, culture)
                : value;

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            => new(new object[] { Properties.Resources.String62 }.Concat(Enumerable.Range(0, 8).Cast<object>()).ToArray());
    }
}

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// What SettingPropertyControl edits: a constant (as text) or a variable.
    /// </summary>
    internal interface IPropertyValueEditorController
    {
        bool IsBindingToVariable { get; set; }
        bool IsBindingToConstant { get; set; }
        string ConstantValueText { get; set; }
        string VariableValueText { get; }
        void OnSelectVariableDescriptor();
        void EndEdit();
    }

    /// <summary>
    /// Edits a value that is a constant or bound to a variable; PropertyValue is what is edited.
    /// </summary>
    internal abstract class BindingEditBasePresenter<T> : MVP.BaseViewModel
    {
        protected T _propertyValue;
        protected readonly ExternalInterfaces.IHostContract _host;

        internal ExternalInterfaces.IHostContract Host => _host;

        protected BindingEditBasePresenter(T propertyValue, ExternalInterfaces.IHostContract host)
        {
            _propertyValue = propertyValue;
            _host = host;
        }

        public virtual T PropertyValue
        {
            get => _propertyValue;
            set
            {
                _propertyValue = value;
                OnPropertyChanged(nameof(PropertyValue));
            }
        }

        private bool _isBindingToVariable;

        /// <summary>
        /// An empty name tells every property's change, the only change that Mono's bindings take through a BindingSource.
        /// </summary>
        public virtual bool IsBindingToVariable
        {
            get => _isBindingToVariable;
            set
            {
                _isBindingToVariable = value;
                OnPropertyChanged(string.Empty);
            }
        }

        public bool IsBindingToConstant
        {
            get => !IsBindingToVariable;
            set => IsBindingToVariable = !value;
        }
    }

    /// <summary>
    /// Edits an element property: Value starts as the property's value and is what the editor returns.
    /// </summary>
    internal sealed class BindingEditPresenter : BindingEditBasePresenter<object>
    {
        public BindingEditPresenter(BasePropertyElement propertyElement, ExternalInterfaces.IHostContract host) : base(propertyElement, host)
        {
            Value = propertyElement.Value;
            IsBindingToVariable = Value is IVariableDescriptor;
        }

        public object Value { get; private set; }

        public override object PropertyValue
        {
            get => _propertyValue;
            set
            {
                Value = value;
                OnPropertyChanged(nameof(PropertyValue));
            }
        }
    }
}
