/*
 * Serializes the current visualization by sending a parameterless serialize command to the
 * visualization context and returning the bytes from its result. The contents of the
 * application-layer command are not read.
 */
using CommandProcessor;
using System.Collections.Generic;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
    public sealed class SerializeGraphicCommandProcessor : ISerializeCommandProcessor
    {
        private readonly ICommandProcessor _visualizationContext;

        public SerializeGraphicCommandProcessor(ICommandProcessor visualizationContext)
        {
            _visualizationContext = visualizationContext;
        }

        public IEnumerable<byte> Handle(Jalmenex.Visualization.ApplicationLayer.SerializeCommand command)
        {
            // A failure inside the context becomes an exception here, before the result is cast to
            // SerializeResult.
            return _visualizationContext.Handle(new VisualizationContext.Messages.Commands.SerializeCommand())
                .ThrowIfCommandExecutedWithException()
                .As<SerializeResult>().SerializedData;
        }
    }
}
