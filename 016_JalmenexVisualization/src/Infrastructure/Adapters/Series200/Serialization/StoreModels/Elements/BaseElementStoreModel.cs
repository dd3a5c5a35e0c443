/*
 * Common shape of every stored screen element: the shared element part plus an array of
 * polymorphic property models. CreateElementSnapshot and From convert the whole element and route
 * each property through ScreenDocumentTranslator. Subclasses supply only the element-type string
 * placed in the snapshot and the discriminator that ElementConverter reads to pick the subclass.
 */
using Jalmenex.Visualization.Elements;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public abstract class BaseElementStoreModel : IDiscriminator
{
	public ElementStoreModel ElementModel { get; init; } = default!;

	public BaseElementPropertyStoreModel[] Properties { get; init; } = default!;

	protected abstract string ElementType { get; }

	public abstract int Discriminator { get; }

	public ControlElementSnapshot CreateElementSnapshot()
	{
		return new ControlElementSnapshot(ElementType,
										  ElementModel.CreateElementSnapshot(),
										  Properties.Select(ScreenDocumentTranslator.From).ToList());
	}

	internal static T From<T>(ControlElementSnapshot snapshot) where T : BaseElementStoreModel, new()
	{
		return new T
		{
			ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),

			Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
		};
	}
}
