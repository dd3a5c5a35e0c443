/*
 * Holds a container name together with a de-duplicated, ordered list of DescriptionNodeValue
 * items, and can be serialized. Equality and hashing both use the name and the values in list
 * order, so they stay consistent for use in sets and dictionaries. Adding a value creates a new
 * instance instead of changing this one. Of the IModelInfo members, only IsModified and
 * ParentModelInfo work; the rest throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.DeviceContainersVer2.Entities
{
	[Serializable]
	public sealed class DescriptionItemStoredModel : IModelInfo, IContainerModel
	{
		/// <summary>
		/// Filled once in the constructor. Its order is the order of first occurrence, which both
		/// Equals and GetHashCode depend on.
		/// </summary>
		private readonly List<DescriptionNodeValue> _descriptionItemValues;
		private readonly string _containerName;
		public string ContainerName
		{
			get
			{
				return _containerName;
			}
		}

		public DescriptionItemStoredModel(string containerName, IEnumerable<DescriptionNodeValue> nodeValues)
		{
			if (containerName == null)
				throw new ArgumentNullException("containerName");
			_containerName = containerName;
			// Distinct keeps the first occurrence of each value in input order, so [a, b, a]
			// becomes [a, b]. A null nodeValues makes Distinct throw ArgumentNullException.
			_descriptionItemValues = nodeValues.Distinct().ToList();
		}

		public override bool Equals(object obj)
		{
			var other = obj as DescriptionItemStoredModel;
			return other != null && Equals(other);
		}

		private bool Equals(DescriptionItemStoredModel other)
		{
			// The comparison depends on order: [a, b] and [b, a] are not equal even with the same
			// name.
			return string.Equals(_containerName, other._containerName) && _descriptionItemValues.SequenceEqual(other._descriptionItemValues);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int valuesHash = 0;
				if (_descriptionItemValues != null)
				{
					foreach (var value in _descriptionItemValues)
						valuesHash = valuesHash * 31 + EqualityComparer<DescriptionNodeValue>.Default.GetHashCode(value);
				}
				// Overflow wraps silently inside the unchecked block. A null name adds 0.
				return (valuesHash * 397) ^ (_containerName != null ? _containerName.GetHashCode() : 0);
			}
		}

		public static bool operator ==(DescriptionItemStoredModel left, DescriptionItemStoredModel right)
		{
			// Resolves to the static object.Equals, which returns true for two nulls and false for
			// one null before calling the override.
			return Equals(left, right);
		}

		public static bool operator !=(DescriptionItemStoredModel left, DescriptionItemStoredModel right)
		{
			return !Equals(left, right);
		}

		public IEnumerable<DescriptionNodeValue> GetValues()
		{
			return _descriptionItemValues;
		}

		public IContainerModel ConcatenateNodeValues(DescriptionNodeValue descriptionNodeValue)
		{
			// Appending a value that is already present gives an equal model, because the
			// constructor's Distinct drops the duplicate.
			return new DescriptionItemStoredModel(_containerName, _descriptionItemValues.Concat(new[] { descriptionNodeValue }));
		}

		#region IModelInfo Members

		/// <summary>
		/// The flag is not serialized, so it reads false after deserialization.
		/// </summary>
		[field: NonSerialized]
		public bool IsModified { get; set; }

		public IModelInfo ParentModelInfo
		{
			get { return null; }
		}

		public INodeContainer CreateNodeContainer(IModuleHost host)
		{
			throw new NotSupportedException();
		}

		public IList<IModelInfo> GetModelChildren()
		{
			throw new NotSupportedException();
		}

		public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
		{
			throw new NotSupportedException();
		}

		#endregion IModelInfo Members
	}
}
