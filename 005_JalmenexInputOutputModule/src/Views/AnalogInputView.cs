/*
 * An editor panel for an analog input model that displays the presenter's values and sends edits
 * back to it. The presenter holds every value and does the parsing. Each text box's Validating
 * handler passes the raw text to an Apply method. If that call throws, the handler shows the
 * message and cancels the focus change. It then rewrites the box from the presenter's formatted
 * string. Combo box changes set work mode or sensor type directly and then enable or disable the
 * dependent fields. UpdateView refreshes every control from the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using Jalmenex.InputOutputModule.Enums;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.InputOutputModule.Properties;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InputOutputModule.Views;

public class AnalogInputView : UserControl, INodeContainer, IDisposable
{
    /// <summary>
    /// The only holder of the model. The view keeps no values of its own, so controls are always
    /// refilled from here.
    /// </summary>
    private readonly AnalogInputPresenter _presenter;
    private readonly TreeNodeEx _treeNode;
    private Label workModeLabel;
    private NComboBox workModeCombobox;
    private NGroupBox analogGroupBox;
    private NTextBox highTextBox;
    private Label highLabel;
    private NTextBox lowTextBox;
    private Label lowLabel;
    private NComboBox sensorCombobox;
    private Label sensorLabel;
    private NGroupBox discreteGroupBox;
    private NTextBox level1TextBox;
    private Label level1Label;
    private NTextBox level0TextBox;
    private Label level0Label;
    private Label filterLabel;
    private NTextBox filterTextBox;
    private NTextBox commentTextBox;
    private Label commentLabel;
    private NTextBox dotTextBox;
    private Label dotLabel;
    private IContainer components;
    public Control TopControl => null;

    public Control Content => this;

    public AnalogInputView()
    {
        InitializeComponent();
    }

    public AnalogInputView(AnalogInputPresenter presenter, IDeviceDescriptor descriptor)
        : this()
    {
        _presenter = presenter;
        // A tree node with no commands. It is released by the Disposed handler added below, not by
        // Dispose(bool).
        _treeNode = new TreeNodeEx(this, new NCommand[0]);
        workModeCombobox.FillComboBox<TypeInputEnum>();
        DeviceDescription description = descriptor.GetDeviceDescription();
        // The sensor list comes from the device description passed in, so which sensor types can
        // be picked depends on that descriptor.
        sensorCombobox.Items.AddRange(description.GetComboBoxItemsForDevice<TypeSensorEnum>());
        workModeCombobox.SelectedIndexChanged += OnWorkModeComboboxSelectedIndexChanged;
        sensorCombobox.SelectedIndexChanged += OnSensorComboboxSelectedIndexChanged;
        filterTextBox.Validating += OnFilterTextBoxValidating;
        level0TextBox.Validating += OnLevel0TextBoxValidating;
        level1TextBox.Validating += OnLevel1TextBoxValidating;
        lowTextBox.Validating += OnLowTextBoxValidating;
        highTextBox.Validating += OnHighTextBoxValidating;
        dotTextBox.Validating += OnDotTextBoxValidating;
        commentTextBox.Validated += OnCommentTextBoxValidated;
        // The handlers are attached before this call. Selecting the presenter's work mode and
        // sensor type inside UpdateView therefore raises the SelectedIndexChanged handlers when
        // the index changes. That is the only place the sensor-dependent enabling gets set.
        UpdateView();
        ApplyWorkModeVisualChanges(_presenter.WorkMode);
        Disposed += delegate
        {
            _treeNode.Dispose();
        };
    }

    private void OnSensorComboboxSelectedIndexChanged(object sender, EventArgs e)
    {
        TypeSensorEnum typeSensorEnum = (TypeSensorEnum)sensorCombobox.SelectedItem;
        _presenter.SensorType = typeSensorEnum;
        // For a resistance sensor the limits are refilled from the presenter because the
        // presenter may have reset them after SensorType changed.
        if (typeSensorEnum == TypeSensorEnum.Resistance)
        {
            lowTextBox.Text = _presenter.LowLimitAsString;
            highTextBox.Text = _presenter.HighLimitAsString;
        }
        // The dot value can only be edited for a current sensor; the limits can be edited for any sensor
        // but a resistance one.
        dotLabel.Enabled = (dotTextBox.Enabled = typeSensorEnum == TypeSensorEnum.Current);
        lowLabel.Enabled = (lowTextBox.Enabled = typeSensorEnum != TypeSensorEnum.Resistance);
        highLabel.Enabled = (highTextBox.Enabled = typeSensorEnum != TypeSensorEnum.Resistance);
    }

    private void OnWorkModeComboboxSelectedIndexChanged(object sender, EventArgs e)
    {
        TypeInputEnum workMode = (TypeInputEnum)workModeCombobox.SelectedItem;
        try
        {
            // The setter may reject the mode. On failure, UpdateView puts every control back to
            // the presenter's values. That resets this combo and raises this handler again with
            // the accepted mode.
            _presenter.WorkMode = workMode;
        }
        catch (Exception exception)
        {
            MessageBoxEx.Show(exception.Message, Resources.InputError, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, this);
            UpdateView();
        }
        // Runs on both paths, so the group boxes and filter text follow the mode the presenter
        // actually holds, not the one picked.
        ApplyWorkModeVisualChanges(_presenter.WorkMode);
        filterTextBox.Text = _presenter.FilterAsString;
    }

    private void OnCommentTextBoxValidated(object sender, EventArgs e)
    {
        // Set on Validated with no parsing or error path, so any text is accepted as the comment.
        _presenter.Comment = commentTextBox.Text;
    }

    private void OnDotTextBoxValidating(object sender, CancelEventArgs e)
    {
        try
        {
            _presenter.ApplyDotValue(dotTextBox.Text);
        }
        catch (Exception ex)
        {
            // Cancel keeps focus in the box. The rewrite below runs in either case. For example,
            // typing "abc" shows the error and then replaces the text with the presenter's current
            // dot value.
            e.Cancel = true;
            ShowErrorMessage(ex.Message);
        }
        dotTextBox.Text = _presenter.DotValueAsString;
    }

    private void OnHighTextBoxValidating(object sender, CancelEventArgs e)
    {
        try
        {
            _presenter.ApplyHighLimit(highTextBox.Text);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex.Message);
            e.Cancel = true;
        }
        highTextBox.Text = _presenter.HighLimitAsString;
    }

    private void OnLowTextBoxValidating(object sender, CancelEventArgs e)
    {
        try
        {
            _presenter.ApplyLowLimit(lowTextBox.Text);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex.Message);
            e.Cancel = true;
        }
        lowTextBox.Text = _presenter.LowLimitAsString;
    }

    private void OnLevel1TextBoxValidating(object sender, CancelEventArgs e)
    {
        try
        {
            _presenter.ApplyLevel1(level1TextBox.Text);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex.Message);
            e.Cancel = true;
        }
        level1TextBox.Text = _presenter.Level1AsString;
    }

    private void OnLevel0TextBoxValidating(object sender, CancelEventArgs e)
    {
        try
        {
            _presenter.ApplyLevel0(level0TextBox.Text);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex.Message);
            e.Cancel = true;
        }
        level0TextBox.Text = _presenter.Level0AsString;
    }

    /// <summary>
    /// Same pattern as the other numeric fields. The filter box is outside both group boxes, so it
    /// stays editable in either work mode.
    /// </summary>
    private void OnFilterTextBoxValidating(object sender, CancelEventArgs e)
    {
        try
        {
            _presenter.ApplyFilter(filterTextBox.Text);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex.Message);
            e.Cancel = true;
        }
        filterTextBox.Text = _presenter.FilterAsString;
    }

    private void UpdateView()
    {
        // The combo boxes are set first because their handlers can change the enabled state and
        // text of the fields that follow.
        workModeCombobox.SelectedItem = _presenter.WorkMode;
        filterTextBox.Text = _presenter.FilterAsString;
        sensorCombobox.SelectedItem = _presenter.SensorType;
        lowTextBox.Text = _presenter.LowLimitAsString;
        highTextBox.Text = _presenter.HighLimitAsString;
        dotTextBox.Text = _presenter.DotValueAsString;
        level0TextBox.Text = _presenter.Level0AsString;
        level1TextBox.Text = _presenter.Level1AsString;
        commentTextBox.Text = _presenter.Comment;
    }

    public void UpdateTreeNodeText()
    {
    }

    /// <summary>
    /// Hands back the presenter's accumulated error text and then reloads every control, so values
    /// changed elsewhere show here.
    /// </summary>
    public void UpdateModelFromParameters(out string error)
    {
        error = _presenter.Errors;
        UpdateView();
    }

    public NTreeNode GetTreeNode() => _treeNode;

    public IModelInfo GetModelInfo() => _presenter.Model;

    /// <summary>
    /// Always succeeds. Each field is checked when it loses focus instead.
    /// </summary>
    public ValidationResult ValidateData() => ValidationResult.Success;

    /// <summary>
    /// Analogue enables only the analog group, and Discret enables only the discrete group. Any
    /// other mode disables both.
    /// </summary>
    private void ApplyWorkModeVisualChanges(TypeInputEnum workMode)
    {
        analogGroupBox.Enabled = workMode == TypeInputEnum.Analogue;
        discreteGroupBox.Enabled = workMode == TypeInputEnum.Discret;
    }

    private void ShowErrorMessage(string message)
    {
        MessageBoxEx.Show(message, Resources.InputError, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, this);
    }

    protected override void Dispose(bool disposing)
    {
        // Only the designer components are disposed here. The tree node is released through the
        // Disposed event.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. Text, positions and sizes come from the resource file, and every text box
    /// and combo box gets the same light grey palette. Layout is suspended until all controls are
    /// added.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AnalogInputView));
        workModeLabel = new Label();
        workModeCombobox = new NComboBox();
        analogGroupBox = new NGroupBox();
        dotTextBox = new NTextBox();
        dotLabel = new Label();
        highTextBox = new NTextBox();
        highLabel = new Label();
        lowTextBox = new NTextBox();
        lowLabel = new Label();
        sensorCombobox = new NComboBox();
        sensorLabel = new Label();
        discreteGroupBox = new NGroupBox();
        level1TextBox = new NTextBox();
        level1Label = new Label();
        level0TextBox = new NTextBox();
        level0Label = new Label();
        filterLabel = new Label();
        filterTextBox = new NTextBox();
        commentTextBox = new NTextBox();
        commentLabel = new Label();
        analogGroupBox.SuspendLayout();
        discreteGroupBox.SuspendLayout();
        SuspendLayout();
        componentResourceManager.ApplyResources(workModeLabel, "workModeLabel");
        workModeLabel.Name = "workModeLabel";
        workModeCombobox.ListProperties.ColumnOnLeft = false;
        componentResourceManager.ApplyResources(workModeCombobox, "workModeCombobox");
        workModeCombobox.Name = "workModeCombobox";
        workModeCombobox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        workModeCombobox.Palette.BlendStyle = (BlendStyle)2;
        workModeCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
        analogGroupBox.Controls.Add(dotTextBox);
        analogGroupBox.Controls.Add(dotLabel);
        analogGroupBox.Controls.Add(highTextBox);
        analogGroupBox.Controls.Add(highLabel);
        analogGroupBox.Controls.Add(lowTextBox);
        analogGroupBox.Controls.Add(lowLabel);
        analogGroupBox.Controls.Add(sensorCombobox);
        analogGroupBox.Controls.Add(sensorLabel);
        componentResourceManager.ApplyResources(analogGroupBox, "analogGroupBox");
        analogGroupBox.Name = "analogGroupBox";
        analogGroupBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        analogGroupBox.Palette.BlendStyle = (BlendStyle)2;
        analogGroupBox.Palette.Window = Color.FromArgb(245, 245, 245);
        analogGroupBox.TabStop = false;
        componentResourceManager.ApplyResources(dotTextBox, "dotTextBox");
        dotTextBox.Name = "dotTextBox";
        dotTextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        dotTextBox.Palette.BlendStyle = (BlendStyle)2;
        dotTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(dotLabel, "dotLabel");
        dotLabel.Name = "dotLabel";
        componentResourceManager.ApplyResources(highTextBox, "highTextBox");
        highTextBox.Name = "highTextBox";
        highTextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        highTextBox.Palette.BlendStyle = (BlendStyle)2;
        highTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(highLabel, "highLabel");
        highLabel.Name = "highLabel";
        componentResourceManager.ApplyResources(lowTextBox, "lowTextBox");
        lowTextBox.Name = "lowTextBox";
        lowTextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        lowTextBox.Palette.BlendStyle = (BlendStyle)2;
        lowTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(lowLabel, "lowLabel");
        lowLabel.Name = "lowLabel";
        sensorCombobox.ListProperties.ColumnOnLeft = false;
        componentResourceManager.ApplyResources(sensorCombobox, "sensorCombobox");
        sensorCombobox.Name = "sensorCombobox";
        sensorCombobox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        sensorCombobox.Palette.BlendStyle = (BlendStyle)2;
        sensorCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(sensorLabel, "sensorLabel");
        sensorLabel.Name = "sensorLabel";
        discreteGroupBox.Controls.Add(level1TextBox);
        discreteGroupBox.Controls.Add(level1Label);
        discreteGroupBox.Controls.Add(level0TextBox);
        discreteGroupBox.Controls.Add(level0Label);
        componentResourceManager.ApplyResources(discreteGroupBox, "discreteGroupBox");
        discreteGroupBox.Name = "discreteGroupBox";
        discreteGroupBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        discreteGroupBox.Palette.BlendStyle = (BlendStyle)2;
        discreteGroupBox.Palette.Window = Color.FromArgb(245, 245, 245);
        discreteGroupBox.TabStop = false;
        componentResourceManager.ApplyResources(level1TextBox, "level1TextBox");
        level1TextBox.Name = "level1TextBox";
        level1TextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        level1TextBox.Palette.BlendStyle = (BlendStyle)2;
        level1TextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(level1Label, "level1Label");
        level1Label.Name = "level1Label";
        componentResourceManager.ApplyResources(level0TextBox, "level0TextBox");
        level0TextBox.Name = "level0TextBox";
        level0TextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        level0TextBox.Palette.BlendStyle = (BlendStyle)2;
        level0TextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(level0Label, "level0Label");
        level0Label.Name = "level0Label";
        componentResourceManager.ApplyResources(filterLabel, "filterLabel");
        filterLabel.Name = "filterLabel";
        componentResourceManager.ApplyResources(filterTextBox, "filterTextBox");
        filterTextBox.Name = "filterTextBox";
        filterTextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        filterTextBox.Palette.BlendStyle = (BlendStyle)2;
        filterTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(commentTextBox, "commentTextBox");
        commentTextBox.Name = "commentTextBox";
        commentTextBox.Palette.BaseScheme = ColorScheme.HighlightWhite;
        commentTextBox.Palette.BlendStyle = (BlendStyle)2;
        commentTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        componentResourceManager.ApplyResources(commentLabel, "commentLabel");
        commentLabel.Name = "commentLabel";
        componentResourceManager.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(commentTextBox);
        Controls.Add(commentLabel);
        Controls.Add(filterTextBox);
        Controls.Add(filterLabel);
        Controls.Add(discreteGroupBox);
        Controls.Add(analogGroupBox);
        Controls.Add(workModeCombobox);
        Controls.Add(workModeLabel);
        DoubleBuffered = true;
        Name = "AnalogInputView";
        analogGroupBox.ResumeLayout(false);
        discreteGroupBox.ResumeLayout(false);
        ResumeLayout(false);
    }
}
