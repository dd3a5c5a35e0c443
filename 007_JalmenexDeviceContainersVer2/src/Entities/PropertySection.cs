/*
 * Reads and writes a description node's access, type and size properties as string key/value
 * pairs, with flags stored as "YES" or "NO". Each setter writes to the wrapped node and returns
 * the same section, so calls can be chained. The read checks compare flags without regard to case.
 * All state lives in the node, so changes made here are seen by anything else holding it.
 */
using System;

namespace Jalmenex.DeviceContainersVer2.Entities
{
    public sealed class PropertySection
    {
        public PropertySection(DescriptionItem propertyNode)
        {
            // Rejecting null here lets every instance member use PropertyNode without further
            // checks.
            PropertyNode = propertyNode ?? throw new ArgumentNullException(nameof(propertyNode));
        }

        public DescriptionItem PropertyNode { get; }

        /// <summary>
        /// The name is not stored separately; it is read from the node's opening attributes on each
        /// access.
        /// </summary>
        public string Name => PropertyNode.OpeningAttributes;

        /// <summary>
        /// Writing both flags overwrites any earlier WRITE=YES, so CanWrite returns false
        /// afterwards.
        /// </summary>
        public PropertySection AsReadOnlyParameter()
        {
            PropertyNode.SetPropertyValue("READ", "YES");
            PropertyNode.SetPropertyValue("WRITE", "NO");
            return this;
        }

        public PropertySection AsReadAndWriteParameter()
        {
            PropertyNode.SetPropertyValue("READ", "YES");
            PropertyNode.SetPropertyValue("WRITE", "YES");
            return this;
        }

        public PropertySection AsOperative()
        {
            PropertyNode.SetPropertyValue("OPERATIVE", "YES");
            return this;
        }

        public PropertySection AsNonComplex()
        {
            PropertyNode.SetPropertyValue("KOMPLEX_TYPES", "NO");
            return this;
        }

        public PropertySection SetFullValue(string value)
        {
            PropertyNode.SetPropertyValue("FULL_VALUE", value);
            return this;
        }

        /// <summary>
        /// Write access and being an input parameter are the same test on the WRITE value.
        /// </summary>
        public bool CanWrite()
        {
            return IsInputParameter(PropertyNode);
        }

        public bool CanRead()
        {
            // Only "YES" in any case counts, so a missing value or "NO" gives false.
            return string.Equals(PropertyNode.GetPropertyValue("READ"), "YES",
                StringComparison.InvariantCultureIgnoreCase);
        }

        public string GetParameterType()
        {
            return PropertyNode.GetPropertyValue("TYPE");
        }

        public PropertySection SetParameterType(string type)
        {
            PropertyNode.SetPropertyValue("TYPE", type);
            return this;
        }

        public string GetParameterTypeSize()
        {
            return PropertyNode.GetPropertyValue("SIZE");
        }

        public PropertySection SetParameterTypeSize(string size)
        {
            PropertyNode.SetPropertyValue("SIZE", size);
            return this;
        }

        public bool IsTypeString()
        {
            // A type of "String" or "STRING" also matches, while a null type gives false.
            return string.Equals(GetParameterType(), "string", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Unlike the constructor, nothing here checks the node for null, so a null argument ends
        /// in a NullReferenceException.
        /// </summary>
        public static bool IsInputParameter(DescriptionItem propertyNode)
        {
            return string.Equals(propertyNode.GetPropertyValue("WRITE"), "YES",
                StringComparison.InvariantCultureIgnoreCase);
        }

        public static string GetParameterType(DescriptionItem propertyNode)
        {
            return propertyNode.GetPropertyValue("TYPE");
        }

        public static string GetParameterTypeSize(DescriptionItem propertyNode)
        {
            return propertyNode.GetPropertyValue("SIZE");
        }
    }
}
