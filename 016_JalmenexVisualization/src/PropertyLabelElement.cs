/*
 * Serializable property object for a label. It stores the label's text and raises TextChanging
 * before each assignment and TextChanged after it, both carrying the new value. Both events use
 * lock-free add and remove accessors. Their delegate fields are not serialized, so subscribers are
 * not saved and must re-subscribe after deserialization. The copy constructor copies only the
 * text, takes the new parent, and keeps no handlers.
 */
namespace Jalmenex.Visualization
{
  using System;
  using Jalmenex.Visualization.Properties;

  [System.SerializableAttribute]
  internal sealed class PropertyLabelElement : BasePropertyElement, IPropertyTextElement
  {
    [NonSerialized]
    private Action<string> textChanging;
    internal event Action<string> TextChanging
    {
      add
      {
        Action<String> __ = this.textChanging;
        Action<String> tmp;

        // Combine builds a new delegate from the snapshot, and CompareExchange installs it only if
        // the field still holds that snapshot. Otherwise the loop retries with the value that
        // another thread wrote.
        do
        {
          tmp = __;

          Action<String> cmp = (Action<String>)Delegate.Combine(tmp, value);
          __ = System.Threading.Interlocked.CompareExchange(ref this.textChanging, cmp, tmp);
        }
        while (object.ReferenceEquals(__, tmp) == false);
      }
      remove
      {
        Action<String> __ = this.textChanging;
        Action<String> tmp;

        do
        {
          tmp = __;

          // Same compare-and-swap loop as add. Delegate.Remove yields null once the last handler
          // is gone.
          Action<String> cmp = (Action<String>)Delegate.Remove(tmp, value);
          __ = System.Threading.Interlocked.CompareExchange(ref this.textChanging, cmp, tmp);
        }
        while (object.ReferenceEquals(__, tmp) == false);
      }
    }

    [NonSerialized]
    private Action<string> textChanged;
    internal event Action<string> TextChanged
    {
      add
      {
        Action<String> __ = this.textChanged;
        Action<String> tmp;

        do
        {
          tmp = __;

          Action<String> cmp = (Action<String>)Delegate.Combine(tmp, value);
          __ = System.Threading.Interlocked.CompareExchange(ref this.textChanged, cmp, tmp);
        }
        while (object.ReferenceEquals(__, tmp) == false);
      }
      remove
      {
        Action<String> __ = this.textChanged;
        Action<String> tmp;

        do
        {
          tmp = __;

          Action<String> cmp = (Action<String>)Delegate.Remove(tmp, value);
          __ = System.Threading.Interlocked.CompareExchange(ref this.textChanged, cmp, tmp);
        }
        while (object.ReferenceEquals(__, tmp) == false);
      }
    }

    private string text;
    [MyCategory("String1")]
    [MyDisplayName("String4")]
    public string Text
    {
      get
      {
        return this.text;
      }
      set
      {
        // TextChanging fires before the field is stored, so its handlers still read the old value
        // through Text.
        this.FireTextChanging(value);
        this.text = value;
        this.FireTextChanged(value);
      }
    }

    #region Конструктор/Декструктор

    public PropertyLabelElement()
    {
    }
    public PropertyLabelElement(PropertyLabelElement source, BaseElement parent)
      : base(parent)
    {
      this.text = source.text;
    }

    #endregion

    private void FireTextChanged(string text)
    {
      if (textChanged != null)
      {
        textChanged(text);
      }
    }
    private void FireTextChanging(string text)
    {
      if (textChanging != null)
      {
        textChanging(text);
      }
    }
    /// <summary>
    /// The text serves as the display string and is null until Text is set.
    /// </summary>
    public override string ToString()
    {
      return this.text;
    }
  }
}
