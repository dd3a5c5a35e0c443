/*
 * Declares packer operations: building from a visualization root with a resource manager,
 * converting bitmaps to bytes, mapping variable Guids to 16-bit ids and sizing device RAM use.
 */
using System.Drawing;
using System.Collections.Generic;
using System;

namespace Jalmenex.GraphicInterfaces
{
    public interface IPackerFacade
    {
        void Build(IVisualizationRoot root, ICompilationResourcesManager resourceManager);

        IEnumerable<byte> ConvertImage(Bitmap image, Guid imageGuid, String imageName);

        ushort GetVariableId(Guid variableGuid);

        int CalculateDeviceRamUsage(IVisualizationRoot root);
    }
}
