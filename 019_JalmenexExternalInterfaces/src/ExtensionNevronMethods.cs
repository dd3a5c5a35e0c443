/*
 * Extension and helper methods for Nevron diagram documents, views and UI controls, plus two HTML
 * string helpers. No method keeps state. The only calls between them are FillComboBox using
 * AddRange, and the tree walkers using GetAllTreeNodes to recurse. The port checks test for
 * attached plugs. The style sheet and tool helpers replace an entry by name. The tree helpers list
 * nodes depth first. The HTML helpers escape plain text or strip tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces
{
    public static class ExtensionNevronMethods
    {
        /// <summary>
        /// A port counts as free when it has no plug list or an empty one.
        /// </summary>
        public static bool IsAvailable(this NPort port)
        {
            return port.Plugs == null || port.Plugs.Count == 0;
        }

        /// <summary>
        /// True only when no port in the sequence has a plug; an empty sequence gives true.
        /// </summary>
        public static bool IsAvailable(this IEnumerable<NPort> ports)
        {
            return !ports.Any(port => port.Plugs != null && port.Plugs.Count > 0);
        }

        public static void AddRange(this NListBoxItemCollection collection, IEnumerable items)
        {
            foreach (var item in items)
                collection.Add(item);
        }

        /// <summary>
        /// Inserting at the index the old tool held keeps the new tool in the same place in the
        /// controller's tool list.
        /// </summary>
        public static void ReplaceTool(NView view, string nameTool, NTool newTool, bool enabled)
        {
            var findTool = view.Controller.Tools.GetToolByName(nameTool);
            int index = view.Controller.Tools.IndexOf(findTool);
            view.Controller.Tools.Remove(findTool);
            newTool.Enabled = enabled;
            view.Controller.Tools.Insert(index, newTool);
        }

        /// <summary>
        /// Any sheet with the same name is removed first, so the document ends up with one sheet by
        /// that name rather than two.
        /// </summary>
        public static void AddStyleSheet(NDrawingDocument document, string nameStyle, NFillStyle fillStyle, NStrokeStyle strokeStyle)
        {
            var nStyle = new NStyleSheet(nameStyle) { Style = { FillStyle = fillStyle, StrokeStyle = strokeStyle } };
            var findstyle = document.StyleSheets.GetChildByName(nameStyle);
            if (findstyle != null)
                document.StyleSheets.RemoveChild(findstyle);
            document.StyleSheets.AddChild(nStyle);
        }

        /// <summary>
        /// Same replace-by-name rule as the overload above, for a sheet built by the caller.
        /// </summary>
        public static void AddStyleSheet(NDrawingDocument document, NStyleSheet styleSheet)
        {
            var findstyle = document.StyleSheets.GetChildByName(styleSheet.Name);
            if (findstyle != null) document.StyleSheets.RemoveChild(findstyle);
            document.StyleSheets.AddChild(styleSheet);
        }

        /// <summary>
        /// With no predicate, every node of type Tin is returned; the result is lazy and reads the
        /// list only when enumerated.
        /// </summary>
        public static IEnumerable<Tin> Filter<Tin>(NNodeList nodes, Func<Tin, bool> predicate = null) where Tin : class
        {
            return nodes.OfType<Tin>().Where(tin => predicate == null || predicate(tin));
        }

        public static bool Exist<TIn>(this NNodeList nodes, Func<TIn, bool> predicate) where TIn : class
        {
            return nodes.OfType<TIn>().Any(predicate);
        }

        /// <summary>
        /// Each enum entry becomes one list item, with Item1 as its display text and Item2 as its
        /// tag.
        /// </summary>
        public static void FillComboBox<TEnum>(this NComboBox combo)
        {
            AddRange(combo.Items, ExtensionMethods.GetValuesFromEnum<TEnum>().Select(item => new NListBoxItem {Text = item.Item1, Tag = item.Item2}));
        }

        /// <summary>
        /// Measures each string at 48 pt and scales by the tighter of the width and height ratios.
        /// For example, an area of 200x40 px and text measuring 400x60 px give ratios of 0.5 and
        /// 0.67, so the result is 24. The smallest result over all strings wins; an empty string,
        /// which measures 0x0, is skipped, and an empty collection returns 48.
        /// </summary>
        public static int CalculateCommonFontSize(IEnumerable<string> stringCollection, Font fontPrototype, SizeF areaSizeMm)
        {
            var resSize = 48;
            using (var font = new Font(fontPrototype.Name, 48))
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // The screen's DPI, from the desktop graphics context, converts the area from
                // millimetres to pixels.
                var converter = new NMeasurementUnitConverter(g.DpiX, g.DpiY);
                var areaSize = converter.ConvertSize(NMetricUnit.Millimeter, NGraphicsUnit.Pixel, areaSizeMm);
                var areaSizeProportion = areaSize.ToSize();
                var areaWidth = areaSize.Width;
                var areaHeight = areaSize.Height;

                foreach (var text in stringCollection)
                {
                    // With single-line and no-padding flags, the measured box is just the text
                    // extent at 48 pt.
                    var size = TextRenderer.MeasureText(text, font, areaSizeProportion, TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
                    int width = size.Width;
                    int height = size.Height;
                    if (width == 0 || height == 0) continue;
                    // areaHeight and areaWidth are floats, so these ratios keep their fractions
                    // before the smaller one is taken.
                    var proportionHeight = areaHeight / height;
                    var proportionWidth = areaWidth / width;
                    float proportion = (proportionHeight < proportionWidth) ? proportionHeight : proportionWidth;
                    // The cast truncates, so a product of 23.9 gives 23.
                    var res = (int)(48 * proportion);
                    if (res < resSize) resSize = res;
                }
            }
            return resSize;
        }

        public static void DisposeTreeNodes(this IEnumerable<NTreeNode> nodes)
        {
            foreach (var parent in nodes)
                parent.Dispose();
        }

        /// <summary>
        /// Primitives without a style or text style are skipped; each remaining font style gets the
        /// new em size set on it in place.
        /// </summary>
        public static void ChangeFontSize(this IEnumerable<NTextPrimitive> textPrimitives, int newFontSize)
        {
            var fonts = textPrimitives
                .Select(item => new {textPrimive = item, style = item.Style})
                .Where(a => null != a.style && null != a.style.TextStyle)
                .Select(a => a.style.TextStyle.FontStyle);
            foreach (var font in fonts)
                font.EmSize = new NLength(newFontSize);
        }

        /// <summary>
        /// Null or empty input returns null, not an empty string.
        /// </summary>
        public static string GetHtmlString(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            // "a<b\r\nc" becomes "a&lt;b<br/>c", because the carriage return is dropped and the
            // line feed becomes a break tag.
            return Regex.Replace(text, "[<>&\r\n]", match =>
            {
                switch (match.Value)
                {
                    case ("<"):
                        return "&lt;";
                    case ">":
                        return "&gt;";
                    case "&":
                        return "&amp;";
                    case "\r":
                        return string.Empty;
                    case "\n":
                        return "<br/>";
                    default:
                        return match.Value;
                }
            }, RegexOptions.Compiled);
        }

        /// <summary>
        /// Tags are stripped first, and then each Resources.NewLine occurrence becomes the platform
        /// newline; null or empty input returns an empty string.
        /// </summary>
        public static string FromHtml(string html)
        {
            return (string.IsNullOrEmpty(html) ? string.Empty : Regex.Replace(html, "<[^>]*>", string.Empty, RegexOptions.Compiled)).Replace(Resources.NewLine, Environment.NewLine);
        }

        /// <summary>
        /// Yields nodes lazily in pre-order, with each parent before all of its descendants,
        /// recursing once per tree level.
        /// </summary>
        public static IEnumerable<NTreeNode> GetAllTreeNodes(this NTreeNodeCollection treeNodes)
        {
            foreach (var parent in treeNodes.Cast<NTreeNode>())
            {
                yield return parent;
                foreach (var child in parent.Nodes.GetAllTreeNodes())
                    yield return child;
            }
        }

        public static IEnumerable<NTreeNode> GetAllTreeNodes(this IEnumerable<NTreeNode> treeNodes)
        {
            foreach (var parent in treeNodes)
            {
                yield return parent;
                foreach (var child in parent.Nodes.GetAllTreeNodes())
                    yield return child;
            }
        }

        /// <summary>
        /// With includeRoot, the root comes first and is followed by the same pre-order listing of
        /// its descendants.
        /// </summary>
        public static IEnumerable<NTreeNode> GetAllChildTreeNodes(this NTreeNode root, bool includeRoot = false)
        {
            return includeRoot ? new[] { root }.Concat(root.Nodes.GetAllTreeNodes()) : root.Nodes.GetAllTreeNodes();
        }

        /// <summary>
        /// DoubleBuffered is not public on Control, so reflection with NonPublic and Instance flags
        /// is used to reach it; if no such property is found, nothing is set.
        /// </summary>
        public static void SetDoubleBuffered(Control control, bool value)
        {
            var prop = control.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (prop != null) prop.SetValue(control, value, null);
        }

        public static NNodeList ToNNodeList(this IEnumerable<INNode> collection)
        {
            return new NNodeList(collection.ToArray());
        }

        /// <summary>
        /// Services are paused in sequence order; ResumeServices is the matching call.
        /// </summary>
        public static void PauseServices(this IEnumerable<INService> services)
        {
            foreach (var service in services)
                service.Pause();
        }

        public static void ResumeServices(this IEnumerable<INService> services)
        {
            foreach (var service in services)
                service.Resume();
        }

        /// <summary>
        /// Each of the eight directions maps to its opposite; any other value throws.
        /// </summary>
        public static CompassDirection ReverseDirection(this CompassDirection direction)
        {
            switch (direction)
            {
                case CompassDirection.Right:
                    return CompassDirection.Left;
                case CompassDirection.RightTop:
                    return CompassDirection.LeftBottom;
                case CompassDirection.Top:
                    return CompassDirection.Bottom;
                case CompassDirection.LeftTop:
                    return CompassDirection.RightBottom;
                case CompassDirection.Left:
                    return CompassDirection.Right;
                case CompassDirection.LeftBottom:
                    return CompassDirection.RightTop;
                case CompassDirection.Bottom:
                    return CompassDirection.Top;
                case CompassDirection.RightBottom:
                    return CompassDirection.LeftTop;
                default:
                    throw new ArgumentOutOfRangeException("direction", direction, null);
            }
        }

        /// <summary>
        /// Shapes without a parent, or ones that cannot move forward, are left where they are.
        /// </summary>
        public static void BringToFront(this IEnumerable<NShape> elements)
        {
            foreach (var orderable in elements.Where(orderable => orderable.ParentNode != null && orderable.CanBringForward()))
                orderable.BringToFront();
        }
    }
}
