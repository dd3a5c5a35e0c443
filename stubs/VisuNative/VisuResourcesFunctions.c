/* Stand-in for the device maker's absent VisuResourcesFunctions DLL: writes into each image's header
   (bytes 8-11 of its attribute: header word, pixel byte count, pointer) the device address of its
   pixels, that is the file's address plus their offset in the file. Images are the objects of the
   root's first child (the image collection). Returns 0, or 1 when an image header does not match. */
#include "VisuTree.h"

intptr_t UpdateVisuResourcesPointers(uint8_t *data, uint32_t fileAddress)
{
    if (visu_read(data + 5, 2) == 0)
        return 0;
    uint8_t *collection = (uint8_t *)visu_first_child(data);
    uint8_t *image = (uint8_t *)visu_first_child(collection);
    for (uint32_t i = visu_read(collection + 5, 2); i > 0; i--)
    {
        uint8_t *attribute = image + 7;
        for (uint32_t a = visu_read(image + 3, 2); a > 0; a--)
        {
            uint32_t length = visu_read(attribute + 2, 4);
            uint8_t *value = attribute + 6;
            if (length < 12 || visu_read(value + 4, 4) != length - 12)
                return 1;
            uint32_t pointer = fileAddress + (uint32_t)(value + 12 - data);
            for (int b = 0; b < 4; b++)
                value[8 + b] = (uint8_t)(pointer >> (8 * b));
            attribute = value + length;
        }
        image += visu_object_size(image);
    }
    return 0;
}
