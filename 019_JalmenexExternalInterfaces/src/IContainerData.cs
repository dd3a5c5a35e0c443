/*
 * Describes a UI component that exposes a Control and is initialised with a container and further
 * controls. It raises events for scale changes, grid enabling, item selection, renaming, and
 * adding or deleting containers, and UpdateCommands takes a container.
 */
using System;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    public interface IContainerData
    {
        Control Control { get;  }
        void InitializingContainer(Control container, params Control[] args);
        event EventHandler<ObjectEventArgs> ScaleValueChanged;
        event EventHandler<ObjectEventArgs> GridEnabled;
        event EventHandler<ObjectEventArgs> ItemSelected;
        event EventHandler<ControlEventArgs> NameItemChanged;

        event EventHandler<ObjectEventArgs> AddingContainer;
        event EventHandler<ObjectEventArgs> DeletingContainer;
        void UpdateCommands(Control container);
    }
    
}
