/*
 * Holds a read-only copy of device metadata fields and its variables. Each property is set only in
 * a constructor. The flat constructor stores the values as given. The second constructor copies
 * each field out of a ComponentMetaDataSnapshot, keeps that object as well and stores the
 * variables as an array.
 */
using System;
using System.Drawing;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.InterfaceRs485.Views;

namespace Jalmenex.InterfaceRs485.Models
{
	/// <summary>
	/// Снимок описателя компонента.
	/// </summary>
	public sealed class DeviceMetaDataSnapshot
	{
		/// <summary>
		/// This constructor leaves ComponentMetaData and Variables null, so callers that need them
		/// must use the other constructor.
		/// </summary>
		public DeviceMetaDataSnapshot(string name, Guid uniqueId, Guid modificationId, string groupName,
			string author, string description, Image image, string[] tags, DateTime modificationDateTime,
			DateTime creationDateTime)
		{
			Name = name;
			UniqueId = uniqueId;
			ModificationId = modificationId;
			GroupName = groupName;
			Author = author;
			Description = description;
			// Image and Tags are stored by reference, so changes to the caller's array or image
			// show through this snapshot.
			Image = image;
			Tags = tags;
			ModificationDateTime = modificationDateTime;
			CreationDateTime = creationDateTime;
		}

		/// <summary>
		/// The form templates store: the component's own metadata and the device's variables.
		/// </summary>
		public DeviceMetaDataSnapshot(ComponentMetaDataSnapshot componentMetaData, IEnumerable<DeviceMetaDataVariable> variables)
			: this(componentMetaData.Name, componentMetaData.UniqueId, componentMetaData.ModificationId, componentMetaData.GroupName,
				componentMetaData.Author, componentMetaData.Description, componentMetaData.Image, componentMetaData.Tags,
				componentMetaData.ModificationDateTime, componentMetaData.CreationDateTime)
		{
			// The same values are now reachable both as flat properties and through this object.
			ComponentMetaData = componentMetaData;
			// ToArray copies the sequence, so list edits made after this point do not change the
			// snapshot; a null sequence throws ArgumentNullException.
			Variables = variables.ToArray();
		}

		public ComponentMetaDataSnapshot ComponentMetaData { get; }
		public DeviceMetaDataVariable[] Variables { get; }
		public string Name { get; }
		public Guid UniqueId { get; }
		public Guid ModificationId { get; }
		public string GroupName { get; }
		public string Author { get; }
		public string Description { get; }
		public Image Image { get; }
		public string[] Tags { get; }
		public DateTime ModificationDateTime { get; }
		public DateTime CreationDateTime { get; }
	}
}
