using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.DeviceContainersVer2
{
    public sealed class LogicDescriptionParser
    {
        public IEnumerable<DescriptionItem> Parse(string content)
        {
            return ParseValue(content).Select(CreateDescriptionItem);
        }

        private static IEnumerable<GroupCollection> ParseValue(string content)
        {
            // Tag name stops at the first "]" and never crosses a line or bracket, and \k<tag> requires the closing
            // tag to repeat it exactly; the lazy body stops at the first matching closing tag.
            var mathes = Regex.Matches(content, @"\[(?<tag>[^\[\]\r\n]+)\](.*?)\[[/]\k<tag>\]", RegexOptions.Compiled | RegexOptions.Singleline).Cast<Match>();
            return mathes.Select(item => item.Groups);
        }

        private static string GetTagValue(string text)
        {
            // Collapses each run of CRLFs plus following whitespace into one newline, so
            // "a\r\n\r\n   b" becomes "a" newline "b".
            return Regex.Replace(text, @"(\r\n)+[\s]*", Environment.NewLine);
        }

        private static DescriptionItem CreateDescriptionItem(GroupCollection groups)
        {
            var value = GetTagValue(groups[1].Value);
            var children = ParseValue(value).ToList();

            if (children.Count <= 0) return new DescriptionItem(groups["tag"].Value, value);

            // Removes each child's whole tagged section from the parent text, leaving only its own
            // text.
            value = children.Aggregate(value, (current, group) => current.Replace(group[0].Value, String.Empty));
            // Normalizes again because removal leaves adjacent line breaks.
            var resValue = GetTagValue(value);

            var item = new DescriptionItem(groups["tag"].Value, resValue);
            item.Children.AddRange(children.Select(CreateDescriptionItem));
            return item;
        }
    }
}
