using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.ProgrammedRelay;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Tests.Host
{
    [Collection("Forms")]
    public class InputOutputSheetTests
    {
        static T Find<T>(Control control) where T : Control =>
            control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(item => item != null);

        [Fact]
        public void ASelectedInputShowsItsSheetWhichRejectsAFilterOutOfRange()
        {
            using (var form = new Form1())
            {
                form.Show();
                var input = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[1];
                form.deviceTree.SelectedNode = input;
                var grid = Find<PropertyGrid>(form);
                var sheet = (IDynamicElementProperties)grid.SelectedObject;
                Assert.Same(input.ParamsContainer.GetModelInfo(), sheet.Model);

                // The grid commits what the row's converter gives (the old value for 300); when the row is left, the host shows why.
                var root = grid.SelectedGridItem;
                // The root's items are categories with the rows one level below, so the flattening
                // covers every row.
                while (root.Parent != null)
                    root = root.Parent;
                var rows = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).ToList();
                var filter = rows.Single(row => row.PropertyDescriptor.Name == "Filter");
                grid.SelectedGridItem = filter;
                // The row is passed as the converter's context, as the grid passes it. For 300 the
                // converter hands back the old value instead of throwing.
                filter.PropertyDescriptor.SetValue(sheet, filter.PropertyDescriptor.Converter.ConvertFrom((ITypeDescriptorContext)filter, CultureInfo.CurrentCulture, "300"));
                string message = null;
                // The message box shown when the row is left is modal and blocks the next line. A
                // Forms timer still ticks in its loop, reads the label and closes the box.
                var timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    // Any modal open form is taken to be the message box.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Modal);
                    if (box == null)
                        return;
                    timer.Stop();
                    message = Find<Label>(box).Text;
                    box.Close();
                };
                timer.Start();
                // Moving the selection to another row is what makes the host show the refusal.
                grid.SelectedGridItem = rows.First(row => row != filter);
                timer.Dispose();

                // The stored value stays 0, and the message names 255 as the limit.
                Assert.Equal(0, TypeDescriptor.GetProperties(sheet)["Filter"].GetValue(sheet));
                Assert.Contains("255", message);
            }
        }

        [Fact]
        public void TheUniversalInputShowsTheParametersAndDefaultsThatItsDescriptionFilesGive()
        {
            using (var form = new Form1())
            {
                form.Show();
                form.deviceTree.SelectedNode = ((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes.Cast<TreeNode>().Single(node => node.Text == "U1");
                var sheet = (IDynamicElementProperties)Find<PropertyGrid>(form).SelectedObject;

                Assert.Equal(new[] { "Mode", "Filter", "Comment" }, TypeDescriptor.GetProperties(sheet).Cast<PropertyDescriptor>().Select(pd => pd.Name));
                Assert.Equal("{\"Comment\":null,\"ParameterValues\":{\"Mode\":0,\"Filter\":10}}", ((IModelSerializable)sheet).Serialize());
            }
        }

        [Fact]
        public void TheUniversalInputsGridRejectsAFilterOutOfRangeAndShowsOrHidesFilterAsModeIsPicked()
        {
            using (var form = new Form1())
            {
                form.Show();
                form.deviceTree.SelectedNode = ((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes.Cast<TreeNode>().Single(node => node.Text == "U1");
                var grid = Find<PropertyGrid>(form);
                GridItem Row(string label)
                {
                    var root = grid.SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    return root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).SingleOrDefault(row => row.Label == label);
                }
                // The row takes the text typed or picked, as Mono's grid hands it on; the grid says why it refuses it.
                bool Commit(string label, string text, out string error)
                {
                    // SetValue(object, out string) is reached by reflection. After Invoke,
                    // arguments[1] holds the out error.
                    var arguments = new object[] { text, null };
                    var committed = (bool)Row(label).GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(Row(label), arguments);
                    error = (string)arguments[1];
                    // DoEvents lets the sheet rebuild its rows so Row sees whether Filter is
                    // shown.
                    Application.DoEvents();
                    return committed;
                }

                Assert.False(Commit("Filter", "70000", out var refused));
                Assert.Contains("70000", refused);
                Assert.True(Commit("Mode", "Analog", out _));
                // In Analog mode Filter is not a row, so SingleOrDefault gives null.
                Assert.Null(Row("Filter"));
                Assert.True(Commit("Mode", "Discrete", out _));
                // Back in Discrete mode, Filter returns with its default of 10.
                Assert.Equal((ushort)10, Row("Filter").Value);
            }
        }

        [Fact]
        public void TheContainersVer2RelaysInputShowsTheParametersOfItsConfigurationCatalog()
        {
            using (var form = new Form1())
            {
                form.Show();
                form.deviceTree.SelectedNode = form.deviceTree.Nodes[1].Nodes.Cast<TreeNode>().Single(node => node.Text == "DI1");
                var sheet = (IDynamicElementProperties)Find<PropertyGrid>(form).SelectedObject;

                // Single asserts the catalog gives this input exactly one parameter.
                var filter = ((ParameterModel)((DynamicInputOutputModel)sheet.Model).ParameterModels.Single()).ParameterDescriptor;
                Assert.Equal(("Filter", 6, "PARAMS", "M0x06"), (filter.Name, filter.UniqueId, filter.ContainerName, filter.PropertyName));
                Assert.Equal(("10", "0", "255"), (filter.DefaultValue, filter.MinValue, filter.MaxValue));
            }
        }
    }
}
