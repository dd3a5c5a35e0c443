/*
 * Abstract, serializable base for moving a value between an IParameter and a named property of a
 * model object. Subclasses implement each direction. Each method returns a bool and passes out an
 * error string.
 */
using Nevron.Diagram;
using System;
namespace Jalmenex.ExternalInterfaces
{
    [Serializable]
    public abstract class ParameterValueBaseConverter
    {
        protected readonly IParameter _parameter;
        protected readonly object _model;
        protected readonly string _propertyName;
        protected ParameterValueBaseConverter(IParameter parameter, object model, string propertyName)
        {
            _parameter = parameter;
            _model = model;
            _propertyName = propertyName;
        }
        public abstract bool UpdateModel(out string error);
        public abstract bool UpdateParameter(out string error);
    }
}
