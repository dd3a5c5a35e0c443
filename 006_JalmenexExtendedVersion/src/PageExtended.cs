/*
 * Wizard page that shows a label and an enum drop-down for each parameter passed in its Tag, then
 * writes the choices back. OnSteppedFromPrevious must run first: it snapshots the wizard's page
 * list and fills the panel. StepForward copies each selection into the IParameter held in the
 * combo's Tag and runs the step delegate. OnSteppingToPrevious puts the snapshot back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ExtendedVersion
{
    public partial class PageExtended : UserControl, IWizardPage
    {
        IWizard wizard;
        List<IWizardPage> pagesPrevious;
        readonly Delegate stepMethod;
        List<IParameter> parameters;

        public PageExtended()
        {
            InitializeComponent();
        }
        public PageExtended(Delegate stepMethod) : this()
        {
            this.stepMethod = stepMethod;
            Managers.DisposedComponent.Register(this, new MethodInvoker(delegate { stepMethod = null; }));
        }

        public bool IsSkip => false;

        public string Title => Properties.Resources.SelectOutputElementType;

        public IWizard Wizard
        {
            get
            {
               return wizard;
            }
            set
            {
                wizard = value;
            }
        }
        /// <summary>
        /// Returns false when the step delegate throws, because DynamicInvoke wraps the target's
        /// exception in TargetInvocationException; other exceptions propagate.
        /// </summary>
        public bool StepForward()
        {
            foreach (Control control in flowLayoutPanel.Controls)
            {
                if (control is NComboBox)
                {
                    NComboBox oEComboBox = (NComboBox)control;
                    // A combo with nothing selected leaves its parameter's Value unchanged.
                    if (oEComboBox.SelectedItem != null)
                        (oEComboBox.Tag as IParameter).Value = oEComboBox.SelectedItem.ToString();
                }
            }
            try
            {
                stepMethod.DynamicInvoke();
            }
            catch (TargetInvocationException)
            {
                return false;
            }
            return true;
        }
        public void OnSteppedFromPrevious()
        {
            // Copies the list so that later changes to wizard.Pages don't alter the snapshot that
            // OnSteppingToPrevious restores.
            pagesPrevious = new List<IWizardPage>(wizard.Pages);

            // Label counter starting at 1, so the first parameter's label is the AnalogOutput text
            // followed by 1.
            int nSigm = 1;
            Label label;

            parameters = Tag as List<IParameter>;
            if (parameters == null)
            {
                throw new ArgumentException(Properties.Resources.OutputElementParametersNotDefined);
            }
            // Cleared so that re-entering the page doesn't duplicate controls.
            flowLayoutPanel.Controls.Clear();
            foreach (var parameter in parameters)
            {
                label = new Label { Text = Properties.Resources.AnalogOutput + nSigm++, AutoSize = true, Margin = new Padding(0, 7, 0, 5) };
                flowLayoutPanel.Controls.Add(label);

                // True only for enum types; other parameters get a label but no combo.
                if (parameter.TypeParameter.BaseType == typeof(Enum))
                {
                    var combo = new NComboBox() { ListProperties = { ColumnOnLeft = false }, Width = 180, Tag = parameter };
                    Array.ForEach(parameter.TypeParameter.GetEnumNames(), name =>
                    {
                        var member = typeof(TypeOutputEnum).GetField(name);
                        // Fields marked Browsable(false), such as None, are left out of the list.
                        if (member.GetCustomAttribute<System.ComponentModel.BrowsableAttribute>()?.Browsable ?? true)
                        {
                            var item = new NListBoxItem(member.GetCustomAttribute<MyDescriptionAttribute>().Description) { Tag = (int)member.GetValue(parameter.TypeParameter) };
                            combo.Items.Add(item);
                        }
                    });

                    // The index refers to the filtered list: with None hidden, 1 selects the
                    // second item shown, AnalogueVoltage.
                    if (int.TryParse(parameter.Value, out var index))
                    {
                        combo.SelectedIndex = index;
                    }
                    flowLayoutPanel.Controls.Add(combo);
                    // Breaks the flow after each combo so the next label starts a new row.
                    flowLayoutPanel.SetFlowBreak(combo, true);
                }
            }
        }
        public void OnSteppingToPrevious()
        {
            var p = wizard.Pages;
            p.Clear();
            p.AddRange(pagesPrevious);
        }

        /// <summary>
        /// Maps the interface's Tag to the control's Tag, which OnSteppedFromPrevious reads as the
        /// parameter list.
        /// </summary>
        object IWizardPage.Tag { get => Tag; set => Tag = value; }

        public void OnCancel()
        {
        }

        public void Activate()
        {
        }

        public bool Finish()
        {
            return true;
        }

        public void OnGoingToNext()
        {
        }
    }

    /// <summary>
    /// Values offered in the combo; their text comes from resource keys through MyDescription, and
    /// -1 marks the hidden None entry.
    /// </summary>
    internal enum TypeOutputEnum
    {
        [System.ComponentModel.Browsable(false)]
        None = -1,
        [MyDescription("String1")]
        Discret = 0,
        [MyDescription("String2")]
        AnalogueVoltage,
        [MyDescription("String3")]
        AnalogueCurrent
    }
}
