/*
 * Builds ReplicationUtilite.csproj in a working directory with msbuild.exe from the .NET Framework
 * folder, copying each line of build output to the supplied message stream. On exit code zero it
 * raises UtiliteCompleted with the expected path of the built executable; otherwise it returns
 * quietly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace ReplicationAddOn
{
    internal sealed class ReplicationUtiliteCompiler : IUtiliteCompiler
    {
        internal const string FrameworkVersion = "v4.0*";
        private readonly string _workingDirectory;
        private readonly string _configurationName;

        public event Action<object,string> UtiliteCompleted;

        public ReplicationUtiliteCompiler(string workingDirectory, string configurationName = "Debug")
        {
            _workingDirectory = workingDirectory;
            _configurationName = configurationName;
        }

        public void Compile(IMessageStreamOut logOutStream)
        {
            if (logOutStream == null)
            {
                throw new ArgumentNullException("logOutStream");
            }

            // Single throws unless exactly one directory under the Framework folder matches the
            // v4.0* pattern, so zero or several matches stop the build before it starts.
            var pathMsBuild = Directory.EnumerateDirectories(@"C:\Windows\Microsoft.NET\Framework", FrameworkVersion).Single();

            if (!File.Exists(Path.Combine(pathMsBuild, "msbuild.exe")))
            {
                throw new InvalidOperationException();
            }

            // Quotes are stripped and the name is wrapped in quotes, so Release becomes "Release"
            // and null becomes an empty quoted argument.
            var configurationArgument = "\"" + (_configurationName ?? String.Empty).Replace("\"", String.Empty) + "\"";

            using (var process = Process.Start(new ProcessStartInfo(Path.Combine(pathMsBuild, "msbuild.exe"),"ReplicationUtilite.csproj /t:Build /p:Configuration="+configurationArgument)
            {
                WorkingDirectory = _workingDirectory,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.GetEncoding("cp866")
            }))
            {
                if (process == null)
                {
                    throw new InvalidOperationException();
                }

                string str;
                var strr = process.StandardOutput;

                // Output is read to the end before waiting, so the process cannot block on a full
                // output pipe; lines are decoded as code page 866.
                while ((str = strr.ReadLine()) != null)
                {
                    logOutStream.WriteMessage(str);
                }
                process.WaitForExit(10000);

                // A failed build raises no event and reports nothing beyond the output already
                // written.
                if (process.ExitCode != 0)
                    return;

                // Copying the handler first means an unsubscribe after the null check cannot cause
                // a null call; with the default configuration the path is <working
                // directory>\bin\Debug\ReplicationUtilite.exe.
                var handler = UtiliteCompleted;
                if (handler != null)
                    handler(this, Path.Combine(_workingDirectory, @"bin\" + _configurationName + @"\ReplicationUtilite.exe"));
            }
        }
    }
}
