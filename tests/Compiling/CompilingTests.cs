using System.IO;
using System.Threading;
using Jalmenex.Compiling;
using Jalmenex.Compiling.Export;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.Tests.Compiling
{
    public class CompilingTests
    {
        /// <summary>
        /// Library blocks of a small program: input I1 feeds an on-delay timer, whose output drives Q1.
        /// </summary>
        private static (ProgramLinker linker, ProgramItem item) TimerToOutput(float seconds)
        {
            // Builds the generator from the same device description that ImageTests loads.
            var description = Jalmenex.Tests.ProgrammableRelay.ImageTests.Load();
            var generator = new GeneratorDefault(new DefaultGeneratorParametersFactory(description), new GeneratorFacade(description),
                new Jalmenex.ProgrammableRelay.Series200.DetermineVariableStorageByReferences(), new InstanceMapBuilder());
            generator.Initialize();
            var elements = new List<IBuildingElement>
            {
                new ExportInputElement(new Parameter { NameProperty = "Value", Value = 0 }),
                new ExportElement("TON", (int)FB.TON, Category.Create(new Parameter { NameProperty = "Time", Value = seconds })),
                new ExportOutputElement(new Parameter { NameProperty = "Value", Value = 0 }),
            };
            // The compiler serves both roles the linker takes.
            var compiler = new BuildCompiler(null);
            return (new ProgramLinker(compiler, compiler), new ProgramItem(generator.CreateProgram(), elements, Guid.NewGuid()));
        }

        private static byte[] Image(ProgramLinker linker, ProgramItem item)
        {
            // The program must be compiled before its image is written.
            linker.CompileProgram(item, CancellationToken.None);
            var image = new MemoryStream();
            linker.StartBuildingGeneratorToStream(item.Program.Generator, image);
            return image.ToArray();
        }

        [Fact]
        public void TimerFeedingAnOutputCompilesToItsOpcodesAndImage()
        {
            var (linker, item) = TimerToOutput(1.5f);
            var bytes = Image(linker, item);

            var program = item.Program;
            var timer = program.ListBlockInstance.Values.Single();
            // A block without an instance is its number with the top bits 10 (instructions of 2 bytes).
            int Op(FB fb) => (int)fb | 2 << 14;
            var code = new[] { program.GetInput(0), Op(FB.LOAD), timer.InstanceId, program.GetOutput(0), Op(FB.STORE), -1 };
            // The program ends with -1.
            Assert.Equal(code, program.GetCode());

            // The image's first four bytes hold its own length.
            Assert.Equal(bytes.Length, BitConverter.ToInt32(bytes, 0));
            // Each instruction is written as a 2-byte word, so -1 becomes FF FF.
            var words = code.SelectMany(line => BitConverter.GetBytes((short)line)).ToArray();
            Assert.Contains(Enumerable.Range(0, bytes.Length - words.Length), at => bytes.Skip(at).Take(words.Length).SequenceEqual(words));
            // The timer's time, in milliseconds, is among the image's constants.
            var time = BitConverter.GetBytes(1500u);
            Assert.Contains(Enumerable.Range(0, bytes.Length - 4), at => bytes.Skip(at).Take(4).SequenceEqual(time));
        }

        [Fact]
        public void UnbalancedStackThrowsAndTheProgramStillEnds()
        {
            var (linker, item) = TimerToOutput(1.5f);
            // Pushing an extra value at the end leaves the stack unbalanced.
            linker.AddCodeToEndProgramCommand = (program, compiler) => program.PushStackValue(BitConverter.GetBytes(1));

            Assert.Throws<ProgrammableRelayException>(() => linker.CompileProgram(item, CancellationToken.None));
            // Even when compiling throws, the end marker -1 is still written.
            Assert.Equal(-1, item.Program.GetCode().Last());
        }

        [Fact]
        public void CheckProgramByHashDetectsAChange()
        {
            var (linker, item) = TimerToOutput(1.5f);
            var (changedLinker, changed) = TimerToOutput(2.5f);
            // Before any CRC is calculated, checking by hash throws instead of returning false.
            Assert.Throws<GeneratorException>(() => item.CheckProgramByHash(0));
            // This family's image carries no CRC of its own: the hash is taken over the image padded to words.
            byte[] Padded(byte[] image) => image.Concat(new byte[(4 - image.Length % 4) % 4]).ToArray();
            item.Program.Generator.CalculatePrHandlerCrc(Padded(Image(linker, item)), 0);
            changed.Program.Generator.CalculatePrHandlerCrc(Padded(Image(changedLinker, changed)), 0);
            var hash = item.Program.Generator.PrHandlerCrc;

            Assert.True(item.CheckProgramByHash(hash));
            // The only difference is the timer time of 2.5 s against 1.5 s, and that alone changes
            // the hash.
            Assert.False(changed.CheckProgramByHash(hash));
        }
    }
}
