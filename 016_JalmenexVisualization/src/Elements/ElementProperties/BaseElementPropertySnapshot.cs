/*
 * Base for derived snapshot types; stores the ElementPropertySnapshot passed to its constructor
 * and exposes it read-only.
 */
namespace Jalmenex.Visualization.Elements.ElementProperties
{
  public abstract class BaseElementPropertySnapshot
  {
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    protected BaseElementPropertySnapshot(ElementPropertySnapshot elementPropertySnapshot)
    {
      ElementPropertySnapshot = elementPropertySnapshot;
    }
  }
}
