using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Разбирает текст описания на разделы <c>[TAG атрибуты]...[/TAG]</c> и записывает их обратно.
    /// </summary>
    public sealed class DescriptionParser
    {
        /// <summary>
        /// Открывающий тег: имя раздела и, через пробел, его атрибуты.
        /// </summary>
        private static readonly Regex OpeningTag = new Regex(@"\[(?<tag>[^\s\[\]/]+)(?<attributes>[^\[\]\r\n]*)\]", RegexOptions.Compiled);

        public IEnumerable<DescriptionItem> Parse(string content)
        {
            // Text outside every top-level section is dropped.
            return ParseItems(content, out _);
        }

        public string Format(IEnumerable<DescriptionItem> items)
        {
            var builder = new StringBuilder();
            foreach (var item in items)
            {
                Format(item, builder);
            }

            return builder.ToString();
        }

        private static void Format(DescriptionItem item, StringBuilder builder)
        {
            // The opening line is item.ToString(). Lines always end in "\r\n", and the value is
            // written before the children.
            builder.Append(item).Append("\r\n");
            foreach (var line in GetLines(item.Value))
            {
                builder.Append(line).Append("\r\n");
            }

            foreach (var child in item.Children)
            {
                Format(child, builder);
            }

            builder.Append("[/").Append(item.Tag).Append("]\r\n");
        }

        /// <summary>
        /// Text outside the sections becomes <paramref name="ownText"/>; a bracketed word without its
        /// closing tag is plain text.
        /// </summary>
        private static List<DescriptionItem> ParseItems(string text, out string ownText)
        {
            var items = new List<DescriptionItem>();
            var own = new StringBuilder();
            var position = 0;
            for (var opening = OpeningTag.Match(text, position); opening.Success; opening = OpeningTag.Match(text, position))
            {
                var bodyStart = opening.Index + opening.Length;
                var tag = opening.Groups["tag"].Value;
                var closing = FindClosingTag(text, tag, bodyStart);
                // Without a closing tag, the opening text stays as plain text. Scanning resumes
                // after it, so its would-be body is parsed at this level.
                if (closing == null)
                {
                    own.Append(text, position, bodyStart - position);
                    position = bodyStart;
                    continue;
                }

                own.Append(text, position, opening.Index - position);
                // The body is parsed recursively. Its text outside child sections becomes this
                // item's value.
                var children = ParseItems(text.Substring(bodyStart, closing.Index - bodyStart), out var value);
                var attributes = opening.Groups["attributes"].Value.Trim();
                // Empty attributes are stored as null, not as an empty string.
                items.Add(new DescriptionItem(tag, value, children) { OpeningAttributes = attributes.Length > 0 ? attributes : null });
                position = closing.Index + closing.Length;
            }

            own.Append(text, position, text.Length - position);
            // Own text is trimmed line by line with blank lines dropped, then joined by
            // Environment.NewLine. "a\r\n\r\n  b" becomes "a", newline, "b".
            ownText = string.Join(Environment.NewLine, GetLines(own.ToString()));
            return items;
        }

        /// <summary>
        /// Sections of the same name may nest, so the closing tag is the one that balances the opening.
        /// </summary>
        private static Match FindClosingTag(string text, string tag, int start)
        {
            var depth = 0;
            // The tag is escaped, so a name containing regex characters matches literally.
            // "[tag]", "[tag x]" and "[/tag]" all match.
            var tags = new Regex(@"\[(?<closing>/)?" + Regex.Escape(tag) + @"(\s[^\[\]\r\n]*)?\]");
            for (var match = tags.Match(text, start); match.Success; match = match.NextMatch())
            {
                if (!match.Groups["closing"].Success)
                {
                    depth++;
                }
                else if (depth-- == 0)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Trimmed, non-empty lines of a section's own text.
        /// </summary>
        internal static IEnumerable<string> GetLines(string text)
        {
            // Splitting on '\n' and trimming removes '\r' too, so CRLF and LF text give the same
            // lines. Null yields none.
            return (text ?? string.Empty).Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0);
        }
    }
}
