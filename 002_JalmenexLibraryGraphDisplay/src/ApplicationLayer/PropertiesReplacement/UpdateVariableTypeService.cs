/*
 * Sets a model's "VariableType" property when its outdated control name appears in a fixed table.
 * The only entry gives the integer editor VariableType.INT, and that is one of the two names the
 * control name service merges into FloatIntegerEditorModel.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    internal sealed class UpdateVariableTypeService : IUpdateOutdatedPropertyService
    {
        private readonly Dictionary<string, VariableType> _replacedTypes;

        public UpdateVariableTypeService()
        {
            _replacedTypes = new Dictionary<string, VariableType>()
            {
                { "Jalmenex.LibraryGraphDisplay.Models.IntegerEditorModel", VariableType.INT },
            };
        }

        public void UpdatePropertyValue(IPropertyProvider model, string outdatedControlName = null)
        {
            // A null or unknown name does nothing, and a model lacking the property is skipped
            // through the null-conditional call.
            if (outdatedControlName is not null && _replacedTypes.TryGetValue(outdatedControlName, out var value))
            {
                model.TryGetProperty("VariableType")?.SetValue(value, true, true);
            }
        }
    }
}
