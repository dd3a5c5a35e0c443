/*
 * Creates Bingo writers over a given stream, bound to the device description's architecture, and
 * exposes that architecture; a null stream is rejected with ArgumentNullException.
 */
using System;
using System.IO;

namespace Jalmenex.ProgrammableRelay.Helper
{
public sealed class GeneratorFacade : IGeneratorFacade
{
public Architecture Architecture => _deviceDescription.Architecture;

public GeneratorFacade(DeviceDescription deviceDescription)
{
_deviceDescription = deviceDescription;
}

public Bingo CreateBingo(Stream stream)
{
if (stream == null)
throw new ArgumentNullException(nameof(stream));
return new Bingo(stream, _deviceDescription.Architecture);
}

private readonly DeviceDescription _deviceDescription;
}
}
