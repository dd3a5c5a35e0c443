/*
 * Wraps the native resources library call that updates image pointers in serialized visualization
 * resources for a given file address, and turns a failed call into an exception.
 */
using System;
using Jalmenex.BinaryVisualizationFormat.Application.Exceptions;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Properties;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;

public sealed class UpdateVisuResourcesPointersService : IUpdateVisuResourcesPointersService
{
    private readonly ILibraryHandleWrapper _visualizationResourcesLibHandle;

    public UpdateVisuResourcesPointersService(ILibraryHandleWrapper visualizationResourcesLibHandle)
    {
        _visualizationResourcesLibHandle = visualizationResourcesLibHandle ?? throw new ArgumentNullException(nameof(visualizationResourcesLibHandle));
    }

    public void UpdateImagePointers(byte[] serializedVisuResources, uint visuResourcesFileAddress)
    {
        // Native reports success only for a zero return. Anything else raises
        // VisuResourcesUpdateFailedException with the localized message, which stops the build
        // that called it.
        if (!Native.UpdateVisuResourcesPointers(_visualizationResourcesLibHandle.GetHandle(), serializedVisuResources, visuResourcesFileAddress))
        {
            throw new VisuResourcesUpdateFailedException(Resources.VisuResourcesUpdateFailedMessage);
        }
    }
}
