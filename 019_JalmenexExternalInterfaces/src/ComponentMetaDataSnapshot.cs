/*
 * Holds a copy of the stored metadata fields in get-only properties, used to carry component
 * metadata out of and back into ComponentMetaDataBase.
 */
using System;
using System.Drawing;
using System.Linq;
using Jalmenex.General;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ExternalInterfaces
{
	public sealed class ComponentMetaDataSnapshot
	{
		public string Name { get; }
		public Guid UniqueId { get; }
		public Guid ModificationId { get; }
		public string GroupName { get; }
		public string Author { get; }
		public string Description { get; }
		public string[] Tags { get; }
		public DateTime ModificationDateTime { get; }
		public DateTime CreationDateTime { get; }
		public Image Image { get; }

		public ComponentMetaDataSnapshot(
			string name,
			Guid uniqueId,
			Guid modificationId,
			string groupName,
			string author,
			string description,
			System.Collections.Generic.IEnumerable<string> tags,
			DateTime modificationDateTime,
			DateTime creationDateTime,
			Image image)
		{
			Name = name;
			UniqueId = uniqueId;
			ModificationId = modificationId;
			GroupName = groupName;
			Author = author;
			Description = description;
			// Tags are copied into a new array, so later changes to the source list do not show up
			// here; the image is kept by reference.
			Tags = tags.ToArray();
			ModificationDateTime = modificationDateTime;
			CreationDateTime = creationDateTime;
			Image = image;
		}
	}
}
