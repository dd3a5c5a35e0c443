using System;
using System.Collections.Generic;

namespace JalmenexFormatTreePacker
{
    /// <summary>
    /// Packs a tree of objects into bytes, depth first, every number little-endian:
    /// object = TypeId (1), InstanceId (2), attribute count (2), child count (2), the attributes,
    /// then the child objects; attribute = Id (1), ValueType (1), value length (4), the value.
    /// The counts and lengths make the result readable back without any other information.
    /// </summary>
    public class FormatPacker
    {
        public byte[] PackObj(FormatObject formatObject)
        {
            var bytes = new List<byte>();
            Pack(formatObject, bytes);
            return bytes.ToArray();
        }

        private static void Pack(FormatObject formatObject, List<byte> bytes)
        {
            bytes.Add(formatObject.TypeId);
            bytes.AddRange(BitConverter.GetBytes(formatObject.InstanceId));
            bytes.AddRange(BitConverter.GetBytes(checked((ushort)formatObject.Attributes.Count)));
            bytes.AddRange(BitConverter.GetBytes(checked((ushort)formatObject.ChildFormatObjects.Count)));
            foreach (var attribute in formatObject.Attributes)
            {
                bytes.Add(attribute.Id);
                bytes.Add(attribute.ValueType);
                bytes.AddRange(BitConverter.GetBytes(attribute.Value.Length));
                bytes.AddRange(attribute.Value);
            }
            foreach (var child in formatObject.ChildFormatObjects)
            {
                Pack(child, bytes);
            }
        }
    }
}
