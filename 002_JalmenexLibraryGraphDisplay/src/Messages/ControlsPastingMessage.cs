/*
 * Carries pasted controls and a target screen Guid, plus a Cancel flag that starts false and can
 * be set; the controls sequence is stored as given, not copied.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class ControlsPastingMessage
    {
        public IEnumerable<IControl> Controls { get; }

        public Guid TargetScreenId { get; }

        public bool Cancel { get; set; }

        public ControlsPastingMessage(IEnumerable<IControl> controls, Guid targetScreenId)
        {
            this.Controls = controls;
            this.TargetScreenId = targetScreenId;
        }
    }
}
