/*
 * Singleton check that the input descriptions, and separately the output descriptions, do not
 * reuse a variable index within their own list; IsSatisfied throws InvalidOperationException
 * naming the index, title and device instead of returning a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ProgrammableRelay.Helper
{
public sealed class InOutDescriptionVariableIndexSpecification
{
public static InOutDescriptionVariableIndexSpecification Instance { get; } = new InOutDescriptionVariableIndexSpecification();

private InOutDescriptionVariableIndexSpecification()
{
}

public void IsSatisfied(DeviceDescription deviceDescription)
{
// Outputs are checked only when the inputs have no duplicate, and an input and an output sharing
// an index are never compared.
var descriptionWithEqualsVariableIdex = FindBySameVariableIndex(deviceDescription.InputDescriptions) ??
FindBySameVariableIndex(deviceDescription.OutputDescriptions);
if (descriptionWithEqualsVariableIdex != null)
throw new InvalidOperationException(string.Format(Properties.Resources.InOutVariableIndexAlreadyExists,
descriptionWithEqualsVariableIdex.VariableIndex, descriptionWithEqualsVariableIdex.Title,
deviceDescription.Name));
}

private InOutDescription FindBySameVariableIndex(IEnumerable<InOutDescription> descriptions)
{
var repeatedDescriptionGroup = descriptions.GroupBy(item => item.VariableIndex).FirstOrDefault(item => item.Count() > 1);
// From the first group with a repeated index, the second member is reported, e.g. indices 1, 2, 2
// report the later description with index 2.
return repeatedDescriptionGroup == null ? null : repeatedDescriptionGroup.Select(item => item).ElementAt(1);
}
}
}
