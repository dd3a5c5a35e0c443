/*
 * Composite generator that forwards program listing, building and input/output variable creation
 * to the generator logic object held by its base class, and packs variable addresses unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Generators
{
public class GeneratorMacro : CompositeGenerator
{
public GeneratorMacro(BaseGeneratorParametersFactory parametersFactory, IGeneratorFacade generatorFacade,
BaseMemoryManager memoryManager, IDetermineStorageByReferences determineStorageByVariableReference)
: base(parametersFactory, generatorFacade, memoryManager, determineStorageByVariableReference)
{
}

public override IEnumerable<ProgramCode> GetPrograms()
{
return _generatorLogic.GetPrograms();
}

/// <summary>
/// Returns whatever the logic's Build returns; the starting address and the packer are passed
/// through untouched.
/// </summary>
public override int Build(MemoryStream memoryStream, int startingAddress,
IVariableAddressPacker variableDescriptorPacker)
{
return _generatorLogic.Build(memoryStream, startingAddress, variableDescriptorPacker);
}

/// <summary>
/// DefaultAddressPacker returns addresses as given, so no storage-area bits are added to them.
/// </summary>
protected override IVariableAddressPacker CreateVariableDescriptorPacker()
{
return new DefaultAddressPacker();
}

protected internal override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
{
return _generatorLogic.CreateVariablesByInputDescriptions();
}

protected internal override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
{
return _generatorLogic.CreateVariablesByOutputDescriptions();
}
}
}
