using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.UndoRedo;

namespace Jalmenex.Tests.LibraryGraphDisplay
{
    public class UndoRedoTests
    {
        [Fact]
        public void PropertyChangeIsUndoneAndRedone()
        {
            var property = new PropertyValue("Text", VariableType.String) { Value = "old" };
            var history = new ScreenHistoryManager();
            // As the editor records it: every change that affects history becomes a step.
            property.ValueChanged += (sender, args) =>
            {
                // Only changes flagged as affecting history become steps. A change without the
                // flag is not recorded, so it cannot be undone.
                if (args.AffectsHistory)
                    history.PushNewCommand(new PropertyChangedHistoryCommand(property, args.OldValue, property.Value));
            };

            property.Value = "new";
            history.Undo();
            Assert.Equal("old", property.Value);
            // Undo moves the step to the redo side and does not discard it.
            Assert.True(history.CanRedo);

            // Replaying a step records nothing, so redo stays possible.
            history.Redo();
            Assert.Equal("new", property.Value);
            Assert.True(history.CanUndo);
            Assert.False(history.CanRedo);
        }

        [Fact]
        public void NewEditAfterUndoDropsTheRedoBranch()
        {
            var property = new PropertyValue("Text", VariableType.String) { Value = "a" };
            var history = new ScreenHistoryManager();
            history.PushNewCommand(new PropertyChangedHistoryCommand(property, "a", "b"));
            history.Undo();

            // A new step pushed after an undo discards the undone "a" to "b" step, so there is
            // nothing left to redo.
            history.PushNewCommand(new PropertyChangedHistoryCommand(property, "a", "c"));

            Assert.False(history.CanRedo);
        }
    }
}
