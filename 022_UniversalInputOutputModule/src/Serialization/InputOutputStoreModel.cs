using System.Collections.Generic;
using System.Linq;
using UniversalInputOutputModule.Models;

namespace UniversalInputOutputModule.Serialization
{
  /// <summary>
  /// Saved form of the module: its comment and parameter values by name.
  /// </summary>
  public sealed class InputOutputStoreModel
  {
    public string Comment { get; init; }

    public Dictionary<string, object> ParameterValues { get; init; }

    internal static InputOutputStoreModel From(InputOutputModelSnapshot snapshot) =>
      new()
      {
        Comment = snapshot.Comment,
        ParameterValues = snapshot.ParameterValues.ToDictionary(item => item.Key, item => item.Value),
      };
  }
}
