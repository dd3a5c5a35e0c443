/*
 * Connects the screen model to its view and the host's tree. Construction pushes model values into
 * the view, whose change handlers call the Apply methods back into the model. Because the model's
 * setters flag only real changes, that echo leaves IsModified unchanged. After the host edits
 * device parameters, UpdateModelFromParameters copies them into the model through the model's
 * converters and refreshes the view.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.SymbolScreen.Models;
using Jalmenex.SymbolScreen.Properties;
using Jalmenex.SymbolScreen.Views;
using Jalmenex.SymbolScreen.Enums;
using Jalmenex.SymbolScreen.Interfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.SymbolScreen.Presenters
{
    public sealed class SymbolScreenPresenter : INodeContainer, IDisposable
    {
        // To detect redundant calls
        private bool _disposed;

        private readonly SymbolScreenModel _model;
        private readonly TreeNodeEx _root;
        private readonly IScreenView _view;

        public Control TopControl => _view.TopControl;

        public Control Content => _view as Control;

        public SymbolScreenPresenter(SymbolScreenModel model)
        {
            _model = model;
            _view = new SymbolScreenView(this);
            
            _root = new TreeNodeEx(this, new NCommand[0]);
            UpdateTreeNodeText();
            // The model must already be set here, since pushing values into the view fires its
            // handlers, which write into the model.
            UpdateView();
        }

        public void UpdateTreeNodeText()
        {
            _root.Text = Resources.ScreenName;
        }

        public void UpdateModelFromParameters(out string errorString)
        {
            var sb = new StringBuilder();
            // Converters exist only after the model's GetDeviceParameters has been enumerated.
            // Each failure adds one line to the result, so an empty errorString means every
            // conversion succeeded.
            foreach (var valueConvertor in _model.ParameterValueConverters)
            {
                string error;
                if (!valueConvertor.UpdateModel(out error))
                {
                    sb.Append(error + Environment.NewLine);
                }
            }
            errorString = sb.ToString();
            UpdateView();
        }

        public NTreeNode GetTreeNode()
        {
            return _root;
        }

        public IModelInfo GetModelInfo()
        {
            return _model;
        }

        public ValidationResult ValidateData()
        {
            // No checks are made; every state is reported valid.
            return ValidationResult.Success;
        }

        public void UpdateView()
        {
            _view.BackLight = _model.BackLight;
            _view.Brightness = _model.Brightness;
            _view.Contrast = _model.Contrast;
        }

        internal void ApplyBacklight(BackLight value)
        {
            _model.BackLight = value;
        }
        internal void ApplyBrightness(int value)
        {
            _model.Brightness = value;
        }
        internal void ApplyContrast(int value)
        {
            _model.Contrast = value;
        }

        public void Dispose()
        {
            // Repeated calls return here, so the view and tree node are disposed only once.
            if (_disposed)
                return;
            ((Control)_view).Dispose();
            _root.Dispose();
            _disposed = true;
        }
    }
}
