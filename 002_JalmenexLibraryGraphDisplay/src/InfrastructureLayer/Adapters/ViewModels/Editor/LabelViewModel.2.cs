/*
 * Label view model for the editor. The text lives in the model's Text property, double-clicking
 * enters edit mode, and leaving edit mode broadcasts a TextChangedMessage. The resize command only
 * ever enlarges the model to the measured size. Validation for IDataErrorInfo runs the Text
 * property's validator on the current text and reports the thrown exception's message, or an empty
 * string when the text is valid.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    /// Predstavlja viewmodel za <see cref="LabelControl"/> koja se koristi u Editoru.
    /// </summary>
    /// <remarks>
    /// Osim funkcionalnosti koju <see cref="VisualTextControlViewModel"/> omogućava, implementira <see cref="DoubleClickCommand"/>
    /// za pokretanje editovanja teksta kontrole, kao i funkcionalnost validacije uz pomoć <see cref="IDataErrorInfo"/> interfejsa.
    /// </remarks>
    public class LabelViewModel : VisualTextControlViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Starts as null! and is assigned in the constructor, so the Text accessor and the
        /// validation code always find it set.
        /// </summary>
        private readonly BasePropertyElement _text = null!;
        
        #region Commands

        /// <summary>
        ///     Predstavlja komandu koja se izvršava kada se promeni veličina kontrole.
        /// </summary>
        public ICommand ResizeCommand { get; }
        #endregion Commands
        
        public LabelViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
            ChangeAlphaChannelService changeAlphaChannelService,
            CalculateHeightForControlWithTextService calculateHeightForControlWithTextService)
            : base(model, themeManager, changeAlphaChannelService, calculateHeightForControlWithTextService)
        {
            // Uses the model's own GetProperty rather than the base helper that the other view
            // models use.
            _text = model.GetProperty("Text");
            
            DoubleClickCommand = new RelayCommand(OnControlDoubleClick);
            // The view passes the measured Size as the command parameter.
            ResizeCommand = new RelayCommand<Size>(OnControlResize);
        }
        
        #region Properties
        
        /// <summary>
        /// The column name is ignored, so every bound property reports the same error as the label
        /// text.
        /// </summary>
        public string this[string columnName] => Error;
        
        /// <summary>
        /// Predstavlja tekst kontrole.
        /// </summary>
        public string Text
        {
            // The as cast yields null when the stored value is not a string.
            get => _text.Value as string;
            set => _text.Value = value;
        }

        public override bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                // Setting the same value does nothing, which avoids a duplicate change
                // notification and a second message.
                if (_isInEditMode == value) return;

                _isInEditMode = value;
                OnPropertyChanged(nameof(IsInEditMode));
                
                // Sent only on the switch from true to false, meaning when editing ends, not when
                // it starts.
                if(!value) Messenger.Send(new TextChangedMessage());
            }
        }

        /// <summary>
        /// Recomputed on every read, so it always reflects the current text.
        /// </summary>
        public string Error => GetValidationError(Text);
        #endregion Properties
        
        private string GetValidationError(string text)
        {
            try
            {
                // Boxed into a local because Validate takes a ref object. Any value the validator
                // writes back is discarded.
                object value = text;
                // With no validator, the null-conditional call skips validation and the text
                // counts as valid.
                _text.PropertyValidator?.Validate(ref value, Model);
                return string.Empty;
            }
            catch (Exception e)
            {
              // The exception message becomes the error text, and an empty string signals valid
              // text.
              return e.Message;  
            }
        }

        private void OnControlDoubleClick() => IsInEditMode = true;

        private void OnControlResize(Size controlSize)
        {
            // Only grows the control. For example, with Width 80, a measured width of 120 sets
            // Model.Width to 120, while a measured width of 60 changes nothing. Height works the
            // same way.
            if (controlSize.Width > Width)
                Model.Width = controlSize.Width;

            if (controlSize.Height > Height)
                Model.Height = controlSize.Height;
        }
    }
}
