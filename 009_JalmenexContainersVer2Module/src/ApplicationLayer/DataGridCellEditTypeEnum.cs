/*
 * Names three kinds of cell editing: plain text, a list of values, or a date and time.
 */
using System;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    public enum DataGridCellEditTypeEnum { Text, ValueList, DateTime }
}
