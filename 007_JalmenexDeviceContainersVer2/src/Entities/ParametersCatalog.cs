/*
 * Holds a tree of parameter catalogs, each with its own parameters, nested catalogs and AUTOPARAM
 * settings, and walks the tree depth first to flatten its parameters or catalogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2.Entities
{
  [Serializable]
  public class ParametersCatalog
  {
    readonly int _uniqueId;
    string _displayName;
    readonly List<Parameter> _parameters;
    readonly List<ParametersCatalog> _nestedCatalogs;
    public AutoParamSettings AutoParamSettings { get; }

    public string DisplayName
    {
      get
      {
        return _displayName;
      }

      set
      {
        _displayName = value;
      }
    }

    public int UniqueId => _uniqueId;

    public ParametersCatalog(int uniqueId, IEnumerable<Parameter> parameters, IEnumerable<ParametersCatalog> nestedCatalogs, AutoParamSettings autoParamSettings = null)
    {
      _uniqueId = uniqueId;
      // Missing settings become start register 0 and exponent offset 0.
      AutoParamSettings = autoParamSettings ?? new AutoParamSettings(0, 0);
      // Both sequences are copied once into lists, so later changes to the source collections are
      // not seen.
      _nestedCatalogs = nestedCatalogs.ToList();
      _parameters = parameters.ToList();
    }

    public IEnumerable<Parameter> GetParameters()
    {
      return _parameters;
    }

    /// <summary>
    /// Parameters of this catalog, then those of all nested catalogs in tree order.
    /// </summary>
    public IEnumerable<Parameter> GetAllParameters()
    {
      return _parameters.Concat(GetAllNestedCatalogs().SelectMany(catalog => catalog.GetParameters()));
    }

    public IEnumerable<ParametersCatalog> GetNestedCatalogs()
    {
      return _nestedCatalogs;
    }

    public IEnumerable<ParametersCatalog> GetAllNestedCatalogs()
    {
      // Pre-order walk: each catalog comes before its own descendants, e.g. children B (with child
      // C) and D yield B, C, D; the catalog itself is not included.
      foreach (var nestedCatalog in _nestedCatalogs)
      {
        // Вернуть сам каталог
        yield return nestedCatalog;

        // Вернуть все дочерние каталоги
        foreach (var catalog in nestedCatalog.GetAllNestedCatalogs())
        {
          yield return catalog;
        }
      }
    }

    public override string ToString()
    {
      return $"{GetType().Name}; Имя={_displayName}, Параметров={_parameters.Count}, Каталогов={_nestedCatalogs.Count}";
    }
  }
}
