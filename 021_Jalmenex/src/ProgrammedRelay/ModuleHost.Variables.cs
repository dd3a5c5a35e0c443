using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommandProcessor;
using Jalmenex.ExternalInterfaces;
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

    /// <summary>
    /// Связь переменной со свойством экрана графического модуля становится ссылкой на переменную; переменной, которой в
    /// программе нет, модуль узнает, что связать ее нельзя.
    /// </summary>
    private void LinkVariable(VisualizationContext.Messages.VariableLink link)
    {
      IVariableDescriptor variable;
      if (variables.TryGetValue(link.VariableUniqueId, out variable))
        variable.AddVariableReference(new ScreenReference(eventAggregator, link.TargetUniqueId, string.Join(".", link.TargetPath.Segments)) { Direction = link.Direction });
      else
        eventAggregator.Publish(new ProgramRelayFbd.Messages.Events.ImpossibilityOfVariableLinkingEvent(link.VariableUniqueId, link.TargetUniqueId));
    }

    private IEnumerable<ScreenReference> ScreenReferences(Guid target)
    {
      return variables.Values.SelectMany(variable => variable.GetReferences()).OfType<ScreenReference>().Where(reference => reference.EqualsTarget(target)).ToList();
    }

    private IEnumerable<IVariableDescriptor> GetVariables(IEnumerable<VariableType> variableTypes)
    {
      return variables.Values.Where(variable => variableTypes.Contains(variable.TypeVariable)).ToList();
    }

    /// <summary>
    /// Ссылка свойства элемента или перехода экранов графического модуля на переменную: цель — идентификатор свойства, путь —
    /// тот, что сообщил модуль. Снятая ссылка (переменную удалили) сообщает модулю, что связи больше нет.
    /// </summary>
    private sealed class ScreenReference : BaseReferenceToVariableDescriptor
    {
      private readonly IEventAggregator events;
      private readonly Guid target;

      public ScreenReference(IEventAggregator events, Guid target, string path)
        : base(ReferenceToDocumentType.OtherDocument, ReferenceAction.None)
      {
        this.events = events;
        this.target = target;
        Path = path;
      }

      public Guid VariableUniqueId { get; private set; }

      public string Path { get; set; }

      public VisualizationContext.Messages.VariableBindingDirection Direction
      {
        set { ReferenceAction = value == VisualizationContext.Messages.VariableBindingDirection.Read ? ReferenceAction.ReadOnly : ReferenceAction.WriteOnly; }
      }

      public override void ClearReference()
      {
        events.Publish(new ProgramRelayFbd.Messages.Events.VariableReferenceRemoved(VariableUniqueId, target));
      }

      public override string GetPath()
      {
        return Path;
      }

      public override bool EqualsTarget(object target)
      {
        return target is Guid && (Guid)target == this.target;
      }

      public override void OnAddedToVariable(Guid variableUniqueId)
      {
        VariableUniqueId = variableUniqueId;
      }
    }

    /// <summary>
    /// Переменная сети RS-485 в программе: имя и тип — те, что у переменной в ее приборе. Сохраняется с моделями приборов;
    /// ссылки на нее восстанавливают те, кто ссылается.
    /// </summary>
    [Serializable]
    private sealed class NetworkVariable : IVariableDescriptor
    {
      private readonly IModbusDeviceVariable model;
      private readonly IModbusDevice device;
      [NonSerialized]
      private List<BaseReferenceToVariableDescriptor> references;
      [NonSerialized]
      private ProgramCode program;
      [NonSerialized]
      private IRealVariable variable;

      public NetworkVariable(IModbusDeviceVariable model, IModbusDevice device, Guid ownerUniqueId)
      {
        this.model = model;
        this.device = device;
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

      public Guid OwnerUniqueId { get; set; }

      private List<BaseReferenceToVariableDescriptor> References
      {
        get { return references ?? (references = new List<BaseReferenceToVariableDescriptor>()); }
      }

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
        get { return References.Count > 0; }
      }

      /// <summary>
      /// Переменная в памяти прибора, одна на программу сборки.
      /// </summary>
      public IRealVariable GetVariable(ProgramCode program)
      {
        if (this.program != program)
          variable = CreateVariable(program);
        this.program = program;
        return variable;
      }

      /// <summary>
      /// Переменная прибора, которого опрашивает реле-мастер, — удаленная; переменная самого реле-ведомого — сетевая переменная
      /// программы в области, куда попадает ее регистр, со смещением регистра в этой области (генератор дает адрес сетевым
      /// переменным своих программ).
      /// </summary>
      private IRealVariable CreateVariable(ProgramCode program)
      {
        Generator generator = program.Generator;
        if (((IModelInfo)device).ParentModelInfo is IRs485InterfaceInfo { Mode: Rs485Mode.MasterModbus })
          return generator.CreateVariable(TypeVariable, generator.DetermineInputRemoteVariableStorage());
        foreach (StorageDescription storage in generator.DeviceDescription.Architecture.GetNetworkDescriptions())
          if (storage.GetRegisterRange(out int start, out int count) && model.Register >= start && model.Register < start + count)
          {
            VariableOffsetWithinGroup offset = new VariableOffsetWithinGroup(storage.StorageType.ToString(), (int)(model.Register - start) * 2);
            return storage.StorageType == StorageType.NetInput ? program.CreateInputNetworkVariable(offset, TypeVariable, null, false)
              : program.CreateOutputNetworkVariable(offset, TypeVariable, null, false);
          }
        throw new InvalidOperationException("Регистр переменной " + NameVariable + " вне сетевых областей прибора.");
      }

      public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
      {
        References.Add(referenceToVariableDescriptor);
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
        return References.ToList();
      }

      public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target)
      {
        return References.FirstOrDefault(reference => reference.EqualsTarget(target));
      }

      /// <summary>
      /// Экраны и списки показывают переменную по имени.
      /// </summary>
      public override string ToString()
      {
        return NameVariable;
      }

      private int RemoveReferences(Func<BaseReferenceToVariableDescriptor, bool> match)
      {
        List<BaseReferenceToVariableDescriptor> removed = References.Where(match).ToList();
        foreach (BaseReferenceToVariableDescriptor reference in removed)
        {
          References.Remove(reference);
          reference.OnRemovedFromVariable(UniqueId);
        }
        return removed.Count;
      }
    }
  }
}
