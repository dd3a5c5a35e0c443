using System.Collections.Generic;

namespace Jalmenex.General
{
    /// <summary>
    /// Общие параметры 
    /// </summary>
    public interface IModuleDescription
    {
        /// <summary>
        /// Установка основную описательную информацию
        /// </summary>
        List<IParameterInfoEx> GetListParametersIni();


        /// <summary>
        /// The module's text and its counts of inputs and outputs.
        /// </summary>
        string Description { get; set; }

        string Name { get; set; }

        /// <summary>
        /// InputCount and OutputCount are plain settable ints; nothing here limits their range.
        /// </summary>
        int InputCount { get; set; }

        int OutputCount { get; set; }
    }
}
