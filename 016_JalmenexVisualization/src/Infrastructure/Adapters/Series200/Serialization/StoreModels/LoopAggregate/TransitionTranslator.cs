/*
 * Converts transition conditions between runtime objects and their store models with type
 * switches. A ButtonEvent or an IVariableDescriptor goes out as a store model. A store model comes
 * back either as a rebuilt ButtonEvent or as the variable's VariableUId alone, not as a
 * descriptor. Any other type throws NotSupportedException.
 */
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.LoopAggregate
{
	public sealed class TransitionTranslator
	{
		public static BaseTransitionConditionStoreModel To(object value)
		{
			return value switch
			{
				ButtonEvent buttonEvent => ButtonEventConditionStoreModel.From(buttonEvent),
				IVariableDescriptor variable => VariableConditionStoreModel.From(variable),
				_ => throw new NotSupportedException()
			};
		}

		public static object From(BaseTransitionConditionStoreModel storeModel)
		{
			return storeModel switch
			{
				ButtonEventConditionStoreModel buttonStoreModel => buttonStoreModel.CreateButtonEvent(),

				VariableConditionStoreModel variableStoreModel => variableStoreModel.VariableUId,

				_ => throw new NotSupportedException()
			};
		}
	}
}
