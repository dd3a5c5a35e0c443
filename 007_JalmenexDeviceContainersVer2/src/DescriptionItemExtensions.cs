/*
 * Reads and edits a container description held as a tree of DescriptionItem sections, whose own
 * text is a list of NAME = VALUE lines. GetAllPropertyValues is the one parser of those lines: the
 * property getters, the descriptor comparison and the linker readers all build on it, while
 * SetPropertyValue rewrites an item's Value in place. Operations over the whole tree first flatten
 * it with GetItemWithChildren and then filter by tag with GetNodes. Descriptors from different
 * trees or catalogs are matched by the id that DescriptionNodeValue.GetParamId reads from them.
 * LINKS lines are split into plain links and modifier links by ModifierPattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Properties;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Операции над разделами описания: выборка, свойства <c>ИМЯ = ЗНАЧЕНИЕ</c>, связи линкера,
    /// значения дескрипторов.
    /// </summary>
    public static class DescriptionItemExtensions
    {
        /// <summary>
        /// Источник связи, задающий значение атрибута дескриптора: <c>M0x06(5) = BUS:3</c>.
        /// </summary>
        private static readonly Regex ModifierPattern = new Regex(@"^(?<name>M0x[0-9A-Fa-f]+)\((?<value>.*)\)$", RegexOptions.Compiled);

        /// <summary>
        /// Tags match ordinal and case-sensitive, and only the given sequence is searched, not its
        /// descendants; callers that need the whole tree flatten it first.
        /// </summary>
        public static IEnumerable<DescriptionItem> GetNodes(this IEnumerable<DescriptionItem> items, string tag)
        {
            return items.Where(item => string.Equals(item.Tag, tag, StringComparison.Ordinal));
        }

        /// <summary>
        /// Each item followed by all of its descendants, depth first.
        /// </summary>
        public static IEnumerable<DescriptionItem> GetItemWithChildren(this IEnumerable<DescriptionItem> items)
        {
            // Recursive and lazy: A with child B, which has child C, yields A, B, C.
            return items.SelectMany(item => Enumerable.Repeat(item, 1).Concat(item.Children.GetItemWithChildren()));
        }

        /// <summary>
        /// Nodes whose VALUE names a parameter; catalogs store NULL there.
        /// </summary>
        public static IEnumerable<DescriptionItem> WhereNodeContainsValue(this IEnumerable<DescriptionItem> items)
        {
            return items.Where(item =>
            {
                // GetPropertyValue throws if VALUE appears twice in a node, so a malformed node
                // stops the enumeration rather than being filtered out.
                var value = item.GetPropertyValue(ContainerTags.VALUE);
                return value != null && !string.Equals(value, "NULL", StringComparison.OrdinalIgnoreCase);
            });
        }

        public static IEnumerable<(string Name, string Value)> GetAllPropertyValues(this DescriptionItem item)
        {
            foreach (var line in DescriptionParser.GetLines(item.Value))
            {
                // The split is at the first '=', so "A = B=C" gives ("A", "B=C").
                var separator = line.IndexOf('=');
                // A line with no '=' or one starting with '=' is not a property and is skipped;
                // duplicate names are all yielded, in line order.
                if (separator > 0)
                {
                    yield return (line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim());
                }
            }
        }

        /// <summary>
        /// Names compare ignoring case (M0x0D and M0x0d are one property); null when absent.
        /// </summary>
        public static string GetPropertyValue(this DescriptionItem item, string propertyName)
        {
            // Take(2) stops reading as soon as a duplicate is found, which is all the check below
            // needs.
            var values = item.GetAllPropertyValues()
                .Where(property => string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                .Select(property => property.Value)
                .Take(2)
                .ToList();
            if (values.Count > 1)
            {
                throw new InvalidOperationException($"{item}: {Resources.NodeHasFewTheSameProperties}");
            }

            return values.FirstOrDefault();
        }

        public static DescriptionItem SetPropertyValue(this DescriptionItem item, string propertyName, string value)
        {
            var lines = DescriptionParser.GetLines(item.Value).ToList();
            // The rewritten line is normalized to "NAME = VALUE", so "x=1" set to 2 becomes "x =
            // 2".
            var property = $"{propertyName} = {value}";
            // The name compares ignoring case, and only the first matching line is replaced; any
            // later duplicates stay as they were.
            var index = lines.FindIndex(line =>
            {
                var separator = line.IndexOf('=');
                return separator > 0 && string.Equals(line.Substring(0, separator).Trim(), propertyName, StringComparison.OrdinalIgnoreCase);
            });
            if (index < 0)
            {
                lines.Add(property);
            }
            else
            {
                lines[index] = property;
            }

            // Lines are rejoined with Environment.NewLine, and the same item is returned so calls
            // can be chained.
            item.Value = string.Join(Environment.NewLine, lines);
            return item;
        }

        public static IEnumerable<string> GetPropertyNamesByValue(this DescriptionItem item, string value)
        {
            // Values compare ignoring case; names come back in line order, duplicates included.
            return item.GetAllPropertyValues()
                .Where(property => string.Equals(property.Value, value, StringComparison.OrdinalIgnoreCase))
                .Select(property => property.Name);
        }

        /// <summary>
        /// The NAME of the GENERAL section.
        /// </summary>
        public static string GetContainerName(this IEnumerable<DescriptionItem> items)
        {
            // Only the top level is searched, not nested sections; a missing GENERAL throws, while
            // a missing NAME gives null.
            var general = items.GetNodes("GENERAL").FirstOrDefault()
                          ?? throw new InvalidOperationException(Resources.GeneralSectionNotFound);
            return general.GetPropertyValue("NAME");
        }

        /// <summary>
        /// Lines of the STRINGS sections in file order; the descriptors' M0x0A counts in them.
        /// </summary>
        public static IEnumerable<string> GetStrings(this IEnumerable<DescriptionItem> items)
        {
            // Unlike GetContainerName, this looks at every depth, so STRINGS sections nested in
            // other sections count too.
            return items.GetItemWithChildren().GetNodes("STRINGS").SelectMany(item => DescriptionParser.GetLines(item.Value));
        }

        /// <summary>
        /// First PROPERTY with these flags, type and size, or null.
        /// </summary>
        public static DescriptionItem FindPropertyNode(this IEnumerable<DescriptionItem> items, bool read, bool write, bool operative, bool komplexTypes, string type, int size)
        {
            // A flag matches only if the property reads YES or NO, ignoring case, as the flag
            // requires; an absent property never matches.
            bool Is(DescriptionItem item, string name, bool flag) =>
                string.Equals(item.GetPropertyValue(name), flag ? "YES" : "NO", StringComparison.OrdinalIgnoreCase);

            // Only top-level PROPERTY nodes are searched. A missing SIZE makes the comparison
            // null, which never equals size.
            return items.GetNodes("PROPERTY").FirstOrDefault(item =>
                Is(item, "READ", read) && Is(item, "WRITE", write) && Is(item, "OPERATIVE", operative) && Is(item, "KOMPLEX_TYPES", komplexTypes)
                && string.Equals(item.GetPropertyValue("TYPE"), type, StringComparison.OrdinalIgnoreCase)
                && item.GetPropertyValue("SIZE")?.ParseWithHexRecognitionAsInt() == size);
        }

        /// <summary>
        /// A deep copy made by writing the items and reading them back.
        /// </summary>
        public static IEnumerable<DescriptionItem> Clone(this IEnumerable<DescriptionItem> items, IDescriptionItemSerializer serializer)
        {
            // The serialized bytes are copied into an array so the stream can be read from the
            // start.
            using (var stream = new MemoryStream(serializer.Serialize(items).ToArray()))
            {
                // ToList reads everything before the using block disposes the stream; a lazy
                // sequence returned here would read a closed stream.
                return serializer.Deserialize(stream).ToList();
            }
        }

        /// <summary>
        /// Writes stored values into the descriptors they name; values whose descriptor is gone are
        /// skipped.
        /// </summary>
        public static void UpdateDescriptorNodeValues(this IEnumerable<DescriptionItem> items, IEnumerable<DescriptionNodeValue> values)
        {
            // The tree is walked once and kept in a list, so each value searches the same snapshot
            // instead of walking again.
            var descriptorNodes = items.GetItemWithChildren().GetNodes(ContainerTags.DESCRIPTOR).ToList();
            foreach (var value in values)
            {
                value.UpdateDescriptorNode(descriptorNodes);
            }
        }

        /// <summary>
        /// Copies the descriptor of each parameter in the catalogs, nested ones too, onto the
        /// descriptor with the same unique id.
        /// </summary>
        public static void UpdateFromParameterCatalogs(this IEnumerable<DescriptionItem> items, IEnumerable<ParametersCatalog> catalogs)
        {
            // The lookup gives an empty group for an id with no descriptor, so FirstOrDefault
            // below yields null instead of throwing; if ids repeat, only the first descriptor is
            // updated.
            var descriptorNodes = items.GetItemWithChildren().GetNodes(ContainerTags.DESCRIPTOR)
                .ToLookup(DescriptionNodeValue.GetParamId);
            // Each catalog is taken together with all its nested catalogs before their parameters
            // are listed.
            foreach (var parameter in catalogs.SelectMany(catalog => Enumerable.Repeat(catalog, 1).Concat(catalog.GetAllNestedCatalogs()))
                         .SelectMany(catalog => catalog.GetParameters()))
            {
                var descriptorNode = descriptorNodes[parameter.UniqueId].FirstOrDefault();
                if (descriptorNode != null)
                {
                    parameter.CopyAttributesTo(descriptorNode);
                }
            }
        }

        /// <summary>
        /// Properties of the modified descriptors that are new or differ from the descriptor with the
        /// same unique id in the origin.
        /// </summary>
        public static IEnumerable<DescriptionNodeValue> GetDescriptorNodeDifferences(this IEnumerable<DescriptionItem> originItems, IEnumerable<DescriptionItem> modifiedItems)
        {
            var originNodes = originItems.GetItemWithChildren().GetNodes(ContainerTags.DESCRIPTOR)
                .ToLookup(DescriptionNodeValue.GetParamId);
            foreach (var modified in modifiedItems.GetItemWithChildren().GetNodes(ContainerTags.DESCRIPTOR))
            {
                var parameterId = DescriptionNodeValue.GetParamId(modified);
                // A descriptor whose id comes back negative has nothing to match against and is
                // skipped.
                if (parameterId < 0)
                {
                    continue;
                }

                // When no origin descriptor has this id, every property of the modified one is
                // reported as new.
                var origin = originNodes[parameterId].FirstOrDefault();
                foreach (var (name, value) in modified.GetAllPropertyValues())
                {
                    // The comparison is ordinal, so "yes" against "YES" counts as a change; a
                    // property missing in the origin gives null and is reported. A property
                    // removed in the modified tree is not reported.
                    if (origin == null || !string.Equals(origin.GetPropertyValue(name), value, StringComparison.Ordinal))
                    {
                        yield return new DescriptionNodeValue(parameterId, name, value);
                    }
                }
            }
        }

        /// <summary>
        /// Links of the LINKS section, one a line: <c>SOURCE = DESTINATION</c>, each side PARAM,
        /// CONTAINER:INDEX or CONTAINER:VALUE; a source M0xNN(VALUE) sets that attribute.
        /// Gives (source container, destination index or value) for links into the container.
        /// </summary>
        public static IEnumerable<(string, string)> GetContainerLinksAsDestination(this DescriptionItem links, string containerName)
        {
            // With "A:3 = B:5" and containerName "b", the container compares ignoring case and
            // ("A", "5") is returned; a destination without ':' has a null Node and is dropped.
            return GetContainerLinks(links)
                .Where(link => string.Equals(link.Destination.Container, containerName, StringComparison.OrdinalIgnoreCase) && link.Destination.Node != null)
                .Select(link => (link.Source.Container, link.Destination.Node));
        }

        /// <summary>
        /// Gives (destination container, source index or value) for links out of the container.
        /// </summary>
        public static IEnumerable<(string, string)> GetContainerLinksAsSource(this DescriptionItem links, string containerName)
        {
            // Mirrors the destination case: with "A:3 = B:5" and containerName "A", ("B", "3") is
            // returned.
            return GetContainerLinks(links)
                .Where(link => string.Equals(link.Source.Container, containerName, StringComparison.OrdinalIgnoreCase) && link.Source.Node != null)
                .Select(link => (link.Destination.Container, link.Source.Node));
        }

        public static IEnumerable<(Modifier, LinkPoint)> GetAllLinksWithModifiers(this DescriptionItem links)
        {
            foreach (var (source, destination) in links.GetAllPropertyValues())
            {
                // Only lines whose name is a modifier are used here; the plain links are read by
                // GetContainerLinks.
                var modifier = ModifierPattern.Match(source);
                if (!modifier.Success)
                {
                    continue;
                }

                var point = SplitLinkPoint(destination);
                // "PARAM" matches case-sensitively. Otherwise a node that parses as an int is an
                // index, so "M0x06(5) = BUS:3" gives Modifier("M0x06", "5") with BUS index 3; a
                // node that does not parse, or is null, is passed as a value.
                var linkPoint = string.Equals(point.Container, "PARAM", StringComparison.Ordinal)
                    ? LinkPoint.AsStorageParameter()
                    : int.TryParse(point.Node, out var index)
                        ? LinkPoint.AsContainerNodeWithIndex(point.Container, index)
                        : LinkPoint.AsContainerNodeWithValue(point.Container, point.Node);
                yield return (new Modifier(modifier.Groups["name"].Value, modifier.Groups["value"].Value), linkPoint);
            }
        }

        public static IEnumerable<string> GetAllModifiersFromLinker(this DescriptionItem links)
        {
            // Only modifier names are returned, one for each line, so repeats stay.
            return links.GetAllPropertyValues()
                .Select(link => ModifierPattern.Match(link.Name))
                .Where(match => match.Success)
                .Select(match => match.Groups["name"].Value);
        }

        private static IEnumerable<((string Container, string Node) Source, (string Container, string Node) Destination)> GetContainerLinks(DescriptionItem links)
        {
            // Modifier lines are excluded, so only plain container-to-container links remain.
            return links.GetAllPropertyValues()
                .Where(link => !ModifierPattern.IsMatch(link.Name))
                .Select(link => (SplitLinkPoint(link.Name), SplitLinkPoint(link.Value)));
        }

        private static (string Container, string Node) SplitLinkPoint(string point)
        {
            // The split is at the first ':'. Without one, the whole text is the container and Node
            // is null; it is not trimmed here, but values from GetAllPropertyValues already are.
            var separator = point.IndexOf(':');
            return separator < 0 ? (point, null) : (point.Substring(0, separator).Trim(), point.Substring(separator + 1).Trim());
        }
    }
}
