/*
 * Lets a text control in the graphic editor show and edit the group of dynamic strings held in the
 * model's "Strings" property. A double click builds an editor view model from the stored strings
 * and turns on edit mode. Turning edit mode off reads the editor's strings back and wraps them in
 * a new DynamicStringGroup, which is written to the property only when it differs. Text shows the
 * stored group's text, or a resource title when the property or its value is absent.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.Models;
using System.Linq;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class DynamicTextViewModel : VisualTextControlViewModel
    {
        private DynamicStringsEditorViewModel _editorViewModel;

        public DynamicTextViewModel(VisualControlModel model)
            : base(model)
        {
            DoubleClickCommand = new RelayCommand(OnControlDoubleClick);
        }

        private void OnControlDoubleClick()
        {
            if (IsInEditMode)
                return;

            // OfType passes only DynamicString items to the editor, leaving out any other
            // IDynamicString implementations; a missing property or group passes null.
            var dynamicStrings = _model.GetProperty("Strings")?.Value as IDynamicStringGroup;
            EditorViewModel = new DynamicStringsEditorViewModel(dynamicStrings?.Strings?.OfType<DynamicString>());

            IsInEditMode = true;
        }

        public DynamicStringsEditorViewModel EditorViewModel
        {
            get => _editorViewModel;
            private set
            {
                _editorViewModel = value;

                RaisePropertyChanged(nameof(EditorViewModel));
            }
        }

        public string Text => _model.GetProperty("Strings")?.Value?.ToString() ?? Properties.Resources.ControlDynamicTextTitle;

        public override bool IsInEditMode
        {
            get => base.IsInEditMode;
            set
            {
                base.IsInEditMode = value;

                var stringProperty = _model.GetProperty("Strings");

                if (!value && stringProperty != null)
                {
                    var dynamicstrings = EditorViewModel?.StringsWithUniqueVariable;

                    // With no editor view model, or no strings from it, the stored value is left
                    // untouched.
                    if (dynamicstrings == null)
                        return;

                    DynamicStringGroup newModel = new DynamicStringGroup()
                    {
                        DynamicStrings = dynamicstrings,                        
                    };

                    var oldModel = stringProperty.Value as IDynamicStringGroup;

                    // Skipping an equal group leaves the property unassigned when nothing changed;
                    // for a DynamicStringGroup, equality compares the strings in order.
                    if (oldModel != null && oldModel.Equals(newModel))
                        return;

                    stringProperty.Value = newModel;
                }
            }
        }
    }
}
