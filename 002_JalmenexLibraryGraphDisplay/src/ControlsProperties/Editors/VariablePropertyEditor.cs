/*
 * Lets a property grid pick a variable for a control property through a modal dialog. EditValue
 * reads the property element from the descriptor and the variable selector from the grid instance,
 * then calls SelectVariable. SelectVariable restricts the choice to the property type's variable
 * flags, then runs the result through the property's validator.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
    public class VariablePropertyEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider provider, object? value)
        {
            // If the instance is not a control or no provider is given, the base editor handles
            // the value.
            if (context?.Instance is not Jalmenex.GraphicInterfaces.IControl control 
                || context == null || provider == null)
            {
                return base.EditValue(context!, provider!, value);
            }

            // Only this descriptor type carries the property element, so any other descriptor type
            // throws with its type name as message.
            if (context.PropertyDescriptor is not ElementPropertyDescriptor pe)
            {
                throw new ArgumentException(context.PropertyDescriptor?.GetType().FullName);
            }

            var property = pe.PropertyElement;

            var currentVariable = value as Jalmenex.GraphicInterfaces.IVariable;
            var variableSelector = ((UserScreenPropertyGridViewModelDecorator)context.Instance).GetDependency<Jalmenex.GraphicInterfaces.IVariableSelector>();

            return SelectVariable(currentVariable, property, control, variableSelector);
        }

        public static Jalmenex.GraphicInterfaces.IVariable? SelectVariable(
            Jalmenex.GraphicInterfaces.IVariable? currentVariable, BasePropertyElement property,
            Jalmenex.GraphicInterfaces.IControl control, Jalmenex.GraphicInterfaces.IVariableSelector variableSelector)
        {
            object result = variableSelector.SelectVariable(property.TypeProperty.GetUniqueFlags<Jalmenex.GraphicInterfaces.VariableType>(), currentVariable);
            
            // The validator can replace the result through ref; without a validator the selector's
            // choice is returned unchanged.
            property.Validator?.Validate(ref result, control);

            return (Jalmenex.GraphicInterfaces.IVariable?)result;
        }
    }
}
