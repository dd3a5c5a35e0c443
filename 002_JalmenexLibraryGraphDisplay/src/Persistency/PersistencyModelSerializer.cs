/*
 * Converts the editor's tree of groups, screens, controls, device buttons, transitions, images and
 * themes to a JSON PersistenceModel and rebuilds editor objects from such JSON. The three
 * Serialize overloads write models of different scope: a whole project, a set of screens, or bare
 * controls. On the way back in, each Deserialize method first checks that the data's visualization
 * type matches this project. It then creates screens and registers their names in a
 * ScreenNamesMapper, restores images, and finally attaches controls, device button properties and
 * transitions by looking up screen full names. Both directions share one JsonSerializerSettings
 * instance whose binder limits which types may be read back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using CommunityToolkit.Mvvm.Messaging;

using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Exceptions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;
using Jalmenex.LibraryGraphDisplay.Persistency.Transitions;
using Jalmenex.LibraryGraphDisplay.Persistency.Translators;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Serialization;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Keeps no state of its own between calls besides the injected collaborators. Each Serialize
    /// call builds a fresh PersistenceModel, and each Deserialize call builds a fresh
    /// ScreenNamesMapper.
    /// </summary>
    internal class PersistencyModelSerializer : IPersistencyModelSerializer
    {
        /// <summary>
        /// Created here rather than injected, and used in both directions together with
        /// _propertySerializer, so transitions are encoded the same way as other property values.
        /// </summary>
        private readonly PersistencyTransitionsSerializer _transitionsSerializer = new PersistencyTransitionsSerializer();
        /// <summary>
        /// Written as text into every model. When controls are pasted, it is compared by major and
        /// minor number with the version stored in the data.
        /// </summary>
        private readonly System.Version _serializerVersion;
        /// <summary>
        /// Its ResourceVisualObjects value is written as VisualizationType, and every deserialize
        /// method compares it to reject data from a different kind of project.
        /// </summary>
        private readonly IDisplayDescriptor _descriptor;
        private readonly IDisplayFacade _displayFacade;
        private readonly IEnumerable<VisualElementFactory> _templates;
        private readonly IPropertySerializer _propertySerializer;
        private readonly IMessenger _messenger;
        private readonly ITransitionsRepository _transitionsRepository;
        private readonly IThemeSerializer _themeSerializer;
        private readonly DeviceEditorConfiguration _configuration;
        private readonly IHost _host;
        private readonly IVariableSelector _variableSelector;
        private readonly IHostVariableManager _hostVariableManager;
        private readonly IImageRepositorySerializer _imageRepositorySerializer;
        private readonly IControlPersistenceTranslator _controlPersistenceTranslator;

        /// <summary>
        /// Every collaborator except serializerVersion is required and throws ArgumentNullException
        /// when missing.
        /// </summary>
        public PersistencyModelSerializer(IEnumerable<VisualElementFactory> templates,
                                          IDisplayDescriptor descriptor,
                                          IPropertySerializer propertySerializer,
                                          IHost host,
                                          ITransitionsRepository transitionsRepository,
                                          IThemeSerializer themeSerializer,
                                          DeviceEditorConfiguration configuration,
                                          IMessenger messenger,
                                          IVariableSelector variableSelector,
                                          IHostVariableManager hostVariableManager,
                                          Version serializerVersion,
                                          IImageRepositorySerializer imageRepositorySerializer,
                                          IDisplayFacade displayFacade,
                                          IControlPersistenceTranslator controlPersistenceTranslator)
        {
            _serializerVersion = serializerVersion;
            _imageRepositorySerializer = imageRepositorySerializer ?? throw new ArgumentNullException(nameof(imageRepositorySerializer));
            _templates = templates ?? throw new ArgumentNullException("templates");
            _descriptor = descriptor ?? throw new ArgumentNullException("descriptor");
            _displayFacade = displayFacade ?? throw new ArgumentNullException("displayFacade");
            _propertySerializer = propertySerializer ?? throw new ArgumentNullException("propertySerializer");
            _host = host ?? throw new ArgumentNullException("host");
            _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException("transitionsRepository");
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException("themeSerializer");
            _configuration = configuration ?? throw new ArgumentNullException("configuration");
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
            _controlPersistenceTranslator = controlPersistenceTranslator ?? throw new ArgumentNullException(nameof(controlPersistenceTranslator));
        }

        public string Serialize(IEnumerable<UserGroupNode> groupsEnumerable, IVisualizationRoot visualizationRoot, RootNode rootNode)
        {
            // The groups are materialised once because they are walked twice below, once for
            // screens and once for group records.
            var userGroups = groupsEnumerable.ToList();
            // Every child of a user group must be a UserScreenNode; any other child makes Cast
            // throw InvalidCastException.
            var screens = userGroups.SelectMany(g => g.Children).Cast<UserScreenNode>().ToList();
            var persistenceScreens = screens.Select(s => ToPersistenceScreen(s.ScreenModel, s.Parent?.Title, s.Description, PersistenceScreenType.User)).ToList();
            // Only the first LoadingImageScreenNode found across all system groups is written,
            // tagged System so DeserializeGroups can tell it apart from user screens.
            var loadingScreen = rootNode.Children.OfType<SystemGroupNode>().SelectMany(group => group.Children.OfType<LoadingImageScreenNode>()).FirstOrDefault();
            if (loadingScreen != null)
            {
                persistenceScreens.Add(ToPersistenceScreen(loadingScreen.ScreenModel, loadingScreen.Parent?.Title, loadingScreen.Description, PersistenceScreenType.System));
            }

            var persistenceGroups = userGroups.Select(g => new PersistenceGroup
            {
                Name = g.Title,
                Description = g.Description,
                Type = PersistenceGroupType.User
            }).ToList();

            // Only the first system group is written. Its name and description travel with the
            // data, but on load only the description is restored.
            var systemGroup = rootNode.Children.OfType<SystemGroupNode>().FirstOrDefault();
            if (systemGroup != null)
            {
                persistenceGroups.Add(new PersistenceGroup
                {
                    Name = systemGroup.Title,
                    Description = systemGroup.Description,
                    Type = PersistenceGroupType.System
                });
            }

            // Controls are taken from both system and user screens, while device buttons and
            // transitions come only from user screens.
            var model = new PersistenceModel
            {
                Version = _serializerVersion.ToString(),
                VisualizationType = _descriptor.ResourceVisualObjects,
                Groups = persistenceGroups.ToArray(),
                Screens = persistenceScreens.ToArray(),
                Controls = SelectPersistenceControls(visualizationRoot.SystemScreens.Concat(visualizationRoot.UserScreens)).ToArray(),
                DeviceButtons = SelectPersistanceDeviceButtons(screens).ToArray(),
                Transitions = _transitionsSerializer.Serialize(screens.Select(s => s.ScreenModel), _propertySerializer).ToArray(),
                ColorEditorCustomColors = visualizationRoot.ColorEditorCustomColors,
                Description = rootNode.Description,
                Images = _imageRepositorySerializer.Serialize(visualizationRoot),
                Themes = _themeSerializer.SerializeCurrentThemes()
            };
            return SerializeModel(model);
        }

        /// <summary>
        /// Copies only the given screens. It writes no groups, themes, custom colours or
        /// description, and gathers images per screen rather than from the whole visualization
        /// root.
        /// </summary>
        public string Serialize(IEnumerable<UserScreenNode> screensEnumerable)
        {
            var screens = screensEnumerable.ToList();

            var model = new PersistenceModel
            {
                Version = _serializerVersion.ToString(),
                VisualizationType = _descriptor.ResourceVisualObjects,
                Screens = screens.Select(s => ToPersistenceScreen(s.ScreenModel, s.Parent?.Title, s.Description, PersistenceScreenType.User)).ToArray(),
                Controls = SelectPersistenceControls(screens.Select(screen => screen.ScreenModel)).ToArray(),
                DeviceButtons = SelectPersistanceDeviceButtons(screens).ToArray(),
                Transitions = _transitionsSerializer.Serialize(screens.Select(s => s.ScreenModel), _propertySerializer).ToArray(),
                Images = _imageRepositorySerializer.SerializeByScreens(screens).ToArray()
            };
            return SerializeModel(model);
        }

        /// <summary>
        /// Controls are translated without a screen name, so this output carries only the controls
        /// themselves.
        /// </summary>
        public string Serialize(IEnumerable<ControlModel> controls)
        {
            var model = new PersistenceModel
            {
                Version = _serializerVersion.ToString(),
                VisualizationType = _descriptor.ResourceVisualObjects,
                Controls = controls.Select(c => _controlPersistenceTranslator.ToPersistenceControl(c)).ToArray()
            };
            return SerializeModel(model);
        }

        /// <summary>
        /// Event publishing on the host is frozen while the controls are rebuilt. The finally block
        /// unfreezes it again even when a check below throws.
        /// </summary>
        public DeserializeControlsResult DeserializeControls(string data, IVisualizationRoot visualizationRoot)
        {
            try
            {
                _host.FreezeEventPublishing();
                var model = Deserialize<PersistenceModel>(data);
                // A different visualization type raises ArgumentException here, whereas the screen
                // and group paths throw ScreenTypeMismatchException.
                if (model.VisualizationType != _descriptor.ResourceVisualObjects)
                {
                    throw new ArgumentException(Properties.Resources.ErrorPasteControlFromAnotherProjectType);
                }
                // Data written by a newer serializer is refused. For example, a serializer at 2.1
                // reading data marked 2.3 throws, with the message showing this serializer's major
                // and minor numbers.
                if (_serializerVersion.IsLessByMajorMinor(model.Version))
                {
                    throw new InvalidSerializationVersionException(String.Format(Properties.Resources.PasteFromHigherVersionError, _serializerVersion.Major, _serializerVersion.Minor));
                }

                // Images are restored before the controls are translated.
                _imageRepositorySerializer.Deserialize(model);

                return new DeserializeControlsResult(
                    model.Controls.Select(c => _controlPersistenceTranslator.ToControlModel(c, new ScreenNamesMapper(visualizationRoot.UserScreens), visualizationRoot)).ToList()
                    );
            }
            finally
            {
                _host.UnfreezeEventPublishing();
            }
        }

        /// <summary>
        /// Unlike the other two deserialize paths, this one neither freezes event publishing nor
        /// checks the version. The created screens are given no parent group.
        /// </summary>
        public DeserializeScreensResult DeserializeScreens(string data, IVisualizationRoot visualizationRoot)
        {
            var model = Deserialize<PersistenceModel>(data);
            if (model.VisualizationType != _descriptor.ResourceVisualObjects)
            {
                throw new ScreenTypeMismatchException(Properties.Resources.ErrorPasteScreenFromAnotherProjectType);
            }
            var fullNameToScreen = new ScreenNamesMapper(visualizationRoot.UserScreens);

            // Only user screens are created, and CreateScreen registers each new name in the
            // mapper. That has to happen before InitializeScreens looks up controls, buttons and
            // transitions by screen name.
            var createdScreens = model.Screens.Where(s => s.Type == PersistenceScreenType.User).Select(s => CreateScreen(s, fullNameToScreen, visualizationRoot)).ToList();
            _imageRepositorySerializer.Deserialize(model);
            InitializeScreens(model, fullNameToScreen, visualizationRoot);

            return new DeserializeScreensResult(createdScreens);
        }

        public IEnumerable<UserGroupNode> DeserializeGroups(string data, IVisualizationRoot visualizationRoot, RootNode rootNode)
        {
            try
            {
                _host.FreezeEventPublishing();

                var model = Deserialize<PersistenceModel>(data);
                if (model.VisualizationType != _descriptor.ResourceVisualObjects)
                {
                    throw new ScreenTypeMismatchException(Properties.Resources.ErrorPasteScreenFromAnotherProjectType);
                }

                // Data without a Groups array, such as a screen or control copy, is treated as
                // having no groups.
                var groups = model.Groups?.ToList() ?? new List<PersistenceGroup>();

                var userGroups = groups.Where(g => g.Type == PersistenceGroupType.User)
                    .Select(g => new UserGroupNode(g.Name, _messenger) { Description = g.Description ?? string.Empty }).ToList();

                var systemGroup = rootNode.Children.OfType<SystemGroupNode>().FirstOrDefault();
                if (systemGroup != null)
                {
                    // The stored system group description replaces the current one, and becomes
                    // empty when the data has no system group record.
                    systemGroup.Description = groups.FirstOrDefault(g => g.Type == PersistenceGroupType.System)?.Description ?? string.Empty;
                }

                var loadingScreen = rootNode.Children.OfType<SystemGroupNode>()
                    .SelectMany(group => group.Children.OfType<LoadingImageScreenNode>()).FirstOrDefault();
                if (loadingScreen != null)
                {
                    // Restores the loading screen's description from the first System-typed screen
                    // record, or clears it when there is none.
                    loadingScreen.Description = (model.Screens ?? Enumerable.Empty<PersistenceScreen>()).FirstOrDefault(s => s.Type == PersistenceScreenType.System)?.Description ?? string.Empty;
                }

                // The mapper is seeded with the screens that already exist. CreateScreen then adds
                // each new one, so later lookups can resolve both kinds.
                var screens = visualizationRoot.UserScreens.Concat(visualizationRoot.SystemScreens);
                var fullNameToScreen = new ScreenNamesMapper(screens);
                // Overwritten unconditionally, so data without custom colours sets this to
                // whatever the model holds, possibly null.
                visualizationRoot.ColorEditorCustomColors = model.ColorEditorCustomColors;
                rootNode.Description = model.Description ?? String.Empty;
                // Themes are replaced only when the data carries at least one, which leaves the
                // current themes untouched for data without themes.
                if (model.Themes != null && model.Themes.Any())
                {
                    _themeSerializer.InitializeCurrentThemes(model.Themes);
                }
                // Each screen goes into the first new group whose title equals its GroupName. If
                // no group matches, the screen is created and registered but not attached to any
                // group.
                model.Screens?.Where(s => s.Type == PersistenceScreenType.User).ToList()
                    .ForEach(s => CreateScreen(s, fullNameToScreen, visualizationRoot, userGroups.FirstOrDefault(g => g.Title == s.GroupName)));

                _imageRepositorySerializer.Deserialize(model);

                InitializeScreens(model, fullNameToScreen, visualizationRoot);

                return userGroups;
            }
            finally
            {
                _host.UnfreezeEventPublishing();
            }
        }

        /// <summary>
        /// Controls come first, then the optional device buttons, then transitions. All three
        /// resolve screens through the same mapper that CreateScreen filled.
        /// </summary>
        private void InitializeScreens(PersistenceModel model, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
        {
            InitializeScreensControls(CreateControlsForScreens(model.Controls, fullNameToScreen, visualizationRoot), fullNameToScreen);
            if (model.DeviceButtons != null)
            {
                InitializeScreensButtons(CreateButtonsForScreens(model.DeviceButtons, fullNameToScreen, visualizationRoot), fullNameToScreen);
            }

            InitializeTransitions(model, fullNameToScreen);
        }

        private void InitializeTransitions(PersistenceModel model, ScreenNamesMapper fullNameToScreen)
        {
            // Every deserialized transition is cast to TransitionByVariable. Those whose variable
            // is EmptyVariable.Instance are dropped, so only transitions bound to a real variable
            // reach the repository.
            _transitionsSerializer.Deserialize(model.Transitions ?? Enumerable.Empty<PersistenceTransition>(), _propertySerializer, fullNameToScreen)
                .Cast<TransitionByVariable>()
                .Where(t => t.Variable != EmptyVariable.Instance)
                .ToList()
                .ForEach(_transitionsRepository.Add);
        }

        /// <summary>
        /// Replaces each screen's whole ControlElements collection with the controls grouped under
        /// its full name. Screens with no key in the dictionary are left unchanged.
        /// </summary>
        private static void InitializeScreensControls(IDictionary<string, IEnumerable<ControlModel>> controls, ScreenNamesMapper fullNameToScreen)
        {
            foreach (var screenName in controls.Keys)
            {
                var screen = fullNameToScreen.GetScreenByFullName(screenName);
                screen.ControlElements = controls[screenName];
            }
        }

        private static void InitializeScreensButtons(IDictionary<string, IEnumerable<IDeviceButton>> buttons, ScreenNamesMapper fullNameToScreen)
        {
            // Buttons already on the screen keep their identity and only take over Properties from
            // the saved button with the same IdOnDevice. Saved buttons with no match on the screen
            // are ignored.
            void InitializeButtons(IEnumerable<IDeviceButton> currentButtons, List<IDeviceButton> savedButtons)
            {
                foreach (var button in currentButtons)
                {
                    var saved = savedButtons.FirstOrDefault(e => e.IdOnDevice == button.IdOnDevice);
                    if (saved != null)
                    {
                        button.Properties = saved.Properties;
                    }
                }
            }

            foreach (var screenName in buttons.Keys)
            {
                // Resolved as a user screen, matching SelectPersistanceDeviceButtons, which writes
                // buttons only for user screens.
                var s = fullNameToScreen.GetUserScreenByFullName(screenName);
                InitializeButtons(s.DeviceButtons, buttons[screenName].ToList());
            }
        }

        /// <summary>
        /// GroupBy keeps the order in which screen names first appear. The inner Select is lazy, so
        /// ToControlModel runs only when a screen's sequence is enumerated, and again on every
        /// further enumeration.
        /// </summary>
        private IDictionary<string, IEnumerable<ControlModel>> CreateControlsForScreens(IEnumerable<PersistenceControl> controls, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
        => controls.GroupBy(c => c.ScreenName, c => c)
            .ToDictionary(c => c.Key, c => c.Select(control => _controlPersistenceTranslator.ToControlModel(control, fullNameToScreen, visualizationRoot)));

        /// <summary>
        /// Also lazy. InitializeButtons calls ToList on each sequence, so every saved button is
        /// built once per screen.
        /// </summary>
        private IDictionary<string, IEnumerable<IDeviceButton>> CreateButtonsForScreens(IEnumerable<PersistenceDeviceButton> buttons, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
            => buttons.GroupBy(b => b.ScreenName, b => b)
            .ToDictionary(b => b.Key, b => b.Select(c => CreateDeviceButton(c, fullNameToScreen, visualizationRoot)));

        /// <summary>
        /// Reading goes through the shared settings, so each $type name in the data passes through
        /// PersistencyTypesBinder.
        /// </summary>
        private T Deserialize<T>(string data) => JsonConvert.DeserializeObject<T>(data, _serializationSettings);

        private string SerializeModel<T>(T model) => JsonConvert.SerializeObject(model, _serializationSettings);

        /// <summary>
        /// Each control element must be a ControlModel; the cast throws for any other element type.
        /// </summary>
        private IEnumerable<PersistenceControl> SelectPersistenceControls(IEnumerable<IGraphicScreen> screens)
            => screens.SelectMany(screen => screen.ControlElements.Select(control => _controlPersistenceTranslator.ToPersistenceControl((ControlModel)control, screen.FullName)));

        /// <summary>
        /// The screen name is built as parent title, a dot, then screen title. For example, group
        /// "Main" and screen "Start" give "Main.Start", and a screen without a parent gives
        /// ".Start". Screens with null DeviceButtons and buttons marked IsNotSet are skipped.
        /// </summary>
        private IEnumerable<PersistenceDeviceButton> SelectPersistanceDeviceButtons(
            IEnumerable<UserScreenNode> screens)
            => screens.Select(s => (title: s.Parent?.Title + "." + s.Title,
                                    buttons: s.ScreenModel.DeviceButtons))
                .Where(s => s.buttons != null)
                .SelectMany(s => s.buttons.Where(b => !b.IsNotSet).Select(b => ToPersistenceButton(b, s.title)));

        private UserScreenNode CreateScreen(PersistenceScreen persistenceScreen, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot, UserGroupNode parent = null)
        {
            // The editor model is created from the stored name, and the node takes its title from
            // that model.
            var screen = _displayFacade.CreateUserScreenEditorModel(persistenceScreen.Name, visualizationRoot);
            var editor = new Editor(screen, _host, this, _hostVariableManager, visualizationRoot, _displayFacade);
            var screenNode = new UserScreenNode(screen.Title, screen, _messenger, editor, visualizationRoot, _variableSelector, _transitionsRepository, _hostVariableManager);
            screenNode.Description = persistenceScreen.Description ?? string.Empty;
            parent?.AddChild(screenNode);
            // Leading dots are trimmed, so for example ".Start" is registered as "Start".
            var screenFullName = persistenceScreen.FullName.TrimStart('.');
            fullNameToScreen.AddScreenFromDeserialization(screenFullName, screen);
            return screenNode;
        }

        private IDeviceButton CreateDeviceButton(PersistenceDeviceButton persistance, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
        {
            // The image path comes from the configuration only when it is a
            // GraphicScreenEditorConfiguration that lists a button with the same Id. Otherwise it
            // falls back to an empty string.
            var s = (_configuration as GraphicScreenEditorConfiguration)?.DeviceButtons.FirstOrDefault(b => b.Id == persistance.Id)?.ImagePath;
            var button = new DeviceButtonModel(persistance.Id, persistance.Title, s ?? "");
            ApplyPersistencePropertyValues(button, persistance.Properties, fullNameToScreen, visualizationRoot);
            return button;
        }

        private void ApplyPersistencePropertyValues(ControlModel control, IEnumerable<PersistanceProperty> properties, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot)
        {
            // Values that the property serializer cannot decode are set as stored, and the rest
            // are decoded first. Names that the control does not have are skipped through the
            // null-conditional call.
            foreach (var persistance in properties)
            {
                if (!_propertySerializer.CanDeserialize(persistance.Value))
                    control.TryGetProperty(persistance.Name)?.SetValue(persistance.Value, false, true);
                else
                    control.TryGetProperty(persistance.Name)?.SetValue(_propertySerializer.Deserialize(persistance.Value, fullNameToScreen, visualizationRoot), false, true);
            }
        }

        /// <summary>
        /// A null group name is written as an empty string, while the description is written as
        /// given.
        /// </summary>
        private PersistenceScreen ToPersistenceScreen(IGraphicScreen screen, string groupName, string description, PersistenceScreenType type) => new PersistenceScreen
        {
            GroupName = groupName ?? "",
            Name = screen.Title,
            Description = description,
            Type = type
        };

        /// <summary>
        /// Values the property serializer cannot handle are written as they are. This is the
        /// counterpart of ApplyPersistencePropertyValues.
        /// </summary>
        private object ConvertValueToSerializable(object? value) => !_propertySerializer.CanSerialize(value) ? value : _propertySerializer.Serialize(value);

        /// <summary>
        /// IdOnDevice is stored as Id, and on load it is matched back against IdOnDevice in
        /// InitializeScreensButtons.
        /// </summary>
        private PersistenceDeviceButton ToPersistenceButton(IDeviceButton model, string screenName = "") => new PersistenceDeviceButton
        {
            ScreenName = screenName,
            Title = model.Title,
            Id = model.IdOnDevice,
            Properties = model.Properties.Select(p => new PersistanceProperty
            {
                Name = p.Name,
                Value = ConvertValueToSerializable(p.Value)
            }).ToArray()
        };

        /// <summary>
        /// TypeNameHandling.All writes a $type name for every object, and the binder decides which
        /// of those names may be turned back into types when reading.
        /// </summary>
        private static readonly JsonSerializerSettings _serializationSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, SerializationBinder = new PersistencyTypesBinder() };

        /// <summary>
        /// Checks each type read from $type against an allow-list. Writing is passed straight to
        /// the default binder.
        /// </summary>
        private sealed class PersistencyTypesBinder : ISerializationBinder
        {
            private readonly DefaultSerializationBinder _inner = new DefaultSerializationBinder();

            public Type BindToType(string? assemblyName, string typeName)
            {
                // Name resolution is left to the default binder. Only the resolved type is
                // checked, and a type that is not allowed aborts the whole read with
                // JsonSerializationException.
                var type = _inner.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException($"Type '{typeName}' is not permitted in persistency data.");
                return type;
            }

            public void BindToName(Type serializedType, out string? assemblyName, out string? typeName)
                => _inner.BindToName(serializedType, out assemblyName, out typeName);

            /// <summary>
            /// Arrays are judged by their element type, and generics by every type argument first.
            /// Value types, string and object are then allowed outright, and other types only when
            /// their namespace is one of the two collection namespaces or their assembly name
            /// starts with the prefix shown. For example, List&lt;string&gt; passes, int[] passes,
            /// and a Dictionary with a value type from another assembly fails.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType()!);
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed)) return false;
                if (type.IsValueType || type == typeof(string) || type == typeof(object)) return true;
                var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
                return definition.Namespace == "System.Collections.Generic"
                    || definition.Namespace == "System.Collections.ObjectModel"
                    || (definition.Assembly.GetName().Name?.StartsWith("Jalmenex", StringComparison.Ordinal) ?? false);
            }
        }
    }
}
