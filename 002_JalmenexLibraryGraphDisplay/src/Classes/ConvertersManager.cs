/*
 * Serializes values into byte arrays by type. The constructor fills TypeConverters with one
 * converter per supported type. Each converter checks the runtime type of its value, throws
 * ArgumentException with Resources.WrongTypeMessage on a mismatch, and otherwise returns the
 * bytes. Numbers go through BitConverter, enums and bools become one byte, colors become four
 * bytes, and strings become zero-terminated byte strings. Only the variable and image converters
 * use the IPackerFacade passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    [Serializable]
    public class ConvertersManager
    {
        #region Properties
        /// <summary>
        /// Keyed by the exact Type given at registration. Each key holds at most one converter,
        /// because Dictionary.Add throws on a repeated key.
        /// </summary>
        public Dictionary<Type, Func<object, IPackerFacade, byte[]>> TypeConverters { get; } = 
            new Dictionary<Type, Func<object, IPackerFacade, byte[]>>();

        #endregion

        #region Methods
        public ConvertersManager()
        {
            // Several enum types share ConvertEnumToBytes, and Guid values are routed to
            // ConvertImageToBytes, so a Guid is treated as an image id.
            TypeConverters.Add(typeof(ushort), ConvertUInt16ToBytes);
			TypeConverters.Add(typeof(short), ConvertInt16ToBytes);
			TypeConverters.Add(typeof(uint), ConvertUInt32ToBytes);
			TypeConverters.Add(typeof(int), ConvertInt32ToBytes);
			TypeConverters.Add(typeof(byte), ConvertByteToBytes);
			TypeConverters.Add(typeof(bool), ConvertBoolToBytes);
			TypeConverters.Add(typeof(Color), ConvertColorToBytes);
			TypeConverters.Add(typeof(string), ConvertStringToBytes);
			TypeConverters.Add(typeof(IVariable), ConvertVariableToBytes);
			TypeConverters.Add(typeof(Ft8xxFontSize), ConvertEnumToBytes);
			TypeConverters.Add(typeof(Guid), ConvertImageToBytes);
			TypeConverters.Add(typeof(float), ConvertSingleToBytes);
			TypeConverters.Add(typeof(HorizontalAlignment), ConvertEnumToBytes);
			TypeConverters.Add(typeof(VerticalAlignment), ConvertEnumToBytes);
			TypeConverters.Add(typeof(DateTimeStyle), ConvertEnumToBytes);
		}

        #region Private
        private byte[] ConvertSingleToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Single))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			// BitConverter uses the machine's byte order; on a little-endian machine 1.0f gives
			// {0x00, 0x00, 0x80, 0x3F}.
			return BitConverter.GetBytes((Single)value);
		}

		private byte[] ConvertInt16ToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Int16))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			return BitConverter.GetBytes((Int16)value);
		}

		private byte[] ConvertUInt16ToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is UInt16))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			return BitConverter.GetBytes((UInt16)value);
		}

		private byte[] ConvertInt32ToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Int32))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			return BitConverter.GetBytes((Int32)value);
		}

		private byte[] ConvertUInt32ToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is UInt32))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			return BitConverter.GetBytes((UInt32)value);
		}

		private byte[] ConvertByteToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Byte))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			return new[] { (Byte)value };
		}

		private byte[] ConvertBoolToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Boolean))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			return new[] { Convert.ToByte(value) };
		}

		private byte[] ConvertColorToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Color))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			var resultBytes = new Byte[4];
			var color = (Color)value;

			// Written in A, R, G, B order, so Color.Red gives {255, 255, 0, 0}.
			resultBytes[0] = color.A;
			resultBytes[1] = color.R;
			resultBytes[2] = color.G;
			resultBytes[3] = color.B;

			return resultBytes;
		}

		private byte[] ConvertStringToBytes(object value, IPackerFacade packerFacade)
		{
			// A null value also ends at the ArgumentException below, because the as-cast gives
			// null.
			var s = value as String;
			if (s != null)
			{
				// Encoded with code page 1251 and followed by a 0 byte as terminator, so "AB"
				// gives {0x41, 0x42, 0}.
				var list = System.Text.Encoding.GetEncoding(1251).GetBytes(s).ToList();
				list.Add(0);

				return list.ToArray();
			}

			throw new ArgumentException(Resources.WrongTypeMessage);
		}

		private byte[] ConvertVariableToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is IVariable))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

		    // The variable's Id is mapped through the packer, and the bytes of the returned id are
		    // written, not the Id itself.
		    return BitConverter.GetBytes(packerFacade.GetVariableId((value as IVariable).Id));
		}

		private byte[] ConvertEnumToBytes(object value, IPackerFacade packerFacade)
		{
			if (!(value is Enum))
			{
				throw new ArgumentException(Resources.WrongTypeMessage);
			}

			// Convert.ToByte takes the enum's numeric value, so HorizontalAlignment.Right gives
			// {3}; a value above 255 makes it throw OverflowException.
			return new[] { Convert.ToByte(value) };
		}

		/// <summary>
		/// Default image, fetched from ImageInfo.GetDefaultImageInfo on the first lookup miss and
		/// reused after that.
		/// </summary>
		private ImageInfo _defaultImageInfo;
        private byte[] ConvertImageToBytes(object value, IPackerFacade packerFacade)
        {
            // Looks the Guid up in the element images first, then in the rendered images; the cast
            // requires value to be a Guid.
            var imageInfo = VisualizationAdapter.CommonResources.ElementImages.GetImage((Guid)value) ??
                                  VisualizationAdapter.CommonResources.RenderedImages.GetImage((Guid)value);
            if (imageInfo == null)
				imageInfo = _defaultImageInfo ?? (_defaultImageInfo = ImageInfo.GetDefaultImageInfo);
            // The image's hash code, as a string, is passed to the packer along with the image and
            // its id.
            return packerFacade.ConvertImage(imageInfo.Image, imageInfo.Id, imageInfo.Image.GetHashCode().ToString()).ToArray();
        }
        #endregion

        #endregion
    }
}
