/*
 * Declares an empty snapshot type for boolean input elements.
 */
namespace Jalmenex.Visualization;

public sealed class ElementBooleanInputSnapshot : BaseElementSnapshot
{

}
