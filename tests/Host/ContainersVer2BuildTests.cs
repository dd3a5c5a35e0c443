using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammedRelay;
using Jalmenex.ProgrammedRelay.Properties;
using Jalmenex.Visualization;

namespace Jalmenex.Tests.Host
{
    /// <summary>
    /// The project's build for the shipped ContainersVer2 relay: the logic container, and the graphic display's screens
    /// built by 002's module through the ContainersVer2 builder facade.
    /// </summary>
    [Collection("Forms")]
    public class ContainersVer2BuildTests
    {
        [Fact]
        public void TheContainersVer2RelaysImageHoldsItsDisplaysFileWhichAScreenChanges()
        {
            var chosen = Settings.Default.DeviceDescription;
            Settings.Default.DeviceDescription = "ContainersVer2/DeviceDescription.xml";
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    var image = form.moduleHost.Build(form.BuildNetworks());
                    // The display's configuration file lies at its address (VisuConfigAddress), past the logic container.
                    Assert.True(image.Length > 8192 && image.Take(8192).Any(b => b != 0) && image.Skip(8192).Any(b => b != 0));

                    var group = ((VisualizationAdapter)form.moduleHost.Visualization).GetTreeNodeDescriptions().Single().Children.Last();
                    // A group's first command adds a screen.
                    group.GetContextMenuCommands().First().Command.Execute(() => new ITreeNodeDescription[] { group });
                    Assert.Equal(2, group.Children.Count);

                    var withScreen = form.moduleHost.Build(form.BuildNetworks());
                    Assert.Equal(image.Take(8192), withScreen.Take(8192));
                    Assert.NotEqual(image.Skip(8192), withScreen.Skip(8192));
                    // The added screen left the project modified: closing it asks no question here.
                    form.IsModified = false;
                    form.Close();
                }
            }
            finally
            {
                Settings.Default.DeviceDescription = chosen;
            }
        }
    }
}
