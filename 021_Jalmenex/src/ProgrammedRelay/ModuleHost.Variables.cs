using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay.Properties;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Переменные программы: описатели, которые модули регистрируют у рабочего места (переменные сети RS-485, переменные
  /// вставленных экранов), их выбор из списка и связи параметров приборов с ними.
  /// </summary>
  internal sealed partial class ModuleHost
  {
    /// <summary>
    /// Переменные программы по идентификатору; рабочие места всех приборов программы держат одну таблицу.
    /// </summary>
    private readonly Dictionary<Guid, IVariableDescriptor> variables = new Dictionary<Guid, IVariableDescriptor>();

    /// <summary>
    /// Переменные, связанные с параметрами, по экземпляру прибора и идентификатору параметра.
    /// </summary>
    private readonly Dictionary<Tuple<Guid, int>, IVariableDescriptor> links = new Dictionary<Tuple<Guid, int>, IVariableDescriptor>();

    /// <summary>
    /// Диалог со списком предложенных переменных; выбранная переменная или null, если выбор отменен.
    /// </summary>
    private IVariableDescriptor ShowVariables(IEnumerable<IVariableDescriptor> offered, IVariableDescriptor current)
    {
      using (Form dialog = new Form { Text = Resources.TitleFrame, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
      {
        ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(IVariableDescriptor.NameVariable) };
        list.Items.AddRange(offered.ToArray());
        list.SelectedItem = current;
        list.DoubleClick += delegate { dialog.DialogResult = DialogResult.OK; };
        Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
        dialog.Controls.Add(list);
        dialog.Controls.Add(ok);
        dialog.AcceptButton = ok;
        return dialog.ShowDialog(tree.FindForm()) == DialogResult.OK ? list.SelectedItem as IVariableDescriptor : null;
      }
    }

    private void RemoveLinks(Func<KeyValuePair<Tuple<Guid, int>, IVariableDescriptor>, bool> match)
    {
      foreach (Tuple<Guid, int> key in links.Where(match).Select(link => link.Key).ToList())
        links.Remove(key);
    }

    private IEnumerable<IVariableDescriptor> GetVariables(IEnumerable<VariableType> variableTypes)
    {
      return variables.Values.Where(variable => variableTypes.Contains(variable.TypeVariable)).ToList();
    }

    /// <summary>
    /// Переменная сети RS-485 в программе: имя и тип — те, что у переменной в ее приборе.
    /// </summary>
    private sealed class NetworkVariable : IVariableDescriptor
    {
      private readonly IModbusDeviceVariable model;
      private readonly List<BaseReferenceToVariableDescriptor> references = new List<BaseReferenceToVariableDescriptor>();

      public NetworkVariable(IModbusDeviceVariable model, Guid ownerUniqueId)
      {
        this.model = model;
        OwnerUniqueId = ownerUniqueId;
      }

      public string NameVariable
      {
        get { return model.Name; }
      }

      public Guid UniqueId
      {
        get { return model.VariableId; }
      }

      public Guid OwnerUniqueId { get; }

      public VariableType TypeVariable
      {
        get { return model.Type; }
      }

      public bool IsEmpty
      {
        get { return false; }
      }

      public bool IsUsedInProject
      {
        get { return references.Count > 0; }
      }

      /// <summary>
      /// Цепи программы компилирует ее собственный компилятор: переменных сети в них нет.
      /// </summary>
      public IRealVariable GetVariable(ProgramCode program)
      {
        throw new NotSupportedException();
      }

      public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
      {
        references.Add(referenceToVariableDescriptor);
        referenceToVariableDescriptor.OnAddedToVariable(UniqueId);
      }

      public int RemoveExternalReference(object target)
      {
        return RemoveReferences(reference => reference.IsExternal() && (target == null || reference.EqualsTarget(target)));
      }

      public void RemoveVariableReferenceByPropertyName(object target, string propertyName)
      {
        RemoveReferences(reference => reference.EqualsTarget(target) && (reference as BaseVariableReferenceFromProperty)?.PropertyName == propertyName);
      }

      public void RemoveAllVariableReferences(object target)
      {
        RemoveReferences(reference => reference.EqualsTarget(target));
      }

      public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference)
      {
        RemoveReferences(item => item == reference);
      }

      public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences()
      {
        return references.ToList();
      }

      public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target)
      {
        return references.FirstOrDefault(reference => reference.EqualsTarget(target));
      }

      private int RemoveReferences(Func<BaseReferenceToVariableDescriptor, bool> match)
      {
        List<BaseReferenceToVariableDescriptor> removed = references.Where(match).ToList();
        foreach (BaseReferenceToVariableDescriptor reference in removed)
        {
          references.Remove(reference);
          reference.OnRemovedFromVariable(UniqueId);
        }
        return removed.Count;
      }
    }
  }
}
