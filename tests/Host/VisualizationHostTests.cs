using System.IO;
using System.Windows.Forms;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammedRelay;
using Jalmenex.Visualization;
using Jalmenex.Visualization.Presenters;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;

namespace Jalmenex.Tests.Host
{
    [Collection("Forms")]
    public class VisualizationHostTests
    {
        private static T Find<T>(Control parent) where T : Control
            => parent as T ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(found => found != null);

        [Fact]
        public void TheDisplayOfTheDescriptionGivesTheScreenDesignerWhoseScreensAreSavedWithTheProject()
        {
            // GetTempFileName creates an empty file, which Save overwrites and the end deletes.
            var file = Path.GetTempFileName();
            using (var form = new Form1())
            {
                form.Show();
                var module = Assert.IsType<VisualizationAdapter>(form.moduleHost.Visualization);
                // The screens manager's toolbar adds a screen, and the screen's default command opens its editor tab.
                Find<ScreensManagerView>(form).Toolbar.Commands[1].PerformClick();
                var screen = module.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Single();
                screen.GetDefaultCommand().Execute(() => new ITreeNodeDescription[] { screen });
                Assert.IsType<SimpleEditorScreenView>(form.moduleHost.GetDocumentTabs().Last().Client);
                Assert.True(form.IsModified);

                // The library offers the description's elements; one of them goes on the screen.
                var library = Find<NLibraryView>(form.moduleHost.LibraryBrowser).Document.Nodes.OfType<NMaster>().ToList();
                Assert.Equal(5, library.Count);
                screen.ScreenDevice.ScreenDocument.ActiveLayer.AddChild((NModel)((NModel)library[0].Nodes[0]).Clone());

                // The screen is saved from this form and opened in a fresh one, so whatever is
                // found there comes only from the file.
                form.Save(file);
            }
            using (var form = new Form1())
            {
                form.Show();
                form.Open(file);
                // If the visualization is not an adapter, screen is null and the next line fails
                // with NullReferenceException.
                var screen = form.moduleHost.Visualization is VisualizationAdapter module
                    ? module.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Single() : null;
                // Exactly the one element placed before saving must come back.
                Assert.Single(screen.ScreenDevice.ScreenDocument.GetControlElements());
            }
            File.Delete(file);
        }
    }
}
