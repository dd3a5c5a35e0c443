using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// The rows of a list-of-strings property: number and text, in the grid of PropertyListStringView.
    /// </summary>
    internal sealed class ListStringEditorPresenter : IPropertyListEditorController
    {
        private readonly SourceList<StringListItemViewModel> _items;
        private readonly DisplayBaseRendering _display;
        private readonly int _maxLength;

        public ListStringEditorPresenter(SourceList<StringListItemViewModel> items, DisplayBaseRendering display, int maxLength)
        {
            _items = items;
            _display = display;
            _maxLength = maxLength;
        }

        public IList DataCollection => _items;

        public object NullDataValue => null;

        /// <summary>
        /// A new row takes the number after the last one.
        /// </summary>
        public void AddNewItem()
            => _items.Add(new StringListItemViewModel(_maxLength, _display) { Number = (ushort)(_items.Count == 0 ? 0 : _items.Max(item => item.Number) + 1) });

        /// <summary>
        /// Only Value counts as a basic property.
        /// </summary>
        public bool IsPropertyBasic(object dataBound, string propertyName)
            => string.Equals(nameof(StringListItemViewModel.Value), propertyName, StringComparison.InvariantCulture);

        /// <summary>
        /// Moves a dragged row; the rows keep their numbers in order.
        /// </summary>
        public void InsertRow(int index, object rowData)
        {
            var item = (StringListItemViewModel)rowData;
            _items.Remove(item);
            // The row is removed before it is inserted, so Count has already dropped by one. With
            // 5 rows and a drop at index 5, there are 4 rows left and the row goes in at index 4,
            // the end.
            _items.Insert(Math.Min(index, _items.Count), item);
            // Every row is renumbered 0 to n-1 in list order, which also closes gaps left by
            // AddNewItem.
            for (var i = 0; i < _items.Count; i++)
                _items[i].Number = (ushort)i;
        }

        public IEnumerable<object> GetColumns()
        {
            // Only Value is editable. A header takes the property's DisplayName, or the property
            // name when no descriptor is found.
            foreach (var name in new[] { nameof(StringListItemViewModel.Number), nameof(StringListItemViewModel.Value), nameof(StringListItemViewModel.Size) })
                yield return new DataGridViewTextBoxColumn
                {
                    DataPropertyName = name,
                    Name = TypeDescriptor.GetProperties(typeof(StringListItemViewModel))[name]?.DisplayName ?? name,
                    ReadOnly = name != nameof(StringListItemViewModel.Value),
                };
        }
    }
}
