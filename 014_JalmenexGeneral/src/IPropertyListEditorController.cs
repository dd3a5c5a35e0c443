/*
 * Defines the controller a list property editor works with: the bound collection, a null data
 * value, adding and inserting rows, columns, and basic-property checks.
 */
using System.Collections;
using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.General
{
    public interface IPropertyListEditorController
    {
        IList DataCollection { get; }

        object NullDataValue { get; }
        
        void AddNewItem();

        bool IsPropertyBasic(object dataBound, string propertyName);

        void InsertRow(int index, object rowData);

        IEnumerable<object> GetColumns();
    }
}
