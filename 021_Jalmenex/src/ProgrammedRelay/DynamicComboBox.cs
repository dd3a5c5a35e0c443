using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Контрол ComboBox с изменяемым в процессе работы приложения источником данных. 
  /// </summary>
  public class DynamicComboBox : ComboBox
  {
    //=== Члены класса ==========================================================
    
    private BindingSourceWithParent binding;

    /// <summary>
    /// Источник данных контрола.
    /// </summary>
    internal BindingSourceWithParent Binding
    {
      get { return binding; }
    }

    //=== Методы класса =========================================================
    
    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    /// <param name="arrayValue">Исходный массив значений.</param>
    public DynamicComboBox(Array arrayValue)
    {
      // The binding source is created before SetSource runs, so the combo box always binds through
      // it and Binding is never null.
      binding = new BindingSourceWithParent(this);
     
      DropDownStyle = ComboBoxStyle.DropDownList;
      Margin = new Padding(3); 
      
      binding.ListChanged +=binding_ListChanged;

      Anchor = AnchorStyles.None;
     
      SetSource(arrayValue);
    }
    
    private void SetWidth(BindingSource bindingSource)
    {
      // Width fits the widest item: each text width, truncated to whole pixels, plus 20, and never
      // below 20. An item measuring 53.7 px gives 73.
      using (Graphics graphics= CreateGraphics())
      {
        int width = 20;
        foreach (object item in bindingSource.List)
          width= Math.Max(width, graphics.MeasureString(item.ToString(),Font).ToSize().Width+20);
           
        Width = width;
      }
    }

    private  void binding_ListChanged(object sender, 
      System.ComponentModel.ListChangedEventArgs e)
    {
      SetWidth(sender as BindingSource);
    }

    /// <summary>
    /// Определяет источник данных контрола. 
    /// </summary>
    /// <param name="list">Новый источник данных контрола.</param>
    internal void SetSource(object list)
    {
      // A null list is ignored, and the current source stays bound.
      if (list == null)
        return;
      //На время смены источника данных обработка событий отключается.
      binding.ListChanged -= binding_ListChanged;
      SelectedIndexChanged -= DynamicComboBox_SelectedIndexChanged;
      
      //Список значений подается на комбобокс через BindingSource.
      binding.DataSource = list;
     
      DataSource = binding;
     
     
      // Removing and then adding keeps exactly one subscription of each handler, even though the
      // constructor has already attached ListChanged.
      binding.ListChanged += binding_ListChanged;
      SelectedIndexChanged += DynamicComboBox_SelectedIndexChanged;

      // Measured here once because ListChanged was detached while the source was swapped.
      SetWidth(binding);
    }

    private void DynamicComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Null while no main form is set; the selection change then goes unrecorded.
      Form1 mainForm = Program.MainForm;
      if (mainForm != null)
        mainForm.IsModified = true;
    }

    /// <summary>
    /// Освобождает управляемые и неуправляемые ресурсы, занятые экземпляром класса.
    /// </summary>
    /// <param name="disposing">Признак освобождения как управляемых, так и неуправляемых ресурсов.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Detached before DataSource is cleared, so clearing the list does not mark the main form
        // as modified.
        binding.ListChanged -= binding_ListChanged;
        SelectedIndexChanged -= DynamicComboBox_SelectedIndexChanged;

        DataSource = null;
        binding.DataSource = null;
      }
     
      base.Dispose(disposing);
    }
  }

  internal class BindingSourceWithParent : BindingSource
  {

    //=== Члены класса ==========================================================
    private Control parent;
    
    /// <summary>
    /// Элемент управления, поддерживающий данный источник данных.
    /// </summary>
    internal Control Parent
    {
      get { return parent; }
    }

    /// <summary>
    /// Устанавливает значение текущего элемента в числовом эквиваленте.
    /// </summary>
    internal object SelectedValue
    {
      set
      {
        // Matched with Equals, so boxed values compare by value. With duplicates the last match
        // wins; with no match Position is left unchanged.
        for (int i = 0; i < List.Count; i++)
          if (List[i].Equals(value))
            Position = i;
      }
    }
    //=== Методы класса =========================================================
    internal BindingSourceWithParent(Control parent)
    {
      this.parent = parent;
    }
   
  }
}
