/*
 * Offers a Delete command only for ScreenBaseShape elements. Clicking it asks the loop view to
 * remove its selected screen shapes, rather than running a plain node deletion.
 */
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class ScreenViewModelDeleteCommandFactory : ContextCommandsFactory
    {
        private readonly LoopDrawingView _loopView;
        public ScreenViewModelDeleteCommandFactory(LoopDrawingView loopView, ContextCommandsFactory nextFactory = null) : base(nextFactory)
        {
            _loopView = loopView;
        }

        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            if (element is not ScreenBaseShape)
            {
                yield break;
            }

            // A new command and handler are created on every request, unlike the cached command in
            // DeleteCommandsFactory.
            var command = new NCommand(new NCommandProperties()
            {
                Text = Properties.Resources.String27,
                ImageInfo = { Image = Jalmenex.ExternalInterfaces.Properties.Resources.Delete_16 }
            });
            command.Click += (a, b) => _loopView.RemoveSelectedScreenShapes();
            yield return command;
        }
    }
}
