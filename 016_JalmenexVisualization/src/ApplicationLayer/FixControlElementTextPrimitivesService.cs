/*
 * Makes the text primitives of control elements agree with the first value of their string-list
 * property. FixTextPrimitives walks each screen shape on the loop's active layer and enters that
 * screen's own document. There it picks the control elements that have a PropertyListString. Their
 * primitives are rewritten only when the primitives' joined text differs from that value.
 */
using Nevron.Diagram;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jalmenex.Visualization.ApplicationLayer
{
    internal sealed class FixControlElementTextPrimitivesService
    {
        public void FixTextPrimitives(Loop loop)
        {
            var allControlElements = loop.Document.ActiveLayer.Nodes.OfType<ScreenBaseShape>()
                .SelectMany(shape => shape.ScreenProperty.Screen.ScreenDocument.ActiveLayer.Nodes.OfType<ControlElement>()
                    .Where(controlElement => controlElement.GetElementProperties().Any(property => property is PropertyListString)));

            foreach (var controlElement in allControlElements)
            {
                var textPrimitives = controlElement.Primitives.Nodes.OfType<NTextPrimitive>().ToList();
                // Only the first string-list property and its first item are used. An empty list
                // or a missing value is treated as an empty string.
                var valueFromProperty = controlElement.GetElementProperties().OfType<PropertyListString>().FirstOrDefault()?.StringList.Select(item => item.Value).FirstOrDefault() ?? string.Empty;
                if (!IsControlElementValid(textPrimitives, valueFromProperty))
                {
                    FixTextPrimitivesByValidString(textPrimitives, valueFromProperty);
                }
            }

            // Joins the text of all primitives in order and compares the result with the property
            // value under the current culture.
            bool IsControlElementValid(IEnumerable<NTextPrimitive> textPrimitives, string valueFromProperty)
            {
                var builder = new StringBuilder();
                foreach (var textPrimitive in textPrimitives)
                {
                    builder.Append(textPrimitive.Text);
                }

                return string.Equals(builder.ToString(), valueFromProperty, System.StringComparison.CurrentCulture);
            }
        }

        private static void FixTextPrimitivesByValidString(IReadOnlyList<NTextPrimitive> textPrimitives, string validString)
        {
            // Each primitive holds one character. With value "AB" and three primitives, the texts
            // become "A", "B" and empty. With "ABCD" and two primitives, they become "A" and "B",
            // and the rest of the value is dropped.
            var length = System.Math.Min(validString.Length, textPrimitives.Count);
            for (var i = 0; i < textPrimitives.Count; i++)
            {
                textPrimitives[i].Text = i < length ? validString[i].ToString(System.Globalization.CultureInfo.CurrentCulture) : string.Empty;
            }
        }
    }
}
