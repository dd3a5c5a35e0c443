/*
 * Serializable records for a saved transition. Source and target screens are stored by full name,
 * and the variable subtype also holds the persisted variable that triggers the transition.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Transitions;

[Serializable]
public class PersistenceTransition
{
    public string SourceScreenFullName { get; set; }
    public string TargetScreenFullName { get; set; }
}

[Serializable]
public class PersistenceTransitionByVariable: PersistenceTransition
{
    public PersistenceVariable Variable { get; set; }
}
