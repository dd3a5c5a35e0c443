/*
 * Holds an immutable record of a control element: its type name, its base element snapshot and an
 * array of property snapshots used to rebuild it.
 */
namespace Jalmenex.Visualization;

using System;
using System.Linq;
using Elements.ElementProperties;

public sealed class ControlElementSnapshot
{
  public ElementSnapshot ElementSnapshot { get; }

  public string TypeName { get; }

  public BaseElementPropertySnapshot[] Properties { get; }

  public ControlElementSnapshot(
    string typeName,
    ElementSnapshot elementSnapshot,
    System.Collections.Generic.IEnumerable<BaseElementPropertySnapshot> properties)
  {
    // A null, empty or whitespace type name is rejected, and the properties are copied into an
    // array at construction.
    if (string.IsNullOrWhiteSpace(typeName))
      throw new ArgumentNullException(nameof(typeName));
    ElementSnapshot = elementSnapshot;
    TypeName = typeName;
    Properties = properties.ToArray();
  }
}
