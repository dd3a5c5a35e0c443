using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    [Serializable]
    public abstract class BaseDisplayDescriptor
    {
        private int _width;
        private int _height;

        /// <summary>
        /// NonSerialized only affects binary serialization, and XmlIgnore keeps the code page out
        /// of XML, so it is zero after loading until it is set.
        /// </summary>
        [NonSerialized]
        private int _codePage = 0;

        /// <summary>
        /// The dictionary is built lazily from the list, and the list is what gets serialized.
        /// </summary>
        private Dictionary<char, int> _specialSymbols;
        private List<Jalmenex.General.Tuple<char, int>> _specSymbolsAsList;

        /// <summary>
        /// Type of display.
        /// </summary>
        public abstract int TypeDisplay { get; }

        /// <summary>
        /// <see cref="IVisualizationModule{TParamWindow}"/> name.
        /// </summary>
        public string VisualizationModuleLibrary { get; set; }

        /// <summary>
        /// Class name implementing <see cref="IVisualizationModule{TParamWindow}"/>.
        /// </summary>
        public string VisualizationModuleClass { get; set; }

        /// <summary>
        /// Display height.
        /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Display width.
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Text codepage.
        /// </summary>
        [XmlIgnore]
        public int CodePage
        {
            get { return _codePage; }
            set { _codePage = value; }
        }

        /// <summary>
        /// Index of characters in device firmware (zero based).
        /// </summary>
        [XmlIgnore]
        public Dictionary<char, int> SpecialSymbols
        {
            get
            {
                // The cache is built once; setting SpecSymbolsAsList later does not rebuild it.
                if (_specialSymbols == null)
                {
                    _specialSymbols = new Dictionary<char, int>();
                    // A null list leaves the dictionary empty, and a duplicate character in the
                    // list makes Add throw.
                    foreach (var kvp in _specSymbolsAsList ?? new List<Jalmenex.General.Tuple<char, int>>())
                    {
                        _specialSymbols.Add(kvp.Item1, kvp.Item2);
                    }
                }

                return _specialSymbols;
            }
        }

        /// <summary>
        /// Index of characters in device firmware (zero based).
        /// </summary>
        public List<Jalmenex.General.Tuple<char, int>> SpecSymbolsAsList
        {
            get
            {
                return _specSymbolsAsList;
            }

            set
            {
                // Setting the list does not clear a dictionary already built.
                _specSymbolsAsList = value;
            }
        }
    }

    [Serializable]
    public sealed class SymbolsDisplay : BaseDisplayDescriptor
    {
        /// <inheritdoc/>
        public override int TypeDisplay => 2;
    }

    /// <summary>
    /// Описывает графический экран и отображение слотов.
    /// </summary>
    [Serializable]
    public sealed class GraphicsDisplay : BaseDisplayDescriptor
    {
        /// <summary>
        /// Path to additional configuration file if configuration files consists of several files.
        /// </summary>
        public string AdditionalConfigurationFile { get; set; }

        /// <summary>
        /// Visual display element type.
        /// </summary>
        public GraphicsType GraphicsDisplayType { get; set; } = GraphicsType.Screen;

        /// <inheritdoc/>
        public override int TypeDisplay => 4;

        /// <summary>
        /// Enumeration for visual element type.
        /// </summary>
        public enum GraphicsType
        {
            /// <summary>
            /// Visual display element specifies display screen.
            /// </summary>
            [XmlEnum(Name = "Screen")]
            Screen = 0,

            /// <summary>
            /// Visual display element specifies slot display representation.
            /// </summary>
            [XmlEnum(Name = "Slots")]
            Slots = 1
        }
    }
}
