/*
 * Exposes one LoopFault to a grid row as bindable properties. Each setter first writes the value
 * into the wrapped LoopFault and then raises a change notification with the property's name. Old
 * and new values are not compared, so every assignment notifies. Display attributes supply the
 * captions that the editor's columns use.
 */
using System.Collections.Generic;
using MVP;
using Jalmenex.General.Misc;
using Jalmenex.ProgrammableRelay.Communication;
using Jalmenex.Visualization.Entities;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.GeneralResources;

namespace Jalmenex.Visualization.Presenters
{
    internal sealed class LoopFaultViewModel : BaseViewModelWithValidation, IVariableDescriptorContainer
    {
        /// <summary>
        /// The instance passed in is kept and returned by GetModel, so edits made here are already
        /// in the model.
        /// </summary>
        private readonly LoopFault _loopFault;

        public LoopFaultViewModel(LoopFault loopFault)
        {
            _loopFault = loopFault;
        }

        [MyDisplayNameAttribute("String4")]
        public string Text
        {
            get { return _loopFault.Text; }
            set
            {
                _loopFault.Text = value;
                OnPropertyChanged("Text");
            }
        }

        [MyDisplayNameAttribute("VariableString")]
        public Jalmenex.ProgrammableRelay.IVariableDescriptor VariableDescriptor
        {
            get { return _loopFault.VariableDescriptor; }
            set
            {
                _loopFault.VariableDescriptor = value;
                OnPropertyChanged("VariableDescriptor");
            }
        }

        /// <summary>
        /// Stored in the model and notified like the other properties, although the editor's column
        /// list does not show it.
        /// </summary>
        [MyDisplayNameAttribute("String53")]
        public ValueRange VariableValue
        {
            get { return _loopFault.VariableValue; }
            set
            {
                _loopFault.VariableValue = value;
                OnPropertyChanged("VariableValue");
            }
        }


        [MultilingualDisplayName("TransitionToScreen")]
        public Screen Transition
        {
            get { return _loopFault.Transition; }
            set
            {
                _loopFault.Transition = value;
                OnPropertyChanged("Transition");
            }
        }

        [MultilingualDisplayName("Comment")]
        public string Comment
        {
            get { return _loopFault.Comment; }
            set
            {
                _loopFault.Comment = value;
                OnPropertyChanged("Comment");
            }
        }

        public IEnumerable<Jalmenex.ProgrammableRelay.IVariableDescriptor> GetVariableDescriptors()
        {
            // Always yields exactly one item, which is null when no variable is assigned.
            yield return _loopFault.VariableDescriptor;
        }
        
        internal LoopFault GetModel()
        { return _loopFault; }
    }
}
