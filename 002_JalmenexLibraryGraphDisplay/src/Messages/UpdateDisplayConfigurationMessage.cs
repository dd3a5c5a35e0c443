/*
 * A public message pairing an IDisplayDescriptor with a GraphicScreenEditorConfiguration; both
 * references are stored unchecked, and neither can be replaced after construction.
 */
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
	public class UpdateDisplayConfigurationMessage
	{
        public IDisplayDescriptor DisplayDescriptor { get; }
        public GraphicScreenEditorConfiguration GraphicScreenEditorConfiguration { get; }

        public UpdateDisplayConfigurationMessage(IDisplayDescriptor displayDescriptor, GraphicScreenEditorConfiguration graphicScreenEditorConfiguration)
		{
			DisplayDescriptor = displayDescriptor;
			GraphicScreenEditorConfiguration = graphicScreenEditorConfiguration;
		}
	}
}
