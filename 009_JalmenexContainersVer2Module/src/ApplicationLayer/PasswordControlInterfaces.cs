/*
 * Contracts for the password UI: a factory builds, from a PasswordPresenter, a password control
 * that knows whether the device is protected, a retry control, and a host control into which
 * SetControl places a control.
 */
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    public interface IPasswordControl
    {
        bool CanWritePassword { get; set; }
    }

    public interface IPasswordHostControl
    {
        void SetControl(IPasswordControl control);
    }

    public interface IPasswordControlFactory
    {
        IPasswordControl CreatePasswordControl(PasswordPresenter presenter, bool isDevicePasswordProtected);
        IPasswordHostControl CreateHostControl(PasswordPresenter presenter);
        IPasswordControl CreateRetryControl(PasswordPresenter presenter);
    }
}
