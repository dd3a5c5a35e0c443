/*
 * Screen model for editing the controls placed in a set of slots. The constructor stores the
 * slots, then fills the control list with one copy of the button preset for each non-editable slot
 * that accepts buttons, each copy tagged with that slot's id. The control list can be replaced
 * through the ControlElements setter, which raises Modified, or through ReplaceControls, which
 * does not. Clone copies the slots and dimensions and clones the controls. Several IScreenModel
 * members return empty results or null, or throw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public class SlotEditorModel : IScreenModel
    {
        #region Fields

        /// <summary>
        /// Backing list for the controls. Both the preset initialization and Clone replace this
        /// list wholesale.
        /// </summary>
        private List<IControlElement> _controlElements = new List<IControlElement>();
        private ISelectableElement _selectedElement;

        #endregion Fields

        #region Constructors

        public SlotEditorModel(IEnumerable<ISlot> slots, int width, int height
            , string title, IEnumerable<ElementModel> presetElements)
        {
            // The slots are materialized once, so Slots holds a list rather than the caller's
            // sequence. A null sequence becomes null here and is rejected.
            var selectedSlots = slots?.ToList();
            if (selectedSlots == null) throw new ArgumentNullException(nameof(slots));

            Slots = selectedSlots;
            Width = width;
            Height = height;
            Title = title ?? throw new ArgumentNullException(nameof(title));
            SelectedElement = this;

            // This call must come after Slots is assigned, because the preset logic filters Slots.
            InitializePresetControls(presetElements);
        }

        #endregion Constructors

        #region Properties

        public Guid Id => UniqueId;

        public bool IsModified { get; set; }

        public string Title { get; set; }

        public Guid UniqueId { get; } = Guid.NewGuid();

        public IEnumerable<ISlot> Slots { get; }
        public int Width { get; }
        public int Height { get; }

        public ISelectableElement SelectedElement
        {
            // Assigning null does not leave the model without a selection: the getter then returns
            // the model itself, which is also the initial selection.
            get { return _selectedElement ?? this; }

            set { _selectedElement = value; }
        }

        public string Name => Title;

        public IEnumerable<IControlElement> ControlElements
        {
            get { return _controlElements; }

            set
            {
                // The sequence is copied into a new list, so later changes to the caller's
                // collection are not seen. Modified listeners are notified afterwards.
                _controlElements = value.ToList();
                Modified?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion Properties

        #region Events

        public event EventHandler Modified;

        #endregion Events

        #region Public methods

        public void ReplaceControls(IEnumerable<IControlElement> controls)
        {
            // Unlike the ControlElements setter, this copies the controls without raising Modified
            // or setting IsModified.
            _controlElements = new List<IControlElement>(controls);
        }

        #endregion Public methods

        #region Interface members

        public object Clone()
        {
            // The copy gets no presets. Its control list is rebuilt from clones of only those
            // current controls that implement ICloneable, so any other controls are left out.
            return new SlotEditorModel(Slots, Width, Height, Title,
                Enumerable.Empty<ElementModel>())
            {
                _controlElements = _controlElements.OfType<ICloneable>().Select(c => c.Clone()).Cast<IControlElement>()
                    .ToList()
            };
        }

        public IEnumerable<IControlElement> GetControlElements()
        {
            return _controlElements;
        }

        public IEnumerable<IElementProperty> GetElementProperties()
        {
            throw new NotImplementedException();
        }

        public IHistoryService GetHistoryService()
        {
            // This model offers no history service, so callers receive null.
            return null;
        }

        public IEnumerable<TNode> GetNodes<TNode>()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IElementProperty> GetProperties()
        {
            return new IElementProperty[] { };
        }

        public Task<Bitmap> GetScreenShot()
        {
            throw new NotImplementedException();
        }

        public object GetSelectableElementProperty()
        {
            return null;
        }

        public string GetTooltipDocument()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IScreenTransition> GetTransitions()
        {
            return Enumerable.Empty<IScreenTransition>();
        }

        public byte[] Serialize()
        {
            throw new NotSupportedException();
        }

        public void VerifyValue(ref object value, IPropertyValidator validator)
        {
        }

        #endregion Interface members

        #region Private methods

        /// <summary>
        /// Add a preset button element for each non-editable slot that accepts buttons.
        /// </summary>
        [SuppressMessage("ReSharper", "SimplifyLinqExpression")]
        private void InitializePresetControls(IEnumerable<ElementModel> presetElements)
        {
            // For example, with three slots where only the second is non-editable and accepts
            // "Button", exactly one preset copy is created, and it gets the second slot's Id.
            var controlsToAdd = Slots.Where(s => !s.IsEditable)
                .Where(s => s.ElementTypeValidForSlot("Button"))
                .Select(s =>
                {
                    // Every matching slot receives its own copy of the preset, so each entry keeps
                    // its own slot id.
                    var preset = presetElements.FirstOrDefault(p => p.Type.Contains("Jalmenex.LibraryGraphDisplay.Models.ButtonModel")) as
                        SlotControlModel;
                    // Without a button preset no control is produced. The null is filtered out
                    // below, which leaves the control list empty.
                    if (preset == null) return null;

                    // If cloning does not yield a SlotControlModel, the preset object itself is
                    // used instead.
                    var button = ((object)preset as ICloneable)?.Clone() as SlotControlModel ?? preset;

                    button.SlotId = s.Id;
                    return button;
                }).Where(c => c != null).Cast<IControlElement>().ToList();

            // Any existing controls are replaced rather than appended to.
            _controlElements = controlsToAdd;
        }

        #endregion Private methods
    }
}
