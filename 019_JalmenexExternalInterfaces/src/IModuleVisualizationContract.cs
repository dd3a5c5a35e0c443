/*
 * Disposable module contract that receives a host and builds its view in an NDockManager.
 */
using System;
using Nevron.UI.WinForm.Docking;

namespace Jalmenex.ExternalInterfaces
{
    public interface IModuleVisualizationContract: IDisposable
    {
        void Initialize(IHostContract host);
        void InitializeManagerView(NDockManager manager);
    }
}
