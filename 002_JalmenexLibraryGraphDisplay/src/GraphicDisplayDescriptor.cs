namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Описатель дисплейного контроллера.
/// </summary>
public class GraphicDisplayDescriptor : IDisplayDescriptor
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public GraphicDisplayDescriptor(int height, int width, int codePage, string resourceVisualObjects, string additionalConfigurationFile, ushort visualizationFileModBusAddress, ushort visualizationResourcesFileModBusAddress, uint visualizationResourcesFileAddress, string devicePackageLocation, string imagePackagePath)
	{
		// Every value is stored exactly as given, with no range or null check, so width, height,
		// addresses and paths are only as valid as the caller makes them.
		Height = height;
		Width = width;
		CodePage = codePage;
		ResourceVisualObjects = resourceVisualObjects;
		AdditionalConfigurationFile = additionalConfigurationFile;
		// The remarks pair register 0x3000 with file 0x59000 and 0x3001 with 0x59200, a step of
		// 0x200 per register; this class does not compute that mapping.
		VisualizationFileModBusAddress = visualizationFileModBusAddress;
		VisualizationResourcesFileModBusAddress = visualizationResourcesFileModBusAddress;
		// This is a memory address in the controller, kept as a uint, unlike the two ushort MODBUS
		// register addresses above.
		VisualizationResourcesFileAddress = visualizationResourcesFileAddress;
		// The location is kept without a file name, while ImagePackagePath holds a full path
		// including the file.
		DevicePackageLocation = devicePackageLocation;
		ImagePackagePath = imagePackagePath;
	}

	/// <summary>
	/// Высота зоны графических элементов.
	/// </summary>
	public int Height { get; }

	/// <summary>
	/// Ширина зоны графических элементов.
	/// </summary>
	public int Width { get; }

	/// <summary>
	/// Кодовая таблица.
	/// </summary>
	public int CodePage { get; }

	/// <summary>
	/// Файл с ресурсами визуальных объектов.
	/// </summary>
	public string ResourceVisualObjects { get; }

	/// <summary>
	/// Файл с дополнительной конфигурацией.
	/// </summary>
	public string AdditionalConfigurationFile { get; }

	/// <summary>
	/// MODBUS адрес файла с визуализацией.
	/// </summary>
	/// <remarks>
	/// <c>0x3000</c> будет соответствовать файлу <c>0x59000</c> а <c>0x3001</c> это <c>0x59200</c>.
	/// </remarks>
	public ushort VisualizationFileModBusAddress { get; }

	/// <summary>
	/// MODBUS адрес файла с ресурсами визуальных объектов.
	/// </summary>
	public ushort VisualizationResourcesFileModBusAddress { get; }

	/// <summary>
	/// Физический адрес в памяти МК файла какого-то ресурса.
	/// </summary>
	public uint VisualizationResourcesFileAddress { get; }

	/// <summary>
	/// Положение файла визуализации устройства без имени файла.
	/// </summary>
	public string DevicePackageLocation { get; }

	/// <summary>
	/// Полный путь к файлу изображения.
	/// <example>Например: /config/images/disp_118/density.png</example>
	/// </summary>
	public string ImagePackagePath { get; }
}
