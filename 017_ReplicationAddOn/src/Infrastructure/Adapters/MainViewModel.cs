/*
 * Holds the state behind the replication build window. It also acts as the build's log sink,
 * progress presenter and OS platform selector. Messages from WriteMessage are kept in separate
 * error, warning and plain-text lists, and are passed to the view through events posted to the
 * synchronization context captured at construction. Toggling error or warning visibility clears
 * the view and replays the stored lists. BuildProject resets the logs and progress, then starts
 * the build through the resource-writing service. An exception from that call, or a call to
 * SetFailedStatus, stops the progress bar in an orange-red state and re-enables compiling.
 * Visibility settings are read from and saved to the user settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using ReplicationAddOn.Application;
using ReplicationAddOn.Domain;
using ReplicationAddOn.Properties;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    public sealed class MainViewModel : IMessageStreamOut, IProgressPanelPresenter, ISelectOSPlatform, INotifyPropertyChanged
    {
        /// <summary>
        /// Height used when the saved settings mark the log as visible; a height of 0 means hidden.
        /// </summary>
        internal const int DefaultLogHeight = 100;

        private readonly IWriteResourcesService _writeResourcesService;
        private readonly ResourceData _resourceData;

        /// <summary>
        /// These lists keep every classified message even while its kind is hidden, so UpdateLog
        /// can replay them when visibility changes.
        /// </summary>
        private readonly List<string> _errorList;
        private readonly List<string> _warningList;
        /// <summary>
        /// Plain log text from AddTextToLog, replayed on every UpdateLog regardless of the
        /// visibility flags.
        /// </summary>
        private readonly List<string> _messageList;

        private bool _errorsVisible;
        private bool _warningsVisible;

        private int _logHeight;
        private string _replicationWizardPath;
        private string _buildFileName;

        /// <summary>
        /// Taken from SynchronizationContext.Current, so the view model must be created on a thread
        /// with a current context, such as the WinForms UI thread; otherwise this field is null.
        /// </summary>
        private readonly SynchronizationContext _syncContext;
        private bool _isProgressMarqueeStyle;
        private int _selectedOSPlatform;
        private int _progressValue;
        private Color _progressColor;
        private bool _isAlgorithmDescriptionAvailable;

        /// <summary>
        /// Starts true so the compile command is enabled before any build.
        /// </summary>
        private bool _canCompile = true;

        public MainViewModel(IWriteResourcesService writeResourcesService,
                             ResourceData resourceData)
        {
            var settings = Settings.Default;
            
            _writeResourcesService = writeResourcesService ?? throw new ArgumentNullException(nameof(writeResourcesService));
            _resourceData = resourceData ?? throw new ArgumentNullException(nameof(resourceData));

            _errorList = new List<string>();
            _warningList = new List<string>();
            _messageList = new List<string>();
            _errorsVisible = settings.ErrorsVisible;
            _warningsVisible = settings.WarningsVisible;
            // Only the log's visibility is persisted, not its size: a visible log reopens at
            // DefaultLogHeight.
            _logHeight = settings.LogVisible ? DefaultLogHeight : 0;
            _buildFileName = settings.BuildFileName;
            // The platform selection starts on Windows and is not restored from settings.
            _selectedOSPlatform = (int)OSPlatform.Windows;
            _isAlgorithmDescriptionAvailable = true;

            _syncContext = SynchronizationContext.Current;
        }

        public event Action<object, string> TextErrorAdding;
        public event Action<object, string> TextWarningAdding;
        public event Action<object, string> TextAdding;
        public event EventHandler ClearItems;

        public Color ProgressColor
        {
            get => _progressColor;
            set
            {
                _progressColor = value;
                OnPropertyChanged(nameof(ProgressColor));
            }
        }

        public int ProgressValue
        {
            get => _progressValue;
            set
            {
                _progressValue = value;
                OnPropertyChanged(nameof(ProgressValue));
            }
        }

        public bool IsProgressMarqueeStyle
        {
            get => _isProgressMarqueeStyle;
            set
            {
                _isProgressMarqueeStyle = value;
                OnPropertyChanged(nameof(IsProgressMarqueeStyle));
            }
        }

        public string ProtectionDescription
        {
            get
            {
                var useProgramProtection = _resourceData.UseProgramProtection;

                // UseProgramProtection is three-valued: null means protection is not supported,
                // true means the program is protected, and false means it is not.
                if (useProgramProtection == null)
                {
                    return Resources.ProtectionNotSupported;
                }

                return useProgramProtection == true ? Resources.ProgramIsProtected : Resources.ProgramIsNotProtected;
            }
        }

        public string BuildFileName
        {
            get => _buildFileName;
            set => _buildFileName = value;
        }

        public string ReplicationWizardPath
        {
            get => _replicationWizardPath;
            set => _replicationWizardPath = value;
        }

        public string AlgorithmFileName => _resourceData.AlgorithmFileName;

        public int LogHeight
        {
            get => _logHeight;
            set
            {
                _logHeight = value;
                OnPropertyChanged(nameof(LogHeight));
            }
        }

        public List<string> ErrorList => _errorList;
        public List<string> WarningList => _warningList;

        public bool WarningsVisible
        {
            get => _warningsVisible;
            set
            {
                // Equal values return early, so setting the same flag does not clear and replay
                // the log.
                if (_warningsVisible == value) {
                    return;
                }

                _warningsVisible = value;

                UpdateLog();
            }
        }

        public bool ErrorsVisible
        {
            get => _errorsVisible;
            set
            {
                if (_errorsVisible == value) {
                    return;
                }

                _errorsVisible = value;

                UpdateLog();
            }
        }

        public bool CanCompile 
        {
            get => _canCompile;
            set
            {
                _canCompile = value;
                OnPropertyChanged(nameof(CanCompile));
            }
        }

        public string DeviceName 
        {
            get => _resourceData.DeviceName;
            set => _resourceData.DeviceName = value;
        }

        public int SelectedOSPlatformIndex
        {
            get => _selectedOSPlatform;
            set
            {
                _selectedOSPlatform = value;
                // Only index 0 makes the algorithm description available; any other index turns it
                // off.
                IsAlgorithmDescriptionAvailable = _selectedOSPlatform == 0;                
            }
        }

        public bool IsAlgorithmDescriptionAvailable 
        {
            get => _isAlgorithmDescriptionAvailable;
            set
            {
                _isAlgorithmDescriptionAvailable = value;
                OnPropertyChanged(nameof(IsAlgorithmDescriptionAvailable));
            }
        }

        public string FirmwareVersion => _resourceData.FirmwareVersion;

        public void WriteMessage(string message)
        {
            // Warnings are tested first, so a line containing both markers is filed as a warning.
            // Text with neither marker is dropped here; plain text goes through AddTextToLog
            // instead. For example, 'x.cs(3,7): error CS0103 ...' lands in the error list and is
            // shown if errors are visible.
            if (message.IndexOf(": warning ", StringComparison.InvariantCulture) >= 0) {
                _warningList.Add(message);
                if (_warningsVisible) {
                    FireTextWarningAdding(message);
                }
            } else
                if (message.IndexOf(": error ", StringComparison.InvariantCulture) >= 0) {
                _errorList.Add(message);
                if (_errorsVisible) {
                    FireTextErrorAdding(message);
                }
            }
        }

        internal void BuildProject()
        {
            // The lists are cleared before the path check, so even a refused build starts from
            // empty lists.
            _warningList.Clear();
            _errorList.Clear();
            _messageList.Clear();
            // Without a replication wizard path, the build is refused with an error message and
            // the progress state is left untouched.
            if (string.IsNullOrEmpty(ReplicationWizardPath))
            {
                WriteMessage(": error " + Resources.ShouldSetPathToReplicationMaster);
                return;
            }

            ProgressValue = 0;
            ProgressColor = default;
            IsProgressMarqueeStyle = true;
            // CanCompile goes false here; within this class, only SetProgressAsFailed sets it back
            // to true.
            CanCompile = false;

            try
            {
                // Any exception from the build service is swallowed and shown only as failed
                // progress; its message is not logged.
                _writeResourcesService.BuildProject();
            }
            catch (Exception)
            {
                SetProgressAsFailed();
            }
        }

        private void SetProgressAsFailed()
        {
            CanCompile = true;
            IsProgressMarqueeStyle = false;
            ProgressColor = Color.OrangeRed;
        }

        internal void AddTextToLog(string text)
        {
            _messageList.Add(text);

            FireTextAdding(text);
        }

        private void FireTextAdding(string text)
        {
            // The event is copied to a local before the null check; the handler then runs later,
            // on the captured context, rather than on the caller's thread.
            var handler = TextAdding;
            if (handler == null) {
                return;
            }

            _syncContext.Post(e => handler(this, text), null);
        }

        private void FireTextWarningAdding(string text)
        {
            var handler = TextWarningAdding;
            if (handler == null) {
                return;
            }

            _syncContext.Post(e => handler(this, text), null);
        }

        private void FireClearItems()
        {
            // Raised synchronously, unlike the posted add events.
            ClearItems?.Invoke(this, EventArgs.Empty);
        }

        private void FireTextErrorAdding(string text)
        {
            var handler = TextErrorAdding;
            if (handler == null) {
                return;
            }

            _syncContext.Post(e => handler(this, text), null);
        }

        internal void HandleLinkClicked(string link)
        {
            // Links starting with 'file' open Explorer with the file selected, and links starting
            // with 'http' open in the default handler; anything else throws
            // InvalidOperationException.
            if (link.StartsWith("file"))
            {
                ShowFileInBrowser(link);
            } else if (link.StartsWith("http"))
            {
                OpenWebsiteByLink(link);
            } else
            {
                throw new InvalidOperationException();
            }
        }

        private static void ShowFileInBrowser(string fileName)
        {
            fileName = Regex.Replace(fileName, @"(%20)|(file://)|[/]", match => 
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
            // explorer.exe with /select, opens the containing folder with the file highlighted;
            // WaitForInputIdle waits until that process is ready for input.
            using (var p = Process.Start(new ProcessStartInfo("explorer.exe", "/select," + fileName)))
            {
                p?.WaitForInputIdle();
            }
        }

        private static void OpenWebsiteByLink(string link)
        {
            // UseShellExecute lets the operating system open the link with its default handler for
            // the scheme.
            Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
        }

        internal void SaveUserSettings()
        {
            var s = Settings.Default;
            s.ErrorsVisible = _errorsVisible;
            s.WarningsVisible = _warningsVisible;
            // Log visibility is saved as whether the current height is positive.
            s.LogVisible = _logHeight > 0;
            s.Save();
        }

        private void UpdateLog()
        {
            // ClearItems fires at once while the re-adds are posted, so the view is emptied before
            // replayed lines arrive. Replay order is warnings, then errors, then plain text, so
            // the original interleaving is not kept.
            FireClearItems();
            if (_warningsVisible) {
                foreach (var warning in _warningList) {
                    FireTextWarningAdding(warning);
                }
            }

            if (_errorsVisible) {
                foreach (var error in _errorList) {
                    FireTextErrorAdding(error);
                }
            }

            foreach (var text in _messageList) {
                FireTextAdding(text);
            }
        }

        internal void SelectAlgorithmFileName(IWin32Window owner)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = Resources.OpenFileDialogFilter;
                // FilterIndex is 1-based, so this selects the first filter in the resource string.
                dialog.FilterIndex = 1;
                // A cancelled dialog leaves the previous algorithm file name in place.
                if (dialog.ShowDialog(owner) != DialogResult.OK) {
                    return;
                }

                // Stored on the shared ResourceData, which AlgorithmFileName reads back.
                _resourceData.AlgorithmFileName = dialog.FileName;

                OnPropertyChanged(nameof(AlgorithmFileName));
            }
        }

        internal void SelectReplicationWizardPath(IWin32Window owner)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Resources.SelectReplicationWizardPathString;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return;
                }

                // Assigned to the field and announced by hand, because the ReplicationWizardPath
                // setter raises no change notification.
                _replicationWizardPath = dialog.SelectedPath;

                OnPropertyChanged(nameof(ReplicationWizardPath));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void SetFailedStatus()
        {
            // Build failures reported through the presenter interface reach the same state as an
            // exception caught in BuildProject.
            SetProgressAsFailed();
        }

        public OSPlatform GetSelectedOSPlatform()
        {
            // Maps the stored index back to the enum; an index matching neither Windows nor Linux
            // throws NotSupportedException.
            switch (_selectedOSPlatform)
            {
                case (int)OSPlatform.Windows:
                    return OSPlatform.Windows;
                case (int)OSPlatform.Linux:
                    return OSPlatform.Linux;
                default:
                    throw new NotSupportedException(nameof(_selectedOSPlatform));
            }
        }
    }
}
