using System;
using System.Collections.Generic;
using System.Globalization;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Common part of the block models: the comment and the model-tree members. A block has no
    /// children, no parent and no node container of its own (its module makes its panel).
    /// </summary>
    [Serializable]
    public abstract class InputOutputModelBase : IModelInfo
    {
        /// <summary>
        /// Примечания
        /// </summary>
        public string Comment { get; set; }

        public bool IsModified { get; set; }

        public IModelInfo ParentModelInfo => null;

        public Jalmenex.ExternalInterfaces.Interfaces.INodeContainer CreateNodeContainer(Jalmenex.ExternalInterfaces.Interfaces.IModuleHost host) => null;

        public IList<IModelInfo> GetModelChildren() => new List<IModelInfo>();

        /// <summary>
        /// Ошибки проверки значений; пустая строка, когда их нет
        /// </summary>
        public virtual string GetErrors() => string.Empty;

        public virtual IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            yield break;
        }

        /// <summary>
        /// A device parameter named as in the saved form, its value written with the invariant culture.
        /// </summary>
        protected static IParameter CreateParameter(IDeviceParameterFactory parameterFactory, string name, Type type, object value)
        {
            var parameter = parameterFactory.Create(name, type);
            parameter.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            return parameter;
        }
    }
}
