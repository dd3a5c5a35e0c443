/*
 * Presents a device password page as a tree node with a top label and a host control whose inner
 * control is swapped as the device state becomes known. CheckDevicePassword asks the host whether
 * the device is protected, then installs a password control for that state, or a retry control
 * when the device cannot be reached or the check fails. The create, reset and change entry points
 * all go through one private WritePassword. It disables writing while the host call runs, rebuilds
 * the password control on success and re-enables writing after a reported failure. The
 * INodeContainer validation and model-update members report success without doing anything.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ContainersVer2Module.Properties;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
  public class PasswordPresenter : INodeContainer, IDisposable
  {
    /// <summary>
    /// Replaced on every UpdateControl call. WritePassword reads it, so a password control has to
    /// be created through CheckDevicePassword before any write.
    /// </summary>
    private IPasswordControl _passwordControl;
    private readonly IPasswordHostControl _passwordHostControl;
    private readonly IParametersContainerModuleHost _parametersContainerHost;
    private readonly IModelInfo _model;
    private readonly IPasswordControlFactory _controlFactory;
    private readonly TreeNodeEx _treeNode;

    public PasswordPresenter(IParametersContainerModuleHost parametersContainerHost, IModelInfo model,
      IPasswordControlFactory controlFactory)
    {
      _parametersContainerHost = parametersContainerHost ?? throw new ArgumentNullException(nameof(parametersContainerHost));
      _model = model ?? throw new ArgumentNullException(nameof(model));
      _controlFactory = controlFactory ?? throw new ArgumentNullException(nameof(controlFactory));
      var treeNode = new TreeNodeEx(this, Enumerable.Empty<NCommand>());
      treeNode.Text = Resources.Password;
      _treeNode = treeNode;
      // The host control is created once, while the inner control it shows changes over time.
      _passwordHostControl = _controlFactory.CreateHostControl(this);
    }

    public Control TopControl
    {
      // A new label is created on each read.
      get { return new Label {Text = Resources.PasswordUsageDescription, Height = 40}; }
    }

    public Control Content
    {
      get { return (Control)_passwordHostControl; }
    }

    internal async Task WritePassword(string newPassword)
    {
      await WritePassword(newPassword, string.Empty, Resources.PasswordCreated);
    }

    internal async Task ResetPassword(string oldPassword)
    {
      await WritePassword(string.Empty, oldPassword, Resources.PasswordReset);
    }

    internal async Task ChangePassword(string newPassword, string oldPassword)
    {
      await WritePassword(newPassword, oldPassword, Resources.PasswordChanged);
    }

    private async Task WritePassword(string newPassword, string oldPassword, string successMessage)
    {
      // The host is cast to IShowingMessage, so it must implement that interface or this throws
      // InvalidCastException before any write.
      var showingMessage = (IShowingMessage)_parametersContainerHost;
      try
      {
        _passwordControl.CanWritePassword = false;
        // The call is chosen by which passwords are empty: no old password means setting a new
        // one, no new password means a reset, and both means a change. For example,
        // ResetPassword("abc") passes a new password of "" and an old one of "abc", and so reaches
        // the host's ResetPassword.
        await (string.IsNullOrEmpty(oldPassword) ? _parametersContainerHost.SetNewPassword(newPassword)
          : string.IsNullOrEmpty(newPassword) ? _parametersContainerHost.ResetPassword(oldPassword)
          : _parametersContainerHost.ChangePassword(oldPassword, newPassword));
        // The protection state after the write follows the new password, so a reset leaves the
        // control in its unprotected form.
        UpdateControl(!string.IsNullOrEmpty(newPassword));
        showingMessage.ShowNotification(Resources.WritePasswordTitle, successMessage,
          JalmenexSystemImages.Information);
      }
      catch (ObjectDisposedException)
      {
      }
      catch (CryptographicException)
      {
        // A CryptographicException from the host is reported as a wrong old password. This branch
        // and the ones below re-enable writing so the user can try again, while a disposed object
        // ends the attempt silently.
        showingMessage.ShowMessage(
          string.Concat(Resources.OldPasswordIncorrectBold, Environment.NewLine, Environment.NewLine,
            Resources.OldPasswordIncorrectDescription), MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
        _passwordControl.CanWritePassword = true;
      }
      catch (DeviceOfflineException)
      {
        showingMessage.ShowMessage(
          string.Concat(Resources.PasswordWriteFailedBold, Environment.NewLine, Environment.NewLine,
            Resources.CheckDeviceConnection), MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
        _passwordControl.CanWritePassword = true;
      }
      catch (Exception exception)
      {
        showingMessage.ShowMessage(exception.Message, MessageBoxButtons.OK, JalmenexSystemImages.Error);
        _passwordControl.CanWritePassword = true;
      }
    }

    internal async Task CheckDevicePassword(CancellationToken token)
    {
      try
      {
        // IsNotPasswordProtected answers the opposite question, so its result is negated before
        // the control is chosen.
        var isDevicePasswordProtected = !await _parametersContainerHost.IsNotPasswordProtected(token);
        UpdateControl(isDevicePasswordProtected);
      }
      catch (ObjectDisposedException)
      {
      }
      catch (DeviceOfflineException)
      {
        // An offline device gets a retry control without a message, while other failures show the
        // error first.
        _passwordHostControl.SetControl(_controlFactory.CreateRetryControl(this));
      }
      catch (Exception exception)
      {
        _parametersContainerHost.ShowMessage(exception.Message, MessageBoxButtons.OK,
          JalmenexSystemImages.Exclamation);
        _passwordHostControl.SetControl(_controlFactory.CreateRetryControl(this));
      }
    }

    public void Dispose()
    {
      // Disposing the presenter disposes the host control through Content.
      Content.Dispose();
    }

    public IModelInfo GetModelInfo()
    {
      return _model;
    }

    public NTreeNode GetTreeNode()
    {
      return _treeNode;
    }

    public void UpdateModelFromParameters(out string error)
    {
      error = string.Empty;
    }

    public void UpdateTreeNodeText()
    {
    }

    public System.ComponentModel.DataAnnotations.ValidationResult ValidateData()
    {
      return System.ComponentModel.DataAnnotations.ValidationResult.Success;
    }

    private void UpdateControl(bool isDevicePasswordProtected)
    {
      // A fresh control replaces the previous one each time, and it starts with writing disabled.
      _passwordControl = _controlFactory.CreatePasswordControl(this, isDevicePasswordProtected);
      _passwordHostControl.SetControl(_passwordControl);
      _passwordControl.CanWritePassword = false;
    }
  }
}
