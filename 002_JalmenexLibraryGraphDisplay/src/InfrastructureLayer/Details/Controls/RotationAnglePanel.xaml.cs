using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls
{
    public class RotationAnglePanel : UserControl, IComponentConnector
    {
        private bool _contentLoaded;

        public RotationAnglePanel() => this.InitializeComponent();

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "6.0.10.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }

            this._contentLoaded = true;
            var resourceLocator = new Uri("/Jalmenex;component/infrastructurelayer/details/controls/rotationanglepanel.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "6.0.10.0")]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "6.0.10.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
