namespace Jalmenex.ExternalInterfaces {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Represents the <see cref="EventArgs"/> with tag info.
	/// </summary>
	public class ObjectEventArgs : EventArgs {
		#region Fields

		/// <summary>
		/// The tag may be null and can be changed after construction.
		/// </summary>
		private object obj;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>The tag.</value>
		public object Tag {
			get { return obj; }
			set { obj = value; }
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectEventArgs"/> class.
		/// </summary>
		public ObjectEventArgs() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectEventArgs"/> class.
		/// </summary>
		/// <param name="tag">The <see cref="Tag"/>.</param>
		public ObjectEventArgs(object tag) {
			obj = tag;
		}

		#endregion Constructors
	}

	/// <summary>
	/// Represents the <see cref="EventArgs"/> with text info.
	/// </summary>
	public class StringEventArgs : EventArgs {
		#region Fields

		private string str;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text => str;

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="StringEventArgs"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		public StringEventArgs(string text) {
			str = text;
		}

		#endregion Constructors
	}

	/// <summary>
	/// Represents the <see cref="EventArgs"/> with <see cref="Windows.Forms.Control"/> info.
	/// </summary>
	public class ControlEventArgs : EventArgs {
		#region Fields

		private Control control;
		private string name;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets the control name.
		/// </summary>
		/// <value>The name.</value>
		public string Name => name;

		/// <summary>
		/// Gets the control.
		/// </summary>
		/// <value>The control.</value>
		public Control Control => control;

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlEventArgs"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="control">The control.</param>
		public ControlEventArgs(string name, Control control) {
			this.name = name;
			this.control = control;
		}

		#endregion Constructors
	}

	/// <summary>
	/// Represents the <see cref="EventArgs"/> with list of masters.
	/// </summary>
	public class ChangeMastersEventArgs : EventArgs {
		#region Fields

		/// <summary>
		/// The list is held by reference as passed in, and may be null.
		/// </summary>
		private Nevron.Dom.NNodeList masters;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets the masters.
		/// </summary>
		/// <value>The masters.</value>
		public Nevron.Dom.NNodeList Masters => masters;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeMastersEventArgs"/> class.
		/// </summary>
		/// <param name="list">The list.</param>
		public ChangeMastersEventArgs(Nevron.Dom.NNodeList list) {
			masters = list;
		}

		#endregion Properties
	}
}
