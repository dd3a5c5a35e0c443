/*
 * Converts screen document snapshots to store models and back. Primitives and element properties
 * are dispatched by their runtime type, while control elements are dispatched by their TypeName
 * string, so the element store model is chosen by name and not by snapshot class. Each unhandled
 * case throws NotSupportedException with the type in the message, so a missing arm surfaces as an
 * error instead of silently dropping data.
 */
using System;
using Jalmenex.Visualization.Elements.Elements.Primitives;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization;

public sealed class ScreenDocumentTranslator {
	#region Primitive
	/// <summary>
	/// Text and custom path primitives each build their own store model; any other primitive type
	/// throws with its full type name.
	/// </summary>
	internal static BasePrimitiveStoreModel To(BasePrimitiveSnapshot snapshot)
		=> snapshot switch
		{
			TextPrimitiveSnapshot textPrimitive => TextPrimitiveStoreModel.From(textPrimitive),
			CustomPathPrimitiveSnapshot pathPrimitive => CustomPathPrimitiveStoreModel.From(pathPrimitive),
			_ => throw new NotSupportedException(snapshot.GetType().FullName)
		};
	#endregion

	#region Elements
	/// <summary>
	/// Dispatch is on the TypeName string, and the type argument picks the store model class, so
	/// "ElementClock" goes to From&lt;ElementClockStoreModel&gt;. A name outside the seven listed
	/// throws with that name as the message.
	/// </summary>
	internal static BaseElementStoreModel To(ControlElementSnapshot snapshot)
		=> snapshot.TypeName switch
		{
			"ElementBooleanInput" => BaseElementStoreModel.From<ElementBooleanInputStoreModel>(snapshot),
			"ElementButton" => BaseElementStoreModel.From<ElementButtonStoreModel>(snapshot),
			"ElementClock" => BaseElementStoreModel.From<ElementClockStoreModel>(snapshot),
			"ElementComboBox" => BaseElementStoreModel.From<ElementComboBoxStoreModel>(snapshot),
			"ElementDynamicText" => BaseElementStoreModel.From<ElementDynamicTextStoreModel>(snapshot),
			"ElementIntFloatInput" => BaseElementStoreModel.From<ElementIntFloatInputStoreModel>(snapshot),
			"ElementLabel" => BaseElementStoreModel.From<ElementLabelStoreModel>(snapshot),
			var _ => throw new NotSupportedException(snapshot.TypeName)
		};
	#endregion

	#region Property
	/// <summary>
	/// Each property snapshot class maps to its own store model; in a type switch the first
	/// matching arm wins, so a derived snapshot class must sit above its base to reach its own arm.
	/// </summary>
	internal static BaseElementPropertyStoreModel To(BaseElementPropertySnapshot snapshot)
		=> snapshot switch
		{
			PropertyVariableSnapshot variableSnapshot => PropertyVariableStoreModel.From(variableSnapshot),
			PropertyConstantSnapshot constantSnapshot => PropertyConstantStoreModel.From(constantSnapshot),
			PropertyEnumSnapshot enumSnapshot => PropertyEnumStoreModel.From(enumSnapshot),
			PropertyValueSnapshot valueSnapshot => PropertyValueStoreModel.From(valueSnapshot),
			PropertyDateTimeSnapshot dateTimeSnapshot => PropertyDateTimeStoryModel.From(dateTimeSnapshot),
			PropertyDecimalPlacesSnapshot decimalPlacesSnapshot => PropertyDecimalPlacesStoreModel.From(decimalPlacesSnapshot),
			PropertyListStringSnapshot listStringSnapshot => PropertyListStringStoreModel.From(listStringSnapshot),
			_ => throw new NotSupportedException(snapshot.GetType().FullName)
		};
	#endregion

	#region BasePrimitiveStoreModel
	/// <summary>
	/// Reverse of the primitive mapping: each store model rebuilds its snapshot through
	/// CreatePrimitiveSnapshot, and any other store model type throws with its full type name.
	/// </summary>
	internal static BasePrimitiveSnapshot From(BasePrimitiveStoreModel storeModel)
		=> storeModel switch
		{
			TextPrimitiveStoreModel text => text.CreatePrimitiveSnapshot(),
			CustomPathPrimitiveStoreModel primitivePath => primitivePath.CreatePrimitiveSnapshot(),
			_ => throw new NotSupportedException(storeModel.GetType().FullName)

		};
	#endregion

	#region BaseElementPropertyStoreModel
	/// <summary>
	/// Reverse of the property mapping; a property kind added to the snapshot-to-store direction
	/// needs a matching arm here, or converting it back throws NotSupportedException.
	/// </summary>
	internal static BaseElementPropertySnapshot From(BaseElementPropertyStoreModel storeModel)
		=> storeModel switch
		{
			PropertyVariableStoreModel variableStoreModel => variableStoreModel.CreatePropertySnapshot(),
			PropertyConstantStoreModel constantStoreModel => constantStoreModel.CreatePropertySnapshot(),
			PropertyEnumStoreModel enumStoreModel => enumStoreModel.CreatePropertySnapshot(),
			PropertyValueStoreModel valueStoreModel => valueStoreModel.CreatePropertySnapshot(),
			PropertyDateTimeStoryModel dateTimeStoryModel => dateTimeStoryModel.CreatePropertySnapshot(),
			PropertyDecimalPlacesStoreModel decimalPlacesStoreModel => decimalPlacesStoreModel.CreatePropertySnapshot(),
			PropertyListStringStoreModel listStringStoreModel => listStringStoreModel.CreatePropertySnapshot(),
			_ => throw new NotSupportedException(storeModel.GetType().FullName)
		};
	#endregion
}
