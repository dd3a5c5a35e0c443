/*
 * Builds the password screens for a presenter, choosing between changing an existing password and
 * setting a new one from the device's protection flag.
 */
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.PresentationLayer;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    class PasswordControlFactory : IPasswordControlFactory
    {
        public IPasswordHostControl CreateHostControl(PasswordPresenter presenter)
        {
            return new PasswordHostControl(presenter);
        }

        public IPasswordControl CreatePasswordControl(PasswordPresenter presenter, bool isDevicePasswordProtected)
        {
            // A device that already has a password gets the change view; an unprotected one gets
            // the control for entering a new password.
            return isDevicePasswordProtected ? new ChangePasswordView(presenter) : new NewPasswordControl(presenter);
        }

        public IPasswordControl CreateRetryControl(PasswordPresenter presenter)
        {
            return new RetryPasswordCheckControl(presenter);
        }
    }
}
