namespace Jalmenex.ExternalInterfaces {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using Nevron;
	using Nevron.Diagram;
	using Nevron.GraphicsCore;
	using Properties;

	[Serializable]
	public sealed class EllipsisTextPrimitive : NTextPrimitive {
		/// <summary>
		/// StringFormat cannot be serialized, so it is left out and rebuilt lazily after
		/// deserialization.
		/// </summary>
		[NonSerialized]
		private StringFormat _stringFormat;

		public EllipsisTextPrimitive() { }

		public EllipsisTextPrimitive(string text, NRectangleF rect) : base(text, rect) { }

		#region Overrides of NTextPrimitive

		public override void Paint(NPaintContext context) {
			// если у узла задан конкретный стиль, то берем его из текущих стилей
			NTextStyle textStyle = null;
			string styleName = StyleSheetName;

			// if the text primitive has a style sheet override
			if(!string.IsNullOrEmpty(styleName)) {
				NDrawingDocument doc = Drawing;

				// With a named style sheet but no owning drawing, nothing is painted.
				if(doc is null) {
					return;
				}

				// get the style with the specified name
				NStyleSheet styleSheet = (NStyleSheet)doc.StyleSheets.GetChildByName(styleName);

				// get the overridden style
				textStyle = styleSheet?.Style?.TextStyle;
			}

			// if the style is not overridden, use own
			if(textStyle is null) {
				// Falls back to the primitive's own style when no style sheet is named or the
				// named one is missing or has no text style.
				textStyle = Style.TextStyle;
			}

			if(textStyle is null)
				throw new InvalidOperationException(Resources.TextStyleNotDefined);

			NColorFillStyle colorFillStyle = textStyle.FillStyle as NColorFillStyle;
			var format = GetStringFormat();

			// The vertical setting is mapped onto the horizontal Alignment, while LineAlignment
			// stays centred from GetStringFormat. Any value not listed here throws.
			switch(textStyle.StringFormatStyle.VertAlign) {
			case VertAlign.Center:
				format.Alignment = StringAlignment.Center;
				break;
			case VertAlign.Bottom:
				format.Alignment = StringAlignment.Far;
				break;
			case VertAlign.Top:
				format.Alignment = StringAlignment.Near;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}

			var graphics = new NGraphics(context);

			// A fill that is not a solid colour fill is drawn in black.
			Brush brush = new SolidBrush(colorFillStyle is not null ? colorFillStyle.Color : Color.Black);
			Font font = textStyle.m_FontStyle.CreateFont(new NMeasurementUnitConverter(graphics.DpiX, graphics.DpiY));

			// The brush and font are created on every paint, and finally releases them even if
			// drawing throws.
			try {
				graphics.DeviceGraphics.DrawString(
					Text,
					font,
					brush,
					Bounds.ToRectangleF(),
					format
				);
			}
			finally {
				brush.Dispose();
				font.Dispose();
			}
		}

		private StringFormat GetStringFormat() {
			StringFormat format = _stringFormat;

			if(format is null) {
				// NoWrap keeps the text on one line, and EllipsisCharacter cuts text that
				// overflows the bounds with "…".
				format = new StringFormat(StringFormatFlags.NoWrap) {Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Center};
				_stringFormat = format;
			}

			return format;
		}

		#endregion
	}
}
