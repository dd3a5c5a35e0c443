using System.Drawing;
using System.Text;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Strategies;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// The display an element is drawn for: it lays the element's text out on its character grid.
    /// </summary>
    [Serializable]
    public abstract class DisplayBaseRendering
    {
        public const float SymbolWidth = 40;
        public const float SymbolHeight = 60;

        protected DisplayBaseRendering(BaseDisplayDescriptor displayDescriptor)
        {
            DisplayDescriptor = displayDescriptor;
        }

        public BaseDisplayDescriptor DisplayDescriptor { get; }

        internal abstract void Draw(ElementRendering rendering);

        /// <summary>
        /// Whether the display can show every character of the text.
        /// </summary>
        public abstract bool CanDrawText(string text);
    }

    /// <summary>
    /// No display: resource texts are checked against none.
    /// </summary>
    [Serializable]
    public sealed class EmptyDisplayRendering : DisplayBaseRendering
    {
        public static EmptyDisplayRendering Instance { get; } = new();

        private EmptyDisplayRendering() : base(null)
        {
        }

        public override bool CanDrawText(string text) => true;

        internal override void Draw(ElementRendering rendering)
        {
        }
    }

    /// <summary>
    /// A character display: one text primitive a symbol, in a frame of the element's width.
    /// </summary>
    [Serializable]
    public sealed class TextDisplayRendering : DisplayBaseRendering
    {
        private readonly IDrawTextStrategy _drawTextStrategy;

        public TextDisplayRendering(BaseDisplayDescriptor displayDescriptor, IDrawTextStrategy drawTextStrategy) : base(displayDescriptor)
        {
            _drawTextStrategy = drawTextStrategy;
        }

        public override bool CanDrawText(string text) => _drawTextStrategy.CanDrawText(text, null);

        internal override void Draw(ElementRendering rendering)
        {
            var element = rendering.Element;
            var origin = element.Primitives.ChildrenCount > 0 ? element.Bounds.Location : new NPointF(0, 0);
            var text = rendering.GetText() ?? string.Empty;
            var count = Math.Max(1, element.CountSymbols);
            element.Primitives.RemoveAllChildren();
            element.Primitives.AddChild(new NRectanglePath(origin.X, origin.Y, count * SymbolWidth, SymbolHeight));
            for (var i = 0; i < count; i++)
                element.Primitives.AddChild(new NTextPrimitive(i < text.Length ? text[i].ToString() : string.Empty,
                    origin.X + i * SymbolWidth, origin.Y, SymbolWidth, SymbolHeight));
            element.UpdateModelBounds();
        }
    }

    /// <summary>
    /// What an element shows on the display, read from its properties.
    /// </summary>
    [Serializable]
    public abstract class ElementRendering
    {
        protected ElementRendering(ControlElement element)
        {
            Element = element;
        }

        public ControlElement Element { get; }

        internal abstract string GetText();

        protected string Text(string propertyName) => Convert.ToString(Element.GetProperty(propertyName).Value);

        /// <summary>
        /// A bound variable is shown by its name.
        /// </summary>
        protected string ValueText(string propertyName) => Element.GetProperty(propertyName).Value switch
        {
            IVariableDescriptor descriptor => descriptor.ToString(),
            var value => Convert.ToString(value)
        };
    }

    [Serializable]
    public sealed class LabelRendering : ElementRendering
    {
        public LabelRendering(ControlElement element) : base(element) { }

        internal override string GetText() => Text("Text");
    }

    [Serializable]
    public sealed class DynamicTextRendering : ElementRendering
    {
        public DynamicTextRendering(ControlElement element) : base(element) { }

        internal override string GetText()
            => Element.GetProperty("Variable") is PropertyListString list && list.StringList.Count > 0
                ? list.StringList.First().Value
                : ValueText("Variable");
    }

    [Serializable]
    public sealed class IntFloatInputRendering : ElementRendering
    {
        public IntFloatInputRendering(ControlElement element) : base(element) { }

        internal override string GetText()
            => Text("TextBefore") + new string('#', Convert.ToInt32(Element.GetProperty("SignsCount").Value)) + Text("TextAfter");
    }

    [Serializable]
    public sealed class BooleanInputRendering : ElementRendering
    {
        public BooleanInputRendering(ControlElement element) : base(element) { }

        internal override string GetText() => Text("TextBefore") + Text("TextTrue") + Text("TextAfter");
    }
}

namespace View200
{
    using Jalmenex.Visualization;
    using Jalmenex.Visualization.Elements.ElementProperties;

    [Serializable]
    public sealed class ButtonRendering : ElementRendering
    {
        public ButtonRendering(ControlElement element) : base(element) { }

        internal override string GetText() => Text("TextTrue");
    }

    [Serializable]
    public sealed class ClockRendering : ElementRendering
    {
        public ClockRendering(ControlElement element) : base(element) { }

        internal override string GetText()
        {
            var dateTime = (PropertyDateTime)Element.GetProperty("Variable");
            return dateTime.DateTime.ToString(dateTime.DisplayFormat);
        }
    }
}

namespace Jalmenex.Visualization.Strategies
{
    /// <summary>
    /// Checks that a text can be shown by a display; characters that are keys of specSymbols are
    /// the display's own symbols and are not checked.
    /// </summary>
    public interface IDrawTextStrategy
    {
        bool CanDrawText(string text, IDictionary<char, int> specSymbols);
    }

    /// <summary>
    /// A display whose characters are those of a Windows code page.
    /// </summary>
    [Serializable]
    public sealed class DrawTextCodePageWindows : IDrawTextStrategy
    {
        private readonly IDrawTextStrategy _strategy;

        public DrawTextCodePageWindows(int codePage)
        {
            _strategy = Factories.DrawTextStrategyFactory.Create(codePage, null);
        }

        public bool CanDrawText(string text, IDictionary<char, int> specSymbols) => _strategy.CanDrawText(text, specSymbols);
    }
}

namespace Jalmenex.Visualization
{
    /// <summary>
    /// Shared styles and conversions of the screen elements.
    /// </summary>
    internal static class NativeMethods
    {
        internal static readonly NStrokeStyle EmptyStroke = new(0, Color.Transparent);

        internal static readonly NFillStyle HoveredFillRectangle = new NColorFillStyle(Color.FromArgb(64, Color.SteelBlue));

        internal static readonly Color HoveredTextColor = Color.SteelBlue;

        /// <summary>
        /// The strings in the display's encoding, each ended by a zero byte.
        /// </summary>
        internal static byte[] StringsToBytes(IEnumerable<string> strings, Encoding encoding)
            => strings.SelectMany(item => encoding.GetBytes(item ?? string.Empty).Concat(new byte[] { 0 })).ToArray();
    }
}
