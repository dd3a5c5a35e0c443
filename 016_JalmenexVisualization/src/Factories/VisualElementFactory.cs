using System;
using System.Collections.Generic;
using Jalmenex.Visualization.Elements;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Factories
{
	[Serializable]
	public sealed class VisualElementFactory
	{
		private string _typeNameElement;

		private List<PropertyElementFactory> _factoryProperties;

		public List<PropertyElementFactory> FactoryProperties
		{
			get
			{
				return _factoryProperties;
			}
			set
			{
				_factoryProperties = value;
			}
		}

		public string TypeNameElement
		{
			get
			{
				return _typeNameElement;
			}
			set
			{
				_typeNameElement = value;
			}
		}

		/// <summary>
		/// TypeNameElement must resolve through Type.GetType, which throws on failure because
		/// throwOnError is set; an assembly name in it is read as this program's one assembly. The
		/// type needs a constructor that takes the display and the factory list.
		/// </summary>
		public BaseElement CreateElement(DisplayBaseRendering display)
		{
			Type type = typeof(VisualElementFactory).Assembly.GetType(_typeNameElement.Split(',')[0].Trim(), throwOnError: true);
			// Because of throwOnError, this branch is not reached for an unknown name.
			if (type == null)
			{
				throw new NotSupportedException(string.Format(Resources.TypeNotSupported, _typeNameElement));
			}
			return (BaseElement)Activator.CreateInstance(type, display, _factoryProperties);
		}
	}
}
