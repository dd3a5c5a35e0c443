/*
 * Rebuilds a visualization tree from serialized data. Handle first checks that the
 * VisuMemoryEstimate library matching the process bitness exists in a folder named after the
 * current process id. It then sends the serialized bytes, the device's display descriptor, a logic
 * command handler bound to the target tree and the host's package paths to the visualization
 * context. Finally it translates the returned tree description into node descriptions and toolbar
 * commands, which it appends to the caller's tree.
 */
using CommandProcessor;
using System;
using VisualizationContext.Messages;
using VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages.Commands;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.ContainersVer2;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Entities.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels;
using Jalmenex.Visualization.Properties;
using Jalmenex.ExternalInterfaces;
using System.IO;
using System.Windows.Forms;
using Jalmenex.Compiling;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Environment = System.Environment;

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
    public sealed class DeserializeGraphicCommandProcessor : IDeserializeCommandProcessor
    {
        /// <summary>
        /// Receives the deserialize command and also backs the translator and logic command handler
        /// created on each call.
        /// </summary>
        private readonly ICommandProcessor _visualizationContext;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHostContract _host;
        private readonly ICheckFileExistenceService _checkFileExistenceService;

        public DeserializeGraphicCommandProcessor(ICommandProcessor visualizationContext, IEventAggregator eventAggregator, IHostContract host, ICheckFileExistenceService checkFileExistenceService)
        {
            _visualizationContext = visualizationContext;
            _eventAggregator = eventAggregator;
            _host = host;
            _checkFileExistenceService = checkFileExistenceService;
        }

        public void Handle(Jalmenex.Visualization.ApplicationLayer.DeserializeCommand command)
        {
            // A local function lets the path and the error message name the same file. The choice
            // follows Environment.Is64BitProcess, which is the bitness of the process, not of the
            // operating system.
            string GetVisualizationLibName()
            {
                return Environment.Is64BitProcess
                    ? "VisuMemoryEstimate_x64.dll"
                    : "VisuMemoryEstimate_x86.dll";
            }

            var rootBinPath = Application.UserAppDataPath;
            var idProcess = System.Diagnostics.Process.GetCurrentProcess().Id;
            // For a 64-bit process with id 4120 this gives
            // UserAppDataPath\Bin\4120\PR\VisuMemoryEstimate_x64.dll.
            var visualizationLibFilePath = Path.Combine(rootBinPath, "Bin", idProcess.ToString(), "PR", GetVisualizationLibName());

            // The check runs before anything is sent to the context, so a missing library throws
            // and leaves the tree unchanged.
            if (!_checkFileExistenceService.IsFileExist(visualizationLibFilePath))
            {
                throw new InvalidOperationException(string.Format(Resources.VisualizationLibNotFoundError, _host.GetDeviceDescription().Dev, GetVisualizationLibName()));
            }

            var translator = new VisualizationTranslator(_visualizationContext);
            var displayData = VisualizationTranslator.GetDisplayDescriptor(_host.GetDeviceDescription());
            var visualizationLogicCommandProcessor = VisualizationCommandHandler.WithLogicCommandHandler(
                command.VisualizationTree, _visualizationContext, _host);

            // ThrowIfCommandExecutedWithException raises a failure from the context before As
            // casts the result to DeserializeResult.
            var result = _visualizationContext
                .Handle(new VisualizationContext.Messages.Commands.DeserializeCommand(command.SerializedData, displayData, _host.DevicePackageLocation, visualizationLogicCommandProcessor, _eventAggregator, _host.ImagePackagePath))
                .ThrowIfCommandExecutedWithException()
                .As<DeserializeResult>();

            // Each call starts translation with a new, empty Guid-keyed dictionary, and toolbar
            // commands are appended only after the nodes.
            command.VisualizationTree.TreeNodeDescriptions.AddRange(translator.FromVisualizationContext(result.TreeDescription.NodeDescriptions, new Dictionary<Guid, ITreeNodeDescription>()), false);
            command.VisualizationTree.ToolbarCommands.AddRange(translator.FromVisualizationContext(result.TreeDescription.ToolbarCommandDescriptions));
        }
    }
}
