/*
 * Contract for applying Ethernet settings to a device, given an owner window.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    public interface IApplySettingsService
    {
        Task Apply(IWin32Window owner);
    }
}
