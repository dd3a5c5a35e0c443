namespace Jalmenex.ExternalInterfaces.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalmenex.ExternalInterfaces.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не осталось свободных адресов для добавления устройства с сетевым адресом {0}. .
        /// </summary>
        public static string AddressRangeExhaused {
            get {
                return ResourceManager.GetString("AddressRangeExhaused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 10 мин.
        /// </summary>
        public static string Backlight10Min {
            get {
                return ResourceManager.GetString("Backlight10Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 10 с.
        /// </summary>
        public static string Backlight10Sec {
            get {
                return ResourceManager.GetString("Backlight10Sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 мин..
        /// </summary>
        public static string Backlight1Min {
            get {
                return ResourceManager.GetString("Backlight1Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 30 с.
        /// </summary>
        public static string Backlight30Sec {
            get {
                return ResourceManager.GetString("Backlight30Sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкл..
        /// </summary>
        public static string BacklightAlwaysOn {
            get {
                return ResourceManager.GetString("BacklightAlwaysOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выкл..
        /// </summary>
        public static string BacklightTurnOff {
            get {
                return ResourceManager.GetString("BacklightTurnOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр загрузки не найден.
        /// </summary>
        public static string CommandParameterNotFound {
            get {
                return ResourceManager.GetString("CommandParameterNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетевой адрес устройства должен находится в диапазоне 1..{0}.
        /// </summary>
        public static string DeviceAddError {
            get {
                return ResourceManager.GetString("DeviceAddError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный сетевой адрес. .
        /// </summary>
        public static string DeviceAddressError {
            get {
                return ResourceManager.GetString("DeviceAddressError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должно быть введено название устройства.
        /// </summary>
        public static string DeviceNameError {
            get {
                return ResourceManager.GetString("DeviceNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ-контейнер не найден.
        /// </summary>
        public static string DocumentReferenceNotFound {
            get {
                return ResourceManager.GetString("DocumentReferenceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document.
        /// </summary>
        public static string DrawingDataObject {
            get {
                return ResourceManager.GetString("DrawingDataObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная не имеет адреса.
        /// </summary>
        public static string EmptyVariable {
            get {
                return ResourceManager.GetString("EmptyVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс не реализован..
        /// </summary>
        public static string InterfaceNotImplement {
            get {
                return ResourceManager.GetString("InterfaceNotImplement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный адрес устройства..
        /// </summary>
        public static string InvalidAddress {
            get {
                return ResourceManager.GetString("InvalidAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректные входные параметры..
        /// </summary>
        public static string InvalidParams {
            get {
                return ResourceManager.GetString("InvalidParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общий вид.
        /// </summary>
        public static string MainView {
            get {
                return ResourceManager.GetString("MainView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить экран.
        /// </summary>
        public static string ManagerScreensPresenter_InitializeContextCommands_Добавить_экран {
            get {
                return ResourceManager.GetString("ManagerScreensPresenter_InitializeContextCommands_Добавить_экран", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap minus {
            get {
                object obj = ResourceManager.GetObject("minus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мастер.
        /// </summary>
        public static string ModeMaster {
            get {
                return ResourceManager.GetString("ModeMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Slave.
        /// </summary>
        public static string ModeSlave {
            get {
                return ResourceManager.GetString("ModeSlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание модуля не найдено, список параметров не заполнен.
        /// </summary>
        public static string ModuleDescriptionNotFound {
            get {
                return ResourceManager.GetString("ModuleDescriptionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на " n".
        /// </summary>
        public static string NewLine {
            get {
                return ResourceManager.GetString("NewLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap plus {
            get {
                object obj = ResourceManager.GetObject("plus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть в диапазоне {0}..{1}..
        /// </summary>
        public static string RangeError {
            get {
                return ResourceManager.GetString("RangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При загрузке значения параметра {0} с устройства, произошла ошибка: {1}.
        /// </summary>
        public static string ReadFromParameterError {
            get {
                return ResourceManager.GetString("ReadFromParameterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение параметра {0}.
        /// </summary>
        public static string ReadFunc {
            get {
                return ResourceManager.GetString("ReadFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Несоответствие прочитанного значения параметра {0} с записанным..
        /// </summary>
        public static string ReadWriteFuncError {
            get {
                return ResourceManager.GetString("ReadWriteFuncError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap remove_device {
            get {
                object obj = ResourceManager.GetObject("remove_device", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap remove_variable {
            get {
                object obj = ResourceManager.GetObject("remove_variable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap replace {
            get {
                object obj = ResourceManager.GetObject("replace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В связи с тем, что интерфейс был изменен, все устройства будут удалены из интерфейса. Продолжить? .
        /// </summary>
        public static string ReplaceInterface {
            get {
                return ResourceManager.GetString("ReplaceInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap save {
            get {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служебный параметр не найден.
        /// </summary>
        public static string ServiceNotFound {
            get {
                return ResourceManager.GetString("ServiceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить переменную.
        /// </summary>
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нажмите правую кнопку мыши для создания новой переменной.
        /// </summary>
        public static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить.
        /// </summary>
        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить тип переменных.
        /// </summary>
        public static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделать выделенным шрифтом.
        /// </summary>
        public static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнены поля интерфейса.
        /// </summary>
        public static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задайте IP-адрес, параметры маски подсети и шлюза, для подключенного устройства .
        /// </summary>
        public static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В остальных полях измените параметры по умолчанию, если это необходимо.
        /// </summary>
        public static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на лог событий.
        /// </summary>
        public static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на лог записи.
        /// </summary>
        public static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стиль текста не определен.
        /// </summary>
        public static string TextStyleNotDefined {
            get {
                return ResourceManager.GetString("TextStyleNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} Тек. {1} Зад..
        /// </summary>
        public static string TitleSlotTemplate {
            get {
                return ResourceManager.GetString("TitleSlotTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логический.
        /// </summary>
        public static string TypeBoolean {
            get {
                return ResourceManager.GetString("TypeBoolean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дробный.
        /// </summary>
        public static string TypeFloat {
            get {
                return ResourceManager.GetString("TypeFloat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Целый.
        /// </summary>
        public static string TypeInteger {
            get {
                return ResourceManager.GetString("TypeInteger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный адрес. Адрес размера машинного слова должен быть кратен 2. Адрес размера двойного слова должен быть кратен 4..
        /// </summary>
        public static string VariableAddressError {
            get {
                return ResourceManager.GetString("VariableAddressError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес переменной должен лежать в диапазоне (0...{0}) и кратен {1}..
        /// </summary>
        public static string VariableAddressOutOfRange {
            get {
                return ResourceManager.GetString("VariableAddressOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на VarGroup{0}..
        /// </summary>
        public static string VariableDefaultName {
            get {
                return ResourceManager.GetString("VariableDefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидание.
        /// </summary>
        public static string WaitCursorCanNotCreate {
            get {
                return ResourceManager.GetString("WaitCursorCanNotCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon warning_2099 {
            get {
                object obj = ResourceManager.GetObject("warning_2099", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись параметра {0}.
        /// </summary>
        public static string WriteFunc {
            get {
                return ResourceManager.GetString("WriteFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При записи значения параметра {0} на устройство, произошла ошибка: {1}.
        /// </summary>
        public static string WriteToParameterError {
            get {
                return ResourceManager.GetString("WriteToParameterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string ArchiveContentNotDefine {
            get {
                return ResourceManager.GetString("ArchiveContentNotDefine", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string DiscoverSomeSeparators {
            get {
                return ResourceManager.GetString("DiscoverSomeSeparators", resourceCulture);
            }
        }
        
        public static string ImageResourceNotFound {
            get {
                return ResourceManager.GetString("ImageResourceNotFound", resourceCulture);
            }
        }
        
        public static string MinusMustBeAtFirst {
            get {
                return ResourceManager.GetString("MinusMustBeAtFirst", resourceCulture);
            }
        }
        
        public static string NoName {
            get {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }
        
        public static string NotImplementInterface {
            get {
                return ResourceManager.GetString("NotImplementInterface", resourceCulture);
            }
        }
        
        public static string ShouldHaltMarquee {
            get {
                return ResourceManager.GetString("ShouldHaltMarquee", resourceCulture);
            }
        }
        
        public static string StringLengthExceeded {
            get {
                return ResourceManager.GetString("StringLengthExceeded", resourceCulture);
            }
        }
        
        public static string TwoEntriesMatchPattern {
            get {
                return ResourceManager.GetString("TwoEntriesMatchPattern", resourceCulture);
            }
        }
        
        public static string WrongFloatFormat {
            get {
                return ResourceManager.GetString("WrongFloatFormat", resourceCulture);
            }
        }
        
        public static string WrongSymbols {
            get {
                return ResourceManager.GetString("WrongSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Copy_16 {
            get {
                object obj = ResourceManager.GetObject("Copy_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Paste_16 {
            get {
                object obj = ResourceManager.GetObject("Paste_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
