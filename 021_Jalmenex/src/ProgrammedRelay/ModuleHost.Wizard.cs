using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.DeviceModules.Models;
using Jalmenex.ExtendedVersion;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.ModusSeries;
using Jalmenex.ProgrammableRelay;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Мастера рабочего места: выбор модулей расширения прибора (страницы серии Modus) и тип выходных элементов (страница расширенного исполнения).
  /// </summary>
  internal sealed partial class ModuleHost
  {
    /// <summary>
    /// Модули расширения, которые допускает прибор.
    /// </summary>
    private readonly List<IModule> extensionModules = new List<IModule>();

    /// <summary>
    /// Тип выходного элемента каждого выхода прибора.
    /// </summary>
    private readonly Dictionary<IParameter, NTreeNode> outputElementTypes = new Dictionary<IParameter, NTreeNode>();

    /// <summary>
    /// Команда узла прибора: мастер выбора модулей расширения {доступные, выбранные, наибольшее число}.
    /// </summary>
    private NCommand CreateSelectModulesCommand()
    {
      NCommand command = new NCommand(new NCommandProperties { Text = "Модули расширения..." });
      command.Click += delegate { SelectModules(new Pages().GetPages()); };
      return command;
    }

    /// <summary>
    /// Выбранные модули, которых нет в итоге мастера, удаляются; новые занимают свободные слоты по порядку.
    /// </summary>
    internal void SelectModules(IWizardPage[] pages)
    {
      Dictionary<IModuleDescription, IModelInfo> selected = deviceModules.OrderBy(pair => pair.Value).ToDictionary(pair => (IModuleDescription)Describe(pair.Key), pair => pair.Key);
      pages[0].Tag = new object[] { extensionModules.Select(module => Describe(((IModelFactory)module).CreateModel(new DeviceInfo(0)))).ToList(), selected.Keys.ToList(), description.ModulesCount };
      List<IModuleDescription> chosen = ShowWizard(pages) as List<IModuleDescription>;
      if (chosen == null)
        return;
      foreach (KeyValuePair<IModuleDescription, IModelInfo> pair in selected.Where(pair => !chosen.Contains(pair.Key)))
        RemoveDeviceModule(pair.Value);
      foreach (IModuleDescription module in chosen.Where(module => !selected.ContainsKey(module)))
        AddModule(extensionModules.First(item => item.GetTypeName() == module.Name));
    }

    private static ModuleDescription Describe(IModelInfo model)
    {
      DeviceModuleModel module = (DeviceModuleModel)model;
      return new ModuleDescription
      {
        Name = module.ModuleName,
        Description = module.Description,
        InputCount = module.AnalogInputCount + module.DiscreteInputCount,
        OutputCount = module.AnalogOutputCount + module.DiscreteOutputCount
      };
    }

    /// <summary>
    /// Команда узла выхода: мастер типа выходных элементов всех выходов прибора.
    /// </summary>
    private void AddOutputElementTypeCommand(InOutDescription output, INodeContainer container)
    {
      outputElementTypes.Add(new DeviceParameter(output.Title, typeof(TypeOutputEnum)) { Value = "0" }, container.GetTreeNode());
      NCommand command = new NCommand(new NCommandProperties { Text = "Тип выходного элемента..." });
      command.Click += delegate { SelectOutputElementTypes(new ExtendedVersion.ExtendedVersion()); };
      ((TreeNodeEx)container.GetTreeNode()).ContextCommands.Add(command);
    }

    /// <summary>
    /// Страница записывает выбор в параметры выходов, а шаг вперед показывает его в узлах выходов.
    /// </summary>
    internal void SelectOutputElementTypes(IExtendedVersion extendedVersion)
    {
      IWizardPage page = extendedVersion.GetPageExtended(new MethodInvoker(ShowOutputElementTypes));
      page.Tag = outputElementTypes.Keys.ToList();
      ShowWizard(new[] { page });
    }

    /// <summary>
    /// Узлы выходов показывают тип выходного элемента.
    /// </summary>
    private void ShowOutputElementTypes()
    {
      foreach (KeyValuePair<IParameter, NTreeNode> output in outputElementTypes)
        output.Value.Text = output.Key.Name + " (" + Enum.ToObject(output.Key.TypeParameter, int.Parse(output.Key.Value)) + ")";
    }

    /// <summary>
    /// Итог мастера, или null, если его отменили.
    /// </summary>
    private object ShowWizard(IWizardPage[] pages)
    {
      using (WizardForm wizard = new WizardForm(pages))
        return wizard.ShowDialog(tree.FindForm()) == DialogResult.OK ? wizard.Result : null;
    }
  }
}
