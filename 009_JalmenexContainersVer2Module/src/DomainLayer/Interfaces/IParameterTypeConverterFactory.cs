/*
 * Supplies a System.ComponentModel TypeConverter for a data type and also receives the parameter
 * it is for.
 */
using System.ComponentModel;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Interfaces
{
    public interface IParameterTypeConverterFactory
    {
        TypeConverter GetTypeConverter(DataType typeValue, Parameter parameter);
    }
}
