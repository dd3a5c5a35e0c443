/*
 * Module entry point for the host. It names the screen type from resources and creates models with
 * default settings wired to a PresenterFactory, ignoring the device info. Initialize does nothing,
 * and CreateNodeContainer and GetIcon throw NotSupportedException, so containers come from the
 * model's own CreateNodeContainer.
 */
using System;
using System.Drawing;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.SymbolScreen.Factories;
using Jalmenex.SymbolScreen.Models;
using Jalmenex.SymbolScreen.Properties;

namespace Jalmenex.SymbolScreen
{
    [Serializable]
    public sealed class SymbolScreenModule : IModule, IModelFactory
    {

        public void Initialize(IModuleHost host)
        {
            
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            throw new NotSupportedException();
        }

        public string GetTypeName()
        {
            return Resources.ScreenName;
        }

        public Image GetIcon()
        {
            throw new NotSupportedException();
        }

        public IModelInfo CreateModel(DeviceInfo deviceInfo)
        {
            return new SymbolScreenModel(new PresenterFactory());
        }
    }
}
