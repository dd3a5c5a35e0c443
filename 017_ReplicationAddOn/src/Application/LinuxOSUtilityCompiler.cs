/*
 * Builds the replication utility for 64-bit Linux by running dotnet publish on the utility project
 * in the working directory. Before building, it checks that a .NET 6 SDK is present and registers
 * a NuGet package source. Compiler output is read line by line: lines with error or warning
 * markers go to the caller's message stream, and every line goes to Trace. On exit code zero, the
 * Completed event receives the path of the published single-file executable; the constructor wires
 * that event to the supplied handler. A nonzero exit code ends the call without notification.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using ReplicationAddOn.Properties;

namespace ReplicationAddOn.Application
{
    public class LinuxOSUtilityCompiler : IUtiliteCompiler
    {
        /// <summary>
        /// Major version passed to the SDK check, which runs before any build starts.
        /// </summary>
        private const int DotNetMajorVersion = 6;
        /// <summary>
        /// Runtime identifier used both as the --runtime argument and as a folder name in the
        /// publish output path, so the two stay in step.
        /// </summary>
        private const string Platform = "linux-x64";
        private readonly ICheckDotNetSdk _checkDotNetSdkService;
        private readonly INugetSourcesService _nugetSourcesService;
        private readonly string _workingDirectory;
        private readonly string _configurationName;
        
        public event Action<object, string> Completed;

        public LinuxOSUtilityCompiler(ICompilationCompletedEventHandler handler,
            ICheckDotNetSdk checkDotNetSdkService,
            INugetSourcesService nugetSourcesService,
            string workingDirectory,
            string configurationName = "Debug")
        {
            _checkDotNetSdkService = checkDotNetSdkService ?? throw new ArgumentNullException(nameof(checkDotNetSdkService));
            _nugetSourcesService = nugetSourcesService ?? throw new ArgumentNullException(nameof(nugetSourcesService));
            _workingDirectory = workingDirectory;
            _configurationName = configurationName;
            
            // The handler is subscribed here, so every successful Compile notifies it with the
            // output path without further wiring.
            Completed += handler.Handle;
        }
        
        public void Compile(IMessageStreamOut logOutStream)
        {
            if (logOutStream == null) throw new ArgumentNullException(nameof(logOutStream));
            
            // A missing SDK is written to the log with the ': error ' prefix so a message stream
            // that sorts by marker files it as an error. Compile then throws, so no publish is
            // attempted.
            if (!_checkDotNetSdkService.IsVersionAvailable(DotNetMajorVersion))
            {
                var messageError = string.Format(Resources.MissingSdkError, 
                                                Resources.DotNetSdk, 
                                                Resources.SylerioDownloadPageName, 
                                                Resources.SylerioDownloadPageLink);
                    
                logOutStream.WriteMessage(": error " + messageError);

                throw new InvalidOperationException();
            }

            // The package source is registered before publishing so package restore during the
            // build can use it.
            _nugetSourcesService.AddSource("https://api.nuget.org/v3/index.json", "nuget.org");

            // Standard output is redirected and decoded with code page 866; redirection requires
            // UseShellExecute to be false.
            using (var p = Process.Start(new ProcessStartInfo(Path.Combine(@"C:\Program Files\dotnet", "dotnet.exe"),
                $@"publish Console.ReplicationUtility.csproj --configuration {_configurationName} --runtime {Platform} --no-self-contained /p:PublishSingleFile=true")
            {
                WorkingDirectory = _workingDirectory,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = false, 
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.GetEncoding(866)
            }))
            {
                // Process.Start can return null when no new process is started; that case is
                // treated as a failure.
                if (p is null)
                {
                    throw new InvalidOperationException();
                }

                var stdOut = p.StandardOutput;
                string line;
                // Reading until ReadLine returns null drains the output pipe until the child
                // closes it, so the child cannot stall on a full pipe.
                while ((line = stdOut.ReadLine()) != null) {
                    // Ordinal search for the ': error ' and ': warning ' markers. For example,
                    // 'Program.cs(5,1): error CS1002 ...' is forwarded to the log, while plain
                    // progress lines only reach Trace.
                    if (line.IndexOf(": error ", 0, StringComparison.Ordinal) >= 0 
                        || line.IndexOf(": warning ", 0, StringComparison.Ordinal) >= 0) {
                        logOutStream.WriteMessage(line);
                    }
                    Trace.WriteLine(line);
                }
                // Waits up to 10000 ms for the process to exit after its output has ended, then
                // reads the exit code.
                p.WaitForExit(10000);
                if (p.ExitCode != 0) {
                    return;
                }

                // Publish output lands under bin\<configuration>\linux-x64\publish in the working
                // directory. With the default configuration, the reported path ends in
                // bin\Debug\linux-x64\publish\ReplicationUtilite.
                var targetFilePath = Path.Combine(_workingDirectory, $@"bin\{_configurationName}\{Platform}\publish\ReplicationUtilite");
                Completed?.Invoke(this, targetFilePath);
            }
        }
    }
}
