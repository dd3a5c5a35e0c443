/*
 * Takes parameters that have just been read so their view models can be refreshed;
 * ReadParametersService calls it after each read.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    public interface IEthernetSettingsPresenter
    {
        void UpdateParameterViewModels(IEnumerable<Parameter> parameters);
    }
}
