/*
 * Implements a clock control element whose width comes from the length of its date-time text, not
 * from its bounds. Both constructors, and every Variable change, format the PropertyDateTime with
 * its DisplayFormat and use the text length as the symbol count. FromSnapshot restores properties,
 * applies a clock-specific protection mask and primitives, then attaches handlers. The Variable
 * value is saved on the state stack. Simulation and visual object generation are not supported.
 */
namespace Jalmenex.Visualization
{
    using System;
    using Nevron.GraphicsCore;
    using Nevron.Diagram;
    using System.ComponentModel;
    using System.Collections;
    using Properties;
    using System.Collections.Generic;

    using Compiling;
    using Factories;
    using Elements.ElementProperties;

    using View200;

    using Jalmenex.ProgrammableRelay.Interfaces;
    using Jalmenex.ProgrammableRelay.VisualStructures;
    using Jalmenex.ExternalInterfaces.Interfaces;

    [Serializable]
    internal sealed class ElementClock : ControlElement
    {
        public ElementClock()
        { }

        #region Конструкторы
        public ElementClock(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties) : base(display, properties)
        {
            _groupName = Resources.String3;
            _title = Resources.String58;
            _rendering = new ClockRendering(this);

            // The symbol count equals the formatted text length; a DisplayFormat of "HH:mm" gives
            // five characters and so five symbols.
            var dateTimeProp = (PropertyDateTime)GetProperty("Variable");
            var length = dateTimeProp.DateTime.ToString(dateTimeProp.DisplayFormat).Length;
            SetCountSymbols(length);
        }

        private ElementClock(ControlElementSnapshot snapshot,
            DisplayBaseRendering displayRendering, IEnumerable<PropertyElementFactory> properties)
            : base(snapshot, displayRendering, properties)
        {
            _rendering = new ClockRendering(this);

            // Sizes from the Variable value as restored from the snapshot.
            var dateTimeProp = (PropertyDateTime)GetProperty("Variable");
            var length = dateTimeProp.DateTime.ToString(dateTimeProp.DisplayFormat).Length;
            SetCountSymbols(length);
        }
        #endregion Конструкторы

        /// <summary>
        /// Handlers are attached after the constructor restores values, so restoring does not
        /// trigger a resize.
        /// </summary>
        internal static ElementClock FromSnapshot(
            ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering,
            IEnumerable<PropertyElementFactory> properties)
        {
            var element = new ElementClock(snapshot, displayRendering, properties);
            element.InitializeStyle((AbilitiesMask)1416);
            element.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            element.AttachToEvents();
            return element;
        }

        #region Реализация ICustomTypeDescriptor



        public override NMaster CreateMaster()
        {
            _display.Draw(_rendering);

            // Uses the same mask as FromSnapshot, so new and restored clocks get the same
            // protection.
            InitializeStyle((AbilitiesMask)1416);

            return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String59);
        }

        /// <summary>
        /// Empty on purpose: resizing the shape never changes the symbol count, because the width
        /// follows the date-time text.
        /// </summary>
        public override void SetSymbolCountFromBounds(NRectangleF newBounds)
        {
            // Шириной для элемента часы не является Length. К тому же он является постоянным.
        }

        protected override void AttachToEvents()
        {
            // Подписываемся на события у свойств
            base.AttachToEvents();
            GetProperty("Variable").ValueChanged += OnDisplayTextChanged;
        }
        #endregion Реализация ICustomTypeDescriptor
        /// <summary>
        /// Recomputes on any change, including variable binding changes, which the base handlers
        /// ignore.
        /// </summary>
        private void OnDisplayTextChanged(object sender, PropertyValueEventArgs e)
        {
            UpdateDisplayText();
        }

        private void UpdateDisplayText()
        {
            var dateTimeProp = (PropertyDateTime)GetProperty("Variable");
            var length = dateTimeProp.DateTime.ToString(dateTimeProp.DisplayFormat).Length;
            SetCountSymbols(length);
            // Unlike OnSymbolCountChanged, the bounds are applied at once rather than posted, and
            // always, with no tolerance check.
            Bounds = new NRectangleF(Bounds.Location, _desireSize);
            Redraw();
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>
        /// Recalculates the width and redraws from the current Variable value.
        /// </summary>
        internal override void Refresh()
        {
            UpdateDisplayText();
        }

        public override object Clone()
        {
            var res = (ElementClock)base.Clone();
            // The clone gets a rendering bound to itself.
            res._rendering = new ClockRendering(res);
            return res;
        }

        protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
        {
            // эти элементы только отображают переменную
            // ни для чего не используются на генерации кода
            throw new NotSupportedException();
        }
        #region Сохранение состояния объекта

        /// <summary>
        /// Nevron разбирается на составляющие в состояние: 
        /// 1) Сборка Nevron,
        /// 2) Элемента управления (одиночной буквой Ш|А|Ч|М)
        /// 3) Состояние логического элемента 1 или 0 (нажата ли кнопка, например)
        /// 4) Состояние свойств элемента управления
        /// В функции ниже собирается всё вместе
        /// </summary>
        public override void GetState(Stack<object> stack)
        {
            // Push up base states
            base.GetState(stack);

            // The Variable value is pushed on top of the base state, and SetState pops it first.
            var prop = GetProperty("Variable");
            stack.Push(prop.Value);
        }

        public override void SetState(Stack<object> stack)
        {
            var prop = GetProperty("Variable");
            prop.Value = stack.Pop();

            base.SetState(stack);
        }
        #endregion

        internal override IEnumerable<VisualBaseProperty> GetVisualObject(
          ISeries200BuilderFacade buildingFacade) => throw new NotSupportedException();
    }
}
