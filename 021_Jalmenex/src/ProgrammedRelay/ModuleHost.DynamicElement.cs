using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Листы свойств входов и выходов прибора: выбранный в дереве вход или выход показывает лист свойств своего модуля
  /// в панели свойств; значение, которое лист отклонил, сообщается пользователю.
  /// </summary>
  internal sealed partial class ModuleHost
  {
    /// <summary>
    /// Пины прибора по их узлам в дереве.
    /// </summary>
    private readonly Dictionary<TreeNode, IDynamicElement> pins = new Dictionary<TreeNode, IDynamicElement>();

    /// <summary>
    /// Узлы входов и выходов прибора, которым описание называет модуль, с их пинами.
    /// </summary>
    private void AddPins(NTreeNodeCollection nodes)
    {
      foreach (InOutDescription inOut in description.InputDescriptions.Concat(description.OutputDescriptions).Where(item => !string.IsNullOrEmpty(item.ModuleName)))
      {
        IInputOutputModule module = GetExport<IInputOutputModule>(inOut.ModuleName);
        module.Initialize(this);
        IModelInfo model = ((IInOutModelFactory)module).CreateModel(inOut);
        INodeContainer container = module.CreateNodeContainer(model);
        // Модуль без панели (вход или выход, описанный параметрами): узел только с листом свойств.
        NTreeNode node = container == null ? new NTreeNode() : container.GetTreeNode();
        node.Text = inOut.Title;
        if (description.OutputDescriptions.Any(output => ReferenceEquals(output, inOut)))
          AddOutputElementTypeCommand(inOut, container);
        AddPin(module, inOut, model, node);
        nodes.Add(node);
      }
    }

    /// <summary>
    /// Пин входа или выхода с листом свойств, который создает его модуль.
    /// </summary>
    private void AddPin(IInputOutputModule module, InOutDescription inOut, IModelInfo model, TreeNode node)
    {
      Pin pin = new Pin(inOut, pins.Count);
      pins[node] = pin;
      SetProperties(pin, module.CreateElementProperties(pin, model));
    }

    /// <summary>
    /// Лист свойств пина; значение, которое лист отклонил, сообщается пользователю.
    /// </summary>
    private void SetProperties(Pin pin, IDynamicElementProperties properties)
    {
      pin.Properties = properties;
      IDataErrorPublisher publisher = properties as IDataErrorPublisher;
      if (publisher != null)
        publisher.DataError += (sender, message) => ShowWarningToUser(message);
    }

    private void SelectPin(TreeNode node)
    {
      IDynamicElement pin;
      if (node != null && pins.TryGetValue(node, out pin))
        SelectPropertyElement(pin.Properties, pin.Title);
    }

    /// <summary>
    /// Ошибка значения строки: отклоненное значение, которое хранит конвертер строки, или ошибка данных объекта.
    /// Под Mono отклоненное значение не меняет свойство и события изменения не дает: его ошибка приходит, когда строку покидают.
    /// </summary>
    private void ShowDataError(GridItem item)
    {
      string error = item == null || item.PropertyDescriptor == null ? null : propertyGrid.GetDataError(item.PropertyDescriptor);
      if (!string.IsNullOrWhiteSpace(error))
        ShowWarningToUser(error.Trim());
    }

    /// <summary>
    /// Вход или выход прибора в роли элемента, которому принадлежит лист свойств (блока схемы здесь нет).
    /// </summary>
    private sealed class Pin : IDynamicElement
    {
      private readonly InOutDescription inOut;

      public Pin(InOutDescription inOut, int index)
      {
        this.inOut = inOut;
        Index = index;
      }

      public string Title
      {
        get { return inOut.Title; }
        set { inOut.Title = value; }
      }

      public int Index { get; }

      public IDynamicElementProperties Properties { get; set; }

      /// <summary>
      /// Пин — не фигура схемы: портов у него нет.
      /// </summary>
      public NPortCollection Ports
      {
        get { return null; }
      }

      /// <summary>
      /// Тип порта пина — тип пина в описании прибора.
      /// </summary>
      public void SetPortType(VariableType newType, int portId = -1)
      {
        inOut.PinType = newType;
      }

      /// <summary>
      /// Связей, которые новый тип порта разорвал бы, у пина нет.
      /// </summary>
      public void OnPropertyTypeValueChanged(object sender, string propertyName, object oldValue)
      {
      }
    }
  }
}
