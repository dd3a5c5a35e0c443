namespace Jalmenex.Visualization
{
	using System;

	using Jalmenex.Architecture;
    using Jalmenex.Additional;

	/// <summary>
	/// Element that contains text.
	/// </summary>
	[Serializable]
	internal sealed class PropertyTextElement : BasePropertyElement, IPropertyTextElement
	{
		/// <summary>
		/// Stays null until set or copied, so ToString can return null.
		/// </summary>
		private string text;

		[field: NonSerialized]
		internal event EventHandler TextChanged;

		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				// Raised on every assignment, even when the value is unchanged.
				this.text = value;

				this.FireTextChanged();
			}
		}

		public PropertyTextElement()
		{

		}
		
		public PropertyTextElement(PropertyTextElement source, IBaseElement parent)
            : base(parent)
		{
            // Copies only the text; handlers attached to the source are not carried over.
            this.text = source.text;
		}

		private void FireTextChanged()
		{
			// Local copy keeps a handler removed on another thread from causing a null call.
			EventHandler temp = this.TextChanged;
			if (temp != null) 
                temp(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override string ToString()
		{
			return this.text;
		}
	}
}
