/*
 * Stores a chain of validators as linked nodes, each holding its validator type as an integer
 * produced through PropertyValidatorTranslator. Both directions recurse down the chain and stop at
 * the first null NextValidator.
 */
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels;

public class PropertyValidatorStoreModel
{
    public int Type { get; init; }

    public PropertyValidatorStoreModel? NextValidator { get; init; }

    /// <summary>
    /// Recursion depth equals the chain length, so a chain of three validators yields three nested
    /// store models.
    /// </summary>
    internal static PropertyValidatorStoreModel From(ValidatorSnapshot snapshot)
    {
        return new PropertyValidatorStoreModel
        {
            Type = (int)PropertyValidatorTranslator.To(snapshot.TypeName),
            NextValidator = snapshot.NextValidator is null
                ? null
                : From(snapshot.NextValidator)
        };
    }

    public ValidatorSnapshot CreateValidatorSnapshot()
    {
        // Rebuilds the discriminator enum from the stored integer, then maps it back to a type
        // name; Enum.ToObject does not reject integers outside the enum's defined values.
        var typeName = PropertyValidatorTranslator.From(
            (PropertyValidatorDiscriminator)System.Enum.ToObject(
                typeof(PropertyValidatorDiscriminator), Type));
        return new ValidatorSnapshot(typeName, NextValidator?.CreateValidatorSnapshot());
    }
}
