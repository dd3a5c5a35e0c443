/*
 * Builds the Windows replication utility with the msbuild.exe of the .NET Framework folder
 * matching v4.0*, then renames the produced executable and reports its path. Compile locates that
 * framework folder and runs msbuild on the utility project with the configured build
 * configuration. Error and warning lines go to the caller's message stream, and all output goes to
 * Trace. On exit code zero, the built file is renamed through the rename service, and the
 * Completed event (subscribed to the constructor's handler) receives the new path. A nonzero exit
 * code returns without renaming or notifying.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ReplicationAddOn.Properties;

namespace ReplicationAddOn.Application
{
    public class WindowsOSUtilityCompiler : IUtiliteCompiler
    {
        /// <summary>
        /// Search pattern for framework folders; Single in Compile throws if no folder, or more
        /// than one, matches.
        /// </summary>
        internal const string FrameworkVersion = "v4.0*";
        /// <summary>
        /// The project builds an executable with this name; Compile renames it to TargetFileName
        /// before reporting it.
        /// </summary>
        private const string OriginalFileName = "Windows.ReplicationUtility.exe";
        private const string TargetFileName = "ReplicationUtilite.exe";
        private readonly IRenameFileService _renameFileService;
        private readonly string _workingDirectory;
        private readonly string _configurationName;

        public event Action<object, string> Completed;

        public WindowsOSUtilityCompiler(ICompilationCompletedEventHandler handler,
            IRenameFileService renameFileService,
            string workingDirectory,
            string configurationName = "Debug")
        {
            _renameFileService = renameFileService ?? throw new ArgumentNullException(nameof(renameFileService));
            _workingDirectory = workingDirectory;
            _configurationName = configurationName;
            
            Completed += handler.Handle;
        }
        
        public void Compile(IMessageStreamOut logOutStream)
        {
            if (logOutStream == null) throw new ArgumentNullException(nameof(logOutStream));
            
            var frameworkPath =
                    Directory.EnumerateDirectories(@"C:\Windows\Microsoft.NET\Framework", FrameworkVersion).Single();
            // Compile throws if the matched framework folder has no msbuild.exe, before any
            // process is started.
            if (!File.Exists(Path.Combine(frameworkPath, "msbuild.exe"))) {
                throw new InvalidOperationException();
            }
            using (var p = Process.Start(new ProcessStartInfo(Path.Combine(frameworkPath, "msbuild.exe"),
                $@"Windows.ReplicationUtility.csproj /t:Build /p:Configuration={_configurationName}") {
                    WorkingDirectory = _workingDirectory,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    StandardOutputEncoding = Encoding.GetEncoding(866)
                })) {
                if (p is null)
                {
                    throw new InvalidOperationException();
                } 
                
                var stdOut = p.StandardOutput;
                string line;
                // Same filter as the Linux build: lines containing ': error ' or ': warning '
                // reach the log stream, and every line reaches Trace.
                while ((line = stdOut.ReadLine()) != null) {
                    if (line.IndexOf(": error ", 0, StringComparison.Ordinal) >= 0 || 
                        line.IndexOf(": warning ", 0, StringComparison.Ordinal) >= 0) {
                        logOutStream.WriteMessage(line);
                    }
                    Trace.WriteLine(line);
                }
                p.WaitForExit(10000);
                if (p.ExitCode != 0) {
                    return;
                }
                // With the default Debug configuration, the file moves from
                // bin\Debug\Windows.ReplicationUtility.exe to bin\Debug\ReplicationUtilite.exe.
                var fromFilePath = Path.Combine(_workingDirectory, $@"bin\{_configurationName}\{OriginalFileName}");
                var targetFilePath = Path.Combine(_workingDirectory, $@"bin\{_configurationName}\{TargetFileName}");

                // The rename happens before Completed fires, so the handler receives the path of
                // the renamed file.
                _renameFileService.RenameFileByName(fromFilePath, targetFilePath);
                Completed?.Invoke(this, targetFilePath);
            }
        }
    }
}
