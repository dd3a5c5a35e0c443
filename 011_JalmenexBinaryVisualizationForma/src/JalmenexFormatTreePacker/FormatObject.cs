using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalmenexFormatTreePacker
{
    /// <summary>
    /// One object of the tree: a byte type id, a 16-bit instance id, its attributes and its child
    /// objects, in the order given. Null attributes are left out.
    /// </summary>
    public class FormatObject
    {
        public List<FormatObject> ChildFormatObjects { get; }
        public List<FormatAttribute> Attributes { get; }
        public byte TypeId { get; }
        public ushort InstanceId { get; }

        public FormatObject(List<FormatObject> childFormatObjects, List<FormatAttribute> attributes, byte typeId, ushort instanceId)
        {
            ChildFormatObjects = childFormatObjects ?? new List<FormatObject>();
            Attributes = (attributes ?? new List<FormatAttribute>()).Where(a => a != null).ToList();
            TypeId = typeId;
            InstanceId = instanceId;
        }

        /// <summary>
        /// The tree as indented text, one object or attribute a line.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            AppendTo(text, 0);
            return text.ToString();
        }

        private void AppendTo(StringBuilder text, int depth)
        {
            var indent = new string(' ', depth * 2);
            text.AppendLine($"{indent}Object TypeId={TypeId} InstanceId={InstanceId} Attributes={Attributes.Count} Children={ChildFormatObjects.Count}");
            foreach (var attribute in Attributes)
            {
                text.AppendLine($"{indent}  {attribute}");
            }
            foreach (var child in ChildFormatObjects)
            {
                child.AppendTo(text, depth + 1);
            }
        }
    }
}
