/*
 * Serializable records for a whole saved visualization. This covers its version and type, groups,
 * screens, controls, device buttons, transitions, images, themes, styles and custom editor colors.
 * Controls and device buttons point to their screen by name and keep their settings as name, value
 * and type triples. Styles hold per-control-type property lists, and the subclasses there tell
 * property kinds apart through a fixed Discriminator number. Parameter and trend collections copy
 * their input into arrays once, when they are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Persistency.Transitions;
using Color = System.Windows.Media.Color;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public class PersistenceModel
    {
        public string Version { get; set; }
        public string VisualizationType { get; set; }
        public IEnumerable<PersistenceGroup> Groups { get; set; }
        public IEnumerable<PersistenceScreen> Screens { get; set; }
        public IEnumerable<PersistenceControl> Controls { get; set; }

        public IEnumerable<PersistenceDeviceButton> DeviceButtons { get; set; }

        public IEnumerable<PersistenceTransition> Transitions { get; set; }

        /// <summary>
        /// Images with an empty Hash make ImageRepositorySerializer use its legacy load path.
        /// </summary>
        public IEnumerable<PersistenceImage> Images { get; set; }

        public IEnumerable<PersistenceTheme> Themes { get; set; }

        public IEnumerable<PersistenceStyle> Styles { get; set; }

        /// <summary>
        /// Custom colors are kept as ints, while most other colors here are longs.
        /// </summary>
        public IEnumerable<int> ColorEditorCustomColors { get; set; }

        public String Description { get; set; }
    }

    [Serializable]
    public class PersistenceGroup
    {
        public string Name { get; set; }

        public String Description { get; set; }

        public PersistenceGroupType Type { get; set; }

        public Guid StyleId { get; set; }
    }

    [Serializable]
    public class PersistenceTheme
    {
        public Color ControlSelectedBorderColor { get; set; }

        public int ControlSelectedBorderWidth { get; set; }
    }

    [Serializable]
    public class PersistenceScreen
    {
        public string Description { get; set; }
        public PersistenceScreenType Type { get; set; }
        public string GroupName { get; set; } = String.Empty;
        public string Name { get; set; } = String.Empty;

        public long? BackgroundColor { get; set; }

        public string FullName
        {
            get
            {
                // Only a null GroupName leaves the name alone. For example, GroupName "Main" and
                // Name "Start" give "Main.Start", and the default empty GroupName gives ".Start".
                return GroupName == null
                    ? Name
                    : GroupName + "." + Name;
            }
        }
    }

    [Serializable]
    public class PersistenceControl
    {
        public string ScreenName { get; set; }

        public string Type { get; set; }

        public IEnumerable<PersistanceProperty> Properties { get; set; }
    }

    [Serializable]
    public class PersistenceDeviceButton
    {
        public string ScreenName { get; set; }

        public string Title { get; set; }
        public int Id { get; set; }

        public IEnumerable<PersistanceProperty> Properties { get; set; }
    }

    [Serializable]
    public class PersistanceProperty
    {
        public string Name { get; set; }

        /// <summary>
        /// The value and its type are untyped objects. ImageRepositorySerializer looks for
        /// ImageControlData and ImageData values here and replaces the ImageData ones.
        /// </summary>
        public object Value { get; set; }

        public object PropertyType { get; set; }
    }

    [Serializable]
    internal class PersistenceParameter
    {
        public PersistenceVariable Variable { get; set; }

        public string Name { get; set; }

        public string MeasuringUnit { get; set; }

        public int? CharactersCount { get; set; }

        public int? DecimalPlaces { get; set; }

        public ParameterDisplayFormat DisplayFormat { get; set; }

        public PersistenceDynamicStringGroup StringList { get; set; }

        public PersistenceVariable Visibility { get; set; }
    }

    [Serializable]
    internal class PersistenceParameterCollection
    {
        private PersistenceParameter[] _parameters;

        public PersistenceParameterCollection(
            IEnumerable<PersistenceParameter> parameters)
        {
            // The input is copied into an array. A null sequence throws here.
            _parameters = parameters.ToArray();
        }

        public IEnumerable<PersistenceParameter> Parameters
        {
            get { return _parameters; }
        }
    }

    [Serializable]
    public class PersistenceStyle
    {
        public Guid UniqueId { get; set; }

        public Guid ModificationLabel { get; set; }

        public DateTime CreationDateTime { get; set; }

        public DateTime ModificationDateTime { get; set; }

        public long BackgroundColor { get; set; }

        public string Name { get; set; }

        public string Author { get; set; }

        public string GroupName { get; set; }

        public String Description { get; set; }

        public IEnumerable<PersistenceControlStyle> ControlStyles { get; set; }
    }

    [Serializable]
    public sealed class PersistenceStyleBooleanProperty : PersistenceStyleProperty
    {
        /// <summary>
        /// Each style property subclass returns its own number: 0 for boolean, 1 for color, 2 for
        /// long and 3 for enum. Color and long both store a long, so only this number tells them
        /// apart.
        /// </summary>
        public override int Discriminator
        {
            get { return 0; }
        }

        public bool Value { get; set; }
    }

    [Serializable]
    public sealed class PersistenceStyleColorProperty : PersistenceStyleProperty
    {
        public override int Discriminator
        {
            get { return 1; }
        }

        public long Value { get; set; }
    }

    [Serializable]
    public sealed class PersistenceStyleEnumProperty : PersistenceStyleProperty
    {
        public override int Discriminator
        {
            get { return 3; }
        }

        /// <summary>
        /// The enum is stored as its int value with the type name next to it, as in
        /// PersistenceEnum.
        /// </summary>
        public int Value { get; set; }

        public string EnumType { get; set; }
    }

    [Serializable]
    public sealed class PersistenceStyleLongProperty : PersistenceStyleProperty
    {
        public override int Discriminator
        {
            get { return 2; }
        }

        public long Value { get; set; }
    }

    [Serializable]
    public abstract class PersistenceStyleProperty
    {
        public abstract int Discriminator { get; }

        public string Name { get; set; }

        public bool IsApplied { get; set; }
    }

    [Serializable]
    public class PersistenceTrend
    {
        public PersistenceVariable Variable { get; set; }

        public long LineColor { get; set; }

        public TrendThickness LineThickness { get; set; }

        public PersistenceVariable VisibilityVariable { get; set; }
    }

    [Serializable]
    public class PersistenceTrendCollection
    {
        private PersistenceTrend[] _trends;

        public PersistenceTrendCollection(
            IEnumerable<PersistenceTrend> trends)
        {
            // The input is copied into an array. A null sequence throws here.
            _trends = trends.ToArray();
        }

        public IEnumerable<PersistenceTrend> Trends
        {
            get { return _trends; }
        }
    }
}
