/*
 * Runs a build through the visualization module, wires each returned variable link into the
 * builder facade, and hands back the device resources. The build command is sent first. Links are
 * resolved against the host's variable source before the resource sequence is returned.
 */
using CommandProcessor;
using Jalmenex.Visualization.Domain.ContainersVer2;
using Jalmenex.Visualization.Entities.ContainersVer2;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using VisualizationContext.Messages.Commands;

namespace Jalmenex.Visualization.Infrastructure.ContainersVer2;

internal sealed class BuildTreeOutputAdapter : Jalmenex.Visualization.Entities.ContainersVer2.IBuildTreeOutputAdapter
{
    private readonly ICommandProcessor _visualizationModule;
    private readonly IHostContract _host;

    public BuildTreeOutputAdapter(ICommandProcessor visualizationModule, IHostContract host)
    {
        _visualizationModule = visualizationModule;
        _host = host;
    }

    public IEnumerable<ResourceRecord> BuildTree(IVisualizationBuilderFacade builderFacade)
    {
        var buildResult = _visualizationModule.Handle(new BuildCommand()).ThrowIfCommandExecutedWithException().As<VisualizationContext.Messages.CommandResults.BuildResult>();

        var variableSource = _host.GetVariableSource();

        // Each link is looked up by its variable unique id and attached to its container name and
        // node index.
        foreach (var linkToVariable in buildResult.LinkToVariables)
        {
            var variable = variableSource.GetVariableDescriptor(linkToVariable.VariableUniqueId);
            builderFacade.BuildLinkFromVariable(variable, linkToVariable.ContainerName, linkToVariable.NodeIndex);
        }
        
        // Select is deferred, so the records are created only when the caller enumerates the
        // result.
        return buildResult.DeviceResources.Select(r => new ResourceRecord(r.Address, r.Name, r.Resource));
    }
}
