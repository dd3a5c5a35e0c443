using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Nevron.UI.WinForm.Controls;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Корневой узел дерева прибора: имя и описание прибора, команды добавления модулей расширения.
  /// </summary>
  internal sealed class DeviceNodeContainer : INodeContainer
  {
    private readonly DeviceDescription description;
    private readonly TreeNodeEx treeNode;
    private readonly Label content = new Label();

    public DeviceNodeContainer(DeviceDescription description, IEnumerable<NCommand> commands)
    {
      this.description = description;
      // The description text is set only here. The name, unlike it, is reapplied by
      // UpdateTreeNodeText.
      this.content.Text = description.Description;
      this.treeNode = new TreeNodeEx(this, commands);
      UpdateTreeNodeText();
    }

    public Control TopControl
    {
      // This node has no top control.
      get { return null; }
    }

    public Control Content
    {
      get { return content; }
    }

    public void UpdateTreeNodeText()
    {
      treeNode.Text = description.Name;
    }

    public void UpdateModelFromParameters(out string error)
    {
      // There is no model to update, so this never reports an error.
      error = string.Empty;
    }

    public NTreeNode GetTreeNode()
    {
      return treeNode;
    }

    public IModelInfo GetModelInfo()
    {
      // The root node has no model info, so callers get null.
      return null;
    }

    public ValidationResult ValidateData()
    {
      return ValidationResult.Success;
    }

    public void Dispose()
    {
      // Only the label is disposed here.
      content.Dispose();
    }
  }
}
