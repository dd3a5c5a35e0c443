using System.Diagnostics;
using System.IO;
using System.Threading;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;
using Jalmenex.ProgrammedRelay.Properties;

namespace Jalmenex.Tests.ProgrammableRelay
{
    [Collection("Forms")]
    public class CompilerTests
    {
        private static List<Network> TwoChains()
        {
            // F1 AND NOT r2 -> set r3; M1 OR F2 AND F3 -> on-delay r4 (2000 ms).
            var first = new Network { Name = "A", IsVisible = true };
            // Indices are zero-based: input 0 is F1 and output 1 is r2. Each condition's
            // connection type joins it to the next one, and None ends the chain.
            first.AddCondition(StorageType.Input, 0, false, ConnectionType.And);
            first.AddCondition(StorageType.Output, 1, true, ConnectionType.None);
            first.AddAction(StorageType.Output, 2, ActionType.Set, new[] { 0, 0 });
            var second = new Network { Name = "B", IsVisible = true };
            second.AddCondition(StorageType.Temporal, 0, false, ConnectionType.Or);
            second.AddCondition(StorageType.Input, 1, false, ConnectionType.And);
            second.AddCondition(StorageType.Input, 2, false, ConnectionType.None);
            // The delay of 2000 ms becomes the first variable of the timer instance, as asserted
            // below.
            second.AddAction(StorageType.Output, 3, ActionType.DelayedOn, new[] { 2000, 0 });
            return new List<Network> { first, second };
        }

        [Fact]
        public void TwoChainsCompileIntoTwoProgramsOfStackCode()
        {
            var description = ImageTests.Load();
            var compiler = new Compiler(ImageTests.Generate(description));
            var image = new MemoryStream();
            compiler.Compile(TwoChains(), image);

            var generator = compiler.Generator;
            // A block code is the function-block number with 2 shifted to bit 14, since << binds
            // tighter than |. For example, FB value 3 gives 3 | 32768 = 32771.
            int Block(FB fb) => (int)fb | 2 << 14;
            // The on-delay in the second chain is the only instance, so Single finds its timer.
            var timer = generator.Instances.Values.Single();
            var m1 = generator.GetVariables().Single(v => v.Template.StorageType == StorageType.Temporal).Id;
            var programs = generator.GetPrograms().Select(p => p.GetCode()).ToList();
            // F1 AND NOT r2 is duplicated and turned into a bit, then ORed with r3 and stored
            // back, so r3 stays on once set. DROP removes the duplicate, and -1 ends the program.
            Assert.Equal(new[]
            {
                generator.GetInput(0), Block(FB.LOAD), generator.GetOutput(1), Block(FB.LOAD), Block(FB.NOT), Block(FB.AND),
                Block(FB.DUP), Block(FB.TO_BIT), generator.GetOutput(2), Block(FB.LOAD), Block(FB.OR), generator.GetOutput(2), Block(FB.STORE),
                Block(FB.DROP), -1
            }, programs[0]);
            // AND binds tighter than OR: M1, F2, F3, AND, OR.
            Assert.Equal(new[]
            {
                m1, Block(FB.LOAD), generator.GetInput(1), Block(FB.LOAD), generator.GetInput(2), Block(FB.LOAD), Block(FB.AND), Block(FB.OR),
                Block(FB.DUP), timer.InstanceId, generator.GetOutput(3), Block(FB.STORE), Block(FB.DROP), -1
            }, programs[1]);
            Assert.Equal(2000, timer.GetVariables()[0].Value);
        }

        private static Process Start(string file, string arguments)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        }

        [Fact]
        public void ProgramCommandUploadsTheFramesToTheRelay()
        {
            // .ci/run preloads it; without it Mono cannot open a pseudo-terminal as a serial port.
            Assert.Contains("libptysignals.so", File.ReadAllText("/proc/self/maps"));
            // A random folder keeps the port links and files of parallel runs apart.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Settings.Default.ProgramFile = Path.Combine(dir, "prog.bin");
            var received = Path.Combine(dir, "received.bin");
            // socat joins two pseudo-terminals: the relay stub opens relay and the program opens
            // host.
            var socat = Start("socat", $"pty,raw,echo=0,link={dir}/relay pty,raw,echo=0,link={dir}/host");
            Process relay = null;
            try
            {
                // Waits up to 5 s (50 × 100 ms) for socat to create the host link before anything
                // opens it.
                for (var i = 0; i < 50 && !File.Exists(Path.Combine(dir, "host")); i++)
                    Thread.Sleep(100);
                var script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/RelayDevice/relay_device.py");
                // The stub writes the bytes it receives to received.bin, which is compared below.
                relay = Start("python3", $"{script} {dir}/relay 18 1 {received}");
                using (var form = new Form1())
                {
                    form.Show();
                    var description = form.MakeProgramFile(TwoChains());
                    var device = new Device { PortName = Path.Combine(dir, "host"), AddressDevice = 1 };
                    using (var stream = File.OpenRead(Settings.Default.ProgramFile))
                    using (var programming = new ProgrammingForm(description, device, stream))
                        programming.ShowDialog();

                    // The relay holds the project's image in whole 8-byte blocks.
                    var image = form.moduleHost.Build(TwoChains());
                    // The image is padded with zero bytes to the next multiple of 8. A 13-byte
                    // image gets 3 zero bytes to reach 16; a 16-byte image gets (8 - 0) % 8 = 0.
                    Assert.Equal(image.Concat(new byte[(8 - image.Length % 8) % 8]), File.ReadAllBytes(received));
                }
            }
            finally
            {
                // Killing both processes in finally means no stub or socat is left holding the
                // terminals when an assertion fails.
                relay?.Kill();
                socat.Kill();
            }
        }
    }
}
