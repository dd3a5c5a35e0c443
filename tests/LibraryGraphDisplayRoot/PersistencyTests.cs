using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.Persistency;

namespace Jalmenex.Tests.LibraryGraphDisplayRoot
{
    public class PersistencyTests
    {
        [Fact]
        public void LegacyProjectImageMovesToTheRepositoryAndItsControlRefersToItByHash()
        {
            // A real PNG lets the migration read the image size: this 4 by 2 bitmap should come
            // back as width 4 and height 2.
            byte[] png;
            using (var bitmap = new Bitmap(4, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }

            // An older project: the image lists the controls that show it; the control's image value has no hash.
            var controlId = Guid.NewGuid();
            var imageValue = new PersistanceProperty { Name = "Image", Value = new ImageData { ImagePath = "logo.png" } };
            // The project-level image list is marked obsolete (CS0612) and is the older layout
            // being migrated here. Its Ids name the controls that show the image.
            var model = new PersistenceModel
            {
                Controls = new[] { new PersistenceControl { Properties = new[] { new PersistanceProperty { Name = "ImageControlData", Value = new ImageControlData { ControlId = controlId } }, imageValue } } },
#pragma warning disable CS0612
                Images = new[] { new PersistenceImage { Ids = { controlId }, Image = png } }
#pragma warning restore CS0612
            };
            var repository = new ImageRepository();

            new ImageRepositorySerializer(repository).Deserialize(model);

            // After deserialization the property holds ImageData with a hash that the repository
            // now contains. The path is kept and the size is read from the PNG bytes.
            var migrated = Assert.IsType<ImageData>(imageValue.Value);
            Assert.True(repository.ContainsImageByHash(migrated.ImageHash));
            Assert.Equal(("logo.png", 4, 2), (migrated.ImagePath, migrated.ImageWidth, migrated.ImageHeight));
        }
    }
}
