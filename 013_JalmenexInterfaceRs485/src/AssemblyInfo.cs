using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Информация об этой сборке получается из следующего
// набора атрибутов. Чтобы изменить значение сведений о сборке, измените
// значения в этих атрибутах.
[assembly: AssemblyTitle("Jalmenex.Rs485InterfaceDSL")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("Jalmenex.Rs485InterfaceDSL")]
[assembly: AssemblyCopyright("© ЗАО «Пример», 2023")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Параметр ComVisible со значением FALSE делает типы в этой сборке невидимыми
// для COM-компонентов. Если требуется обратиться к типу в этой сборке через
// COM, задайте атрибуту ComVisible значение TRUE для этого типа.
[assembly: ComVisible(false)]

// Следующий GUID служит для идентификации библиотеки типов, если этот проект будет видимым для COM
[assembly: Guid("7c5382d5-1c35-4d20-854b-f0e8aa87bc26")]

// Сведения о версии сборки состоят из следующих четырех значений:
//
//      Основной номер версии
//      Дополнительный номер версии
//      Номер сборки
//      Редакция
//
[assembly: AssemblyVersion("1.0.1.3")]
[assembly: AssemblyFileVersion("1.0.1.3")]
