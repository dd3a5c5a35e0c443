using System.Collections.Generic;
using System.IO;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Графический дисплей прибора ContainersVer2 в сборке проекта: модуль визуализации собирает экраны сборкой 002 через
  /// фасад сборщика ContainersVer2 и пишет ее файлы по их адресам.
  /// </summary>
  internal sealed partial class ModuleHost
  {
    /// <summary>
    /// Файлы дисплея прибора ContainersVer2 после проверки ссылок и памяти; null, если дисплея нет.
    /// </summary>
    private DisplayFiles CompileContainersVer2Display(ContainersGeneratorVer2 generator, ProgramCode program)
    {
      if (generator == null || Visualization == null)
        return null;
      CheckVariableReferences();
      // Оценка памяти экранов идет через родные библиотеки дисплея: модуль (заново) берет их из каталога, куда их положило
      // рабочее место; прежние он отпускает, так что при закрытии программы не остается ни одной.
      Jalmenex.Visualization.VisualizationAdapter visualization = (Jalmenex.Visualization.VisualizationAdapter)Visualization;
      visualization.ReleaseVisualizationResources();
      visualization.ReloadVisualizationResources();
      DisplayFiles files = new DisplayFiles();
      // Память, которую экраны занимают в областях генератора, проверяет резервирование (нехватка — ошибка сборки).
      Visualization.Compiling(new ContainersVer2BuilderFacade(program, generator)).BuildToMemory(files, 0);
      return files;
    }

    /// <summary>
    /// Файлы сборки дисплея по их адресам от начала образа.
    /// </summary>
    private sealed class DisplayFiles : IDataWriter
    {
      private readonly List<KeyValuePair<int, byte[]>> files = new List<KeyValuePair<int, byte[]>>();
      private int position;

      public void SeekPositionFromBegin(int position)
      {
        this.position = position;
      }

      public void Write(byte[] data)
      {
        files.Add(new KeyValuePair<int, byte[]>(position, data));
        position += data.Length;
      }

      public void WriteTo(Stream image)
      {
        foreach (KeyValuePair<int, byte[]> file in files)
        {
          image.Position = file.Key;
          image.Write(file.Value, 0, file.Value.Length);
        }
      }
    }
  }
}
