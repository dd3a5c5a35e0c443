using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Text;
using Jalmenex.ExternalInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;
using Moq;
using HorizontalAlignment = Jalmenex.LibraryGraphDisplay.Enums.HorizontalAlignment;

namespace Jalmenex.Tests.LibraryGraphDisplayInfrastructure
{
    public class StyleExportImportTests
    {
        /// <summary>
        /// The default label style is black text, centred. The exported style differs in both
        /// properties.
        /// </summary>
        private sealed class LabelStyleProvider : IStyleProvider
        {
            public IReadOnlyCollection<ControlStyle> CreateControlStyles() => new[]
            {
                new ControlStyle("LabelModel", new StyleProperty[]
                {
                    new StyleColorProperty("TextColor", 0xFF000000),
                    StyleEnumProperty.Create("HorizontalAlignment", HorizontalAlignment.Center)
                })
            };
        }

        /// <summary>
        /// Returns a fixed path, so the export runs without a file dialog.
        /// </summary>
        private sealed class SaveTo(string path) : ISaveFileDialogService
        {
            public string SelectFileName() => path;
        }

        /// <summary>
        /// The export needs a preview image; a blank 4 x 3 bitmap is enough for it.
        /// </summary>
        private sealed class BlankPreview : IStylePreviewImageRenderer
        {
            public Image Render(VisualizationStyle style) => new Bitmap(4, 3);
        }

        /// <summary>
        /// Reads a single named entry of the zip archive as UTF-8 text.
        /// </summary>
        private static string ReadEntry(byte[] archive, string name)
        {
            using var output = new MemoryStream();
            Zipper.Decompress(new MemoryStream(archive), output, name);
            return Encoding.UTF8.GetString(output.ToArray());
        }

        [Fact]
        public void ExportedStyleZipImportsIntoAnotherProject()
        {
            var provider = new LabelStyleProvider();
            var source = new StyleRepository(provider);
            var style = VisualizationStyle.AsDefault(provider, "Blue");
            style.UpdateControlStyle(new ControlStyle("LabelModel", new StyleProperty[]
            {
                new StyleColorProperty("TextColor", 0xFF0000FF),
                StyleEnumProperty.Create("HorizontalAlignment", HorizontalAlignment.Right)
            }));
            source.AddStyle(style);

            // A unique temporary file, deleted in the finally block whatever the outcome.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            var export = new ExportStyleService(Mock.Of<IDialogMessageService>(), source, new SaveTo(path), new BlankPreview());

            try
            {
                // Export returns the path it wrote to.
                Assert.Equal(path, export.Export(style.ModificationLabel));

                var target = new StyleRepository(provider);
                var import = new ImportStyleToProjectService(target, provider);
                byte[] archive = File.ReadAllBytes(path);
                // The archive asks for 3.4; the program is 3.4.0, a test host has no version (1.0.0).
                Version programVersion = Version.Parse(FileVersionInfo.GetVersionInfo(typeof(ExportStyleService).Assembly.Location).ProductVersion);
                Assert.True(programVersion >= Version.Parse(ReadEntry(archive, "MinRequiredVersion")));
                // An archive that requires a newer version than this host has is refused with
                // false, not an exception.
                Assert.False(import.Import(archive));

                // The same Template and MetaData, repacked with a required version of 1.0 so that
                // this host accepts it.
                byte[] forThisHost = Zipper.Compress(new ZipEntryBuilder()
                    .AddEntry("Template", new MemoryStream(Encoding.UTF8.GetBytes(ReadEntry(archive, "Template"))))
                    .AddEntry("MetaData", new MemoryStream(Encoding.UTF8.GetBytes(ReadEntry(archive, "MetaData"))))
                    .AddEntry("MinRequiredVersion", new MemoryStream(Encoding.UTF8.GetBytes("1.0")))
                    .GetResult());
                Assert.True(import.Import(forThisHost));
                // Importing it again returns false, because a style with this label is already in
                // the target.
                Assert.False(import.Import(forThisHost));

                var imported = target.LoadByLabel(style.ModificationLabel);
                Assert.Equal("Blue", imported.Parameters.Name);
                var label = imported.ControlStyles.Single(control => control.ControlType == "LabelModel");
                Assert.True(label.TryGetPropertyValue("TextColor", out object color));
                // The colour comes back as a long.
                Assert.Equal(0xFF0000FFL, color);
                Assert.True(label.TryGetPropertyValue("HorizontalAlignment", out object alignment));
                Assert.Equal(HorizontalAlignment.Right, alignment);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
