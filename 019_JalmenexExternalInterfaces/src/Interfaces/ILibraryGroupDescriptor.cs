/*
 * Named library group with large and small images whose children are element descriptors.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ILibraryGroupDescriptor
{
	string Name { get; }

	Image Image { get; }

	Image SmallImage { get; }

	IEnumerable<ILibraryElementDescriptor> GetChildren();
}
