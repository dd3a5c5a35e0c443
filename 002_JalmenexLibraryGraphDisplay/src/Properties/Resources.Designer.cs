namespace Jalmenex.LibraryGraphDisplay.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalmenex.LibraryGraphDisplay.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string Absent {
            get {
                return ResourceManager.GetString("Absent", resourceCulture);
            }
        }
        
        public static string ActionGroupEditorDescription {
            get {
                return ResourceManager.GetString("ActionGroupEditorDescription", resourceCulture);
            }
        }
        
        public static string ActionOnEvent {
            get {
                return ResourceManager.GetString("ActionOnEvent", resourceCulture);
            }
        }
        
        public static string Actions {
            get {
                return ResourceManager.GetString("Actions", resourceCulture);
            }
        }
        
        public static string ActiveToggleButtons {
            get {
                return ResourceManager.GetString("ActiveToggleButtons", resourceCulture);
            }
        }
        
        public static string ActiveToggleButtonsDescription {
            get {
                return ResourceManager.GetString("ActiveToggleButtonsDescription", resourceCulture);
            }
        }
        
        public static string AddGroup {
            get {
                return ResourceManager.GetString("AddGroup", resourceCulture);
            }
        }
        
        public static string AddHelpLabelToScreenCommand {
            get {
                return ResourceManager.GetString("AddHelpLabelToScreenCommand", resourceCulture);
            }
        }
        
        public static string AddingNewStringError {
            get {
                return ResourceManager.GetString("AddingNewStringError", resourceCulture);
            }
        }
        
        public static string AdditionalTicksCount {
            get {
                return ResourceManager.GetString("AdditionalTicksCount", resourceCulture);
            }
        }
        
        public static string AdditionalTicksCountDescription {
            get {
                return ResourceManager.GetString("AdditionalTicksCountDescription", resourceCulture);
            }
        }
        
        public static string AddNewParameter {
            get {
                return ResourceManager.GetString("AddNewParameter", resourceCulture);
            }
        }
        
        public static string AddRow {
            get {
                return ResourceManager.GetString("AddRow", resourceCulture);
            }
        }
        
        public static string AddRowAbove {
            get {
                return ResourceManager.GetString("AddRowAbove", resourceCulture);
            }
        }
        
        public static string AddRowBelow {
            get {
                return ResourceManager.GetString("AddRowBelow", resourceCulture);
            }
        }
        
        public static string AddScreen {
            get {
                return ResourceManager.GetString("AddScreen", resourceCulture);
            }
        }
        
        public static string AddVariable {
            get {
                return ResourceManager.GetString("AddVariable", resourceCulture);
            }
        }
        
        public static string AddWidget {
            get {
                return ResourceManager.GetString("AddWidget", resourceCulture);
            }
        }
        
        public static string AlarmHighLimitation {
            get {
                return ResourceManager.GetString("AlarmHighLimitation", resourceCulture);
            }
        }
        
        public static string AlarmHighLimitationDescription {
            get {
                return ResourceManager.GetString("AlarmHighLimitationDescription", resourceCulture);
            }
        }
        
        public static string AlarmHiHiLimitation {
            get {
                return ResourceManager.GetString("AlarmHiHiLimitation", resourceCulture);
            }
        }
        
        public static string AlarmHiHiLimitationDescription {
            get {
                return ResourceManager.GetString("AlarmHiHiLimitationDescription", resourceCulture);
            }
        }
        
        public static string AlarmLoLoLimitation {
            get {
                return ResourceManager.GetString("AlarmLoLoLimitation", resourceCulture);
            }
        }
        
        public static string AlarmLoLoLimitationDescription {
            get {
                return ResourceManager.GetString("AlarmLoLoLimitationDescription", resourceCulture);
            }
        }
        
        public static string AlarmLowLimitation {
            get {
                return ResourceManager.GetString("AlarmLowLimitation", resourceCulture);
            }
        }
        
        public static string AlarmLowLimitationDescription {
            get {
                return ResourceManager.GetString("AlarmLowLimitationDescription", resourceCulture);
            }
        }
        
        public static string AlignCommandsGroup {
            get {
                return ResourceManager.GetString("AlignCommandsGroup", resourceCulture);
            }
        }
        
        public static string AllFiles {
            get {
                return ResourceManager.GetString("AllFiles", resourceCulture);
            }
        }
        
        public static string AllSupportedFiles {
            get {
                return ResourceManager.GetString("AllSupportedFiles", resourceCulture);
            }
        }
        
        public static string Appearance {
            get {
                return ResourceManager.GetString("Appearance", resourceCulture);
            }
        }
        
        public static string ApplyStyleForAll {
            get {
                return ResourceManager.GetString("ApplyStyleForAll", resourceCulture);
            }
        }
        
        public static string ApplyStyleForAllTooltip {
            get {
                return ResourceManager.GetString("ApplyStyleForAllTooltip", resourceCulture);
            }
        }
        
        public static string ApplyStyleForNew {
            get {
                return ResourceManager.GetString("ApplyStyleForNew", resourceCulture);
            }
        }
        
        public static string ApplyStyleForNewTooltip {
            get {
                return ResourceManager.GetString("ApplyStyleForNewTooltip", resourceCulture);
            }
        }
        
        public static string AttachToSimulationState {
            get {
                return ResourceManager.GetString("AttachToSimulationState", resourceCulture);
            }
        }
        
        public static string Axes {
            get {
                return ResourceManager.GetString("Axes", resourceCulture);
            }
        }
        
        public static string AxesDescription {
            get {
                return ResourceManager.GetString("AxesDescription", resourceCulture);
            }
        }
        
        public static string AxisX {
            get {
                return ResourceManager.GetString("AxisX", resourceCulture);
            }
        }
        
        public static string AxisY {
            get {
                return ResourceManager.GetString("AxisY", resourceCulture);
            }
        }
        
        public static string BackgroundColor {
            get {
                return ResourceManager.GetString("BackgroundColor", resourceCulture);
            }
        }
        
        public static string BackgroundColorDescription {
            get {
                return ResourceManager.GetString("BackgroundColorDescription", resourceCulture);
            }
        }
        
        public static string BackgroundImageSelectionTitle {
            get {
                return ResourceManager.GetString("BackgroundImageSelectionTitle", resourceCulture);
            }
        }
        
        public static string BackgroundVisibility {
            get {
                return ResourceManager.GetString("BackgroundVisibility", resourceCulture);
            }
        }
        
        public static string BackgroundVisibilityDescription {
            get {
                return ResourceManager.GetString("BackgroundVisibilityDescription", resourceCulture);
            }
        }
        
        public static string BackgroundWork {
            get {
                return ResourceManager.GetString("BackgroundWork", resourceCulture);
            }
        }
        
        public static string BackgroundWorkDescription {
            get {
                return ResourceManager.GetString("BackgroundWorkDescription", resourceCulture);
            }
        }
        
        public static string BeginScale {
            get {
                return ResourceManager.GetString("BeginScale", resourceCulture);
            }
        }
        
        public static string BeginScaleDescription {
            get {
                return ResourceManager.GetString("BeginScaleDescription", resourceCulture);
            }
        }
        
        public static string Behavior {
            get {
                return ResourceManager.GetString("Behavior", resourceCulture);
            }
        }
        
        public static string BitNumberHeader {
            get {
                return ResourceManager.GetString("BitNumberHeader", resourceCulture);
            }
        }
        
        public static string BooleanTypeName {
            get {
                return ResourceManager.GetString("BooleanTypeName", resourceCulture);
            }
        }
        
        public static string BorderColor {
            get {
                return ResourceManager.GetString("BorderColor", resourceCulture);
            }
        }
        
        public static string BorderColorDescription {
            get {
                return ResourceManager.GetString("BorderColorDescription", resourceCulture);
            }
        }
        
        public static string BorderThickness {
            get {
                return ResourceManager.GetString("BorderThickness", resourceCulture);
            }
        }
        
        public static string BottomVerticalAlignment {
            get {
                return ResourceManager.GetString("BottomVerticalAlignment", resourceCulture);
            }
        }
        
        public static string BringToBackCommandsGroup {
            get {
                return ResourceManager.GetString("BringToBackCommandsGroup", resourceCulture);
            }
        }
        
        public static string BringToFrontCommandsGroup {
            get {
                return ResourceManager.GetString("BringToFrontCommandsGroup", resourceCulture);
            }
        }
        
        public static string BrokenLine {
            get {
                return ResourceManager.GetString("BrokenLine", resourceCulture);
            }
        }
        
        public static string ButtonAddVariable {
            get {
                return ResourceManager.GetString("ButtonAddVariable", resourceCulture);
            }
        }
        
        public static string ButtonColorFalseDescription {
            get {
                return ResourceManager.GetString("ButtonColorFalseDescription", resourceCulture);
            }
        }
        
        public static string ButtonColorTrueDescription {
            get {
                return ResourceManager.GetString("ButtonColorTrueDescription", resourceCulture);
            }
        }
        
        public static string ButtonFillingColorFalseDescription {
            get {
                return ResourceManager.GetString("ButtonFillingColorFalseDescription", resourceCulture);
            }
        }
        
        public static string ButtonFillingColorTrueDescription {
            get {
                return ResourceManager.GetString("ButtonFillingColorTrueDescription", resourceCulture);
            }
        }
        
        public static string ButtonForm {
            get {
                return ResourceManager.GetString("ButtonForm", resourceCulture);
            }
        }
        
        public static string ButtonTextFalseDescription {
            get {
                return ResourceManager.GetString("ButtonTextFalseDescription", resourceCulture);
            }
        }
        
        public static string ButtonTextFalseForegroundColorDescription {
            get {
                return ResourceManager.GetString("ButtonTextFalseForegroundColorDescription", resourceCulture);
            }
        }
        
        public static string ButtonTextTrueDescription {
            get {
                return ResourceManager.GetString("ButtonTextTrueDescription", resourceCulture);
            }
        }
        
        public static string ButtonTextTrueForegroundColorDescription {
            get {
                return ResourceManager.GetString("ButtonTextTrueForegroundColorDescription", resourceCulture);
            }
        }
        
        public static string ButtonThickness {
            get {
                return ResourceManager.GetString("ButtonThickness", resourceCulture);
            }
        }
        
        public static string ButtonThicknessDescription {
            get {
                return ResourceManager.GetString("ButtonThicknessDescription", resourceCulture);
            }
        }
        
        public static string ButtonTransitionToScreenTitle {
            get {
                return ResourceManager.GetString("ButtonTransitionToScreenTitle", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CanNotAddAllArrayElements {
            get {
                return ResourceManager.GetString("CanNotAddAllArrayElements", resourceCulture);
            }
        }
        
        public static string CannotDeleteLastSingleParameter {
            get {
                return ResourceManager.GetString("CannotDeleteLastSingleParameter", resourceCulture);
            }
        }
        
        public static string CannotEditActionGroupTooltip {
            get {
                return ResourceManager.GetString("CannotEditActionGroupTooltip", resourceCulture);
            }
        }
        
        public static string CantPasteControlBecauseOfScreenSize {
            get {
                return ResourceManager.GetString("CantPasteControlBecauseOfScreenSize", resourceCulture);
            }
        }
        
        public static string CategoryPropertiesResetDefault {
            get {
                return ResourceManager.GetString("CategoryPropertiesResetDefault", resourceCulture);
            }
        }
        
        public static string CellHeight {
            get {
                return ResourceManager.GetString("CellHeight", resourceCulture);
            }
        }
        
        public static string CellWidth {
            get {
                return ResourceManager.GetString("CellWidth", resourceCulture);
            }
        }
        
        public static string ChangeVariable {
            get {
                return ResourceManager.GetString("ChangeVariable", resourceCulture);
            }
        }
        
        public static string CharactersCount {
            get {
                return ResourceManager.GetString("CharactersCount", resourceCulture);
            }
        }
        
        public static string CharactersCountDescription {
            get {
                return ResourceManager.GetString("CharactersCountDescription", resourceCulture);
            }
        }
        
        public static string CharactersCountValidationError {
            get {
                return ResourceManager.GetString("CharactersCountValidationError", resourceCulture);
            }
        }
        
        public static string CheckBoxName {
            get {
                return ResourceManager.GetString("CheckBoxName", resourceCulture);
            }
        }
        
        public static string Circle {
            get {
                return ResourceManager.GetString("Circle", resourceCulture);
            }
        }
        
        public static string CircleSector {
            get {
                return ResourceManager.GetString("CircleSector", resourceCulture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string ColorBlue {
            get {
                return ResourceManager.GetString("ColorBlue", resourceCulture);
            }
        }
        
        public static string ColorDescription {
            get {
                return ResourceManager.GetString("ColorDescription", resourceCulture);
            }
        }
        
        public static string ColorFalse {
            get {
                return ResourceManager.GetString("ColorFalse", resourceCulture);
            }
        }
        
        public static string ColorFalseDescription {
            get {
                return ResourceManager.GetString("ColorFalseDescription", resourceCulture);
            }
        }
        
        public static string ColorGreen {
            get {
                return ResourceManager.GetString("ColorGreen", resourceCulture);
            }
        }
        
        public static string ColorRed {
            get {
                return ResourceManager.GetString("ColorRed", resourceCulture);
            }
        }
        
        public static string Colors {
            get {
                return ResourceManager.GetString("Colors", resourceCulture);
            }
        }
        
        public static string ColorsList {
            get {
                return ResourceManager.GetString("ColorsList", resourceCulture);
            }
        }
        
        public static string ColorTrue {
            get {
                return ResourceManager.GetString("ColorTrue", resourceCulture);
            }
        }
        
        public static string ColorTrueDescription {
            get {
                return ResourceManager.GetString("ColorTrueDescription", resourceCulture);
            }
        }
        
        public static string ComponentsWillBeRemovedDuringPlatformTransition {
            get {
                return ResourceManager.GetString("ComponentsWillBeRemovedDuringPlatformTransition", resourceCulture);
            }
        }
        
        public static string ConfirmDefaultFocusedReassignmentMessage {
            get {
                return ResourceManager.GetString("ConfirmDefaultFocusedReassignmentMessage", resourceCulture);
            }
        }
        
        public static string ConfirmDefaultFocusedReassignmentOnPasteMessage {
            get {
                return ResourceManager.GetString("ConfirmDefaultFocusedReassignmentOnPasteMessage", resourceCulture);
            }
        }
        
        public static string Constant {
            get {
                return ResourceManager.GetString("Constant", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ControlBar {
            get {
                object obj = ResourceManager.GetObject("ControlBar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlButton {
            get {
                object obj = ResourceManager.GetObject("ControlButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlCheckBox {
            get {
                object obj = ResourceManager.GetObject("ControlCheckBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlCircle {
            get {
                object obj = ResourceManager.GetObject("ControlCircle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ControlDoesnotHaveExpectedPropertyError {
            get {
                return ResourceManager.GetString("ControlDoesnotHaveExpectedPropertyError", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ControlDynamicText {
            get {
                object obj = ResourceManager.GetObject("ControlDynamicText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ControlDynamicTextTitle {
            get {
                return ResourceManager.GetString("ControlDynamicTextTitle", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ControlFloat {
            get {
                object obj = ResourceManager.GetObject("ControlFloat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlFloatGraphic {
            get {
                object obj = ResourceManager.GetObject("ControlFloatGraphic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlImage {
            get {
                object obj = ResourceManager.GetObject("ControlImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlImageDefault_1920x1440 {
            get {
                object obj = ResourceManager.GetObject("ControlImageDefault_1920x1440", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlIndication {
            get {
                object obj = ResourceManager.GetObject("ControlIndication", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlIndicationGraphic {
            get {
                object obj = ResourceManager.GetObject("ControlIndicationGraphic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlInteger {
            get {
                object obj = ResourceManager.GetObject("ControlInteger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlIntegerGraphic {
            get {
                object obj = ResourceManager.GetObject("ControlIntegerGraphic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlIP {
            get {
                object obj = ResourceManager.GetObject("ControlIP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlLineStraight {
            get {
                object obj = ResourceManager.GetObject("ControlLineStraight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlMenu {
            get {
                object obj = ResourceManager.GetObject("ControlMenu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlPolyline {
            get {
                object obj = ResourceManager.GetObject("ControlPolyline", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlPropertiesList {
            get {
                object obj = ResourceManager.GetObject("ControlPropertiesList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlRealTimeGraph {
            get {
                object obj = ResourceManager.GetObject("ControlRealTimeGraph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlRectangle {
            get {
                object obj = ResourceManager.GetObject("ControlRectangle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ControlsAlignBottom {
            get {
                return ResourceManager.GetString("ControlsAlignBottom", resourceCulture);
            }
        }
        
        public static string ControlsAlignCenter {
            get {
                return ResourceManager.GetString("ControlsAlignCenter", resourceCulture);
            }
        }
        
        public static string ControlsAlignLeft {
            get {
                return ResourceManager.GetString("ControlsAlignLeft", resourceCulture);
            }
        }
        
        public static string ControlsAlignMiddle {
            get {
                return ResourceManager.GetString("ControlsAlignMiddle", resourceCulture);
            }
        }
        
        public static string ControlsAlignRight {
            get {
                return ResourceManager.GetString("ControlsAlignRight", resourceCulture);
            }
        }
        
        public static string ControlsAlignTop {
            get {
                return ResourceManager.GetString("ControlsAlignTop", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ControlSpeedometer {
            get {
                object obj = ResourceManager.GetObject("ControlSpeedometer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlStaticText {
            get {
                object obj = ResourceManager.GetObject("ControlStaticText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlTime {
            get {
                object obj = ResourceManager.GetObject("ControlTime", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlTimeGraphic {
            get {
                object obj = ResourceManager.GetObject("ControlTimeGraphic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ControlTumbler {
            get {
                object obj = ResourceManager.GetObject("ControlTumbler", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }
        
        public static string CoordinatesDescription {
            get {
                return ResourceManager.GetString("CoordinatesDescription", resourceCulture);
            }
        }
        
        public static string CoordinateX {
            get {
                return ResourceManager.GetString("CoordinateX", resourceCulture);
            }
        }
        
        public static string CoordinateXDescription {
            get {
                return ResourceManager.GetString("CoordinateXDescription", resourceCulture);
            }
        }
        
        public static string CoordinateXDisplayName {
            get {
                return ResourceManager.GetString("CoordinateXDisplayName", resourceCulture);
            }
        }
        
        public static string CoordinateY {
            get {
                return ResourceManager.GetString("CoordinateY", resourceCulture);
            }
        }
        
        public static string CoordinateYDescription {
            get {
                return ResourceManager.GetString("CoordinateYDescription", resourceCulture);
            }
        }
        
        public static string CoordinateYDisplayName {
            get {
                return ResourceManager.GetString("CoordinateYDisplayName", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CopyOfEntity {
            get {
                return ResourceManager.GetString("CopyOfEntity", resourceCulture);
            }
        }
        
        public static string CornerRadius {
            get {
                return ResourceManager.GetString("CornerRadius", resourceCulture);
            }
        }
        
        public static string CornerRadiusDescription {
            get {
                return ResourceManager.GetString("CornerRadiusDescription", resourceCulture);
            }
        }
        
        public static string CriticalRangeColor {
            get {
                return ResourceManager.GetString("CriticalRangeColor", resourceCulture);
            }
        }
        
        public static string CriticalRangeColorDescription {
            get {
                return ResourceManager.GetString("CriticalRangeColorDescription", resourceCulture);
            }
        }
        
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        public static string DateTimeFormatDayMonth {
            get {
                return ResourceManager.GetString("DateTimeFormatDayMonth", resourceCulture);
            }
        }
        
        public static string DateTimeFormatDayMonthYear {
            get {
                return ResourceManager.GetString("DateTimeFormatDayMonthYear", resourceCulture);
            }
        }
        
        public static string DateTimeFormatDayMonthYearFull {
            get {
                return ResourceManager.GetString("DateTimeFormatDayMonthYearFull", resourceCulture);
            }
        }
        
        public static string DateTimeFormatDayMonthYearFullHourMinuteSecond {
            get {
                return ResourceManager.GetString("DateTimeFormatDayMonthYearFullHourMinuteSecond", resourceCulture);
            }
        }
        
        public static string DateTimeFormatHourMinute {
            get {
                return ResourceManager.GetString("DateTimeFormatHourMinute", resourceCulture);
            }
        }
        
        public static string DateTimeFormatHourMinuteSecond {
            get {
                return ResourceManager.GetString("DateTimeFormatHourMinuteSecond", resourceCulture);
            }
        }
        
        public static string DateTimeFormatMinuteSecond {
            get {
                return ResourceManager.GetString("DateTimeFormatMinuteSecond", resourceCulture);
            }
        }
        
        public static string DateTimeFormatMonthYear {
            get {
                return ResourceManager.GetString("DateTimeFormatMonthYear", resourceCulture);
            }
        }
        
        public static string DateTimeFormatMonthYearFull {
            get {
                return ResourceManager.GetString("DateTimeFormatMonthYearFull", resourceCulture);
            }
        }
        
        public static string DecimalCharactersCount {
            get {
                return ResourceManager.GetString("DecimalCharactersCount", resourceCulture);
            }
        }
        
        public static string DecimalCharactersCountDescription {
            get {
                return ResourceManager.GetString("DecimalCharactersCountDescription", resourceCulture);
            }
        }
        
        public static string DecimalPlaces {
            get {
                return ResourceManager.GetString("DecimalPlaces", resourceCulture);
            }
        }
        
        public static string DefaultFocused {
            get {
                return ResourceManager.GetString("DefaultFocused", resourceCulture);
            }
        }
        
        public static string DefaultFocusedDescription {
            get {
                return ResourceManager.GetString("DefaultFocusedDescription", resourceCulture);
            }
        }
        
        public static string DefaultImageName {
            get {
                return ResourceManager.GetString("DefaultImageName", resourceCulture);
            }
        }
        
        public static string DefaultLoadingImage {
            get {
                return ResourceManager.GetString("DefaultLoadingImage", resourceCulture);
            }
        }
        
        public static string DefaultMenuElementName {
            get {
                return ResourceManager.GetString("DefaultMenuElementName", resourceCulture);
            }
        }
        
        public static string DefaultNewScreenTitle {
            get {
                return ResourceManager.GetString("DefaultNewScreenTitle", resourceCulture);
            }
        }
        
        public static string DefaultRangeColor {
            get {
                return ResourceManager.GetString("DefaultRangeColor", resourceCulture);
            }
        }
        
        public static string DefaultRangeColorDescription {
            get {
                return ResourceManager.GetString("DefaultRangeColorDescription", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DeleteActions {
            get {
                return ResourceManager.GetString("DeleteActions", resourceCulture);
            }
        }
        
        public static string DeleteActionsCommand {
            get {
                return ResourceManager.GetString("DeleteActionsCommand", resourceCulture);
            }
        }
        
        public static string DeleteAllActionsOnButtonConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllActionsOnButtonConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteAllVariables {
            get {
                return ResourceManager.GetString("DeleteAllVariables", resourceCulture);
            }
        }
        
        public static string DeleteNodeCommandDescription {
            get {
                return ResourceManager.GetString("DeleteNodeCommandDescription", resourceCulture);
            }
        }
        
        public static string DeleteNodeCommandTitle {
            get {
                return ResourceManager.GetString("DeleteNodeCommandTitle", resourceCulture);
            }
        }
        
        public static string DeleteScreenTransitionActionTooltip {
            get {
                return ResourceManager.GetString("DeleteScreenTransitionActionTooltip", resourceCulture);
            }
        }
        
        public static string DeleteSelectedParameter {
            get {
                return ResourceManager.GetString("DeleteSelectedParameter", resourceCulture);
            }
        }
        
        public static string DeleteSelectedRow {
            get {
                return ResourceManager.GetString("DeleteSelectedRow", resourceCulture);
            }
        }
        
        public static string DeleteVariableActionTooltip {
            get {
                return ResourceManager.GetString("DeleteVariableActionTooltip", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DescriptionForAddGroup {
            get {
                return ResourceManager.GetString("DescriptionForAddGroup", resourceCulture);
            }
        }
        
        public static string DeviceButoonsContextMenuTooltip {
            get {
                return ResourceManager.GetString("DeviceButoonsContextMenuTooltip", resourceCulture);
            }
        }
        
        public static string DeviceButtonLongClickPropertyName {
            get {
                return ResourceManager.GetString("DeviceButtonLongClickPropertyName", resourceCulture);
            }
        }
        
        public static string DeviceButtonPressedPropertyName {
            get {
                return ResourceManager.GetString("DeviceButtonPressedPropertyName", resourceCulture);
            }
        }
        
        public static string DeviceButtonShortClickPropertyName {
            get {
                return ResourceManager.GetString("DeviceButtonShortClickPropertyName", resourceCulture);
            }
        }
        
        public static string DeviceButtonSimulationTooltip {
            get {
                return ResourceManager.GetString("DeviceButtonSimulationTooltip", resourceCulture);
            }
        }
        
        public static string DeviceButtonsTitle {
            get {
                return ResourceManager.GetString("DeviceButtonsTitle", resourceCulture);
            }
        }
        
        public static string Dial {
            get {
                return ResourceManager.GetString("Dial", resourceCulture);
            }
        }
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        public static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string DisplayFormat {
            get {
                return ResourceManager.GetString("DisplayFormat", resourceCulture);
            }
        }
        
        public static string DisplayNotSupported {
            get {
                return ResourceManager.GetString("DisplayNotSupported", resourceCulture);
            }
        }
        
        public static string DuplicateSelectedParameter {
            get {
                return ResourceManager.GetString("DuplicateSelectedParameter", resourceCulture);
            }
        }
        
        public static string DynamicStringValueHeader {
            get {
                return ResourceManager.GetString("DynamicStringValueHeader", resourceCulture);
            }
        }
        
        public static string EditedCellBorderColor {
            get {
                return ResourceManager.GetString("EditedCellBorderColor", resourceCulture);
            }
        }
        
        public static string EditedCellBorderThickness {
            get {
                return ResourceManager.GetString("EditedCellBorderThickness", resourceCulture);
            }
        }
        
        public static string EditFromDisplay {
            get {
                return ResourceManager.GetString("EditFromDisplay", resourceCulture);
            }
        }
        
        public static string EditScreen {
            get {
                return ResourceManager.GetString("EditScreen", resourceCulture);
            }
        }
        
        public static string EditValue {
            get {
                return ResourceManager.GetString("EditValue", resourceCulture);
            }
        }
        
        public static string ElementBorderThickness {
            get {
                return ResourceManager.GetString("ElementBorderThickness", resourceCulture);
            }
        }
        
        public static string ElementHeight {
            get {
                return ResourceManager.GetString("ElementHeight", resourceCulture);
            }
        }
        
        public static string ElementHorizontalAlignment {
            get {
                return ResourceManager.GetString("ElementHorizontalAlignment", resourceCulture);
            }
        }
        
        public static string ElementImageSelectionTitle {
            get {
                return ResourceManager.GetString("ElementImageSelectionTitle", resourceCulture);
            }
        }
        
        public static string ElementLabelSize {
            get {
                return ResourceManager.GetString("ElementLabelSize", resourceCulture);
            }
        }
        
        public static string ElementVerticalAlignment {
            get {
                return ResourceManager.GetString("ElementVerticalAlignment", resourceCulture);
            }
        }
        
        public static string ElementWidth {
            get {
                return ResourceManager.GetString("ElementWidth", resourceCulture);
            }
        }
        
        public static string EllipseForm {
            get {
                return ResourceManager.GetString("EllipseForm", resourceCulture);
            }
        }
        
        public static string EmptyVariable {
            get {
                return ResourceManager.GetString("EmptyVariable", resourceCulture);
            }
        }
        
        public static string EndScale {
            get {
                return ResourceManager.GetString("EndScale", resourceCulture);
            }
        }
        
        public static string EndScaleDescription {
            get {
                return ResourceManager.GetString("EndScaleDescription", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorCheckBoxValueNotSupported {
            get {
                return ResourceManager.GetString("ErrorCheckBoxValueNotSupported", resourceCulture);
            }
        }
        
        public static string ErrorColorName {
            get {
                return ResourceManager.GetString("ErrorColorName", resourceCulture);
            }
        }
        
        public static string ErrorMaximumValueLessThanMinimum {
            get {
                return ResourceManager.GetString("ErrorMaximumValueLessThanMinimum", resourceCulture);
            }
        }
        
        public static string ErrorMinimumValueLessThanMaximum {
            get {
                return ResourceManager.GetString("ErrorMinimumValueLessThanMaximum", resourceCulture);
            }
        }
        
        public static string ErrorNoScreenConfiguration {
            get {
                return ResourceManager.GetString("ErrorNoScreenConfiguration", resourceCulture);
            }
        }
        
        public static string ErrorPasteControlFromAnotherProjectType {
            get {
                return ResourceManager.GetString("ErrorPasteControlFromAnotherProjectType", resourceCulture);
            }
        }
        
        public static string ErrorPasteScreenFromAnotherProjectType {
            get {
                return ResourceManager.GetString("ErrorPasteScreenFromAnotherProjectType", resourceCulture);
            }
        }
        
        public static string ErrorScreenConfigurationNotSupported {
            get {
                return ResourceManager.GetString("ErrorScreenConfigurationNotSupported", resourceCulture);
            }
        }
        
        public static string ErrorScreenWithNameNotFound {
            get {
                return ResourceManager.GetString("ErrorScreenWithNameNotFound", resourceCulture);
            }
        }
        
        public static string ErrorSlotControlLengthOutOfRange {
            get {
                return ResourceManager.GetString("ErrorSlotControlLengthOutOfRange", resourceCulture);
            }
        }
        
        public static string ErrorSlotFloatControlLengthLessThanPrecision {
            get {
                return ResourceManager.GetString("ErrorSlotFloatControlLengthLessThanPrecision", resourceCulture);
            }
        }
        
        public static string ErrorSlotFloatControlPrecisionMoreThanLength {
            get {
                return ResourceManager.GetString("ErrorSlotFloatControlPrecisionMoreThanLength", resourceCulture);
            }
        }
        
        public static string ErrorSlotFloatControlPrecisionOutOfRange {
            get {
                return ResourceManager.GetString("ErrorSlotFloatControlPrecisionOutOfRange", resourceCulture);
            }
        }
        
        public static string ErrorSymbolsAreNotSupported {
            get {
                return ResourceManager.GetString("ErrorSymbolsAreNotSupported", resourceCulture);
            }
        }
        
        public static string ErrorValueIsNotInteger {
            get {
                return ResourceManager.GetString("ErrorValueIsNotInteger", resourceCulture);
            }
        }
        
        public static string ErrorValueRange {
            get {
                return ResourceManager.GetString("ErrorValueRange", resourceCulture);
            }
        }
        
        public static string ErrorValueRangeWithoutBold {
            get {
                return ResourceManager.GetString("ErrorValueRangeWithoutBold", resourceCulture);
            }
        }
        
        public static string ErrorValueShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("ErrorValueShouldNotBeEmpty", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Export_16 {
            get {
                object obj = ResourceManager.GetObject("Export_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Filling {
            get {
                return ResourceManager.GetString("Filling", resourceCulture);
            }
        }
        
        public static string FillingColorFalse {
            get {
                return ResourceManager.GetString("FillingColorFalse", resourceCulture);
            }
        }
        
        public static string FillingColorFalseDescription {
            get {
                return ResourceManager.GetString("FillingColorFalseDescription", resourceCulture);
            }
        }
        
        public static string FillingColorTrue {
            get {
                return ResourceManager.GetString("FillingColorTrue", resourceCulture);
            }
        }
        
        public static string FillingColorTrueDescription {
            get {
                return ResourceManager.GetString("FillingColorTrueDescription", resourceCulture);
            }
        }
        
        public static string FillingDescription {
            get {
                return ResourceManager.GetString("FillingDescription", resourceCulture);
            }
        }
        
        public static string FloatTypeName {
            get {
                return ResourceManager.GetString("FloatTypeName", resourceCulture);
            }
        }
        
        public static string FocusBorder {
            get {
                return ResourceManager.GetString("FocusBorder", resourceCulture);
            }
        }
        
        public static string FocusColor {
            get {
                return ResourceManager.GetString("FocusColor", resourceCulture);
            }
        }
        
        public static string FocusColorDescription {
            get {
                return ResourceManager.GetString("FocusColorDescription", resourceCulture);
            }
        }
        
        public static string FontSize {
            get {
                return ResourceManager.GetString("FontSize", resourceCulture);
            }
        }
        
        public static string Foreground {
            get {
                return ResourceManager.GetString("Foreground", resourceCulture);
            }
        }
        
        public static string ForegroundDescription {
            get {
                return ResourceManager.GetString("ForegroundDescription", resourceCulture);
            }
        }
        
        public static string Form {
            get {
                return ResourceManager.GetString("Form", resourceCulture);
            }
        }
        
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }
        
        public static string FormatDescription {
            get {
                return ResourceManager.GetString("FormatDescription", resourceCulture);
            }
        }
        
        public static string GoToScreen {
            get {
                return ResourceManager.GetString("GoToScreen", resourceCulture);
            }
        }
        
        public static string Graduations {
            get {
                return ResourceManager.GetString("Graduations", resourceCulture);
            }
        }
        
        public static string Graph {
            get {
                return ResourceManager.GetString("Graph", resourceCulture);
            }
        }
        
        public static string GraphBackgroundColorDescription {
            get {
                return ResourceManager.GetString("GraphBackgroundColorDescription", resourceCulture);
            }
        }
        
        public static string GraphBackgroundVisibilityDescription {
            get {
                return ResourceManager.GetString("GraphBackgroundVisibilityDescription", resourceCulture);
            }
        }
        
        public static string GridColor {
            get {
                return ResourceManager.GetString("GridColor", resourceCulture);
            }
        }
        
        public static string GridColorDescription {
            get {
                return ResourceManager.GetString("GridColorDescription", resourceCulture);
            }
        }
        
        public static string GridVisibility {
            get {
                return ResourceManager.GetString("GridVisibility", resourceCulture);
            }
        }
        
        public static string GridVisibilityDescription {
            get {
                return ResourceManager.GetString("GridVisibilityDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Group_16 {
            get {
                object obj = ResourceManager.GetObject("Group_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap GroupAdd_16 {
            get {
                object obj = ResourceManager.GetObject("GroupAdd_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string GroupNameElement {
            get {
                return ResourceManager.GetString("GroupNameElement", resourceCulture);
            }
        }
        
        public static string GroupStyleNotSet {
            get {
                return ResourceManager.GetString("GroupStyleNotSet", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string HoldingOkButton {
            get {
                return ResourceManager.GetString("HoldingOkButton", resourceCulture);
            }
        }
        
        public static string HorizontalAlignment {
            get {
                return ResourceManager.GetString("HorizontalAlignment", resourceCulture);
            }
        }
        
        public static string HorizontalAlignmentCenter {
            get {
                return ResourceManager.GetString("HorizontalAlignmentCenter", resourceCulture);
            }
        }
        
        public static string HorizontalAlignmentLeft {
            get {
                return ResourceManager.GetString("HorizontalAlignmentLeft", resourceCulture);
            }
        }
        
        public static string HorizontalAlignmentRight {
            get {
                return ResourceManager.GetString("HorizontalAlignmentRight", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string ImageDescription {
            get {
                return ResourceManager.GetString("ImageDescription", resourceCulture);
            }
        }
        
        public static string ImageOpenIncorrectPathMessage {
            get {
                return ResourceManager.GetString("ImageOpenIncorrectPathMessage", resourceCulture);
            }
        }
        
        public static string ImageOpenOversizeMessage {
            get {
                return ResourceManager.GetString("ImageOpenOversizeMessage", resourceCulture);
            }
        }
        
        public static string ImageOversizeWarning {
            get {
                return ResourceManager.GetString("ImageOversizeWarning", resourceCulture);
            }
        }
        
        public static string IndicatorType {
            get {
                return ResourceManager.GetString("IndicatorType", resourceCulture);
            }
        }
        
        public static string IndicatorTypeDescription {
            get {
                return ResourceManager.GetString("IndicatorTypeDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Import_16 {
            get {
                object obj = ResourceManager.GetObject("Import_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Information_24 {
            get {
                object obj = ResourceManager.GetObject("Information_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string InputControl {
            get {
                return ResourceManager.GetString("InputControl", resourceCulture);
            }
        }
        
        public static string InputMaxValueDescription {
            get {
                return ResourceManager.GetString("InputMaxValueDescription", resourceCulture);
            }
        }
        
        public static string InputMinValueDescription {
            get {
                return ResourceManager.GetString("InputMinValueDescription", resourceCulture);
            }
        }
        
        public static string InvalidGraphicControlsClipboardFormatError {
            get {
                return ResourceManager.GetString("InvalidGraphicControlsClipboardFormatError", resourceCulture);
            }
        }
        
        public static string InvertValue {
            get {
                return ResourceManager.GetString("InvertValue", resourceCulture);
            }
        }
        
        public static string IsSegmentValuesVisible {
            get {
                return ResourceManager.GetString("IsSegmentValuesVisible", resourceCulture);
            }
        }
        
        public static string IsSegmentValuesVisibleDescription {
            get {
                return ResourceManager.GetString("IsSegmentValuesVisibleDescription", resourceCulture);
            }
        }
        
        public static string IsZeroVisible {
            get {
                return ResourceManager.GetString("IsZeroVisible", resourceCulture);
            }
        }
        
        public static string IsZeroVisibleDescription {
            get {
                return ResourceManager.GetString("IsZeroVisibleDescription", resourceCulture);
            }
        }
        
        public static string KeepTrueWhenActive {
            get {
                return ResourceManager.GetString("KeepTrueWhenActive", resourceCulture);
            }
        }
        
        public static string LabelModelMissingError {
            get {
                return ResourceManager.GetString("LabelModelMissingError", resourceCulture);
            }
        }
        
        public static string LeftColumnWidth {
            get {
                return ResourceManager.GetString("LeftColumnWidth", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionBar {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionBar", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionButton {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionButton", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionDateTimeEditor {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionDateTimeEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionDynamicText {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionDynamicText", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionEllipse {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionEllipse", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionFloatEditor {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionFloatEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionFloatIntEditor {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionFloatIntEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionImage {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionImage", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionIndicator {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionIndicator", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionIntEditor {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionIntEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionIpEditor {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionIpEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionLine {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionLine", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionPolygon {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionPolygon", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionSpeedometer {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionSpeedometer", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionText {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionText", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionToggleButtons {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionToggleButtons", resourceCulture);
            }
        }
        
        public static string LibraryElementDescriptionTumbler {
            get {
                return ResourceManager.GetString("LibraryElementDescriptionTumbler", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleBar {
            get {
                return ResourceManager.GetString("LibraryElementTitleBar", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleButton {
            get {
                return ResourceManager.GetString("LibraryElementTitleButton", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleDateIpEditor {
            get {
                return ResourceManager.GetString("LibraryElementTitleDateIpEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleDateTimeEditor {
            get {
                return ResourceManager.GetString("LibraryElementTitleDateTimeEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleDynamicText {
            get {
                return ResourceManager.GetString("LibraryElementTitleDynamicText", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleEllipse {
            get {
                return ResourceManager.GetString("LibraryElementTitleEllipse", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleFloatEditor {
            get {
                return ResourceManager.GetString("LibraryElementTitleFloatEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleFloatIntEditor {
            get {
                return ResourceManager.GetString("LibraryElementTitleFloatIntEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleImage {
            get {
                return ResourceManager.GetString("LibraryElementTitleImage", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleIndicator {
            get {
                return ResourceManager.GetString("LibraryElementTitleIndicator", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleIntEditor {
            get {
                return ResourceManager.GetString("LibraryElementTitleIntEditor", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleLine {
            get {
                return ResourceManager.GetString("LibraryElementTitleLine", resourceCulture);
            }
        }
        
        public static string LibraryElementTitlePolygon {
            get {
                return ResourceManager.GetString("LibraryElementTitlePolygon", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleSpeedometer {
            get {
                return ResourceManager.GetString("LibraryElementTitleSpeedometer", resourceCulture);
            }
        }
        
        public static string LibraryElementTitleTumbler {
            get {
                return ResourceManager.GetString("LibraryElementTitleTumbler", resourceCulture);
            }
        }
        
        public static string LineColorDescription {
            get {
                return ResourceManager.GetString("LineColorDescription", resourceCulture);
            }
        }
        
        public static string LineColorFalse {
            get {
                return ResourceManager.GetString("LineColorFalse", resourceCulture);
            }
        }
        
        public static string LineColorFalseDescription {
            get {
                return ResourceManager.GetString("LineColorFalseDescription", resourceCulture);
            }
        }
        
        public static string LineColorTrue {
            get {
                return ResourceManager.GetString("LineColorTrue", resourceCulture);
            }
        }
        
        public static string LineColorTrueDescription {
            get {
                return ResourceManager.GetString("LineColorTrueDescription", resourceCulture);
            }
        }
        
        public static string LineForm {
            get {
                return ResourceManager.GetString("LineForm", resourceCulture);
            }
        }
        
        public static string Lines {
            get {
                return ResourceManager.GetString("Lines", resourceCulture);
            }
        }
        
        public static string LinesDescription {
            get {
                return ResourceManager.GetString("LinesDescription", resourceCulture);
            }
        }
        
        public static string LinesList {
            get {
                return ResourceManager.GetString("LinesList", resourceCulture);
            }
        }
        
        public static string LineThickness {
            get {
                return ResourceManager.GetString("LineThickness", resourceCulture);
            }
        }
        
        public static string LineThicknessDescription {
            get {
                return ResourceManager.GetString("LineThicknessDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap LoadingImageScreenIcon {
            get {
                object obj = ResourceManager.GetObject("LoadingImageScreenIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string LoadingImageType {
            get {
                return ResourceManager.GetString("LoadingImageType", resourceCulture);
            }
        }
        
        public static string LoadingImageTypeDescription {
            get {
                return ResourceManager.GetString("LoadingImageTypeDescription", resourceCulture);
            }
        }
        
        public static string LoadingScreen {
            get {
                return ResourceManager.GetString("LoadingScreen", resourceCulture);
            }
        }
        
        public static string LongPressOkButton {
            get {
                return ResourceManager.GetString("LongPressOkButton", resourceCulture);
            }
        }
        
        public static string LongTypeName {
            get {
                return ResourceManager.GetString("LongTypeName", resourceCulture);
            }
        }
        
        public static string LowerValueLimitDescription {
            get {
                return ResourceManager.GetString("LowerValueLimitDescription", resourceCulture);
            }
        }
        
        public static string MajorTicksCount {
            get {
                return ResourceManager.GetString("MajorTicksCount", resourceCulture);
            }
        }
        
        public static string MajorTicksCountDescription {
            get {
                return ResourceManager.GetString("MajorTicksCountDescription", resourceCulture);
            }
        }
        
        public static string MajorTicksLength {
            get {
                return ResourceManager.GetString("MajorTicksLength", resourceCulture);
            }
        }
        
        public static string MajorTicksLengthDescription {
            get {
                return ResourceManager.GetString("MajorTicksLengthDescription", resourceCulture);
            }
        }
        
        public static string MajorTicksThickness {
            get {
                return ResourceManager.GetString("MajorTicksThickness", resourceCulture);
            }
        }
        
        public static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        public static string MaximumWithTime {
            get {
                return ResourceManager.GetString("MaximumWithTime", resourceCulture);
            }
        }
        
        public static string MaxLessMin {
            get {
                return ResourceManager.GetString("MaxLessMin", resourceCulture);
            }
        }
        
        public static string MeasureUnitColumnVisibility {
            get {
                return ResourceManager.GetString("MeasureUnitColumnVisibility", resourceCulture);
            }
        }
        
        public static string MeasuringUnit {
            get {
                return ResourceManager.GetString("MeasuringUnit", resourceCulture);
            }
        }
        
        public static string MeasuringUnitColumnWidth {
            get {
                return ResourceManager.GetString("MeasuringUnitColumnWidth", resourceCulture);
            }
        }
        
        public static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        public static string MenuDescription {
            get {
                return ResourceManager.GetString("MenuDescription", resourceCulture);
            }
        }
        
        public static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        public static string MinMoreMax {
            get {
                return ResourceManager.GetString("MinMoreMax", resourceCulture);
            }
        }
        
        public static string MinorTicks {
            get {
                return ResourceManager.GetString("MinorTicks", resourceCulture);
            }
        }
        
        public static string Misc {
            get {
                return ResourceManager.GetString("Misc", resourceCulture);
            }
        }
        
        public static string MissedButtonsFoundMessage {
            get {
                return ResourceManager.GetString("MissedButtonsFoundMessage", resourceCulture);
            }
        }
        
        public static string MixedStringInputError {
            get {
                return ResourceManager.GetString("MixedStringInputError", resourceCulture);
            }
        }
        
        public static string MoveControlDown {
            get {
                return ResourceManager.GetString("MoveControlDown", resourceCulture);
            }
        }
        
        public static string MoveControlToBottom {
            get {
                return ResourceManager.GetString("MoveControlToBottom", resourceCulture);
            }
        }
        
        public static string MoveControlToTop {
            get {
                return ResourceManager.GetString("MoveControlToTop", resourceCulture);
            }
        }
        
        public static string MoveControlUp {
            get {
                return ResourceManager.GetString("MoveControlUp", resourceCulture);
            }
        }
        
        public static string MustIncludeOnlyDigitsAndLatin {
            get {
                return ResourceManager.GetString("MustIncludeOnlyDigitsAndLatin", resourceCulture);
            }
        }
        
        public static string NamelessButtonTitle {
            get {
                return ResourceManager.GetString("NamelessButtonTitle", resourceCulture);
            }
        }
        
        public static string NamesColumnWidth {
            get {
                return ResourceManager.GetString("NamesColumnWidth", resourceCulture);
            }
        }
        
        public static string NeedleColor {
            get {
                return ResourceManager.GetString("NeedleColor", resourceCulture);
            }
        }
        
        public static string NeedleColorDescription {
            get {
                return ResourceManager.GetString("NeedleColorDescription", resourceCulture);
            }
        }
        
        public static string NeedleThickness {
            get {
                return ResourceManager.GetString("NeedleThickness", resourceCulture);
            }
        }
        
        public static string NeedleThicknessDescription {
            get {
                return ResourceManager.GetString("NeedleThicknessDescription", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NotSelectedMasculine {
            get {
                return ResourceManager.GetString("NotSelectedMasculine", resourceCulture);
            }
        }
        
        public static string NotUniqueVariableValueForDynamicStringError {
            get {
                return ResourceManager.GetString("NotUniqueVariableValueForDynamicStringError", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string OpenButtonActionsEditor {
            get {
                return ResourceManager.GetString("OpenButtonActionsEditor", resourceCulture);
            }
        }
        
        public static string OpenImageFileDialogTitle {
            get {
                return ResourceManager.GetString("OpenImageFileDialogTitle", resourceCulture);
            }
        }
        
        public static string OpenScreenInScreenEditor {
            get {
                return ResourceManager.GetString("OpenScreenInScreenEditor", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap OpenSimulationWindow_24 {
            get {
                object obj = ResourceManager.GetObject("OpenSimulationWindow_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string OutOfListColor {
            get {
                return ResourceManager.GetString("OutOfListColor", resourceCulture);
            }
        }
        
        public static string OutOfListColorDescription {
            get {
                return ResourceManager.GetString("OutOfListColorDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap OpenStyleEditorIcon {
            get {
                object obj = ResourceManager.GetObject("OpenStyleEditorIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string JalmenexLogicTitle {
            get {
                return ResourceManager.GetString("JalmenexLogicTitle", resourceCulture);
            }
        }
        
        public static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        public static string ParameterFormatAsDecimal {
            get {
                return ResourceManager.GetString("ParameterFormatAsDecimal", resourceCulture);
            }
        }
        
        public static string ParameterFormatAsList {
            get {
                return ResourceManager.GetString("ParameterFormatAsList", resourceCulture);
            }
        }
        
        public static string ParameterFormatAsTumbler {
            get {
                return ResourceManager.GetString("ParameterFormatAsTumbler", resourceCulture);
            }
        }
        
        public static string ParameterIsNotSelectedForDelete {
            get {
                return ResourceManager.GetString("ParameterIsNotSelectedForDelete", resourceCulture);
            }
        }
        
        public static string ParameterIsNotSelectedForDuplication {
            get {
                return ResourceManager.GetString("ParameterIsNotSelectedForDuplication", resourceCulture);
            }
        }
        
        public static string ParameterName {
            get {
                return ResourceManager.GetString("ParameterName", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string ParametersCountLimitIsReached {
            get {
                return ResourceManager.GetString("ParametersCountLimitIsReached", resourceCulture);
            }
        }
        
        public static string ParametersList {
            get {
                return ResourceManager.GetString("ParametersList", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PasteFromHigherVersionError {
            get {
                return ResourceManager.GetString("PasteFromHigherVersionError", resourceCulture);
            }
        }
        
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        public static string PollingPeriod {
            get {
                return ResourceManager.GetString("PollingPeriod", resourceCulture);
            }
        }
        
        public static string PollingPeriodDescription {
            get {
                return ResourceManager.GetString("PollingPeriodDescription", resourceCulture);
            }
        }
        
        public static string PolygonForm {
            get {
                return ResourceManager.GetString("PolygonForm", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Precision {
            get {
                return ResourceManager.GetString("Precision", resourceCulture);
            }
        }
        
        public static string PrecisionDescription {
            get {
                return ResourceManager.GetString("PrecisionDescription", resourceCulture);
            }
        }
        
        public static string PrecisionFloat {
            get {
                return ResourceManager.GetString("PrecisionFloat", resourceCulture);
            }
        }
        
        public static string PrecisionMinMaxValidationError {
            get {
                return ResourceManager.GetString("PrecisionMinMaxValidationError", resourceCulture);
            }
        }
        
        public static string PrecisionToBigValidationError {
            get {
                return ResourceManager.GetString("PrecisionToBigValidationError", resourceCulture);
            }
        }
        
        public static string PrecisionValidationError {
            get {
                return ResourceManager.GetString("PrecisionValidationError", resourceCulture);
            }
        }
        
        public static string PressButtonHelpLabelName {
            get {
                return ResourceManager.GetString("PressButtonHelpLabelName", resourceCulture);
            }
        }
        
        public static string PressButtonHelpLabelTemplate {
            get {
                return ResourceManager.GetString("PressButtonHelpLabelTemplate", resourceCulture);
            }
        }
        
        public static string PropertyValueSetDefault {
            get {
                return ResourceManager.GetString("PropertyValueSetDefault", resourceCulture);
            }
        }
        
        public static string RadioButtonName {
            get {
                return ResourceManager.GetString("RadioButtonName", resourceCulture);
            }
        }
        
        public static string ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnly", resourceCulture);
            }
        }
        
        public static string ReadOnlyDescription {
            get {
                return ResourceManager.GetString("ReadOnlyDescription", resourceCulture);
            }
        }
        
        public static string RealTimeGraphDescription {
            get {
                return ResourceManager.GetString("RealTimeGraphDescription", resourceCulture);
            }
        }
        
        public static string Rectangle {
            get {
                return ResourceManager.GetString("Rectangle", resourceCulture);
            }
        }
        
        public static string ReferencesFromVisualizationToDeleteFound {
            get {
                return ResourceManager.GetString("ReferencesFromVisualizationToDeleteFound", resourceCulture);
            }
        }
        
        public static string RemoveRow {
            get {
                return ResourceManager.GetString("RemoveRow", resourceCulture);
            }
        }
        
        public static string Rhomb {
            get {
                return ResourceManager.GetString("Rhomb", resourceCulture);
            }
        }
        
        public static string RightColumnWidth {
            get {
                return ResourceManager.GetString("RightColumnWidth", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Rotate {
            get {
                object obj = ResourceManager.GetObject("Rotate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string RotateAngle {
            get {
                return ResourceManager.GetString("RotateAngle", resourceCulture);
            }
        }
        
        public static string RotateAngleDescription {
            get {
                return ResourceManager.GetString("RotateAngleDescription", resourceCulture);
            }
        }
        
        public static string RotateAngleRangeError {
            get {
                return ResourceManager.GetString("RotateAngleRangeError", resourceCulture);
            }
        }
        
        public static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        
        public static string Screen {
            get {
                return ResourceManager.GetString("Screen", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Screen_16 {
            get {
                object obj = ResourceManager.GetObject("Screen_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ScreenAdd_16 {
            get {
                object obj = ResourceManager.GetObject("ScreenAdd_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ScreenBackground {
            get {
                return ResourceManager.GetString("ScreenBackground", resourceCulture);
            }
        }
        
        public static string ScreenComponents {
            get {
                return ResourceManager.GetString("ScreenComponents", resourceCulture);
            }
        }
        
        public static string ScreenGroup {
            get {
                return ResourceManager.GetString("ScreenGroup", resourceCulture);
            }
        }
        
        public static string Screens {
            get {
                return ResourceManager.GetString("Screens", resourceCulture);
            }
        }
        
        public static string ScreensGroups {
            get {
                return ResourceManager.GetString("ScreensGroups", resourceCulture);
            }
        }
        
        public static string ScreenTransition {
            get {
                return ResourceManager.GetString("ScreenTransition", resourceCulture);
            }
        }
        
        public static string SectionsCount {
            get {
                return ResourceManager.GetString("SectionsCount", resourceCulture);
            }
        }
        
        public static string SectorBeginAngle {
            get {
                return ResourceManager.GetString("SectorBeginAngle", resourceCulture);
            }
        }
        
        public static string SectorBeginAngleDescription {
            get {
                return ResourceManager.GetString("SectorBeginAngleDescription", resourceCulture);
            }
        }
        
        public static string SectorEndAngle {
            get {
                return ResourceManager.GetString("SectorEndAngle", resourceCulture);
            }
        }
        
        public static string SectorEndAngleDescription {
            get {
                return ResourceManager.GetString("SectorEndAngleDescription", resourceCulture);
            }
        }
        
        public static string SegmentThickness {
            get {
                return ResourceManager.GetString("SegmentThickness", resourceCulture);
            }
        }
        
        public static string SegmentThicknessDescription {
            get {
                return ResourceManager.GetString("SegmentThicknessDescription", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectLinkingVariable {
            get {
                return ResourceManager.GetString("SelectLinkingVariable", resourceCulture);
            }
        }
        
        public static string SetToFalse {
            get {
                return ResourceManager.GetString("SetToFalse", resourceCulture);
            }
        }
        
        public static string SetToTrue {
            get {
                return ResourceManager.GetString("SetToTrue", resourceCulture);
            }
        }
        
        public static string SetupActions {
            get {
                return ResourceManager.GetString("SetupActions", resourceCulture);
            }
        }
        
        public static string SetupButtonActions {
            get {
                return ResourceManager.GetString("SetupButtonActions", resourceCulture);
            }
        }
        
        public static string ShortPressOkButton {
            get {
                return ResourceManager.GetString("ShortPressOkButton", resourceCulture);
            }
        }
        
        public static string SimulationDynamicStringOutOfRange {
            get {
                return ResourceManager.GetString("SimulationDynamicStringOutOfRange", resourceCulture);
            }
        }
        
        public static string SimulationServiceWasNotStarted {
            get {
                return ResourceManager.GetString("SimulationServiceWasNotStarted", resourceCulture);
            }
        }
        
        public static string SimulationViewDescription {
            get {
                return ResourceManager.GetString("SimulationViewDescription", resourceCulture);
            }
        }
        
        public static string SimulationViewTitle {
            get {
                return ResourceManager.GetString("SimulationViewTitle", resourceCulture);
            }
        }
        
        public static string SlotId {
            get {
                return ResourceManager.GetString("SlotId", resourceCulture);
            }
        }
        
        public static string SpeedometerScaleValuesFontSize {
            get {
                return ResourceManager.GetString("SpeedometerScaleValuesFontSize", resourceCulture);
            }
        }
        
        public static string SpeedometerScaleValuesFontSizeDescription {
            get {
                return ResourceManager.GetString("SpeedometerScaleValuesFontSizeDescription", resourceCulture);
            }
        }
        
        public static string SpeedometerScaleValuesForeground {
            get {
                return ResourceManager.GetString("SpeedometerScaleValuesForeground", resourceCulture);
            }
        }
        
        public static string SpeedometerScaleValuesForegroundDescription {
            get {
                return ResourceManager.GetString("SpeedometerScaleValuesForegroundDescription", resourceCulture);
            }
        }
        
        public static string SpeedometerTemplateDescription {
            get {
                return ResourceManager.GetString("SpeedometerTemplateDescription", resourceCulture);
            }
        }
        
        public static string StandardStyleName {
            get {
                return ResourceManager.GetString("StandardStyleName", resourceCulture);
            }
        }
        
        public static string StraightLine {
            get {
                return ResourceManager.GetString("StraightLine", resourceCulture);
            }
        }
        
        public static string Strings {
            get {
                return ResourceManager.GetString("Strings", resourceCulture);
            }
        }
        
        public static string StringsCountCantBeMoreThan {
            get {
                return ResourceManager.GetString("StringsCountCantBeMoreThan", resourceCulture);
            }
        }
        
        public static string StringsList {
            get {
                return ResourceManager.GetString("StringsList", resourceCulture);
            }
        }
        
        public static string Style {
            get {
                return ResourceManager.GetString("Style", resourceCulture);
            }
        }
        
        public static string StyleBlueName {
            get {
                return ResourceManager.GetString("StyleBlueName", resourceCulture);
            }
        }
        
        public static string StyleDarkName {
            get {
                return ResourceManager.GetString("StyleDarkName", resourceCulture);
            }
        }
        
        public static string StyleGreenName {
            get {
                return ResourceManager.GetString("StyleGreenName", resourceCulture);
            }
        }
        
        public static string StyleLightName {
            get {
                return ResourceManager.GetString("StyleLightName", resourceCulture);
            }
        }
        
        public static string StyleName {
            get {
                return ResourceManager.GetString("StyleName", resourceCulture);
            }
        }
        
        public static string SystemScreenGroup {
            get {
                return ResourceManager.GetString("SystemScreenGroup", resourceCulture);
            }
        }
        
        public static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextFalse {
            get {
                return ResourceManager.GetString("TextFalse", resourceCulture);
            }
        }
        
        public static string TextFalseDescription {
            get {
                return ResourceManager.GetString("TextFalseDescription", resourceCulture);
            }
        }
        
        public static string TextFalseForegroundColor {
            get {
                return ResourceManager.GetString("TextFalseForegroundColor", resourceCulture);
            }
        }
        
        public static string TextFalseForegroundColorDescription {
            get {
                return ResourceManager.GetString("TextFalseForegroundColorDescription", resourceCulture);
            }
        }
        
        public static string TextHorizontalAlignment {
            get {
                return ResourceManager.GetString("TextHorizontalAlignment", resourceCulture);
            }
        }
        
        public static string TextSettings {
            get {
                return ResourceManager.GetString("TextSettings", resourceCulture);
            }
        }
        
        public static string TextThatDisplayedOnDisplay {
            get {
                return ResourceManager.GetString("TextThatDisplayedOnDisplay", resourceCulture);
            }
        }
        
        public static string TextTrue {
            get {
                return ResourceManager.GetString("TextTrue", resourceCulture);
            }
        }
        
        public static string TextTrueDescription {
            get {
                return ResourceManager.GetString("TextTrueDescription", resourceCulture);
            }
        }
        
        public static string TextTrueForegroundColor {
            get {
                return ResourceManager.GetString("TextTrueForegroundColor", resourceCulture);
            }
        }
        
        public static string TextTrueForegroundColorDescription {
            get {
                return ResourceManager.GetString("TextTrueForegroundColorDescription", resourceCulture);
            }
        }
        
        public static string TextVerticalAlignment {
            get {
                return ResourceManager.GetString("TextVerticalAlignment", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string TicksThickness {
            get {
                return ResourceManager.GetString("TicksThickness", resourceCulture);
            }
        }
        
        public static string TickThickness {
            get {
                return ResourceManager.GetString("TickThickness", resourceCulture);
            }
        }
        
        public static string TickThicknessDescription {
            get {
                return ResourceManager.GetString("TickThicknessDescription", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string TitleDescription {
            get {
                return ResourceManager.GetString("TitleDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonColor {
            get {
                return ResourceManager.GetString("ToggleButtonColor", resourceCulture);
            }
        }
        
        public static string ToggleButtonColorDescription {
            get {
                return ResourceManager.GetString("ToggleButtonColorDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonFillColor {
            get {
                return ResourceManager.GetString("ToggleButtonFillColor", resourceCulture);
            }
        }
        
        public static string ToggleButtonFillColorDescription {
            get {
                return ResourceManager.GetString("ToggleButtonFillColorDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonFontSizeDescription {
            get {
                return ResourceManager.GetString("ToggleButtonFontSizeDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonForegroundDescription {
            get {
                return ResourceManager.GetString("ToggleButtonForegroundDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonMarkColor {
            get {
                return ResourceManager.GetString("ToggleButtonMarkColor", resourceCulture);
            }
        }
        
        public static string ToggleButtonMarkColorDescription {
            get {
                return ResourceManager.GetString("ToggleButtonMarkColorDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtons {
            get {
                return ResourceManager.GetString("ToggleButtons", resourceCulture);
            }
        }
        
        public static string ToggleButtonsList {
            get {
                return ResourceManager.GetString("ToggleButtonsList", resourceCulture);
            }
        }
        
        public static string ToggleButtonsOrientation {
            get {
                return ResourceManager.GetString("ToggleButtonsOrientation", resourceCulture);
            }
        }
        
        public static string ToggleButtonsOrientationDescription {
            get {
                return ResourceManager.GetString("ToggleButtonsOrientationDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonsTypeDescription {
            get {
                return ResourceManager.GetString("ToggleButtonsTypeDescription", resourceCulture);
            }
        }
        
        public static string ToggleButtonsTypeName {
            get {
                return ResourceManager.GetString("ToggleButtonsTypeName", resourceCulture);
            }
        }
        
        public static string ToggleButtonThickness {
            get {
                return ResourceManager.GetString("ToggleButtonThickness", resourceCulture);
            }
        }
        
        public static string ToggleButtonThicknessDescription {
            get {
                return ResourceManager.GetString("ToggleButtonThicknessDescription", resourceCulture);
            }
        }
        
        public static string ToggleOrientation {
            get {
                return ResourceManager.GetString("ToggleOrientation", resourceCulture);
            }
        }
        
        public static string ToggleOrientationDescription {
            get {
                return ResourceManager.GetString("ToggleOrientationDescription", resourceCulture);
            }
        }
        
        public static string ToggleOrientationHorizontal {
            get {
                return ResourceManager.GetString("ToggleOrientationHorizontal", resourceCulture);
            }
        }
        
        public static string ToggleOrientationVertical {
            get {
                return ResourceManager.GetString("ToggleOrientationVertical", resourceCulture);
            }
        }
        
        public static string TransitionRuleFromScreenToScreenIsUndetermined {
            get {
                return ResourceManager.GetString("TransitionRuleFromScreenToScreenIsUndetermined", resourceCulture);
            }
        }
        
        public static string Transitions {
            get {
                return ResourceManager.GetString("Transitions", resourceCulture);
            }
        }
        
        public static string TransitionsEdit {
            get {
                return ResourceManager.GetString("TransitionsEdit", resourceCulture);
            }
        }
        
        public static string TransitionsEditorAddTransition {
            get {
                return ResourceManager.GetString("TransitionsEditorAddTransition", resourceCulture);
            }
        }
        
        public static string TransitionsEditorByVariableChange {
            get {
                return ResourceManager.GetString("TransitionsEditorByVariableChange", resourceCulture);
            }
        }
        
        public static string TransitionsEditorNoVariableError {
            get {
                return ResourceManager.GetString("TransitionsEditorNoVariableError", resourceCulture);
            }
        }
        
        public static string TransitionsEditorTitle {
            get {
                return ResourceManager.GetString("TransitionsEditorTitle", resourceCulture);
            }
        }
        
        public static string TransitionsEditorTransitionToScreen {
            get {
                return ResourceManager.GetString("TransitionsEditorTransitionToScreen", resourceCulture);
            }
        }
        
        public static string TransitionToScreen {
            get {
                return ResourceManager.GetString("TransitionToScreen", resourceCulture);
            }
        }
        
        public static string Trends {
            get {
                return ResourceManager.GetString("Trends", resourceCulture);
            }
        }
        
        public static string Triangle {
            get {
                return ResourceManager.GetString("Triangle", resourceCulture);
            }
        }
        
        public static string TumblerColorFalse {
            get {
                return ResourceManager.GetString("TumblerColorFalse", resourceCulture);
            }
        }
        
        public static string TumblerColorFalseDescription {
            get {
                return ResourceManager.GetString("TumblerColorFalseDescription", resourceCulture);
            }
        }
        
        public static string TumblerColorTrue {
            get {
                return ResourceManager.GetString("TumblerColorTrue", resourceCulture);
            }
        }
        
        public static string TumblerColorTrueDescription {
            get {
                return ResourceManager.GetString("TumblerColorTrueDescription", resourceCulture);
            }
        }
        
        public static string TumblerFillingColorFalseDescription {
            get {
                return ResourceManager.GetString("TumblerFillingColorFalseDescription", resourceCulture);
            }
        }
        
        public static string TumblerFillingColorTrueDescription {
            get {
                return ResourceManager.GetString("TumblerFillingColorTrueDescription", resourceCulture);
            }
        }
        
        public static string UnacceptableValue {
            get {
                return ResourceManager.GetString("UnacceptableValue", resourceCulture);
            }
        }
        
        public static string UpperValueLimitDescription {
            get {
                return ResourceManager.GetString("UpperValueLimitDescription", resourceCulture);
            }
        }
        
        public static string UserLoadingImage {
            get {
                return ResourceManager.GetString("UserLoadingImage", resourceCulture);
            }
        }
        
        public static string ValidateTextSizeError {
            get {
                return ResourceManager.GetString("ValidateTextSizeError", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueIsNotSet {
            get {
                return ResourceManager.GetString("ValueIsNotSet", resourceCulture);
            }
        }
        
        public static string ValueIsSet {
            get {
                return ResourceManager.GetString("ValueIsSet", resourceCulture);
            }
        }
        
        public static string ValueMustBeInRange {
            get {
                return ResourceManager.GetString("ValueMustBeInRange", resourceCulture);
            }
        }
        
        public static string ValueMustBeLessThanMax {
            get {
                return ResourceManager.GetString("ValueMustBeLessThanMax", resourceCulture);
            }
        }
        
        public static string ValueMustBeMoreThanMin {
            get {
                return ResourceManager.GetString("ValueMustBeMoreThanMin", resourceCulture);
            }
        }
        
        public static string ValuesColumnWidth {
            get {
                return ResourceManager.GetString("ValuesColumnWidth", resourceCulture);
            }
        }
        
        public static string ValuesList {
            get {
                return ResourceManager.GetString("ValuesList", resourceCulture);
            }
        }
        
        public static string ValueVisibilityDescription {
            get {
                return ResourceManager.GetString("ValueVisibilityDescription", resourceCulture);
            }
        }
        
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        public static string VariableHasReference {
            get {
                return ResourceManager.GetString("VariableHasReference", resourceCulture);
            }
        }
        
        public static string VariablesListHasReference {
            get {
                return ResourceManager.GetString("VariablesListHasReference", resourceCulture);
            }
        }
        
        public static string VariableType {
            get {
                return ResourceManager.GetString("VariableType", resourceCulture);
            }
        }
        
        public static string VariableTypeDescription {
            get {
                return ResourceManager.GetString("VariableTypeDescription", resourceCulture);
            }
        }
        
        public static string VariableWithCategoryHasReference {
            get {
                return ResourceManager.GetString("VariableWithCategoryHasReference", resourceCulture);
            }
        }
        
        public static string VerticalAlignmentBottom {
            get {
                return ResourceManager.GetString("VerticalAlignmentBottom", resourceCulture);
            }
        }
        
        public static string VerticalAlignmentCenter {
            get {
                return ResourceManager.GetString("VerticalAlignmentCenter", resourceCulture);
            }
        }
        
        public static string VerticalAlignmentTop {
            get {
                return ResourceManager.GetString("VerticalAlignmentTop", resourceCulture);
            }
        }
        
        public static string Visibility {
            get {
                return ResourceManager.GetString("Visibility", resourceCulture);
            }
        }
        
        public static string VisibilityDescription {
            get {
                return ResourceManager.GetString("VisibilityDescription", resourceCulture);
            }
        }
        
        public static string VisualizationControlsList {
            get {
                return ResourceManager.GetString("VisualizationControlsList", resourceCulture);
            }
        }
        
        public static string VisualizationControlStyleProperties {
            get {
                return ResourceManager.GetString("VisualizationControlStyleProperties", resourceCulture);
            }
        }
        
        public static string VisualizationStyleAlreadyExists {
            get {
                return ResourceManager.GetString("VisualizationStyleAlreadyExists", resourceCulture);
            }
        }
        
        public static string VisualizationStyleApplied {
            get {
                return ResourceManager.GetString("VisualizationStyleApplied", resourceCulture);
            }
        }
        
        public static string VisualizationStyleApplyToControlType {
            get {
                return ResourceManager.GetString("VisualizationStyleApplyToControlType", resourceCulture);
            }
        }
        
        public static string VisualizationStyleApplyToProperty {
            get {
                return ResourceManager.GetString("VisualizationStyleApplyToProperty", resourceCulture);
            }
        }
        
        public static string VisualizationStyleAuthor {
            get {
                return ResourceManager.GetString("VisualizationStyleAuthor", resourceCulture);
            }
        }
        
        public static string VisualizationStyleCreate {
            get {
                return ResourceManager.GetString("VisualizationStyleCreate", resourceCulture);
            }
        }
        
        public static string VisualizationStyleDelete {
            get {
                return ResourceManager.GetString("VisualizationStyleDelete", resourceCulture);
            }
        }
        
        public static string VisualizationStyleDeleteConfirmation {
            get {
                return ResourceManager.GetString("VisualizationStyleDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string VisualizationStyleDeleteConfirmationWithUsages {
            get {
                return ResourceManager.GetString("VisualizationStyleDeleteConfirmationWithUsages", resourceCulture);
            }
        }
        
        public static string VisualizationStyleDuplicate {
            get {
                return ResourceManager.GetString("VisualizationStyleDuplicate", resourceCulture);
            }
        }
        
        public static string VisualizationStyleExportSuccess {
            get {
                return ResourceManager.GetString("VisualizationStyleExportSuccess", resourceCulture);
            }
        }
        
        public static string VisualizationStyleExportToFile {
            get {
                return ResourceManager.GetString("VisualizationStyleExportToFile", resourceCulture);
            }
        }
        
        public static string VisualizationStyleFileFilter {
            get {
                return ResourceManager.GetString("VisualizationStyleFileFilter", resourceCulture);
            }
        }
        
        public static string VisualizationStyleGroup {
            get {
                return ResourceManager.GetString("VisualizationStyleGroup", resourceCulture);
            }
        }
        
        public static string VisualizationStyleImportError {
            get {
                return ResourceManager.GetString("VisualizationStyleImportError", resourceCulture);
            }
        }
        
        public static string VisualizationStyleImportFromFile {
            get {
                return ResourceManager.GetString("VisualizationStyleImportFromFile", resourceCulture);
            }
        }
        
        public static string VisualizationStyleImportNewerVersion {
            get {
                return ResourceManager.GetString("VisualizationStyleImportNewerVersion", resourceCulture);
            }
        }
        
        public static string VisualizationStyleNotApplied {
            get {
                return ResourceManager.GetString("VisualizationStyleNotApplied", resourceCulture);
            }
        }
        
        public static string VisualizationStyleParameters {
            get {
                return ResourceManager.GetString("VisualizationStyleParameters", resourceCulture);
            }
        }
        
        public static string VisualizationStylePreview {
            get {
                return ResourceManager.GetString("VisualizationStylePreview", resourceCulture);
            }
        }
        
        public static string VisualizationStylePreviewScale {
            get {
                return ResourceManager.GetString("VisualizationStylePreviewScale", resourceCulture);
            }
        }
        
        public static string VisualizationStylesEditor {
            get {
                return ResourceManager.GetString("VisualizationStylesEditor", resourceCulture);
            }
        }
        
        public static string VisualizationStylesList {
            get {
                return ResourceManager.GetString("VisualizationStylesList", resourceCulture);
            }
        }
        
        public static string VisualizationStyleUsedBy {
            get {
                return ResourceManager.GetString("VisualizationStyleUsedBy", resourceCulture);
            }
        }
        
        public static byte[] vsplit {
            get {
                object obj = ResourceManager.GetObject("vsplit", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap Warning_32 {
            get {
                object obj = ResourceManager.GetObject("Warning_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string WarningRangeColor {
            get {
                return ResourceManager.GetString("WarningRangeColor", resourceCulture);
            }
        }
        
        public static string WarningRangeColorDescription {
            get {
                return ResourceManager.GetString("WarningRangeColorDescription", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string WrongTreeNodeType {
            get {
                return ResourceManager.GetString("WrongTreeNodeType", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ZoomIn_16 {
            get {
                object obj = ResourceManager.GetObject("ZoomIn_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ZoomInTooltip {
            get {
                return ResourceManager.GetString("ZoomInTooltip", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ZoomOut_16 {
            get {
                object obj = ResourceManager.GetObject("ZoomOut_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ZoomOutTooltip {
            get {
                return ResourceManager.GetString("ZoomOutTooltip", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ZoomReset_16 {
            get {
                object obj = ResourceManager.GetObject("ZoomReset_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ZoomResetTooltip {
            get {
                return ResourceManager.GetString("ZoomResetTooltip", resourceCulture);
            }
        }
        
        public static string ImageBoxImageSelectionTitle {
            get {
                return ResourceManager.GetString("ImageBoxImageSelectionTitle", resourceCulture);
            }
        }
        
        public static string ImgPreviewLogic {
            get {
                return ResourceManager.GetString("ImgPreviewLogic", resourceCulture);
            }
        }
        
        public static string TooltipDocument {
            get {
                return ResourceManager.GetString("TooltipDocument", resourceCulture);
            }
        }
        
        public static string TypeNotSupportedWith1Argument {
            get {
                return ResourceManager.GetString("TypeNotSupportedWith1Argument", resourceCulture);
            }
        }
        
        public static string VariableReferenceMessage {
            get {
                return ResourceManager.GetString("VariableReferenceMessage", resourceCulture);
            }
        }
        
        public static string WrongTypeMessage {
            get {
                return ResourceManager.GetString("WrongTypeMessage", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap AlignOnBottom_16 {
            get {
                object obj = ResourceManager.GetObject("AlignOnBottom_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AlignOnCenter_16 {
            get {
                object obj = ResourceManager.GetObject("AlignOnCenter_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AlignOnLeft_16 {
            get {
                object obj = ResourceManager.GetObject("AlignOnLeft_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AlignOnMiddle_16 {
            get {
                object obj = ResourceManager.GetObject("AlignOnMiddle_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AlignOnRight_16 {
            get {
                object obj = ResourceManager.GetObject("AlignOnRight_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AlignOnTop_16 {
            get {
                object obj = ResourceManager.GetObject("AlignOnTop_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveControlDown_16 {
            get {
                object obj = ResourceManager.GetObject("MoveControlDown_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveControlToBack_16 {
            get {
                object obj = ResourceManager.GetObject("MoveControlToBack_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveControlToFront_16 {
            get {
                object obj = ResourceManager.GetObject("MoveControlToFront_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveControlUp_16 {
            get {
                object obj = ResourceManager.GetObject("MoveControlUp_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
