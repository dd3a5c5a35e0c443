/*
 * Contract returning Guids of bound variables, either all of them or only those of one screen
 * given by its Guid.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    public interface IGraphicScreenRepository
    {
        IEnumerable<Guid> GetAllBindingVariables();
        IEnumerable<Guid> GetBindingVariablesByScreenId(Guid screenUniqueId);
    }
}
