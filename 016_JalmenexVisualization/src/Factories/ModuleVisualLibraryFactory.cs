/*
 * Builds one library tab per library group descriptor. Each group becomes an NLibraryDocument
 * titled with the group name, holding one master per child. A master carries new bitmaps of the
 * child's icon and thumbnail, its title and description, and its prototype in Tag. The finished
 * document is handed to the tab service along with the group's images.
 */
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;
using System.Drawing;
using System.Linq;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Factories
{
    public sealed class ModuleVisualLibraryFactory : ILibraryFactory
    {
        private readonly AddLibraryComponentTabService _addComponentTab;
        public ModuleVisualLibraryFactory(AddLibraryComponentTabService createComponentTab)
        {
            _addComponentTab = createComponentTab;
        }
        public void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type type)
        {
            foreach (ILibraryGroupDescriptor libDescriptor in documentContainer.GetLibraryGroupDescriptors())
            {
                string name = libDescriptor.Name;
                var libDoc = new NLibraryDocument();
                libDoc.Info.Title = name;
                // Every node removal from the library document is cancelled, so masters can't be
                // deleted from the tab.
                libDoc.EventSinkService.NodeRemoving += args => args.Cancel = true;
                foreach (NMaster master in libDescriptor.GetChildren().Select(item => new NMaster()
                {
                    IconImage = new Bitmap(item.IconImage),
                    ThumbnailImage = new Bitmap(item.ThumbnailImage),
                    Name = item.LibraryELementTitle,
                    Prompt = item.LibraryElementDescription,
                    Tag = item.Prototype
                }))
                {
                    libDoc.AddChild(master);
                }
                _addComponentTab.AddTabFromDocument(libDoc, name, libDescriptor.Image, libDescriptor.SmallImage);
            }
        }
    }
}
