/*
 * Placed visual element whose position and size live in named entries of the inherited property
 * collection. The constructor looks up CoordinateX, CoordinateY, Width and Height and caches them.
 * The typed properties convert the stored values on read and write them back as ushort. They raise
 * change notifications only when the value actually changes. Clone re-resolves the four entries on
 * the copy, and deserialization ends by calling OnInsertedToDocument.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Jalmenex.LibraryGraphDisplay.Models
{
	[Serializable]
	public class VisualElementModel : ElementModel
	{
		private const string _propertyCoordinateX = "CoordinateX";
		private const string _propertyCoordinateY = "CoordinateY";
		private const string _propertyWidth = "Width";
		private const string _propertyHeight = "Height";

		private BasePropertyElement _coordinateX;
		private BasePropertyElement _coordinateY;
		private BasePropertyElement _width;
		private BasePropertyElement _height;

		public VisualElementModel(string type, string groupName, string libraryElementTitle,
									string libraryElementDescription, IEnumerable<PropertyElementFactory> properties)
			: base(type, libraryElementTitle, groupName, libraryElementDescription, properties)
		{
			// Construction fails with ArgumentNullException if any of the four entries is missing.
			_coordinateX = GetProperty(_propertyCoordinateX) ?? throw new ArgumentNullException(nameof(_propertyCoordinateX));
			_coordinateY = GetProperty(_propertyCoordinateY) ?? throw new ArgumentNullException(nameof(_propertyCoordinateX));

			_width = GetProperty(_propertyWidth) ?? throw new ArgumentNullException(nameof(_propertyCoordinateX));
			_height = GetProperty(_propertyHeight) ?? throw new ArgumentNullException(nameof(_propertyCoordinateX));

			// Height over width from the initial values: a height of 50 and a width of 100 give
			// 0.5. A zero width gives infinity, or NaN when the height is also zero.
			_aspectRatio = Convert.ToDouble(_height.Value) / Convert.ToDouble(_width.Value);
		}

		/// <summary>
		/// Leaves the four cached fields null; Clone fills them right after.
		/// </summary>
		private VisualElementModel(string type, string title, string groupName, string libraryElementDescription, PropertyCollection propList ) : base( type, title, groupName, libraryElementDescription, propList)
		{
		}

		protected double _aspectRatio;

		public double CoordinateX
		{
			// Reads 0 when the entry is null, and converts whatever numeric type the entry holds
			// to double.
			get => (double)Convert.ChangeType(_coordinateX?.Value ?? 0, typeof(double));
			set
			{
				// Changes smaller than 0.001 are ignored and raise no notification.
				if (Math.Abs(CoordinateX - value) < 0.001)
					return;
				// Stored as ushort, so the fraction is dropped: 12.7 is stored as 12 and reads
				// back as 12.0.
				_coordinateX.Value = (ushort)value;
				OnPropertyChanged(_propertyCoordinateX);
			}
		}

		public double CoordinateY
		{
			get => (double)Convert.ChangeType(_coordinateY?.Value ?? 0, typeof(double));
			set
			{
				if (Math.Abs(CoordinateY - value) < 0.001)
					return;
				_coordinateY.Value = (ushort)value;
				OnPropertyChanged(_propertyCoordinateY);
			}
		}

		public uint Height
		{
			get => (uint)Convert.ChangeType(_height?.Value ?? 0, typeof(uint));
			set
			{
				// Equal values return early, so no change notification fires.
				if (Height == value)
					return;
				// In an unchecked context the cast keeps 16 bits, so 70000 would be stored as
				// 4464.
				_height.Value = (ushort)value;
				OnPropertyChanged(_propertyHeight);
			}
		}

		public uint Width
		{
			get => (uint)Convert.ChangeType(_width?.Value ?? 0, typeof(uint));
			set
			{
				if (Width == value)
					return;
				_width.Value = (ushort)value;
				OnPropertyChanged(_propertyWidth);
			}
		}

		/// <summary>
		/// Hidden from the property grid, and not recomputed when Width or Height change.
		/// </summary>
		[Browsable(false)]
		public double AspectRatio
		{
			get => _aspectRatio;
			set => _aspectRatio = value;
		}


		/// <summary>
		/// The clone takes its property fields from the copy's own collection.
		/// </summary>
		public override object Clone()
		{
			var clone = new VisualElementModel(_type, Title, GroupName, LibraryElementDescription, _propList)
			{
				_aspectRatio = _aspectRatio,
			};
			clone._coordinateX = clone.GetProperty(_propertyCoordinateX);
			clone._coordinateY = clone.GetProperty(_propertyCoordinateY);
			clone._width = clone.GetProperty(_propertyWidth);
			clone._height = clone.GetProperty(_propertyHeight);
			return clone;
		}

		/// <summary>
		/// Runs after serializer-based deserialization, giving the restored element the same
		/// OnInsertedToDocument call that AddVisualControl makes.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext sc)
		{
			OnInsertedToDocument();
		}




	}
}
