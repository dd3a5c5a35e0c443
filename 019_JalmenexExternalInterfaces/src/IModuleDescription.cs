/*
 * Describes a module by name, description and input and output counts, along with the list of its
 * parameter descriptions.
 */
using System.Collections.Generic;



namespace Jalmenex.ExternalInterfaces
{
    public interface IModuleDescription
    {
        List<IParameterInfo> GetListParametersIni();


        string Description { get; set; }
        string Name { get; set; }
        int InputCount { get; set; }
        int OutputCount { get; set; }
    }  
}
