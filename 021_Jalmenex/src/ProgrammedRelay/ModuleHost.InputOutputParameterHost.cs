using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Параметры входа или выхода прибора семейства ContainersVer2: параметры каталога настройки (ConfigurationParamNodeKatId)
  /// в контейнере, который называет описание входа или выхода.
  /// </summary>
  internal sealed partial class ModuleHost : IInputOutputParameterHost
  {
    public IEnumerable<IContainerInputOutputParameterDescription> GetInOutContainerParameterDescriptions(InputOutputDescription inOut)
    {
      DescriptionItemSerializer serializer = new DescriptionItemSerializer { CodePage = description.CodePage };
      // Select is lazy, so descriptor files are opened and read only until the first container
      // with the wanted name. If none matches, First throws.
      List<DescriptionItem> items = GetSupportedContainerDescriptorFileNames(deviceUniqueId).Select(fileName =>
      {
        using (Stream stream = File.OpenRead(fileName))
          return serializer.Deserialize(stream).ToList();
      }).First(container => container.GetContainerName() == inOut.ContainerName);
      ParametersCatalogFactory factory = new ParametersCatalogFactory(items.GetNodes("PROPERTIES").GetItemWithChildren(),
        items.GetNodes("DESCRIPTORS").GetItemWithChildren(), Enumerable.Empty<DescriptionItem>());
      ParametersCatalog catalog = factory.CreateCatalogWithParameters(items.GetNodes("NODE_KAT"), new StringConverter(), null)
        .SelectMany(item => new[] { item }.Concat(item.GetAllNestedCatalogs())).Single(item => item.UniqueId == inOut.ConfigurationParamNodeKatId);
      // The container name is set on the parameters the catalog holds. The second GetParameters
      // call must return the same objects for the name to carry over.
      foreach (Parameter parameter in catalog.GetParameters())
        parameter.ContainerName = inOut.ContainerName;
      return catalog.GetParameters();
    }
  }
}
