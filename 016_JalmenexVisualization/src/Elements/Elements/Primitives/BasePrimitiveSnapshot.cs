/*
 * Empty abstract base from which the text and custom-path primitive snapshots derive.
 */
namespace Jalmenex.Visualization.Elements.Elements.Primitives
{
  public abstract class BasePrimitiveSnapshot
  {
    protected BasePrimitiveSnapshot()
    {}
  }
}
