using Nevron.Diagram;
using Nevron.Filters;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// Представление управляющее данными перехода для Окна редактирования перехода
    /// </summary>
    internal sealed class TransitionEditPresenter : BindingEditBasePresenter<TransitionToScreen>
    {

        #region Private Fields
        /// <summary>
        /// Признак задания номера экрана через переменную
        /// </summary>
        private bool _isVariableScreen;
        /// <summary>
        /// Данные новой переменной для номера экрана
        /// </summary>
        private IVariableDescriptor _variableScreenNumber;
        /// <summary>
        /// Данные новой переменной для условия
        /// </summary>
        private IVariableDescriptor _variableCondition;
        /// <summary>
        /// Номер нового экрана
        /// </summary>
        private ScreenDevice _screenDevice;
        /// <summary>
        /// Данные новой кнопочной функции для условия
        /// </summary>
        private ButtonEvent _buttonEvent;

        #endregion

        #region Public Properties
        /// <summary>
        /// Постоянный номер экрана
        /// </summary>
        public bool IsScreenNumberConstant
        {
            get { return !_isVariableScreen; }
            set { this._isVariableScreen = !value; }
        }
        /// <summary>
        /// Номер экрана из переменной
        /// </summary>
        public bool IsScreenNumberVariable
        {
            get { return this._isVariableScreen; }
            set { this._isVariableScreen = value; }
        }
        /// <summary>
        /// Строка переменной для номера экрана
        /// </summary>
        public string ScreenVariableDescriptorAsString
        {
            get { return this._variableScreenNumber?.ToString() ?? string.Empty; }
        }
        /// <summary>
        /// Номер экрана из переменной
        /// </summary>
        internal IVariableDescriptor ScreenVariableDescriptor
        {
            get { return this._variableScreenNumber; }
            set { this._variableScreenNumber = value; }
        }
        /// <summary>
        /// Строка переменной для условия
        /// </summary>
        public string ConditionVariableAsString
        {
            get { return this._variableCondition?.ToString() ?? string.Empty; }
        }
        /// <summary>
        /// Данные переменной для условия
        /// </summary>
        public IVariableDescriptor ConditionVariableDescriptor
        {
            get { return this._variableCondition; }
            set { this._variableCondition = value; }
        }
        /// <summary>
        /// Экран
        /// </summary>
        public ScreenDevice ScreenDevice
        {
            get { return this._screenDevice; }
            set { this._screenDevice = value; }
        }
        /// <summary>
        /// Кнопочная функция для условия
        /// </summary>
        public ButtonEvent ButtonEvent
        {
            get { return this._buttonEvent; }
            set { this._buttonEvent = value; }
        }
        /// <summary>
        /// Тип события по переменной
        /// </summary>
        public bool IsVariableEvents
        {
            get { return this._propertyValue.EventType == TypeEvents.VariableEvents; }
            set { this._propertyValue.EventType = value == true ? TypeEvents.VariableEvents : TypeEvents.ButtonEvents; }
        }
        /// <summary>
        /// Тип события по кнопочным функциям
        /// </summary>
        public bool IsButtonEvents
        {
            get { return this._propertyValue.EventType == TypeEvents.ButtonEvents; }
            set { this._propertyValue.EventType = value == false ? TypeEvents.VariableEvents : TypeEvents.ButtonEvents; }
        }
        #endregion
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public TransitionEditPresenter(TransitionToScreen transition, IHostContract host)
            : base(transition, host)
        {
            // The screen number holds either a variable descriptor or a fixed screen, so exactly
            // one of the two casts below succeeds for those kinds.
            object objectScreen = transition.NumberScreen.Value;
            this._variableScreenNumber = objectScreen as IVariableDescriptor;
            this._screenDevice = objectScreen as ScreenDevice;
            object objectCondition = transition.Condition.Value;
            // A missing condition variable falls back to the host's empty descriptor, so the
            // condition field is not left null.
            this._variableCondition = objectCondition as IVariableDescriptor ?? host.EmptyVariableDescriptor;
            this._buttonEvent = objectCondition as ButtonEvent;
            // Variable mode is chosen by whether the stored screen number was a variable.
            this._isVariableScreen = this._variableScreenNumber != null;
        }

        /// <summary>
        /// Все возможные экраны для перехода
        /// </summary>
        /// <param name="owner">Фигура листа (Владелец перехода)</param>
        /// <returns>Все возможные экраны для перехода</returns>
        internal IEnumerable<ScreenDevice> GetAllScreens(NDiagramElement owner)
        {
            // The empty screen is always offered first, so the transition can be cleared.
            yield return ScreenDevice.Empty;
            // Все имеющиеся переходы листа
            List<TransitionToScreen> t = new List<TransitionToScreen>();
            // The transitions collected here are not used when filtering the screens below.
            if(((ScreenBaseShape)owner).ScreenProperty is ScreenShapeProperty sa)
                t.AddRange(sa.Transitions.GetTransitions());
            // Все экраны кроме текущего
            var screensShape = owner.Drawing.ActiveLayer.Children(new NInstanceOfTypeFilter(typeof(ScreenBaseShape)));
            foreach (ScreenBaseShape shape in screensShape)
            {
                // Every screen on the active layer except the owner is offered, so a screen cannot
                // target itself.
                if(shape != owner)
                    yield return shape.ScreenProperty.Screen;
            }
        }
        /// <summary>
        /// Обработка нажатия кнопки ОК диалога
        /// </summary>
        internal void OnOk()
        {
            // In variable mode an empty descriptor is turned into the empty screen, so "no
            // variable" and "no screen" are stored the same way.
            object newValue = this._isVariableScreen == false ? this._screenDevice
                : this._variableScreenNumber != this._host.EmptyVariableDescriptor
                ? this._variableScreenNumber
                : ScreenDevice.Empty;
            // Comparison is by reference, so an equal but different instance still counts as a
            // change.
            bool isTransitionChanged = this._propertyValue.NumberScreen.Value != newValue;
            this._propertyValue.NumberScreen.Value = newValue;

            // Without a target screen the condition is always reset to the empty descriptor.
            // Otherwise variable events keep the condition variable, or the empty descriptor if it
            // is null, and button events keep the button function.
            object newCondition = newValue != ScreenDevice.Empty
                ? (this.IsVariableEvents ? (this._variableCondition == null
                ? this._host.EmptyVariableDescriptor
                : this._variableCondition) : this._buttonEvent)
                : this._host.EmptyVariableDescriptor;
            var isConditionChanged = this._propertyValue.Condition.Value != newCondition;
            this._propertyValue.Condition.Value = newCondition;
            // The project is marked modified only when the screen or the condition reference
            // actually changed.
            if(isTransitionChanged || isConditionChanged)
                this._host.SetModifiedProject();
        }
    }
}
