/* Stand-in for the device maker's absent VisuMemoryEstimate DLL: the RAM estimate is the size of the
   biggest screen, each screen being a child of the root's last child (the screens manager). */
#include "VisuTree.h"

size_t GetBiggestScreenSize(const uint8_t *data)
{
    uint32_t sections = visu_read(data + 5, 2);
    if (sections == 0)
        return 0;
    const uint8_t *section = visu_first_child(data);
    for (uint32_t i = 1; i < sections; i++)
        section += visu_object_size(section);
    size_t biggest = 0;
    const uint8_t *screen = visu_first_child(section);
    for (uint32_t i = visu_read(section + 5, 2); i > 0; i--)
    {
        size_t size = visu_object_size(screen);
        if (size > biggest)
            biggest = size;
        screen += size;
    }
    return biggest;
}
