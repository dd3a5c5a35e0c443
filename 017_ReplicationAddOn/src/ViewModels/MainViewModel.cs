/*
 * Runs a project build through the host's asynchronous build and sorts the compiler output into
 * separate warning, error and plain message lists. It raises events so a view can show those
 * lines. The warning and error visibility flags act as filters, and toggling either one clears the
 * view and replays the stored lists through UpdateLog. The visibility flags, log height and build
 * file name are loaded from user settings in the constructor, and SaveUserSettings writes back the
 * flags and log visibility. Dialogs pick the algorithm file and the wizard folder, and
 * ShowFileInBrowser reveals a file in Explorer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ReplicationAddOn.Interfaces;
using MVP;
using ReplicationAddOn.Properties;
using System.Text.RegularExpressions;

namespace ReplicationAddOn.ViewModels
{
  [Export]
  internal sealed class MainViewModel : BaseViewModel, IMessageStreamOut
  {
    private readonly IProgrammingController _programmingController;
    private readonly IResourceData _resourceData;
    private readonly IDataCompilationHost _host;
    /// <summary>
    /// These lists keep the latest build's output whether or not it is visible, so hidden lines can
    /// be shown later. BuildProject empties all three.
    /// </summary>
    private readonly List<string> _errorList;
    private readonly List<string> _warningList;
    private readonly List<string> _messageList;
    /// <summary>
    /// False while a build runs; the continuation in BuildProject sets it back.
    /// </summary>
    private bool _canCompile = true;
    private bool _errorsVisible;
    private bool _warningsVisible;
    /// <summary>
    /// Zero means the log is collapsed.
    /// </summary>
    private int _logHeight;
    /// <summary>
    /// Markers that WriteMessage uses to classify a line. With the colon and spaces, a line like
    /// "a.c(3): error E1" matches, but a bare word "error" does not.
    /// </summary>
    internal const string ErrorTemplate = ": error ";
    internal const string WarningTemplate = ": warning ";
    internal const int DefaultLogHeight = 100;
    private string _replicationWizardPath;
    private string _buildFileName;

    [ImportingConstructor]
    public MainViewModel(IProgrammingController programmingController, IResourceData resourceData, IDataCompilationHost host)
    {
      if (programmingController == null) throw new ArgumentNullException("programmingController");
      if (host == null) throw new ArgumentNullException("host");
      if (resourceData == null) throw new ArgumentNullException("resourceData");
      var settings = Settings.Default;
      _programmingController = programmingController;
      _resourceData = resourceData;
      _host = host;
      _errorList = new List<string>();
      _warningList = new List<string>();
      _messageList = new List<string>();
      _errorsVisible = settings.ErrorsVisible;
      _warningsVisible = settings.WarningsVisible;
      // Settings keep only a visible flag, so an open log is always restored at DefaultLogHeight,
      // not at its earlier height.
      _logHeight = settings.LogVisible ? DefaultLogHeight : 0;
      _buildFileName = settings.BuildFileName;
    }

    public event Action<object, string> TextErrorAdding;
    public event Action<object, string> TextWarningAdding;
    public event Action<object, string> TextAdding;
    public event EventHandler ClearItems;

    public string ProtectionDescription
    {
      get
      {
        // The host's three-state answer picks the message: null for a device without program
        // protection, false for protection supported but no key chosen, and true for a
        // key-protected program.
        bool? flag = this._host.UseProgramProtection();
        if (!flag.HasValue)
          return "<i><font color='DarkCyan'>Устройство не поддерживает защиту пользовательской программы.</font></i>";
        return flag != true ? "<i><font color='DarkCyan'>Устройство поддерживает защиту пользовательской программы, но для проекта <b>не выбран ключ</b>.</font></i>" : "<i><b><font color='DarkCyan'>Пользовательская программа защищена ключом!</font></b></i>";
      }
    }

    public bool IsPrompt
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// The setter raises no change notification, unlike LogHeight and CanCompile.
    /// </summary>
    public string BuildFileName
    {
      get
      {
        return this._buildFileName;
      }
      set
      {
        this._buildFileName = value;
      }
    }

    /// <summary>
    /// The setter raises no notification; SelectReplicationWizardPath writes the field and raises
    /// it itself.
    /// </summary>
    public string ReplicationWizardPath
    {
      get
      {
        return this._replicationWizardPath;
      }
      set
      {
        this._replicationWizardPath = value;
      }
    }

    /// <summary>
    /// Read-only here. It is set through SelectAlgorithmFileName, which raises the notification.
    /// </summary>
    public string AlgorithmFileName
    {
      get
      {
        return this._resourceData.AlgorithmFileName;
      }
    }

    public int LogHeight
    {
      get
      {
        return this._logHeight;
      }
      set
      {
        this._logHeight = value;
        this.OnPropertyChanged<int>(() => this.LogHeight);
      }
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see and can change what this view model
    /// stores.
    /// </summary>
    public List<string> ErrorList
    {
      get
      {
        return this._errorList;
      }
    }

    public List<string> WarningList
    {
      get
      {
        return this._warningList;
      }
    }

    public bool WarningsVisible
    {
      get
      {
        return this._warningsVisible;
      }
      set
      {
        // An unchanged value returns early, so the log is not cleared and replayed for nothing.
        if (this._warningsVisible == value)
          return;
        this._warningsVisible = value;
        this.UpdateLog();
      }
    }

    public bool ErrorsVisible
    {
      get
      {
        return this._errorsVisible;
      }
      set
      {
        if (this._errorsVisible == value)
          return;
        this._errorsVisible = value;
        this.UpdateLog();
      }
    }

    public bool CanCompile
    {
      get
      {
        return this._canCompile;
      }
      set
      {
        // Raises a notification on every set, even when the value is the same.
        this._canCompile = value;
        this.OnPropertyChanged<bool>(() => this.CanCompile);
      }
    }

    public string DeviceName
    {
      get
      {
        return this._resourceData.DeviceName;
      }
      set
      {
        // Writes through to the resource data's own copy and raises no notification.
        this._resourceData.DeviceName = value;
      }
    }

    public string FirmwareVersion
    {
      get
      {
        return this._resourceData.FirmwareVersion;
      }
    }

    /// <summary>
    /// Classifies one compiler line. A warning marker wins if a line has both markers, and a line
    /// with neither is dropped rather than added to the message list. For example, "x.c(5): warning
    /// W1" is stored as a warning and reaches the view only while warnings are visible.
    /// </summary>
    public void WriteMessage(string message)
    {
      if (message.IndexOf(WarningTemplate, StringComparison.InvariantCulture) >= 0)
      {
        this._warningList.Add(message);
        if (this._warningsVisible)
          this.FireTextWarningAdding(message);
      }
      else
      {
        if (message.IndexOf(ErrorTemplate, StringComparison.InvariantCulture) < 0)
          return;
        this._errorList.Add(message);
        if (!this._errorsVisible)
          return;
        this.FireTextErrorAdding(message);
      }
    }

    internal void BuildProject(TaskScheduler scheduler)
    {
      // Disables compiling and empties the lists before the new run, then gives the host a wrapper
      // so the build's output comes back into this view model.
      this.CanCompile = false;
      this._warningList.Clear();
      this._errorList.Clear();
      this._messageList.Clear();
      UserProgramCompilerStreamOut outLog = new UserProgramCompilerStreamOut(this);
      Task task = this._host.BuildProjectAsync(this._programmingController, outLog);
      // Has no continuation options, so compiling is re-enabled on the given scheduler whether the
      // build succeeds, faults or is cancelled.
      task.ContinueWith<bool>(t => this.CanCompile = true, scheduler);
      // Runs only on fault and passes the innermost exception message through FromHtml to the
      // output wrapper. It is scheduled on the current synchronization context, so BuildProject
      // must be called from a thread that has one, such as the UI thread, or
      // FromCurrentSynchronizationContext throws.
      task.ContinueWith(t => outLog.WriteMessage(t.Exception.GetBaseException().Message.FromHtml()), System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
    }

    internal void AddTextToLog(string text)
    {
      // Plain messages bypass both visibility filters: they are always stored and always raised.
      this._messageList.Add(text);
      this.FireTextAdding(text);
    }

    private void FireTextAdding(string text)
    {
      // Copying the delegate first means a handler removed by another thread between the check and
      // the call cannot cause a null invocation.
      Action<object, string> action = this.TextAdding;
      if (action == null)
        return;
      action(this, text);
    }

    private void FireTextWarningAdding(string text)
    {
      Action<object, string> action = this.TextWarningAdding;
      if (action == null)
        return;
      action(this, text);
    }

    private void FireClearItems()
    {
      EventHandler eventHandler = this.ClearItems;
      if (eventHandler == null)
        return;
      eventHandler(this, EventArgs.Empty);
    }

    private void FireTextErrorAdding(string text)
    {
      Action<object, string> action = this.TextErrorAdding;
      if (action == null)
        return;
      action(this, text);
    }

    internal void ShowFileInBrowser(string fileName)
    {
      fileName = Regex.Replace(fileName, "(%20)|(file://)|[/]", match =>
      {
        switch (match.Value)
        {
          case "%20":
            return " ";
          case "file://":
            return string.Empty;
          case "/":
            return "\\";
          default:
            return match.Value;
        }
      });
      // Explorer's "/select," switch opens the containing folder with the file highlighted.
      // Process.Start may return null, and WaitForInputIdle blocks the caller until Explorer is
      // ready for input.
      using (Process process = Process.Start(new ProcessStartInfo("explorer.exe", "/select," + fileName)))
      {
        if (process == null)
          return;
        process.WaitForInputIdle();
      }
    }

    internal void SaveUserSettings()
    {
      var settings = Settings.Default;
      settings.ErrorsVisible = this._errorsVisible;
      settings.WarningsVisible = this._warningsVisible;
      // Any height above zero is stored as an open log.
      settings.LogVisible = this._logHeight > 0;
      settings.Save();
    }

    private void UpdateLog()
    {
      // Rebuilds the view from scratch: it clears everything, then raises warnings, errors and
      // plain messages grouped in that order, not in the order they arrived.
      this.FireClearItems();
      if (this._warningsVisible)
      {
        foreach (string text in this._warningList)
          this.FireTextWarningAdding(text);
      }
      if (this._errorsVisible)
      {
        foreach (string text in this._errorList)
          this.FireTextErrorAdding(text);
      }
      foreach (string text in this._messageList)
        this.FireTextAdding(text);
    }

    internal void SelectAlgorithmFileName(IWin32Window owner)
    {
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        openFileDialog.Filter = Resources.OpenFileDialogFilter;
        // FilterIndex counts from 1, so the first filter in the resource string is preselected.
        openFileDialog.FilterIndex = 1;
        // Cancelling keeps the current file name and raises nothing.
        if (openFileDialog.ShowDialog(owner) != DialogResult.OK)
          return;
        // Stored in the resource data, where GetAlgorithmDescription later opens it.
        this._resourceData.AlgorithmFileName = openFileDialog.FileName;
        this.OnPropertyChanged<string>(() => this.AlgorithmFileName);
      }
    }

    internal void SelectReplicationWizardPath(IWin32Window owner)
    {
      using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
      {
        folderBrowserDialog.Description = Resources.SelectReplicationWizardPathString;
        if (folderBrowserDialog.ShowDialog(owner) != DialogResult.OK)
          return;
        this._replicationWizardPath = folderBrowserDialog.SelectedPath;
        this.OnPropertyChanged<string>(() => this.ReplicationWizardPath);
      }
    }
  }
}
