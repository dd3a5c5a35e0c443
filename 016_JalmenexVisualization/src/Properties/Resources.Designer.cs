namespace Jalmenex.Visualization.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalmenex.Visualization.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddLoop {
            get {
                return ResourceManager.GetString("AddLoop", resourceCulture);
            }
        }
        
        internal static string AddNewLoop {
            get {
                return ResourceManager.GetString("AddNewLoop", resourceCulture);
            }
        }

        internal static string BindingIsNotSet {
            get {
                return ResourceManager.GetString("BindingIsNotSet", resourceCulture);
            }
        }
        
        internal static string ChangeGridVisibility {
            get {
                return ResourceManager.GetString("ChangeGridVisibility", resourceCulture);
            }
        }
        
        internal static string ClipboardDataFormatError {
            get {
                return ResourceManager.GetString("ClipboardDataFormatError", resourceCulture);
            }
        }
        
        internal static string CodePageError {
            get {
                return ResourceManager.GetString("CodePageError", resourceCulture);
            }
        }

        internal static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }
        
        internal static string CoordinateXDescription {
            get {
                return ResourceManager.GetString("CoordinateXDescription", resourceCulture);
            }
        }
        
        internal static string CoordinateXDisplayName {
            get {
                return ResourceManager.GetString("CoordinateXDisplayName", resourceCulture);
            }
        }
        
        internal static string CoordinateYDescription {
            get {
                return ResourceManager.GetString("CoordinateYDescription", resourceCulture);
            }
        }
        
        internal static string CoordinateYDisplayName {
            get {
                return ResourceManager.GetString("CoordinateYDisplayName", resourceCulture);
            }
        }
        
        internal static string CopyScreens {
            get {
                return ResourceManager.GetString("CopyScreens", resourceCulture);
            }
        }
        
        internal static string CopyString {
            get {
                return ResourceManager.GetString("CopyString", resourceCulture);
            }
        }
        
        internal static string DecimalPlacesDescription {
            get {
                return ResourceManager.GetString("DecimalPlacesDescription", resourceCulture);
            }
        }
        
        internal static string DecimalPlacesDisplayName {
            get {
                return ResourceManager.GetString("DecimalPlacesDisplayName", resourceCulture);
            }
        }
        
        internal static string DecPlacesError {
            get {
                return ResourceManager.GetString("DecPlacesError", resourceCulture);
            }
        }
        
        internal static string DisplayedRowIndexDescription {
            get {
                return ResourceManager.GetString("DisplayedRowIndexDescription", resourceCulture);
            }
        }
        
        internal static string DisplayTypeNotSupported {
            get {
                return ResourceManager.GetString("DisplayTypeNotSupported", resourceCulture);
            }
        }
        
        internal static string DropAsChildNode {
            get {
                return ResourceManager.GetString("DropAsChildNode", resourceCulture);
            }
        }
        
        internal static string DropBetweenNodes {
            get {
                return ResourceManager.GetString("DropBetweenNodes", resourceCulture);
            }
        }
        
        internal static string DropWithButtonShift {
            get {
                return ResourceManager.GetString("DropWithButtonShift", resourceCulture);
            }
        }
        
        internal static string EditableDescription {
            get {
                return ResourceManager.GetString("EditableDescription", resourceCulture);
            }
        }
        
        internal static string EditableDisplayName {
            get {
                return ResourceManager.GetString("EditableDisplayName", resourceCulture);
            }
        }
        
        internal static string EditLoop {
            get {
                return ResourceManager.GetString("EditLoop", resourceCulture);
            }
        }
        
        internal static string ElementLengthDescription {
            get {
                return ResourceManager.GetString("ElementLengthDescription", resourceCulture);
            }
        }
        
        internal static string ElementLengthDisplayName {
            get {
                return ResourceManager.GetString("ElementLengthDisplayName", resourceCulture);
            }
        }
        
        internal static string ElementTypeNotDerivedFromControlElement {
            get {
                return ResourceManager.GetString("ElementTypeNotDerivedFromControlElement", resourceCulture);
            }
        }
        
        internal static string FontScreen {
            get {
                return ResourceManager.GetString("FontScreen", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Grid_16 {
            get {
                object obj = ResourceManager.GetObject("Grid_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Grid_24 {
            get {
                object obj = ResourceManager.GetObject("Grid_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GridStep {
            get {
                return ResourceManager.GetString("GridStep", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Group_16 {
            get {
                object obj = ResourceManager.GetObject("Group_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Group_24 {
            get {
                object obj = ResourceManager.GetObject("Group_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap GroupEdit_16 {
            get {
                object obj = ResourceManager.GetObject("GroupEdit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GroupEdit_24 {
            get {
                object obj = ResourceManager.GetObject("GroupEdit_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string HoldAlt {
            get {
                return ResourceManager.GetString("HoldAlt", resourceCulture);
            }
        }
        
        internal static string HoldCancel {
            get {
                return ResourceManager.GetString("HoldCancel", resourceCulture);
            }
        }
        
        internal static string HoldDown {
            get {
                return ResourceManager.GetString("HoldDown", resourceCulture);
            }
        }
        
        internal static string HoldEnter {
            get {
                return ResourceManager.GetString("HoldEnter", resourceCulture);
            }
        }
        
        internal static string HoldSel {
            get {
                return ResourceManager.GetString("HoldSel", resourceCulture);
            }
        }
        
        internal static string HoldUp {
            get {
                return ResourceManager.GetString("HoldUp", resourceCulture);
            }
        }
        
        internal static string IllegalSymbols {
            get {
                return ResourceManager.GetString("IllegalSymbols", resourceCulture);
            }
        }
        
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Information_16 {
            get {
                object obj = ResourceManager.GetObject("Information_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Information_24 {
            get {
                object obj = ResourceManager.GetObject("Information_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Input_16 {
            get {
                object obj = ResourceManager.GetObject("Input_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Input_24 {
            get {
                object obj = ResourceManager.GetObject("Input_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IsVisibleDescription {
            get {
                return ResourceManager.GetString("IsVisibleDescription", resourceCulture);
            }
        }
        
        internal static string IsVisibleDisplayName {
            get {
                return ResourceManager.GetString("IsVisibleDisplayName", resourceCulture);
            }
        }
        
        internal static string Json_ElementPrimitiveDiscriminatorNotDefine {
            get {
                return ResourceManager.GetString("Json_ElementPrimitiveDiscriminatorNotDefine", resourceCulture);
            }
        }
        
        internal static string Json_ElementPropertyDiscriminatorNotDefine {
            get {
                return ResourceManager.GetString("Json_ElementPropertyDiscriminatorNotDefine", resourceCulture);
            }
        }
        
        internal static string Json_TransitionConditionDiscriminatorNotDefine {
            get {
                return ResourceManager.GetString("Json_TransitionConditionDiscriminatorNotDefine", resourceCulture);
            }
        }
        
        internal static string KeyAlreadyExists {
            get {
                return ResourceManager.GetString("KeyAlreadyExists", resourceCulture);
            }
        }
        
        internal static string KeyNotFound {
            get {
                return ResourceManager.GetString("KeyNotFound", resourceCulture);
            }
        }
        
        internal static string Loop {
            get {
                return ResourceManager.GetString("Loop", resourceCulture);
            }
        }
        
        internal static string LoopEditor {
            get {
                return ResourceManager.GetString("LoopEditor", resourceCulture);
            }
        }
        
        internal static string LoopFaultEditor {
            get {
                return ResourceManager.GetString("LoopFaultEditor", resourceCulture);
            }
        }
        
        internal static string LoopFaults {
            get {
                return ResourceManager.GetString("LoopFaults", resourceCulture);
            }
        }
        
        internal static string Loops {
            get {
                return ResourceManager.GetString("Loops", resourceCulture);
            }
        }
        
        internal static string MaxValueDescription {
            get {
                return ResourceManager.GetString("MaxValueDescription", resourceCulture);
            }
        }
        
        internal static string MaxValueDisplayName {
            get {
                return ResourceManager.GetString("MaxValueDisplayName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Menu_16 {
            get {
                object obj = ResourceManager.GetObject("Menu_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Menu_24 {
            get {
                object obj = ResourceManager.GetObject("Menu_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MinValueDescription {
            get {
                return ResourceManager.GetString("MinValueDescription", resourceCulture);
            }
        }
        
        internal static string MinValueDisplayName {
            get {
                return ResourceManager.GetString("MinValueDisplayName", resourceCulture);
            }
        }
        
        internal static string NoName {
            get {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }
        
        internal static string OutOfCanvas {
            get {
                return ResourceManager.GetString("OutOfCanvas", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Output_16 {
            get {
                object obj = ResourceManager.GetObject("Output_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Output_24 {
            get {
                object obj = ResourceManager.GetObject("Output_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Package_16 {
            get {
                object obj = ResourceManager.GetObject("Package_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Package_24 {
            get {
                object obj = ResourceManager.GetObject("Package_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Package_32 {
            get {
                object obj = ResourceManager.GetObject("Package_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Package2_16 {
            get {
                object obj = ResourceManager.GetObject("Package2_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Package2_24 {
            get {
                object obj = ResourceManager.GetObject("Package2_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        internal static string PasteFromHigherVersionError {
            get {
                return ResourceManager.GetString("PasteFromHigherVersionError", resourceCulture);
            }
        }
        
        internal static string PasteString {
            get {
                return ResourceManager.GetString("PasteString", resourceCulture);
            }
        }
        
        internal static string PressAlt {
            get {
                return ResourceManager.GetString("PressAlt", resourceCulture);
            }
        }
        
        internal static string PressAltCancel {
            get {
                return ResourceManager.GetString("PressAltCancel", resourceCulture);
            }
        }
        
        internal static string PressAltDown {
            get {
                return ResourceManager.GetString("PressAltDown", resourceCulture);
            }
        }
        
        internal static string PressAltEnter {
            get {
                return ResourceManager.GetString("PressAltEnter", resourceCulture);
            }
        }
        
        internal static string PressAltSel {
            get {
                return ResourceManager.GetString("PressAltSel", resourceCulture);
            }
        }
        
        internal static string PressAltUp {
            get {
                return ResourceManager.GetString("PressAltUp", resourceCulture);
            }
        }
        
        internal static string PressCancel {
            get {
                return ResourceManager.GetString("PressCancel", resourceCulture);
            }
        }
        
        internal static string PressDown {
            get {
                return ResourceManager.GetString("PressDown", resourceCulture);
            }
        }
        
        internal static string PressEnter {
            get {
                return ResourceManager.GetString("PressEnter", resourceCulture);
            }
        }
        
        internal static string PressSel {
            get {
                return ResourceManager.GetString("PressSel", resourceCulture);
            }
        }
        
        internal static string PressUp {
            get {
                return ResourceManager.GetString("PressUp", resourceCulture);
            }
        }
        
        internal static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        internal static string RangeControlDescription {
            get {
                return ResourceManager.GetString("RangeControlDescription", resourceCulture);
            }
        }
        
        internal static string RangeControlDisplayName {
            get {
                return ResourceManager.GetString("RangeControlDisplayName", resourceCulture);
            }
        }
        
        internal static string ReleaseAlt {
            get {
                return ResourceManager.GetString("ReleaseAlt", resourceCulture);
            }
        }
        
        internal static string ReleaseCancel {
            get {
                return ResourceManager.GetString("ReleaseCancel", resourceCulture);
            }
        }
        
        internal static string ReleaseDown {
            get {
                return ResourceManager.GetString("ReleaseDown", resourceCulture);
            }
        }
        
        internal static string ReleaseEnter {
            get {
                return ResourceManager.GetString("ReleaseEnter", resourceCulture);
            }
        }
        
        internal static string ReleaseSel {
            get {
                return ResourceManager.GetString("ReleaseSel", resourceCulture);
            }
        }
        
        internal static string ReleaseUp {
            get {
                return ResourceManager.GetString("ReleaseUp", resourceCulture);
            }
        }
        
        internal static string ResourceButtonEventsNotDefined {
            get {
                return ResourceManager.GetString("ResourceButtonEventsNotDefined", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Save_16 {
            get {
                object obj = ResourceManager.GetObject("Save_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_24 {
            get {
                object obj = ResourceManager.GetObject("Save_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Screen_16 {
            get {
                object obj = ResourceManager.GetObject("Screen_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Screen_24 {
            get {
                object obj = ResourceManager.GetObject("Screen_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScreenAdd_16 {
            get {
                object obj = ResourceManager.GetObject("ScreenAdd_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScreenAdd_24 {
            get {
                object obj = ResourceManager.GetObject("ScreenAdd_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScreenDel_16 {
            get {
                object obj = ResourceManager.GetObject("ScreenDel_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScreenDel_24 {
            get {
                object obj = ResourceManager.GetObject("ScreenDel_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ScreenDocumentDataNotFound {
            get {
                return ResourceManager.GetString("ScreenDocumentDataNotFound", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ScreenEdit_16 {
            get {
                object obj = ResourceManager.GetObject("ScreenEdit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScreenEdit_24 {
            get {
                object obj = ResourceManager.GetObject("ScreenEdit_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ScreenGroupNameMustNotBeEmpty {
            get {
                return ResourceManager.GetString("ScreenGroupNameMustNotBeEmpty", resourceCulture);
            }
        }
        
        internal static string ScreenNameMustNotBeEmpty {
            get {
                return ResourceManager.GetString("ScreenNameMustNotBeEmpty", resourceCulture);
            }
        }
        
        internal static string ScreenNotDefined {
            get {
                return ResourceManager.GetString("ScreenNotDefined", resourceCulture);
            }
        }
        
        internal static string Screens {
            get {
                return ResourceManager.GetString("Screens", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Screens_16 {
            get {
                object obj = ResourceManager.GetObject("Screens_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Screens_24 {
            get {
                object obj = ResourceManager.GetObject("Screens_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Screens_32 {
            get {
                object obj = ResourceManager.GetObject("Screens_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ScreenSectionNotFound {
            get {
                return ResourceManager.GetString("ScreenSectionNotFound", resourceCulture);
            }
        }
        
        internal static string ScreenTransitionNotRemoved {
            get {
                return ResourceManager.GetString("ScreenTransitionNotRemoved", resourceCulture);
            }
        }
        
        internal static string ShouldHideEmptyRows {
            get {
                return ResourceManager.GetString("ShouldHideEmptyRows", resourceCulture);
            }
        }
        
        internal static string ShouldHideEmptyRowsDescription {
            get {
                return ResourceManager.GetString("ShouldHideEmptyRowsDescription", resourceCulture);
            }
        }
        
        internal static string SignsCountDescription {
            get {
                return ResourceManager.GetString("SignsCountDescription", resourceCulture);
            }
        }
        
        internal static string SignsCountDisplayName {
            get {
                return ResourceManager.GetString("SignsCountDisplayName", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }
        
        internal static string String17 {
            get {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }
        
        internal static string String18 {
            get {
                return ResourceManager.GetString("String18", resourceCulture);
            }
        }
        
        internal static string String19 {
            get {
                return ResourceManager.GetString("String19", resourceCulture);
            }
        }
        
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        internal static string String20 {
            get {
                return ResourceManager.GetString("String20", resourceCulture);
            }
        }
        
        internal static string String21 {
            get {
                return ResourceManager.GetString("String21", resourceCulture);
            }
        }
        
        internal static string String22 {
            get {
                return ResourceManager.GetString("String22", resourceCulture);
            }
        }
        
        internal static string String23 {
            get {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }
        
        internal static string String24 {
            get {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }
        
        internal static string String25 {
            get {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }
        
        internal static string String26 {
            get {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }
        
        internal static string String27 {
            get {
                return ResourceManager.GetString("String27", resourceCulture);
            }
        }
        
        internal static string String28 {
            get {
                return ResourceManager.GetString("String28", resourceCulture);
            }
        }
        
        internal static string String29 {
            get {
                return ResourceManager.GetString("String29", resourceCulture);
            }
        }
        
        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        internal static string String30 {
            get {
                return ResourceManager.GetString("String30", resourceCulture);
            }
        }
        
        internal static string String31 {
            get {
                return ResourceManager.GetString("String31", resourceCulture);
            }
        }
        
        internal static string String32 {
            get {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }
        
        internal static string String33 {
            get {
                return ResourceManager.GetString("String33", resourceCulture);
            }
        }
        
        internal static string String34 {
            get {
                return ResourceManager.GetString("String34", resourceCulture);
            }
        }
        
        internal static string String35 {
            get {
                return ResourceManager.GetString("String35", resourceCulture);
            }
        }
        
        internal static string String36 {
            get {
                return ResourceManager.GetString("String36", resourceCulture);
            }
        }
        
        internal static string String37 {
            get {
                return ResourceManager.GetString("String37", resourceCulture);
            }
        }
        
        internal static string String38 {
            get {
                return ResourceManager.GetString("String38", resourceCulture);
            }
        }
        
        internal static string String39 {
            get {
                return ResourceManager.GetString("String39", resourceCulture);
            }
        }
        
        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        internal static string String40 {
            get {
                return ResourceManager.GetString("String40", resourceCulture);
            }
        }
        
        internal static string String41 {
            get {
                return ResourceManager.GetString("String41", resourceCulture);
            }
        }
        
        internal static string String42 {
            get {
                return ResourceManager.GetString("String42", resourceCulture);
            }
        }
        
        internal static string String43 {
            get {
                return ResourceManager.GetString("String43", resourceCulture);
            }
        }
        
        internal static string String44 {
            get {
                return ResourceManager.GetString("String44", resourceCulture);
            }
        }
        
        internal static string String45 {
            get {
                return ResourceManager.GetString("String45", resourceCulture);
            }
        }
        
        internal static string String46 {
            get {
                return ResourceManager.GetString("String46", resourceCulture);
            }
        }
        
        internal static string String47 {
            get {
                return ResourceManager.GetString("String47", resourceCulture);
            }
        }
        
        internal static string String48 {
            get {
                return ResourceManager.GetString("String48", resourceCulture);
            }
        }
        
        internal static string String49 {
            get {
                return ResourceManager.GetString("String49", resourceCulture);
            }
        }
        
        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        internal static string String50 {
            get {
                return ResourceManager.GetString("String50", resourceCulture);
            }
        }
        
        internal static string String51 {
            get {
                return ResourceManager.GetString("String51", resourceCulture);
            }
        }
        
        internal static string String52 {
            get {
                return ResourceManager.GetString("String52", resourceCulture);
            }
        }
        
        internal static string String53 {
            get {
                return ResourceManager.GetString("String53", resourceCulture);
            }
        }
        
        internal static string String54 {
            get {
                return ResourceManager.GetString("String54", resourceCulture);
            }
        }
        
        internal static string String55 {
            get {
                return ResourceManager.GetString("String55", resourceCulture);
            }
        }
        
        internal static string String56 {
            get {
                return ResourceManager.GetString("String56", resourceCulture);
            }
        }
        
        internal static string String57 {
            get {
                return ResourceManager.GetString("String57", resourceCulture);
            }
        }
        
        internal static string String58 {
            get {
                return ResourceManager.GetString("String58", resourceCulture);
            }
        }
        
        internal static string String59 {
            get {
                return ResourceManager.GetString("String59", resourceCulture);
            }
        }
        
        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        internal static string String60 {
            get {
                return ResourceManager.GetString("String60", resourceCulture);
            }
        }
        
        internal static string String61 {
            get {
                return ResourceManager.GetString("String61", resourceCulture);
            }
        }
        
        internal static string String62 {
            get {
                return ResourceManager.GetString("String62", resourceCulture);
            }
        }
        
        internal static string String64 {
            get {
                return ResourceManager.GetString("String64", resourceCulture);
            }
        }
        
        internal static string String65 {
            get {
                return ResourceManager.GetString("String65", resourceCulture);
            }
        }
        
        internal static string String66 {
            get {
                return ResourceManager.GetString("String66", resourceCulture);
            }
        }
        
        internal static string String67 {
            get {
                return ResourceManager.GetString("String67", resourceCulture);
            }
        }
        
        internal static string String68 {
            get {
                return ResourceManager.GetString("String68", resourceCulture);
            }
        }
        
        internal static string String69 {
            get {
                return ResourceManager.GetString("String69", resourceCulture);
            }
        }
        
        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        internal static string String70 {
            get {
                return ResourceManager.GetString("String70", resourceCulture);
            }
        }
        
        internal static string String71 {
            get {
                return ResourceManager.GetString("String71", resourceCulture);
            }
        }
        
        internal static string String72 {
            get {
                return ResourceManager.GetString("String72", resourceCulture);
            }
        }
        
        internal static string String73 {
            get {
                return ResourceManager.GetString("String73", resourceCulture);
            }
        }
        
        internal static string String74 {
            get {
                return ResourceManager.GetString("String74", resourceCulture);
            }
        }
        
        internal static string String75 {
            get {
                return ResourceManager.GetString("String75", resourceCulture);
            }
        }
        
        internal static string String76 {
            get {
                return ResourceManager.GetString("String76", resourceCulture);
            }
        }
        
        internal static string String77 {
            get {
                return ResourceManager.GetString("String77", resourceCulture);
            }
        }
        
        internal static string String78 {
            get {
                return ResourceManager.GetString("String78", resourceCulture);
            }
        }
        
        internal static string String79 {
            get {
                return ResourceManager.GetString("String79", resourceCulture);
            }
        }
        
        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        internal static string String80 {
            get {
                return ResourceManager.GetString("String80", resourceCulture);
            }
        }
        
        internal static string String81 {
            get {
                return ResourceManager.GetString("String81", resourceCulture);
            }
        }
        
        internal static string String82 {
            get {
                return ResourceManager.GetString("String82", resourceCulture);
            }
        }
        
        internal static string String83 {
            get {
                return ResourceManager.GetString("String83", resourceCulture);
            }
        }
        
        internal static string String84 {
            get {
                return ResourceManager.GetString("String84", resourceCulture);
            }
        }
        
        internal static string String86 {
            get {
                return ResourceManager.GetString("String86", resourceCulture);
            }
        }
        
        internal static string String87 {
            get {
                return ResourceManager.GetString("String87", resourceCulture);
            }
        }
        
        internal static string String88 {
            get {
                return ResourceManager.GetString("String88", resourceCulture);
            }
        }
        
        internal static string String89 {
            get {
                return ResourceManager.GetString("String89", resourceCulture);
            }
        }
        
        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        internal static string String90 {
            get {
                return ResourceManager.GetString("String90", resourceCulture);
            }
        }
        
        internal static string String91 {
            get {
                return ResourceManager.GetString("String91", resourceCulture);
            }
        }
        
        internal static string SymbolCountError {
            get {
                return ResourceManager.GetString("SymbolCountError", resourceCulture);
            }
        }
        
        internal static string SystemScreens {
            get {
                return ResourceManager.GetString("SystemScreens", resourceCulture);
            }
        }
        
        internal static string TextAfterDefaultValue {
            get {
                return ResourceManager.GetString("TextAfterDefaultValue", resourceCulture);
            }
        }
        
        internal static string TextAfterDescription {
            get {
                return ResourceManager.GetString("TextAfterDescription", resourceCulture);
            }
        }
        
        internal static string TextAfterDisplayName {
            get {
                return ResourceManager.GetString("TextAfterDisplayName", resourceCulture);
            }
        }
        
        internal static string TextBeforeDefaultValue {
            get {
                return ResourceManager.GetString("TextBeforeDefaultValue", resourceCulture);
            }
        }
        
        internal static string TextBeforeDescription {
            get {
                return ResourceManager.GetString("TextBeforeDescription", resourceCulture);
            }
        }
        
        internal static string TextBeforeDisplayName {
            get {
                return ResourceManager.GetString("TextBeforeDisplayName", resourceCulture);
            }
        }
        
        internal static string TextDefaultValue {
            get {
                return ResourceManager.GetString("TextDefaultValue", resourceCulture);
            }
        }
        
        internal static string TextDescription {
            get {
                return ResourceManager.GetString("TextDescription", resourceCulture);
            }
        }
        
        internal static string TextDisplayName {
            get {
                return ResourceManager.GetString("TextDisplayName", resourceCulture);
            }
        }
        
        internal static string TextFalseDefaultValue {
            get {
                return ResourceManager.GetString("TextFalseDefaultValue", resourceCulture);
            }
        }
        
        internal static string TextFalseDescription {
            get {
                return ResourceManager.GetString("TextFalseDescription", resourceCulture);
            }
        }
        
        internal static string TextFalseDisplayName {
            get {
                return ResourceManager.GetString("TextFalseDisplayName", resourceCulture);
            }
        }
        
        internal static string TextTrueDefaultValue {
            get {
                return ResourceManager.GetString("TextTrueDefaultValue", resourceCulture);
            }
        }
        
        internal static string TextTrueDescription {
            get {
                return ResourceManager.GetString("TextTrueDescription", resourceCulture);
            }
        }
        
        internal static string TextTrueDisplayName {
            get {
                return ResourceManager.GetString("TextTrueDisplayName", resourceCulture);
            }
        }
        
        internal static string TransitionFromScreenToScreenConditionIsNotDetermined {
            get {
                return ResourceManager.GetString("TransitionFromScreenToScreenConditionIsNotDetermined", resourceCulture);
            }
        }
        
        internal static string TransitionToScreen {
            get {
                return ResourceManager.GetString("TransitionToScreen", resourceCulture);
            }
        }
        
        internal static string TypeNotSpecified {
            get {
                return ResourceManager.GetString("TypeNotSpecified", resourceCulture);
            }
        }
        
        internal static string TypeNotSupported {
            get {
                return ResourceManager.GetString("TypeNotSupported", resourceCulture);
            }
        }
        
        internal static string UnconditionalTransition {
            get {
                return ResourceManager.GetString("UnconditionalTransition", resourceCulture);
            }
        }
        
        internal static string VariableDescription {
            get {
                return ResourceManager.GetString("VariableDescription", resourceCulture);
            }
        }
        
        internal static string VariableDisplayName {
            get {
                return ResourceManager.GetString("VariableDisplayName", resourceCulture);
            }
        }
        
        internal static string VariableString {
            get {
                return ResourceManager.GetString("VariableString", resourceCulture);
            }
        }
        
        internal static string VariableTypeDescription {
            get {
                return ResourceManager.GetString("VariableTypeDescription", resourceCulture);
            }
        }
        
        internal static string VariableTypeDisplayName {
            get {
                return ResourceManager.GetString("VariableTypeDisplayName", resourceCulture);
            }
        }
        
        internal static string VariableTypeWarning {
            get {
                return ResourceManager.GetString("VariableTypeWarning", resourceCulture);
            }
        }
        
        internal static string VisualizationDataObject {
            get {
                return ResourceManager.GetString("VisualizationDataObject", resourceCulture);
            }
        }
        
        internal static string VisualizationLibNotFoundError {
            get {
                return ResourceManager.GetString("VisualizationLibNotFoundError", resourceCulture);
            }
        }
        
        internal static string VisualizationNodeNameMustBeUnique {
            get {
                return ResourceManager.GetString("VisualizationNodeNameMustBeUnique", resourceCulture);
            }
        }
        
        internal static string Widgets {
            get {
                return ResourceManager.GetString("Widgets", resourceCulture);
            }
        }
        
        internal static string WouldLikeToRemoveSelectedElements {
            get {
                return ResourceManager.GetString("WouldLikeToRemoveSelectedElements", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ZoomIn_16 {
            get {
                object obj = ResourceManager.GetObject("ZoomIn_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomIn_24 {
            get {
                object obj = ResourceManager.GetObject("ZoomIn_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOut_16 {
            get {
                object obj = ResourceManager.GetObject("ZoomOut_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOut_24 {
            get {
                object obj = ResourceManager.GetObject("ZoomOut_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomReset_16 {
            get {
                object obj = ResourceManager.GetObject("ZoomReset_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomReset_24 {
            get {
                object obj = ResourceManager.GetObject("ZoomReset_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
