/* Stand-in for the device maker's absent visualization DLLs (VisuMemoryEstimate, VisuResourcesFunctions):
   reads the tree that JalmenexFormatTreePacker.FormatPacker writes, little-endian:
   object = TypeId (1), InstanceId (2), attribute count (2), child count (2), attributes, child objects;
   attribute = Id (1), ValueType (1), value length (4), value. */
#include <stdint.h>
#include <stddef.h>

static uint32_t visu_read(const uint8_t *p, int bytes)
{
    uint32_t value = 0;
    for (int i = bytes - 1; i >= 0; i--)
        value = (value << 8) | p[i];
    return value;
}

/* Size in bytes of the object that starts at p, children included. */
static size_t visu_object_size(const uint8_t *p)
{
    size_t size = 7;
    uint32_t attributes = visu_read(p + 3, 2), children = visu_read(p + 5, 2);
    for (uint32_t i = 0; i < attributes; i++)
        size += 6 + visu_read(p + size + 2, 4);
    for (uint32_t i = 0; i < children; i++)
        size += visu_object_size(p + size);
    return size;
}

/* Start of the first child object of the object at p. */
static const uint8_t *visu_first_child(const uint8_t *p)
{
    size_t offset = 7;
    uint32_t attributes = visu_read(p + 3, 2);
    for (uint32_t i = 0; i < attributes; i++)
        offset += 6 + visu_read(p + offset + 2, 4);
    return p + offset;
}
