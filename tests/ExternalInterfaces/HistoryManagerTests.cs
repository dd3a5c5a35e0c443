using Jalmenex.ExternalInterfaces;

namespace Jalmenex.Tests.ExternalInterfaces
{
    public class HistoryManagerTests
    {
        /// <summary>An edit of a counter, as a diagram command records it.</summary>
        private sealed class Add : IHistoryCommand
        {
            /// <summary>
            /// An array, so every command edits the same shared counter.
            /// </summary>
            private readonly int[] _counter;
            private readonly int _amount;

            public Add(int[] counter, int amount)
            {
                _counter = counter;
                _amount = amount;
                // The constructor applies the edit. Record therefore stores an edit that is
                // already done and does not run it: after the two records the counter is 11.
                _counter[0] += amount;
            }

            public bool Execute()
            {
                _counter[0] += _amount;
                return true;
            }

            public bool UnExecute()
            {
                _counter[0] -= _amount;
                return true;
            }
        }

        [Fact]
        public void Undo_and_redo_replay_the_recorded_edits()
        {
            var counter = new int[1];
            var history = new HistoryManager();
            history.Start();
            history.Record(new Add(counter, 1));
            history.Record(new Add(counter, 10));

            history.Undo();
            history.Undo();
            Assert.Equal(0, counter[0]);
            Assert.False(history.CanUndo());

            history.Redo();
            // Redo replays only Add(1), leaving Add(10) still redoable.
            Assert.Equal(1, counter[0]);
            Assert.True(history.CanRedo());
        }

        [Fact]
        public void A_new_edit_clears_redo_and_a_paused_history_records_nothing()
        {
            var counter = new int[1];
            var history = new HistoryManager();
            history.Start();
            history.Record(new Add(counter, 1));
            history.Undo();

            history.Record(new Add(counter, 2));
            Assert.False(history.CanRedo());

            history.Pause(() => history.Record(new Add(counter, 3)));
            history.Undo();
            Assert.False(history.CanUndo());
            // 1 - 1 + 2 + 3 - 2 = 3: the paused Add(3) is applied but not recorded, so Undo
            // reverts only Add(2).
            Assert.Equal(3, counter[0]);
        }
    }
}
