/*
 * Converts variable descriptors to PersistanceVariable and back, restoring them through the editor
 * host.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
	class VariableDescriptorConverter : IPersistecneTypeConverter
	{
		private readonly IVisualizationEditorHost _host;

		public VariableDescriptorConverter(IVisualizationEditorHost host)
		{
			_host = host
				?? throw new ArgumentNullException(nameof(host));
		}

		public bool CanConvert(object modelObject)
		{
			// Accepts any IVariableDescriptor implementation, whatever its concrete type.
			return modelObject is IVariableDescriptor;
		}

		public bool CanConvertBack(object persistanceObject)
		{
			return persistanceObject is PersistanceVariable;
		}

		public object ConvertToModelType(object persistanceObject)
		{
			var persistanceVariable = persistanceObject as PersistanceVariable
				?? throw new ArgumentException(nameof(persistanceObject));

			// Returns the host's current descriptor for the saved id, so the saved name and type
			// strings do not affect the result.
			return _host.GetVariableDescriptor(persistanceVariable.Id);
		}

		public object ConvertToPersistanceType(object modelObject)
		{
			var variable = modelObject as IVariableDescriptor
				?? throw new ArgumentException(nameof(modelObject));

			// Records the descriptor's runtime type name alongside its value type text.
			return new PersistanceVariable(variable.UniqueId, variable.NameVariable, variable.TypeVariable.ToString(), variable.GetType().ToString());
		}
	}
}
