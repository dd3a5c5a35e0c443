/*
 * Abstract base for a tree node: subclasses supply its text, image, description, parent, bindable
 * children, context menu commands, default command and move logic. The base only gives each
 * instance a fresh Guid and a protected helper for raising PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Jalmenex.General
{
	public abstract class BaseTreeNodeDescription : Interfaces.ITreeNodeDescription, INotifyPropertyChanged
	{
		#region Properties

		/// <summary>
		/// Hidden from property grids; the Guid is made once per instance at construction,
		/// independent of the node's text.
		/// </summary>
		[Browsable(false)]
		public System.Guid UniqueId { get; } = System.Guid.NewGuid();

		public abstract string Text { get; }

		[Browsable(false)]
		public abstract Image Image { get; }

		[Browsable(false)]
		public abstract string Description { get; }

		[Browsable(false)]
		public abstract Jalmenex.General.Interfaces.ITreeNodeDescription Parent { get; }

		[Browsable(false)]
		public abstract BindingList<Jalmenex.General.Interfaces.ITreeNodeDescription> Children { get; }

		#endregion


		#region Methods

		public abstract IEnumerable<Interfaces.ICommandDescription> GetContextMenuCommands();

		public abstract Interfaces.ITreeNodeCommand GetDefaultCommand();

		public abstract bool CanMoveTo(Interfaces.ITreeNodeDescription parent, int position);

		public abstract void MoveTo(Interfaces.ITreeNodeDescription parent, int position);

		#endregion


		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// Invoking the event with no subscribers would throw a NullReferenceException, hence
			// the check.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
