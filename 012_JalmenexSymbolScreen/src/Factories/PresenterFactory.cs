/*
 * Creates the presenter for a screen model; the model must be a SymbolScreenModel or the cast
 * throws InvalidCastException, and the host argument is not used.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;
using Jalmenex.SymbolScreen.Models;
using Jalmenex.SymbolScreen.Presenters;

namespace Jalmenex.SymbolScreen.Factories
{
    [Serializable]
    public sealed class PresenterFactory : INodeContainerFactory
    {
        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost deviceScreenHost)
        {
            return new SymbolScreenPresenter((SymbolScreenModel)model);
        }
    }
}
