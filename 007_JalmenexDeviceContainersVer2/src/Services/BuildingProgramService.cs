/*
 * Resolves every file name against one working directory, which is created at construction if it
 * is missing. Description items are read and serialized through DescriptionItemSerializer, and
 * byte data is written to a file there. An executable is run through cmd.exe with its output sent
 * to a log file, and it counts as successful only if the expected generated file appears
 * afterwards. A program file is sent to a device by running MxHelper.exe, streaming its output
 * lines to a callback and returning its exit code. Each task-returning method does its blocking
 * work on a task and yields a full path or an exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Jalmenex.DeviceContainersVer2.Properties;

namespace Jalmenex.DeviceContainersVer2.Services
{
    public sealed class BuildingProgramService : IBuildingProgramService
    {
        private readonly string _workingDirectory;

        public BuildingProgramService(string workingDirectory)
        {
            _workingDirectory = workingDirectory;
            if (!Directory.Exists(_workingDirectory))
            {
                Directory.CreateDirectory(_workingDirectory);
            }
        }

        public IEnumerable<DescriptionItem> LoadDescriptionItems(string fileName)
        {
            using (var fileStream = File.OpenRead(Path.Combine(_workingDirectory, fileName)))
            {
                return DescriptionItemSerializer.Deserialze(fileStream);
            }
        }

        public IEnumerable<byte> SerializeDescription(IEnumerable<DescriptionItem> tags)
        {
            return DescriptionItemSerializer.Serialize(tags);
        }

        public Task<string> WriteDataToFileAsync(ICollection<byte> data, string fileName)
        {
            var fsFullFileName = Path.Combine(_workingDirectory, fileName);
            // ContinueWith calls GetResult so that a failed write rethrows its original exception
            // and faults the returned task; otherwise the continuation yields the full path.
            return Task.Factory.StartNew(() =>
            {
                using (var fileStream = File.Create(fsFullFileName))
                {
                    // ICollection offers no array access, so the bytes are copied once and the
                    // whole Count is written.
                    fileStream.Write(data.ToArray(), 0, data.Count);
                }
            }).ContinueWith(t => { t.GetAwaiter().GetResult(); return fsFullFileName; });
        }

        public Task<string> RunExecutableFileAsync(string executingFileName, string generatingFileName,
            string logFileName)
        {
            // These checks run before any task starts, so a null argument throws straight to the
            // caller instead of faulting a task.
            if (generatingFileName == null)
            {
                throw new ArgumentNullException(nameof(generatingFileName));
            }

            if (executingFileName == null)
            {
                throw new ArgumentNullException(nameof(executingFileName));
            }

            if (logFileName == null)
            {
                throw new ArgumentNullException(nameof(logFileName));
            }

            var executingFilePath = Path.Combine(_workingDirectory, executingFileName);
            var generatingFilePath = Path.Combine(_workingDirectory, generatingFileName);
            // A stale generated file is removed first so that its presence after the run proves
            // this run produced it; the second check throws if the delete did not take effect.
            if (File.Exists(generatingFilePath))
            {
                File.Delete(generatingFilePath);
                if (File.Exists(generatingFilePath))
                {
                    throw new InvalidOperationException(string.Format(Resources.FileWasNotDeleted,
                        generatingFilePath));
                }
            }

            return Task.Factory.StartNew(() =>
            {
                var logFileFullPath = Path.Combine(_workingDirectory, logFileName);

                // The "> log" redirection is parsed by cmd.exe, which runs the tool; passed to the
                // tool directly it would reach it as a literal argument.
                var psi = new ProcessStartInfo("cmd.exe", $"/c \"\"{executingFilePath}\" > \"{logFileFullPath}\"\"")
                {
                    UseShellExecute = true,
                    WorkingDirectory = Path.GetDirectoryName(executingFilePath) ?? throw new InvalidOperationException(),
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };
                // Process.Start can return null, in which case nothing is awaited and only the
                // file check below decides the outcome.
                Process.Start(psi)?.WaitForExit();
                // The tool's exit code is never examined; the generated file is the only success
                // signal, and the error message points to the log.
                if (!File.Exists(generatingFilePath))
                {
                    throw new InvalidOperationException(string.Format(Resources.ProjectWasNotCompiled,
                        logFileFullPath));
                }

                return generatingFilePath;
            });
        }

        public Task<int> WriteProgramFileToDeviceAsync(string programFile, string comPortNumber,
            CancellationToken cancellationToken, Action<string> callback)
        {
            if (programFile == null)
            {
                throw new ArgumentNullException(nameof(programFile));
            }

            var helperFileName = Path.Combine(_workingDirectory, "MxHelper.exe");
            var arguments =
                $@"file --com {QuoteArgument(comPortNumber)} --pas """" -s 1 -w fff0 -f {QuoteArgument(programFile)} -t 1500";
            // Passing the token means a token already cancelled before the task begins yields a
            // cancelled task without launching the helper.
            return Task.Factory.StartNew(() =>
            {
                using (var process = new Process
                {
                    StartInfo = new ProcessStartInfo(helperFileName, arguments)
                    {
                        UseShellExecute = false,
                        WorkingDirectory = _workingDirectory,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true,
                        StandardOutputEncoding = Encoding.UTF8
                    }
                })
                {
                    StartProcess(process, cancellationToken, callback);
                    return process.ExitCode;
                }
            }, cancellationToken);
        }

        /// <summary>
        /// Applies Windows command-line quoting: backslashes before a quote are doubled and the
        /// quote is escaped, and trailing backslashes are doubled so they cannot escape the closing
        /// quote. For example, C:\dir\ becomes "C:\dir\\". Null or empty gives "" so the argument
        /// slot is kept.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }

            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        private void StartProcess(Process process, CancellationToken cancellationToken, Action<string> callback)
        {
            if (process == null)
            {
                throw new ArgumentNullException(nameof(process));
            }

            // Cancellation is only noticed when an output line arrives, so a silent helper is not
            // killed until it prints or exits. Lines read after cancellation are dropped, while
            // the null Data that marks end of output is still forwarded.
            process.OutputDataReceived += (sender, args) =>
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }

                    return;
                }

                callback?.Invoke(args.Data);
            };
            process.Start();
            // Asynchronous reading can begin only after Start, since the output stream does not
            // exist before then.
            process.BeginOutputReadLine();
            process.WaitForExit();
            // After exit, a cancelled token turns the result into OperationCanceledException, so
            // the caller sees a cancelled task rather than the killed helper's exit code.
            cancellationToken.ThrowIfCancellationRequested();
        }
    }
}
