/*
 * Properties of a dynamic diagram element: a comment, its model, device parameters built through a
 * given factory, and a post-deserialization hook that receives the owning element.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    public interface IDynamicElementProperties
    {
        string Comment { get; set; }
        IModelInfo Model { get; }
        IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);
        void OnDeserialized(IDynamicElement parentElement);
    }
}
