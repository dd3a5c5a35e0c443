using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ReplicationAddOn.Application;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    /// <summary>
    /// The .NET SDK at the fixed place where LinuxOSUtilityCompiler runs it: its installed versions and its package sources.
    /// </summary>
    internal sealed class DotNetSdkService : ICheckDotNetSdk, INugetSourcesService
    {
        internal const string DotNetPath = @"C:\Program Files\dotnet";

        public bool IsVersionAvailable(int majorVersion)
        {
            var sdkPath = Path.Combine(DotNetPath, "sdk");
            return Directory.Exists(sdkPath) && Directory.EnumerateDirectories(sdkPath, majorVersion + ".*").Any();
        }

        /// <summary>
        /// A source already registered under that name makes dotnet fail, which leaves it as it is.
        /// </summary>
        public void AddSource(string sourceAddress, string sourceName)
        {
            using (var p = Process.Start(new ProcessStartInfo(Path.Combine(DotNetPath, "dotnet.exe"),
                $"nuget add source {sourceAddress} --name {sourceName}") { CreateNoWindow = true, UseShellExecute = false }))
            {
                p?.WaitForExit();
            }
        }
    }

    internal sealed class RenameFileService : IRenameFileService
    {
        public void RenameFileByName(string originalFileName, string targetFileName)
        {
            File.Delete(targetFileName);
            File.Move(originalFileName, targetFileName);
        }
    }

    /// <summary>
    /// The built utility goes to the log as a file link (MainViewModel.HandleLinkClicked shows it) and the progress ends.
    /// </summary>
    internal sealed class CompilationCompletedEventHandler : ICompilationCompletedEventHandler
    {
        private readonly MainViewModel _viewModel;
        private readonly SynchronizationContext _syncContext = SynchronizationContext.Current ?? new SynchronizationContext();

        public CompilationCompletedEventHandler(MainViewModel viewModel) => _viewModel = viewModel;

        public void Handle(object o, string sourceFilePath)
        {
            _syncContext.Post(_ =>
            {
                _viewModel.IsProgressMarqueeStyle = false;
                _viewModel.ProgressValue = 100;
                _viewModel.CanCompile = true;
                _viewModel.AddTextToLog("file://" + sourceFilePath.Replace('\\', '/').Replace(" ", "%20"));
            }, null);
        }
    }
}
