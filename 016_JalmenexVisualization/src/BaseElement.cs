namespace Jalmenex.Visualization
{
	using Nevron.Diagram;
	using Nevron.Diagram.WinForm;
	using Nevron.GraphicsCore;

	/// <summary>
	/// Base abstract element.
	/// </summary>
	internal abstract class BaseElement<TProperty> : NCompositeShape, IBaseElement
        where TProperty : BasePropertyElement
	{
		#region Fields & constants

        /// <summary>
        /// NameID text element.
        /// </summary>
		protected const string NameId = "LabelValue";

		/// <summary>
		/// The desire size.
		/// </summary>
		protected NSizeF desireSize;
        /// <summary>
        /// Count symbols.
        /// </summary>
		protected int countSymbols;

        /// <summary>
        /// Property.
        /// </summary>
        protected TProperty property;

		#endregion

		#region Properties
        /// <summary>
        /// Property.
        /// </summary>
		public TProperty Property
		{
            // Null until a derived class assigns the property field.
            get
            {
                return this.property;
            }
		}

		/// <summary>
        /// Property as object.
		/// </summary>
        public object PropertyAsObject
		{
			get
			{
                // Same instance as Property, exposed untyped so IBaseElement callers need not know
                // TProperty.
                return this.property;
			}
		}

		/// <summary>
        /// Count symbols.
		/// </summary>
		public int CountSymbols
		{
			get
			{
				// Zero unless a derived class sets countSymbols.
				return this.countSymbols;
			}
		}

		/// <summary>
		/// Returns desire size of this element.
		/// </summary>
		public NSizeF DesireSize
		{
			get
			{
				// Zero size until Initialize or CreateElement assigns desireSize.
				return this.desireSize;
			}
		}
		#endregion

		/// <summary>
		/// Creates the element and initializes it.
		/// </summary>
		internal BaseElement()
		{
			// Runs before any derived constructor body, so overrides must not depend on fields the
			// derived class sets there.
			this.Initialize();
		}

		/// <summary>
        /// Initialize element.
		/// </summary>
		protected abstract void Initialize();
        /// <summary>
        /// Create element.
        /// </summary>
		public abstract void CreateElement();
        /// <summary>
        /// On insert to document.
        /// </summary>
		public abstract void OnInsertedToDocument();
	}

	/// <summary>
	/// Base interface visualization element.
	/// </summary>
	internal interface IBaseElement
	{
		/// <summary>
		/// Count symbols.
		/// </summary>
		int CountSymbols { get; }

		/// <summary>
		/// Returns desire size of this element.
		/// </summary>
		NSizeF DesireSize { get; }

		/// <summary>
		/// Property as object.
		/// </summary>
        object PropertyAsObject { get; }

		/// <summary>
        /// Create element.
		/// </summary>
		void CreateElement();

		/// <summary>
        /// Call after this element inserted to document.
		/// </summary>
		void OnInsertedToDocument();
	}
}
