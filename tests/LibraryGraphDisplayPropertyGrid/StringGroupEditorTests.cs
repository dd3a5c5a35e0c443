/*
 * Tests the string group editor view model and its presenters, which pair texts with variable
 * values. Each test builds an editor from StringGroupItem entries and checks the uniqueness check,
 * the filtered texts or a row command. A mocked range validator returns an empty string for every
 * value, meaning no range error.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplayPropertyGrid
{
    public class StringGroupEditorTests
    {
        [Fact]
        public void EditedGroupKeepsOneTextPerValueAndDropsTextsTheDeviceCannotShow()
        {
            var range = Mock.Of<IBindedVariableRangeValueValidator>(validator => validator.IsValid(It.IsAny<uint>()) == string.Empty);
            var editor = new StringGroupEditorViewModel(new[]
            {
                new StringGroupItem("Стоп", 0),
                new StringGroupItem("Stop", 0),
                new StringGroupItem("Пуск", 1),
                new StringGroupItem("\u2603", 2)
            }, VariableType.ExternalDInt, range, "Value", "Text");

            var rows = editor.DynamicStrings.ToList();
            // Rows 0 and 1 share value 0, so the first row is flagged; row 2 has value 1 alone and
            // passes.
            Assert.False(rows[0].UniqueValueValidator.IsValid(rows[0]));
            Assert.True(rows[2].UniqueValueValidator.IsValid(rows[2]));

            // Only the first text for value 0 is kept. The last row is dropped even though its
            // value 2 is unique, because of its escaped character.
            Assert.Equal(new[] { "Стоп", "Пуск" }, editor.StringsWithUniqueVariable.Select(item => item.StringValue));
        }

        [Fact]
        public void RemoveRowWithNoRowSelectedLeavesTheRows()
        {
            var range = Mock.Of<IBindedVariableRangeValueValidator>(validator => validator.IsValid(It.IsAny<uint>()) == string.Empty);
            var editor = new StringGroupEditorViewModel(new[] { new StringGroupItem("Стоп", 0), new StringGroupItem("Пуск", 1) },
                VariableType.ExternalDInt, range, "Value", "Text");
            var presenter = new StringGroupEditorPresenter(editor, Mock.Of<IDialogMessageService>(), 8, range);

            // With no row selected, the remove command is expected to leave both rows in place.
            editor.SelectedRow = null;
            presenter.RemoveRowCommand.Execute(null);

            Assert.Equal(new[] { "Стоп", "Пуск" }, editor.DynamicStrings.Select(row => row.StringValue));
        }

        [Fact]
        public void ToggleButtonStringsTakeAnotherRow()
        {
            var toggleEditor = new ToggleButtonStringGroupEditor();
            // GetVariableType is a non-public instance method, so it is called through reflection
            // to get the type the toggle editor uses.
            var variableType = (VariableType)typeof(ToggleButtonStringGroupEditor)
                .GetMethod("GetVariableType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(toggleEditor, null);
            var range = new ToggleButtonStringRangeValueValidator(ToggleButtonsType.CheckBox);
            var editor = new StringGroupEditorViewModel(new[] { new StringGroupItem("Стоп", 0), new StringGroupItem("Пуск", 1) },
                variableType, range, "Bit", "Text");
            var presenter = toggleEditor.CreateStringGroupEditorPresenter(editor, range, Mock.Of<IDialogMessageService>());

            Assert.True(editor.ContextMenuEnabled);
            presenter.AddRow();

            // The added row gets value 2 and is placed at position 1, not at the end, which gives
            // the order 0, 2, 1.
            Assert.Equal(new uint[] { 0, 2, 1 }, editor.DynamicStrings.Select(row => row.BindedVariableValue));
        }
    }
}
