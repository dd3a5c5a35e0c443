/*
 * Serializable property object for the text box. It holds the text and the alignment; the
 * alignment defaults to Right and is hidden from the property grid. TextChanged is raised after
 * every Text assignment, even when the value is the same. The copy constructor copies the text and
 * the alignment, takes the new parent, and keeps no handlers.
 */
namespace Jalmenex.Visualization
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Jalmenex.Visualization.Properties;

  [System.SerializableAttribute]
  internal sealed class PropertyTextBoxElement : BasePropertyElement, IPropertyTextElement
  {
    /// <summary>
    /// The backing delegate field is not serialized, so handlers must be attached again after
    /// loading.
    /// </summary>
    [field: NonSerialized]
    internal event EventHandler TextChanged;

    private HorizontalAlignment textAlign = HorizontalAlignment.Right;

    [MyCategory("String1")]
    [Browsable(false)]
    public HorizontalAlignment TextAlign
    {
      get
      {
        return this.textAlign;
      }
      set
      {
        this.textAlign = value;
      }
    }

    private string text;
    [MyDisplayName("String4")]
    [MyCategory("String1")]
    public string Text
    {
      get
      {
        return this.text;
      }
      set
      {
        this.text = value;
        this.FireTextChanged();
      }
    }

    #region Конструктор/Декструктор

    public PropertyTextBoxElement()
    {
    }
    public PropertyTextBoxElement(PropertyTextBoxElement source, BaseElement parent)
      : base(parent)
    {
      this.text = source.text;
      this.textAlign = source.textAlign;
    }

    #endregion

    private void FireTextChanged()
    {
      if (TextChanged != null)
      {
        TextChanged(this, EventArgs.Empty);
      }
    }
  }
}
