using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammedRelay;
using Jalmenex.ProgrammedRelay.Properties;
using Jalmenex.Visualization;

namespace Jalmenex.Tests.Host
{
    [Collection("Forms")]
    public class ContainersVer2DesignerTests
    {
        [Fact]
        public void TheContainersVer2RelayAsTheProgramsDeviceGetsTheGraphicModuleWithItsDefaultScreens()
        {
            var chosen = Settings.Default.DeviceDescription;
            Settings.Default.DeviceDescription = "ContainersVer2/DeviceDescription.xml";
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    var module = Assert.IsType<VisualizationAdapter>(form.moduleHost.Visualization);
                    // 002's default tree for the low-resources display: the system group and the first user group with its screen.
                    var root = Assert.Single(module.GetTreeNodeDescriptions());
                    Assert.Equal(2, root.Children.Count);
                    Assert.Single(root.Children.Last().Children);
                    // Closing the program releases the module (its messenger registrations with it).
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
