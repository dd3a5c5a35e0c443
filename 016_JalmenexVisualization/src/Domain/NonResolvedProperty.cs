namespace Jalmenex.Visualization.Domain;

/// <summary>
/// Value of a property whose variable is known only by its id until the variable is found.
/// </summary>
[Serializable]
public sealed class NonResolvedProperty
{
}
