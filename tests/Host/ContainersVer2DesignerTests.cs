using System.Drawing;
using System.Windows.Forms;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammedRelay;
using Jalmenex.ProgrammedRelay.Properties;
using Jalmenex.Visualization;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Tests.Host
{
    [Collection("Forms")]
    public class ContainersVer2DesignerTests
    {
        [Fact]
        public void TheContainersVer2RelayAsTheProgramsDeviceGetsTheGraphicModuleWithItsDefaultScreens()
        {
            // DeviceDescription is a persisted setting; it is restored in finally so other tests
            // start with the program's own choice.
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

        [Fact]
        public void TheScreensTreesCommandsChangeTheTreeAndModifyTheProject()
        {
            var chosen = Settings.Default.DeviceDescription;
            Settings.Default.DeviceDescription = "ContainersVer2/DeviceDescription.xml";
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    var tree = All(form).OfType<VisualizationTreeView>().Single();
                    // The commands as the user runs them: the node is selected and its context menu opened.
                    NCommand Command(NTreeNode node, int index)
                    {
                        tree.SelectedNode = node;
                        node.ContextMenu.Show(tree, Point.Empty);
                        node.ContextMenu.Close();
                        return node.ContextMenu.Commands[index];
                    }
                    var root = tree.Nodes[0];

                    // «Add group» gives a group with its first screen; «add screen» a second one.
                    var addGroup = Command(root, 0);
                    Assert.True(addGroup.Enabled);
                    addGroup.PerformClick();
                    Assert.True(form.IsModified);
                    // The root already has two groups, so the new one is the third.
                    var group = root.Nodes[2];
                    Command(group, 0).PerformClick();
                    Assert.Equal(2, group.Nodes.Count);

                    // «Delete» removes a screen, then the whole group.
                    form.IsModified = false;
                    // Command indexes are positions in the node's menu: 0 adds, 3 deletes a group,
                    // 4 deletes a screen.
                    Command(group.Nodes[1], 4).PerformClick();
                    Assert.Single(group.Nodes);
                    Command(group, 3).PerformClick();
                    Assert.Equal(2, root.Nodes.Count);
                    Assert.True(form.IsModified);

                    // Cleared so the form closes with no unsaved changes.
                    form.IsModified = false;
                    form.Close();
                }
            }
            finally
            {
                Settings.Default.DeviceDescription = chosen;
            }
        }

        [Fact]
        public void AScreenRenamedInTheGridKeepsItsNameInTheSavedProject()
        {
            var chosen = Settings.Default.DeviceDescription;
            Settings.Default.DeviceDescription = "ContainersVer2/DeviceDescription.xml";
            // GetTempFileName creates the file; it is deleted in finally.
            string file = System.IO.Path.GetTempFileName();
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    var tree = All(form).OfType<VisualizationTreeView>().Single();
                    // The screen of the first user group in the default tree.
                    tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[0];
                    // The name row takes the typed text as Mono's grid hands it on.
                    var grid = (PropertyGrid)All(form).OfType<ScreensManagerView>().Single().PropertyControl;
                    var root = grid.SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    var row = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).Single(item => item.PropertyDescriptor.Name == "Title");
                    // SetValue is looked up on the row's runtime type, not on GridItem; its second
                    // parameter is an out string, hence MakeByRefType and the null slot.
                    row.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(row, new object[] { "Main", null });
                    Assert.Equal("Main", tree.Nodes[0].Nodes[1].Nodes[0].Text);
                    form.Save(file);
                    form.Close();
                }
                using (var form = new Form1())
                {
                    form.Show();
                    // A second form opens the saved file, so the name must come from the project
                    // file rather than memory.
                    form.Open(file);
                    Assert.Equal("Main", All(form).OfType<VisualizationTreeView>().Single().Nodes[0].Nodes[1].Nodes[0].Text);
                    form.Close();
                }
            }
            finally
            {
                System.IO.File.Delete(file);
                Settings.Default.DeviceDescription = chosen;
            }
        }

        /// <summary>
        /// Every descendant, depth-first, excluding the control itself.
        /// </summary>
        static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
    }
}
