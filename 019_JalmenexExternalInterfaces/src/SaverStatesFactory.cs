using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.WinForm;
using Nevron.Presentation.Editor.Commands;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Represents memento for a element
    /// </summary>
    public sealed class SaverElementState
    {
        #region Fields
        private IElementState element;
        private Stack<Object> values;
        private Stack<SaverElementState> commands;
        #endregion

        public SaverElementState(IElementState element)
        {
            this.element = element;
            this.values = new Stack<object>();
            this.commands = new Stack<SaverElementState>();
            // Each dependent gets its own saver, built recursively. Pushing onto a stack means
            // they are later visited in reverse of the order returned.
            foreach(IElementState elem in element.GetReferenceElements())
            {
                this.commands.Push(new SaverElementState(elem));
            }
        }

        #region Public members

        public void GetState()
        {
            // First, operations with dependend elements are stored
            foreach (SaverElementState commandBase in this.commands)
                commandBase.GetState();
            // Second, operations with element is stored
            this.element.GetState(this.values);
        }

        /// <summary>
        /// Restores in the opposite order to GetState: the element first, then its dependents.
        /// </summary>
        public void SetState()
        {
            this.element.SetState(this.values);
            foreach (SaverElementState commandBase in this.commands)
                commandBase.SetState();
        }
        #endregion
    }

    /// <summary>
    /// Provides functionality to create memento objects
    /// </summary>
    public sealed class SaverStatesFactory
    {
        /// <summary>
        /// Creates saver for the element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static SaverElementState CreateSaver(IElementState element)
        {
            if(element == null)
                return null;
            SaverElementState saver = new SaverElementState(element);
            // State is captured here, so the saver holds the values as of this call.
            saver.GetState();
            return saver;
        }

        /// <summary>
        /// Restores element state to one saved by memento saver
        /// </summary>
        /// <param name="memento"></param>
        public static void Restore(SaverElementState memento)
        {
            // A null memento, as CreateSaver returns for a null element, is ignored.
            if(memento == null)
                return;
            memento.SetState();
        }
    }
}
