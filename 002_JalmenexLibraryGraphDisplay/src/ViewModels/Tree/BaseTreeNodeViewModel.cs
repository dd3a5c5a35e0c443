using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Models.Tree;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
	public abstract class BaseTreeNodeViewModel : ITreeNodeDescription, INotifyPropertyChanged, ICloneable
	{
		/// <summary>
		/// Roh-Modell dem Baum
		/// </summary>
		protected BaseTreeNodeModel _treeModel = null;

		private Image _image = null;
		private bool _isSelected = false;

		protected BindingList<ITreeNodeDescription> _children = new BindingList<ITreeNodeDescription>();
		protected List<ICommandDescription> _commands = null;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="commands">Befehle des Kontextmenüs</param>
		/// <param name="parent">Vaterknoten</param>
		protected BaseTreeNodeViewModel(IEnumerable<ICommandDescription> commands, BaseTreeNodeViewModel parent)
		{
			this.Parent = parent;
			// ToList takes a snapshot, so later changes to the passed sequence are not seen. Null
			// becomes an empty list.
			this._commands = (commands != null) ? commands.ToList() : new List<ICommandDescription>(0);
		}

		public abstract BaseTreeNodeViewModel GetInstanceForClone(BaseTreeNodeViewModel parent);


		/// <summary>
		/// löst das PropertyChanged-Ereignis aus
		/// </summary>
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		#region ITreeNodeDescription Implementierung

		/// <summary>
		/// Text des Knotens
		/// </summary>
		[LocalizableDisplayName("PgText")]
		public virtual string Text
		{
			get
			{
				// _treeModel starts null, so a subclass must set it before Text or Description is
				// read or written.
				return _treeModel.Text;
			}
			set
			{
				_treeModel.Text = value;
				RaisePropertyChanged("Text");
			}
		}

		/// <summary>
		/// Beschreibung des Knotens
		/// </summary>
		[LocalizableDisplayName("PgDescription")]
		public virtual string Description
		{
			get
			{
				return _treeModel.Description;
			}
			set
			{
				_treeModel.Description = value;
				RaisePropertyChanged("Description");
			}
		}

		/// <summary>
		/// Symbol des Knotens
		/// </summary>
		[Browsable(false)]
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
				RaisePropertyChanged("Image");
			}
		}


		/// <summary>
		/// Gibt an ob der Knoten (derzeit) ausgewählt ist (wird als Binding
		/// zwischen TreeView und Control verwendet)
		/// </summary>
		[Browsable(false)]
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// Assigning the current value raises no notification.
				if (_isSelected == value)
				{
					return;
				}
				_isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}

		/// <summary>
		/// fügt einen Kindknoten hinzu und setzt dessen Vaterknoten.
		/// </summary>
		/// <param name="child">Zu verwaltender neuer Kindknoten</param>
		public void AddChildSetParent(BaseTreeNodeViewModel child)
		{
			// There is no duplicate check, and the child stays in its previous parent's Children.
			this._children.Add(child);
			child.Parent = this;
		}

		/// <summary>
		/// Gibt den Vaterknoten zurück. Readonly, wird im Konstruktor und
		/// von AddChildSetParent gesetzt
		/// </summary>
		[Browsable(false)]
		public ITreeNodeDescription Parent
		{
			get;
			private set;
		}

		/// <summary>
		/// Liste der Kindknoten zurückgeben
		/// </summary>
		[Browsable(false)]
		public BindingList<ITreeNodeDescription> Children
		{
			get
			{
				return this._children;
			}
		}


		/// <summary>
		/// Gibt die Liste der Befehle des Kontextmenüs zurück
		/// </summary>
		public virtual IEnumerable<ICommandDescription> GetContextMenuCommands()
		{
			return this._commands;
		}

		/// <summary>
		/// Gibt den Standardbefehl zurück
		/// </summary>
		public virtual ITreeNodeCommand GetDefaultCommand()
		{
			return null;
		}

		/// <summary>
		/// Frage ob enr Knoten an die gewünschte Position verschoben
		/// werden kann
		/// </summary>
		/// <param name="parent">neuer Vaterknoten</param>
		/// <param name="position">Position im Vaterknoten</param>
		/// <returns>ist das Verschieben des Knotens zulässig</returns>
		public bool CanMoveTo(ITreeNodeDescription parent, int position)
		{
			// This always refuses, so nodes keep their place and MoveTo has nothing to do.
			return false;
		}

		/// <summary>
		/// Verschieben des Knotens an die neue Position;
		/// wird nicht unterstützt und bewirkt nichts
		/// </summary>
		/// <param name="parent">neuer Vaterknoten</param>
		/// <param name="position">Position im Vaterknoten</param>
		public void MoveTo(ITreeNodeDescription parent, int position)
		{
		}

		#endregion

		#region INotifyPropertyChanged Implementierung


		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region ICloneable

		public virtual object Clone()
		{
			// The clone starts under the original's parent but is not added to that parent's
			// Children. A Parent that is not a BaseTreeNodeViewModel makes this cast throw; a null
			// Parent passes through.
			BaseTreeNodeViewModel clone = GetInstanceForClone((BaseTreeNodeViewModel)this.Parent);
			// These setters write into _treeModel, so GetInstanceForClone must give the clone its
			// own non-null model. Image, IsSelected and commands are not copied here.
			clone.Text = this.Text;
			clone.Description = this.Description;
			foreach (var model in this._children)
			{
				// Every child must be a BaseTreeNodeViewModel or the cast throws. The recursion
				// copies the whole subtree, and AddChildSetParent then moves each copied child
				// from the original to the clone.
				var modelClone = (BaseTreeNodeViewModel)((BaseTreeNodeViewModel)model).Clone();
				clone.AddChildSetParent(modelClone);
			}
			return clone;
		}

		#endregion

		/// <summary>
		/// Rohmodell des TreeViewModels
		/// </summary>
		[Browsable(false)]
		public BaseTreeNodeModel TreeNodeModel
		{
			get
			{
				return this._treeModel;
			}
		}

	}
}
