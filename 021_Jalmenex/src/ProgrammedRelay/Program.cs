/*
 * Starts the WinForms application and shows any exception that escapes it in a message box. Also
 * holds the serial-port settings dialog: OnLoad copies the fields of a Device into a SettingPort
 * object shown in a PropertyGrid, and the OK handler copies them back. Converters nested in the
 * dialog shape what the grid shows: PropertySorter orders properties by PropertyOrderAttribute,
 * EnumTypeConverter shows enum members by their Description text and parses that text back, and
 * PortTypeConverter offers the serial ports found in the registry as the only choices for Port.
 * Both handlers read the device field, so the dialog needs the constructor that takes a Device.
 */
using System;
using System.Windows.Forms;
using Jalmenex.ProgrammableRelay;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO.Ports;
using System.Drawing.Drawing2D;
using System.Reflection;
using Microsoft.Win32;

namespace Jalmenex.ProgrammedRelay
{
    /// <summary>
    /// Точка входа приложения.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Индекс колонки с именем.
        /// </summary>
        internal const Int32 IndexColumnName = 1;

        /// <summary>
        /// Главная форма приложения.
        /// </summary>
        internal static Form1 MainForm
        {
            // Relies on the main window being the first form opened and still open; "as" gives
            // null if that form is not a Form1.
            get { return Application.OpenForms[0] as Form1; }
        }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Both calls have to come before any window is created;
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
            // exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // Blocks until Form1 closes, so the application lives exactly as long as the main
                // window.
                Application.Run(new Form1());
            }
            catch (Exception e)
            {
                // Exceptions thrown by the Form1 constructor or passed out of Run end here; after
                // the box is closed Main returns and the process exits.
                MessageBox.Show(e.Message + "\n" + e.StackTrace, "Внутрення ошибка приложения");
            }
        }
    }

    /// <summary>
    /// Диалоговое окно для установки настроек терминала. 
    /// </summary>
    public partial class SettingSerialPort : Form
    {
        /// <summary> 
        /// Перечислитель для установки скорости передачи данных.
        /// </summary>
        public enum BaudRate
        {
            /// <summary>
            /// Each value equals the rate in bits per second, so Convert.ToInt32 in buttonOK_Click
            /// gives the number Device expects, e.g. baud_9600 gives 9600; the Description text is
            /// what EnumTypeConverter shows in the grid.
            /// </summary>
            [Description("2400")]
            baud_2400 = 2400,
            [Description("4800")]
            baud_4800 = 4800,
            [Description("9600")]
            baud_9600 = 9600,
            [Description("14400")]
            baud_14400 = 14400,
            [Description("19200")]
            baud_19200 = 19200,
            [Description("28800")]
            baud_28800 = 28800,
            [Description("38400")]
            baud_38400 = 38400,
            [Description("57600")]
            baud_57600 = 57600,
            [Description("115200")]
            baud_115200 = 115200
        }

        /// <summary> 
        /// Перечислитель для установки размера слово данных.
        /// </summary>
        public enum DataBits
        {
            /// <summary>
            /// Values equal the number of data bits, so they pass to and from Device as plain
            /// integers.
            /// </summary>
            [Description("7")]
            data_7 = 7,
            [Description("8")]
            data_8 = 8
        }

        /// <summary> 
        /// Перечислитель для установки контроля четности.
        /// </summary>
        public enum Parity
        {
            /// <summary>
            /// The numbers match System.IO.Ports.Parity (None 0, Odd 1, Even 2), which is what
            /// makes the direct casts in OnLoad and buttonOK_Click line up.
            /// </summary>
            [Description("Отсутствует")]
            no = 0,
            [Description("Чет")]
            even = 2,
            [Description("Нечет")]
            odd = 1
        }

        /// <summary> 
        /// Перечислитель для установки размера стоп бит.
        /// </summary>
        public enum StopBits
        {
            [Description("1")]
            stop_1 = 1,
            /// <summary>
            /// 1.5 stop bits is 3 because System.IO.Ports.StopBits uses 3 for OnePointFive; the
            /// casts in OnLoad and buttonOK_Click depend on these numbers matching.
            /// </summary>
            [Description("1.5"), Browsable(false)]
            stop_15 = 3,
            [Description("2")]
            stop_2 = 2
        }

        /// <summary> 
        /// Клас для сохранения настроек порта ввода - вывода.
        /// </summary>
        [TypeConverterAttribute(typeof(PropertySorter))]
        internal class SettingPort
        {
            /// <summary>
            /// Свойства порта
            /// </summary>
            private String strPort = "";
            /// <summary>
            /// Скорость обмена
            /// </summary>
            private BaudRate strbPS = BaudRate.baud_9600;
            /// <summary>
            /// Длина слова
            /// </summary>
            private DataBits strLenData = DataBits.data_8;

            /// <summary>
            /// Контроль четности
            /// </summary>
            private Parity strPrty;
            /// <summary>
            /// Количество стоп-бит
            /// </summary>
            private StopBits strStopBit = StopBits.stop_1;
            /// <summary>
            /// Базовый адрес прибора
            /// </summary>
            private Int32 addressDevice;


            /// <summary>
            /// Port is the only property here without ReadOnly(true), so it is the one value the
            /// user can change in the grid; PortTypeConverter turns it into a drop-down of detected
            /// ports.
            /// </summary>
            [Description("Выберите порт для связи с прибором.")]
            [DisplayName("Порт")]
            [TypeConverterAttribute(typeof(PortTypeConverter))]
            [PropertyOrderAttribute(1)]
            [Category("Параметры порта")]
            /// <summary>
            /// Устанавливает настройку последовательного порта
            /// </summary>
            public String Port
            {
                get { return strPort; }
                set { strPort = value; }
            }
            /// <summary>
            /// TypeDescriptor recognises the ShouldSerialize plus property name pattern; returning
            /// false makes the value count as default, so the grid never draws it in bold. Each
            /// property of this class has such a method.
            /// </summary>
            public Boolean ShouldSerializePort()
            {
                return false;
            }

            /// <summary>
            /// Shown but not editable; EnumTypeConverter displays the Description text, e.g. "9600"
            /// instead of baud_9600.
            /// </summary>
            [TypeConverterAttribute(typeof(EnumTypeConverter))]
            [ReadOnly(true)]
            [DisplayName("Скорость обмена")]
            [Category("Параметры порта")]
            [PropertyOrderAttribute(2)]
            /// <summary>
            /// Устанавливает скорость передачи данных через последовательный порт.
            /// </summary>
            public BaudRate bPS
            {
                get { return strbPS; }
                set { strbPS = value; }
            }
            public Boolean ShouldSerializebPS()
            {
                return false;
            }

            [TypeConverterAttribute(typeof(EnumTypeConverter))]
            [ReadOnly(true)]
            [Category("Параметры порта")]
            [DisplayName("Длина слова данных")]
            [PropertyOrderAttribute(3)]
            /// <summary>
            /// Устанавливает длину слова данных через последовательный порт.
            /// </summary>
            public DataBits LenData
            {
                get { return strLenData; }
                set { strLenData = value; }
            }
            public Boolean ShouldSerializeLenData()
            {
                return false;
            }

            /// <summary>
            /// The backing field has no initializer, so before OnLoad runs it holds Parity.no, the
            /// member with value 0.
            /// </summary>
            [ReadOnly(true)]
            [Category("Параметры порта")]
            [DisplayName("Контроль четности")]
            [TypeConverterAttribute(typeof(EnumTypeConverter))]
            [PropertyOrderAttribute(4)]
            /// <summary>
            /// Устанавливает тип контроль четности через последовательный порт.
            /// </summary>
            public Parity Prty
            {
                get { return strPrty; }
                set { strPrty = value; }
            }
            public Boolean ShouldSerializePrty()
            {
                return false;
            }

            [DisplayName("Количество стоп-бит")]
            [Category("Параметры порта")]
            [TypeConverterAttribute(typeof(EnumTypeConverter))]
            [PropertyOrderAttribute(5)]
            [ReadOnly(true)]
            /// <summary>
            /// Устанавливает количество стоп-бит.
            /// </summary>
            public StopBits StopBit
            {
                get { return strStopBit; }
                set { strStopBit = value; }
            }
            public Boolean ShouldSerializeStopBit()
            {
                return false;
            }

            /// <summary>
            /// No converter is attached, so the address appears as a plain read-only integer,
            /// placed last by its order of 6.
            /// </summary>
            [Category("Параметры порта")]
            [DisplayName("Базовый адрес прибора")]
            [PropertyOrderAttribute(6)]
            [ReadOnly(true)]
            public Int32 AddressDevice
            {
                get
                {
                    return addressDevice;
                }
                set
                {
                    addressDevice = value;
                }
            }
            public Boolean ShouldSerializeAddressDevice()
            {
                return false;
            }
        }

        /// <summary>
        /// Обеспечивает порядок отображения
        /// </summary>
        public class PropertySorter : ExpandableObjectConverter
        {
            /// <summary>
            /// Returning true makes the grid ask GetProperties below for the list of rows of the
            /// selected SettingPort.
            /// </summary>
            public override Boolean GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Pairs each property name with its PropertyOrderAttribute value, or 0 when it has
            /// none, sorts the pairs and reorders the collection by the resulting names. For
            /// SettingPort the orders 1 to 6 give Port, bPS, LenData, Prty, StopBit, AddressDevice;
            /// a property without the attribute would get 0 and come first.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
            {
                PropertyDescriptorCollection pdc =
              TypeDescriptor.GetProperties(value, attributes);
                ArrayList orderedProperties = new ArrayList();
                foreach (PropertyDescriptor pd in pdc)
                {
                    Attribute attribute =
                        pd.Attributes[typeof(PropertyOrderAttribute)];

                    if (attribute != null)
                    {
                        PropertyOrderAttribute poa =
                            (PropertyOrderAttribute)attribute;
                        orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                    }
                    else
                    {
                        orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                    }
                }
                // ArrayList.Sort uses PropertyOrderPair.CompareTo, so order is by number and then
                // by name.
                orderedProperties.Sort();

                // Build a string list of the ordered names
                ArrayList propertyNames = new ArrayList();
                foreach (PropertyOrderPair pop in orderedProperties)
                {
                    propertyNames.Add(pop.Name);
                }
                // PropertyDescriptorCollection.Sort returns a new collection with the named
                // properties first, in the given order.
                return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
            }
        }

        /// <summary>
        /// Сортирует последовательность свойств
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class PropertyOrderAttribute : Attribute
        {
            private int _order;

            /// <summary>
            /// The order number is fixed at construction and only read back through Order.
            /// </summary>
            public PropertyOrderAttribute(int order) { _order = order; }

            public int Order { get { return _order; } }
        }

        /// <summary>
        /// Пара имени свойства и его порядка для сортировки
        /// </summary>
        public class PropertyOrderPair : IComparable
        {
            private int _order;
            private string _name;

            public string Name { get { return _name; } }

            public PropertyOrderPair(string name, int order)
            {
                _order = order;
                _name = name;
            }

            /// <summary>
            /// Lower order numbers sort first: comparing a pair of order 1 with one of order 2
            /// finds opp._order greater and returns -1. Equal orders fall back to string.Compare of
            /// the names, which uses the current culture.
            /// </summary>
            public int CompareTo(object obj)
            {
                PropertyOrderPair opp = (PropertyOrderPair)obj;
                if (opp._order == _order)
                {
                    // Order values are the same, sort alphabetically
                    string oppname = ((PropertyOrderPair)obj)._name;
                    return string.Compare(_name, oppname);
                }
                else
                {
                    if (opp._order > _order)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }

        /// <summary>
        /// Выводит значение в предопределённом списке
        /// </summary>
        internal class PortTypeConverter : StringConverter
        {
            /// <summary>
            /// Находит подключенные порты
            /// </summary>
            internal void ScanPort()
            {
                // The list is cleared first because each call to GetStandardValues rescans, and
                // without it ports would repeat.
                arrayPortValue.Clear();
                using (RegistryKey key =
                Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM"))
                {
                    // The key is missing when the registry has no serial-port map, and the
                    // drop-down is then empty.
                    if (key == null)
                        return;

                    // The data of each value (the port name), not the value name, is what goes
                    // into the list.
                    foreach (string va in key.GetValueNames())
                        arrayPortValue.Add(key.GetValue(va));
                }
            }

            /// <summary>
            /// Задет свойства коллекции
            /// </summary>
            internal ArrayList arrayPortValue = new ArrayList();

            /// <summary>
            /// Доступно ли редактирование?
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Returning true makes the grid show a drop-down button for Port.
                return true;
            }

            /// <summary>
            /// Только из списка?
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values turn the drop-down into a pick list, so the user cannot type a
                // port name that is not in it.
                return true;
            }

            /// <summary>
            /// Получаем список открытых портов
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Rescanning on every request means ports connected while the dialog is open
                // appear the next time the list opens.
                this.ScanPort();
                return new TypeConverter.StandardValuesCollection(arrayPortValue);
            }
        }

        /// <summary>
        /// Задает описание элемента списка
        /// </summary>
        public class EnumTypeConverter : EnumConverter
        {
            /// <summary>
            /// The enum type is kept so ConvertTo and ConvertFrom can look up its fields by
            /// reflection.
            /// </summary>
            Type _enumType;

            public EnumTypeConverter(Type type)
                : base(type)
            {
                _enumType = type;
            }

            /// <summary>
            /// Преобразование в указанный тип данных возможно?
            /// </summary>
            public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destType)
            {
                // Only conversion to string is offered, and ConvertTo below always produces a
                // string whatever destType is.
                return destType == typeof(string);
            }

            /// <summary>
            /// Преобразование одного типа данных в другой
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
            {
                // Finds the member name for the value and reads its DescriptionAttribute;
                // Parity.odd becomes "Нечет". A number with no named member makes Enum.GetName
                // return null and GetField then throws ArgumentNullException.
                FieldInfo fi = _enumType.GetField(Enum.GetName(_enumType, value));
                DescriptionAttribute dna =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(
                    fi, typeof(DescriptionAttribute));

                // Members without a Description are shown by their member name.
                if (dna != null)
                    return dna.Description;
                else
                    return value.ToString();
            }

            /// <summary>
            /// Можно ли преобразовать?
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
            {
                // Accepting strings is what lets the grid turn the chosen drop-down text back into
                // an enum value.
                return srcType == typeof(string);
            }

            /// <summary>
            /// Преобразование типа данных
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // Looks for the member whose Description equals the text, so "Чет" gives
                // Parity.even and "115200" gives baud_115200.
                string name = (string)value;

                foreach (FieldInfo fi in _enumType.GetFields())
                {
                    DescriptionAttribute dna =
                        (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                    if ((dna != null) && (name == dna.Description))
                        return Enum.Parse(_enumType, fi.Name);
                }

                // When no Description matches, the text is parsed as a member name or number; any
                // other text makes Enum.Parse throw ArgumentException.
                return Enum.Parse(_enumType, name);
            }
        }

        /// <summary>
        /// Установка порта ввода-вывода
        /// </summary>
        private Device device;

        /// <summary>
        /// Настройки порта, отображаемые в окне.
        /// </summary>
        private SettingPort settingPort = new SettingPort();

        /// <summary>
        /// Настройка порта
        /// </summary>
        public SettingSerialPort()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Настройка порта
        /// </summary>
        /// <param name="device">Порт ввода-вывода</param>
        public SettingSerialPort(Device device) : this()
        {
            // Chains to the parameterless constructor so the controls exist before the device is
            // stored.
            this.device = device;
        }

        /// <summary>
        /// Нажатие кнопки «OK».
        /// </summary>
        /// <param name="sender">Ссылка на объект.</param>
        /// <param name="e">Аргументы события.</param>
        private void buttonOK_Click(Object sender, EventArgs e)
        {
            // Runs before the OK button's DialogResult closes the dialog and writes every setting
            // back, not only the editable Port. The casts rely on the enum numbers matching those
            // of System.IO.Ports.
            device.PortName = settingPort.Port;
            device.DataBits = Convert.ToInt32(settingPort.LenData);
            device.Parity = (System.IO.Ports.Parity)(settingPort.Prty);
            device.BaudRate = Convert.ToInt32(settingPort.bPS);
            device.StopBits = (System.IO.Ports.StopBits)(settingPort.StopBit);
            device.AddressDevice = settingPort.AddressDevice;
        }

        /// <summary>
        /// Нажатие кнопки «Отмена».
        /// </summary>
        /// <param name="sender">Ссылка на объект, сгенерировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void OnCancel(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Загрузка диалогового окна.
        /// </summary>
        /// <param name="sender">Ссылка на объект, сгенерировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void OnLoad(Object sender, EventArgs e)
        {
            // Enum casts do not check that a number has a member, so a rate such as 1200 reaches
            // the grid as an unnamed BaudRate value.
            settingPort.Port = device.PortName;
            settingPort.LenData = (DataBits)(device.DataBits);
            settingPort.Prty = (Parity)(device.Parity);
            settingPort.bPS = (BaudRate)(device.BaudRate);
            settingPort.StopBit = (StopBits)(device.StopBits);
            settingPort.AddressDevice = device.AddressDevice;
            // Assigned only after all fields are filled, so the grid's first display already shows
            // the device values in PropertySorter order.
            propertyPort.SelectedObject = settingPort;
            // Called after SelectedObject is set so the splitter is moved on the grid that now
            // holds the rows.
            RestoreSplitterGrid();
        }

        /// <summary>
        /// Восстановление разделитель
        /// </summary>
        private void RestoreSplitterGrid()
        {
            // Reaches the private gridView field and the non-public MoveSplitterTo of PropertyGrid
            // by reflection. Mono's PropertyGrid has no such field; the splitter then stays put.
            Type t = propertyPort.GetType();
            FieldInfo fi = t.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fi == null)
                return;
            Object gridView = fi.GetValue(propertyPort);
            Type t2 = gridView.GetType();
            // Moves the splitter to 180, leaving the rest of the 282-pixel-wide grid for the value
            // column.
            t2.InvokeMember("MoveSplitterTo", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, gridView, new object[] { 180 });
        }
    }
}
