using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using Jalmenex.Visualization.Properties;
using System.ComponentModel;
using System.Linq.Expressions;
using Jalmenex.General.Interfaces;
namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// Screen group on the diagram. Children are screen view models; adding one places its shape
    /// below the last screen, and removing one first removes its shape, transitions and variable
    /// links before the item leaves the list.
    /// </summary>
    internal sealed class LoopViewModel : BaseVisualizationItemViewModel, IOrderable, ISerializationSectionFactory, IDataErrorInfo
    {
        #region Поля

        /// <summary>
        /// Имя секции описания сетевого узла в постоянном хранилище.
        /// </summary>
        internal const string SectionName = "Loop";

        /// <summary>
        /// Смещение экранов по оси Y.
        /// </summary>
        internal const float OffsetY = 30;

        /// <summary>
        /// Holds the name, description and diagram document; every property of this view model
        /// reads and writes through it.
        /// </summary>
        private readonly Loop _loop;

        private readonly ITreeNodeDescription _parentNode;

        private readonly SourceList<ITreeNodeDescription> _children;

        private readonly List<ICommandDescription> _contextMenuCommands;

        /// <summary>
        /// Lays out the screen shapes and connectors of this group's document: shifting, reordering
        /// and drawing transitions.
        /// </summary>
        private readonly ManagerScreenShapes _managerScreenShapes;

        /// <summary>
        /// Validation messages keyed by property name, read through the IDataErrorInfo indexer.
        /// </summary>
        private readonly Dictionary<string, string> _errors;

        #endregion Поля

        #region Свойства

        /// <summary>
        /// Команда по умолчанию.
        /// </summary>
        [Browsable(false)]
        public ITreeNodeCommand DefaultCommand
        {
            get => _defaultCommand;
            set
            {
                // The default command can be set only once: any second assignment throws, even
                // with the same value.
                if (_defaultCommand != EmptyTreeNodeCommand.Instance)
                    throw new InvalidOperationException();
                _defaultCommand = value ?? throw new ArgumentNullException(nameof(value));
            }
        }
        ITreeNodeCommand _defaultCommand = EmptyTreeNodeCommand.Instance;

        /// <summary>
        /// Команды, отображающиеся в контекстном меню для дочерних элементов.
        /// </summary>
        [Browsable(false)]
        public List<ICommandDescription> ContextMenuCommands
        {
            get { return _contextMenuCommands; }
            set
            {
                if (value == null) { throw new ArgumentNullException("value"); }
                // The list is filled in place rather than replaced, so a caller already holding
                // the list returned by the getter sees the new commands.
                _contextMenuCommands.Clear();
                _contextMenuCommands.AddRange(value);
            }
        }

        #region Name

        /// <summary>
        /// Название группы экранов.
        /// </summary>
        [MyCategory("String1")]
        [MyDisplayName("String2")]
        public string Name
        {
            get { return _loop.Name; }
            set
            {
                #region Валидация

                // An empty or blank name is not applied; it is only recorded as an error, so the
                // old name stays and the grid shows the message.
                if (string.IsNullOrWhiteSpace(value))
                {
                    _errors["Name"] = Resources.ScreenGroupNameMustNotBeEmpty;
                    return;
                }
                else
                    _errors.Remove("Name");

                #endregion Валидация

                // The name is compared with the current culture, and the change is made only if no
                // NameChanging handler cancels it. Text changes with Name, so its notification is
                // raised here.
                if (!string.Equals(_loop.Name, value, StringComparison.CurrentCulture) && FireNameChanging(value)) 
                {
                    _loop.Name = value;
                    OnPropertyChanged(nameof(Text));
                }
            }
        }

        // Метод нужен только для свойства Name. В его имени используется имя этого свойства. Не удалять.
        private bool ShouldSerializeName() { return false; }

        #endregion Name

        #region EditableDescription

        /// <summary>
        /// Описание группы экранов.
        /// </summary>
        [MyCategory("String1")]
        [MyDisplayName("String13")]
        public string EditableDescription
        {
            get { return _loop.Description; }
            set { _loop.Description = value; }
        }

        // Метод нужен только для свойства EditableDescription. В его имени используется имя этого свойства. Не удалять.
        private bool ShouldSerializeDescription() { return false; }

        #endregion EditableDescription

        #endregion Свойства

        #region События

        /// <summary>
        /// Позволяет узнать о изменении имени и отменить его.
        /// </summary>
        public event Action<object, ActionEventArgs<string>> NameChanging;

        #endregion События

        /// <summary>       
        /// Конструктор по умолчанию, доступный потомкам.
        /// </summary>
        /// <param name="loop">Сетевой узел, представленный контроллером.</param>
        /// <param name="parentNode">Родительский элемент для класса.</param>
        public LoopViewModel(Loop loop, ITreeNodeDescription parentNode)
        {
            // Not checked for null; a null loop fails a few lines below when its Document is read.
            _loop = loop;
            _parentNode = parentNode;
            _children = new SourceList<ITreeNodeDescription>();
            _contextMenuCommands = new List<ICommandDescription>();
            _managerScreenShapes = new ManagerScreenShapes(loop.Document);

            _errors = new Dictionary<string, string>();

            // ListChanging fires before an item is removed and ListChanged after it is added.
            // Removal cleanup must run while the screen is still in the list.
            _children.ListChanged += OnChildrenListChanged;
            _children.OriginalListChanging += OnChildrenListChanging;

            // Screens already on the diagram when the group is loaded need the same event hooks as
            // screens added later; otherwise their content and transition changes are missed.
            foreach (ScreenBaseShape shape in _loop.Document.ActiveLayer.Nodes.OfType<ScreenBaseShape>())
                this.AttachToScreenShapeEvents(shape);
        }

        /// <summary>
        /// Создает объект-модели класса хранения сетевого узла.
        /// </summary>
        public LoopStoreModel CreateLoopStoreModel()
        {
            return LoopStoreModel.From(_loop.CreateSnapshot());
        }

        /// <summary>
        /// Производит обработку события <see cref="ITreeNodeDescription.ListChanging"/> для потомков этого класса
        /// (потомки представляют экраны).
        /// </summary>
        /// <param name="o">Объект, инициировавший событие.</param>
        /// <param name="e">Аргумент события.</param>
        /// <remarks>
        /// Только во время подготовки  срабатывания события <see cref="ListChanging"/> происходит удаление элеменов из
        /// индексируемой коллекции, что необходимо для исключения копирования и перебора этой коллекции.
        /// Нужно учесть, что к моменту инициации события коллекция должна находиться в допустимом состоянии.
        /// </remarks>
        private void OnChildrenListChanging(object o, ActionEventArgs<ListChangedEventArgs> e)
        {
            // Only deletions need work before the change. The index points into the underlying
            // list, which still holds the screen about to be removed.
            if (e.Value.ListChangedType != ListChangedType.ItemDeleted)
                return;

            ScreenViewModel screenViewModel = _children.GetOriginalItems().ElementAtOrDefault(e.Value.NewIndex) as ScreenViewModel;

            // Any child that is not a screen view model breaks the rule that this list holds only
            // screens.
            if (screenViewModel == null)
                throw new InvalidOperationException();

            OnRemovingScreenViewModel(screenViewModel);
        }

        /// <summary>
        /// Обрабатывает событие <see cref="ITreeNodeDescription.ListChanged"/>, инициируемое дочерними узлами.
        /// </summary>
        /// <param name="sender">Объект, инициирующий событие.</param>
        /// <param name="e">Аргументы события.</param>
        private async void OnChildrenListChanged(object sender, ListChangedEventArgs e)
        {
            // Only additions are handled here. Deletions were already processed in
            // OnChildrenListChanging.
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    {
                        ScreenViewModel screenViewModel = _children.ElementAtOrDefault(e.NewIndex) as ScreenViewModel;
                        if (screenViewModel == null)
                            throw new InvalidOperationException();

                        ScreenBaseShape shape = screenViewModel.Shape;
                        AddScreenShape(shape);
                        // The shape is drawn only after it is placed and its events are attached.
                        // The views are refreshed after the await, once the shape content is
                        // ready.
                        await shape.UpdateScreenShape();
                        _loop.Document.SmartRefreshAllViews();
                        break;
                    }
            }
        }

        #region Методы содержимого

        internal bool RemoveScreenViewModels(IEnumerable<ScreenViewModel> screenViewModels)
        {
            // All stops at the first failed removal: screens after it are not tried, and the
            // result is false.
            return screenViewModels.All(RemoveScreenViewModel);
        }

        internal bool RemoveScreenViewModel(ScreenViewModel screenViewModel)
        {
            return _children.Remove(screenViewModel);
        }

        /// <summary>
        /// Делает подготовку к удалению класса из структуры сетевого узла и самой структуры.
        /// </summary>
        /// <param name="screenViewModel">Экран-контроллер, который скоро будет удалён.</param>
        private void OnRemovingScreenViewModel(ScreenViewModel screenViewModel)
        {
            NDrawingDocument drawingDocument = _loop.Document;
            // The shape is found by its screen, not by index. If no shape matches, nothing else is
            // cleaned up, including the variable links.
            ScreenBaseShape shape = drawingDocument.ActiveLayer.Nodes.OfType<ScreenBaseShape>().FirstOrDefault(item => screenViewModel.Equals(item.ScreenProperty.Screen));
            if (shape == null)
                return;
            // This must run before the shape leaves the layer: it needs the shape's location to
            // find the screens below, and it needs its transitions.
            RemoveScreenShape(shape, drawingDocument);
            drawingDocument.ActiveLayer.RemoveChild(shape);
            this.DetachFromScreenShapeEvents(shape);

            #region Удаление ссылок на переменные

            screenViewModel.RemoveAllVariableReferences();

            #endregion Удаление ссылок на переменные
        }

        /// <summary>
        /// Удаляет экранную форму экрана из сетевого узла.
        /// </summary>
        /// <param name="shape">Удаляемая экранная форма.</param>
        /// <param name="document">Диаграма, созерщащая экранные формы сетевого узла.</param>
        /// <remarks>
        /// Должен вызываться при удалении экрана из сетевого узла.
        /// </remarks>
        private void RemoveScreenShape(ScreenBaseShape shape, NDrawingDocument document)
        {
            // Screens whose top lies below the removed shape's top are the ones to shift up. They
            // are collected before anything is removed.
            float topY = shape.Location.Y;

            //Выбор всех экранных форм, расположенных ниже удаляемой экранной формы. Для них необходимо будет обновить
            //положение.
            var shapesForMoving = document.ActiveLayer.Nodes.OfType<ScreenBaseShape>()
                                            .Where(item => item.Location.Y > topY)
                                            .ToList();

            // Document and view event sinks are paused while transitions are removed, so each
            // removal does not trigger its own redraw. Every Pause is matched by a Resume below,
            // but not inside finally, so an exception leaves them paused.
            document.EventSinkService!.Pause();

            // The transitions are copied to a list first because RemoveTransition changes the
            // shape's transition list during the loop.
            List<TransitionToScreen> transitions = new(shape.GetAllTransitions());

            List<NDrawingView> drawingViews = _loop.Document.Views.Cast<NDrawingView>().ToList();
            drawingViews.ForEach(item => item.EventSinkService!.Pause());
            foreach (TransitionToScreen transition in transitions)
            {
                transition.ParentListTransitions!.RemoveTransition(transition);

                // The condition and the target screen number of a transition can each be bound to
                // a variable; those bindings are released along with the transition.
                foreach (IVariableDescriptor variableDescriptor in GetVariableDescriptors(transition))
                    variableDescriptor.RemoveAllVariableReferences(transition);
            }

            drawingViews.ForEach(item => item.EventSinkService!.Resume());

            document.EventSinkService!.Resume();

            //Остаётся обновить расположение экранных формы, которые находятся ниже удаляемой экранной формы.
            if (shapesForMoving.Count > 0)
                _managerScreenShapes.MoveTo(shapesForMoving, -90f);
        }

        /// <summary>
        /// Перемещает экранную форму в свою коллекцию <see cref="NLayer.Nodes"/>.
        /// </summary>
        /// <param name="shape">Перемещаемый экран.</param>
        /// <param name="position">Позиция для перемещения.</param>
        internal void MoveShapeToOwnCollection(ScreenBaseShape shape, int position)
        {
            _managerScreenShapes.MoveToPosition(shape, position);
            _loop.Document.SmartRefreshAllViews();
        }

        /// <summary>
        /// Перемещает экранную форму в коллекцию <see cref="NLayer.Nodes"/> другого класса сетевого узла.
        /// </summary>
        /// <param name="shape">Перемещаемый экран.</param>
        /// <param name="anotherLoop">Класс, в котором будет расположен перемещаемый экран.</param>
        /// <param name="position">Позиция для перемещения.</param>
        /// <remarks>
        /// Данный метод не реализован, код реализуется, если будет требоваться.
        /// </remarks>
        internal void MoveShapeToAnotherCollection(ScreenBaseShape shape, LoopViewModel anotherLoop, int position)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Yields zero, one or two descriptors, depending on which of the two transition values is
        /// bound to a variable.
        /// </summary>
        private static IEnumerable<IVariableDescriptor> GetVariableDescriptors(TransitionToScreen transition) {
            if (transition.Condition.Value is IVariableDescriptor vd0) yield return vd0;
            if (transition.NumberScreen.Value is IVariableDescriptor vd1) yield return vd1;

        }

        #endregion Методы содержимого

        #region Методы унаследованные от базовых классов

        /// <summary>
        /// Для независимого присваивания.
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get { return _loop.Name; }
            // Goes through Name, so renaming from the tree is validated and can be cancelled like
            // any other rename.
            set { Name = value; }
        }

        /// <summary>
        /// Значок группы экранов.
        /// </summary>
        [Browsable(false)]
        public override System.Drawing.Image Image
        {
            get { return Resources.Group_16; }
        }

        /// <summary>
        /// Описание группы экранов.
        /// </summary>
        [Browsable(false)]
        public override string Description
        {
            get { return _loop.Description; }
        }

        [Browsable(false)]
        public override ITreeNodeDescription Parent
        {
            get { return _parentNode; }
        }

        /// <summary>
        /// Дочерние узлы.
        /// </summary>
        [Browsable(false)]
        public override BindingList<ITreeNodeDescription> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Возвращает команды контекстного меню.
        /// </summary>
        /// <returns>Команды контекстного меню.</returns>
        public override IEnumerable<ICommandDescription> GetContextMenuCommands()
        {
            return _contextMenuCommands;
        }

        /// <summary>
        /// Дать команду по умолчанию.
        /// </summary>
        /// <returns>Команда.</returns>
        public override ITreeNodeCommand GetDefaultCommand()
        {
            return _defaultCommand;
        }

        /// <summary>
        /// Проверить возможность перемещения текущего элемента в другого родителя.
        /// </summary>
        /// <param name="parent">Новый родитель.</param>
        /// <param name="position">Позиция для перемещения.</param>
        /// <returns>Есть возможность переместиться?</returns>
        public override bool CanMoveTo(ITreeNodeDescription parent, int position)
        {
            return false;
        }

        /// <summary>
        /// Получить документ.
        /// </summary>
        /// <returns>Документ.</returns>
        public override NDrawingDocument GetDocument()
        {
            return _loop.Document;
        }

        #endregion Методы унаследованные от базовых классов

        #region Реализация IOrderable

        /// <summary>
        /// Порядок расположения по сравнению с другими.
        /// </summary>
        [Browsable(false)]
        public int Order { get { return 0; } }

        #endregion Реализация IOrderable

        #region Вспомогательные методы

        /// <summary>
        /// Запуск события <see cref="NameChanging"/>.
        /// </summary>
        /// <param name="newValue">Новое значение свойства.</param>
        /// <returns>Можно менять свойство?</returns>
        private bool FireNameChanging(string newValue)
        {
            if (NameChanging == null)
                return true;
            var args = new ActionEventArgs<string>(newValue);
            NameChanging(this, args);
            return !args.Canceled;
        }

        #endregion Вспомогательные методы

        #region Нагрузка дочерних коллекций и обработка всех случаев измерения дочерих коллекций

        /// <summary>
        /// Добавляет графический экран-контроллер из сетевого узла.
        /// </summary>
        private void AddScreenShape(ScreenBaseShape shape)
        {
            NDrawingDocument drawingDocument = _loop.Document;
            // The last shape in the coordinate order of GetScreenShapes. With no screens yet, the
            // new shape keeps its own location.
            ScreenBaseShape lastScreenShape = GetScreenShapes().LastOrDefault();

            // Экранная форма будет расположена ниже последнего экрана.
            if (lastScreenShape != null)
            {
                NRectangleF rectangle = lastScreenShape.Bounds;
                // Left edges stay aligned and there is an OffsetY gap: a last screen ending at
                // Y=200 puts the new one at Y=230.
                shape.Location = new NPointF(rectangle.X, rectangle.Bottom + OffsetY);
            }

            drawingDocument.ActiveLayer.AddChild(shape);

            this.AttachToScreenShapeEvents(shape);
        }

        /// <summary>
        /// Отсоединяет методы-обработчики событий объекта-модели класса <see cref="ScreenShapeProperty"/>.
        /// </summary>
        /// <param name="screenShape">Объект-модель класса <see cref="ScreenShapeProperty"/>.</param>
        private void DetachFromScreenShapeEvents(ScreenBaseShape screenShape)
        {
            var screenProperty = screenShape.ScreenProperty as ScreenShapeProperty;
            screenProperty.Transitions.TransitionsChanged -= this.OnTransitionsChanged;
            screenProperty.Screen.ScreenContentChanged -= this.OnScreenContentChanged;
        }

        /// <summary>
        /// Присоединяет методы-обработчики событий объекта-модели класса <see cref="ScreenShapeProperty"/>.
        /// </summary>
        /// <param name="screenShape">Объект-модель класса <see cref="ScreenShapeProperty"/>.</param>
        private void AttachToScreenShapeEvents(ScreenBaseShape screenShape)
        {
            var screenProperty = screenShape.ScreenProperty as ScreenShapeProperty;
            screenProperty.Transitions.TransitionsChanged += this.OnTransitionsChanged;
            screenProperty.Screen.ScreenContentChanged += this.OnScreenContentChanged;
        }

        /// <summary>
        /// Обрабатывает событие <see cref="Infrastructure.Details.Screen.ScreenContentChanged"/>.
        /// </summary>
        /// <param name="sender">
        /// Объект-модель класса <see cref="Infrastructure.Details.Screen"/>.
        /// </param>
        /// <param name="eventArgs"></param>
        private async void OnScreenContentChanged(object sender, EventArgs eventArgs)
        {
            // Finds the shape whose screen raised the event. If no child screen owns the sender,
            // the event-hook bookkeeping is out of step.
            ScreenBaseShape shape = this.Children.OfType<ScreenViewModel>().Select(item => item.Shape).FirstOrDefault(item => item.ScreenProperty.Screen == sender);
            if (shape == null)
                throw new InvalidOperationException();

            await shape.UpdateScreenShape();
            _loop.Document.SmartRefreshAllViews();
        }

        /// <summary>
        /// Обрабатывает событие <see cref="ScreenShapeProperty.TransitionsChanged"/>
        /// <para>&lt;объект-модель класса &lt;<see cref="ScreenShapeProperty"/>>></para>.
        /// </summary>
        /// <param name="sender">Объект-модель класса <see cref="ScreenShapeProperty"/>.</param>
        /// <param name="e">Аргументы события.</param>
        private void OnTransitionsChanged(object sender, TransitionsChangedEventArgs e)
        {
            // The sender must be a ListTransitions owned by a screen shape; otherwise the casts
            // throw.
            var shape = (ScreenBaseShape)((ListTransitions)sender).Owner;
            switch (e.TransitionActions)
            {
                case TransitionActions.Enable:
                    {
                        _managerScreenShapes.AddConnector(shape, e.Transition);

                        break;
                    }
                case TransitionActions.Clear:
                case TransitionActions.Disable:
                    {
                        // Event sinks are paused only while a connector is removed. Enabling a
                        // transition adds its connector without pausing.
                        List<NDrawingView> drawingViews = _loop.Document.Views.Cast<NDrawingView>().ToList();
                        drawingViews.ForEach(item => item.EventSinkService.Pause());

                        _managerScreenShapes.RemoveTransitionConnector(e.Transition);

                        drawingViews.ForEach(item => item.EventSinkService.Resume());

                        break;
                    }
            }
        }

        internal ScreenViewModel FindScreenViewModel(ScreenBaseShape shape)
        {
            ScreenDevice screen = shape.ScreenProperty.Screen;
            // Throws if any child is not a ScreenViewModel. Returns null if no child matches the
            // screen.
            return Children.Cast<ScreenViewModel>().FirstOrDefault(item => item.Equals(screen));
        }

        public IEnumerable<ScreenBaseShape> GetScreenShapes()
        {
            // Shapes come in coordinate order, not the order they were added to the layer.
            // AddScreenShape relies on this to find the bottom screen.
            return _loop.Document.ActiveLayer.Nodes.OfType<ScreenBaseShape>().OrderBy(item => item, NodeCoordinatesComparer.Instance);
        }

        #endregion Нагрузка дочерних коллекций и обработка всех случаев измерения дочерих коллекций

        #region Реализация IDataErrorInfo

        public string this[string columnName] {
            get => _errors.TryGetValue(columnName, out var error) ? error : null;
        }

        [Browsable(false)]
        public string Error { get { return null; } }

        #endregion Реализация IDataErrorInfo

        #region Реализация ISerializationSectionFactory

        /// <summary>
        /// Создаёт объект секции для сохранения.
        /// </summary>
        /// <returns>Секция, готовая к сохраннению.</returns>
        public SerializationSection CreateSerializationSection()
        {
            return new SerializationSection(_loop, SectionName);
        }

        #endregion Реализация ISerializationSectionFactory
    }
}
