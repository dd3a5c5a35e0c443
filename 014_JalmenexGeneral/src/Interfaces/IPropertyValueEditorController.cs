/*
 * Reports variable or constant binding and their texts, and handles variable selection and the end
 * of editing.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IPropertyValueEditorController
    {
        bool IsBindingToVariable { get; }
        bool IsBindingToConstant { get; }
        string ConstantValueText { get; }
        string VariableValueText { get; }
        void OnSelectVariableDescriptor();
        void EndEdit();
    }
}
