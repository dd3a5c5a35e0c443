/*
 * Opens a library document as a group in the given library browser, names it with the title and
 * limits its view to single selection. It then swaps in the move tool with duplication turned off,
 * and sets the large and small images only when they are supplied.
 */
using System;
using System.Drawing;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces
{
	public sealed class AddLibraryComponentTabService
	{
		private readonly NLibraryBrowser _libraryBrowser;

		public AddLibraryComponentTabService(NLibraryBrowser libraryBrowser)
		{
			_libraryBrowser = libraryBrowser ?? throw new ArgumentNullException(nameof(libraryBrowser));
		}

		public void AddTabFromDocument(NLibraryDocument document, string title, Image image, Image smallImage)
		{
			NLibraryGroup libraryGroup = _libraryBrowser.OpenLibraryGroup(document);
			libraryGroup.Name = title;
			libraryGroup.View.Selection.Mode = DiagramSelectionMode.Single;

			libraryGroup.View.ReplaceTool(NDWFR.ToolLibraryMove, new NMyLibraryMoveTool
			{
				AllowDuplication = false
			}, true);

			// A null image leaves the group's current image in place; the same holds for the small
			// image below.
			if (image != null)
			{
				libraryGroup.Image = image;
			}

			if (smallImage != null)
			{
				libraryGroup.SmallImage = smallImage;
			}
		}
	}
}
