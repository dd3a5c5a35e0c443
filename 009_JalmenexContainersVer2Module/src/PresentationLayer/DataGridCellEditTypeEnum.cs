/*
 * Kinds of editor that GetSupportedValueList picks for a grid cell.
 */
using System;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public enum DataGridCellEditTypeEnum
    {
        Text,
        ValueList,
        DateTime,
    }
}
