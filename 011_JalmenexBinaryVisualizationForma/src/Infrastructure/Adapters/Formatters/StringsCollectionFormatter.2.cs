using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер для коллекции экранов
    /// </summary>
    internal class StringsCollectionFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        /// <summary>
        /// форматтер групп строк
        /// </summary>
        private readonly IObjectFormatter<IStringGroup> _stringGroupFormatter;

        /// <summary>
        /// форматтер групп строк меню
        /// </summary>
        private readonly IObjectFormatter<IMenuStringGroup> _menuStringsGroupFormatter;

        /// <summary>
        /// менеджер видимых бинарных объектов
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _manager;

        /// <summary>
        /// получатель уникальных id форматированных объектов
        /// </summary>
        private readonly IIdGenerator _generator;

        /// <summary>
        /// конструктор форматтера коллекции экранов
        /// </summary>
        /// <param name="stringGroupFormatter">форматтер групп строк</param>
        /// <param name="menuStringsGroupFormatter">форматтер групп строк меню</param>
        /// <param name="manager">менеджер видимых бинарных объектов</param>
        /// <param name="generator">получатель уникальных id строк</param>
        public StringsCollectionFormatter(IObjectFormatter<IStringGroup> stringGroupFormatter, IObjectFormatter<IMenuStringGroup> menuStringsGroupFormatter, ICommonVisualizationEntitiesManager manager, IIdGenerator generator)
        {
            _stringGroupFormatter = stringGroupFormatter ?? throw new ArgumentNullException(nameof(stringGroupFormatter));
            _menuStringsGroupFormatter = menuStringsGroupFormatter ?? throw new ArgumentNullException(nameof(menuStringsGroupFormatter));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _generator=generator??throw new ArgumentNullException(nameof(generator));
        }


        /// <summary>
        /// конвертация коллекции экранов индикатора в бинарный формат .otp
        /// </summary>
        /// <param name="screens">конвертируемая коллекция экранов</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной коллекции экранов</returns>
        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
        {

            List<FormatObject> children = new List<FormatObject>();
            // Property values of all controls on all screens are collected once. The three passes
            // below filter the same list by type.
            List<object> propertiesValues = screens.SelectMany(screen => screen.ControlElements)
                .SelectMany(control => control.Properties).Select(property => (object)property.Value).ToList();
            // The order of the passes sets the order of the children: dynamic string groups first,
            // then groups from parameters, then menu groups. Each pass draws ids in that order
            // too.
            FormatDynamicStrings();
            FormatStringsFromParameterCollections();
            FormatMenuStrings();
            // The collection object's own id is drawn last, after every group id. Its type code is
            // 5. With no matching properties, it has no children.
            return new FormatObject(children, new List<FormatAttribute>(), 5, _generator.GetNextId());

            //конвертация групп строк динамических контролов
            void FormatDynamicStrings()
            {
                foreach (IStringGroup @group in propertiesValues.OfType<IStringGroup>())
                {
                    FormatObject formatObject = _stringGroupFormatter.MakeFormattedObject(@group);
                    // The group is registered with the manager under its new instance id. A group
                    // that is reached again here is formatted and registered again.
                    _manager.AddVisualizationObjectsGroupWithId(@group, formatObject.InstanceId);
                    children.Add(formatObject);
                }
            }

            //конвертация групп строк, взятых из параметров
            void FormatStringsFromParameterCollections()
            {
                // Each parameter from every parameter group contributes its StringGroup, which is
                // formatted the same way as a dynamic group.
                var groupsFromParameterCollections = propertiesValues.OfType<IParameterGroup>()
                    .SelectMany(item => item.GetParameters()).Select(item => item.StringGroup);
                foreach (IStringGroup @group in groupsFromParameterCollections)
                {
                    FormatObject formatObject = _stringGroupFormatter.MakeFormattedObject(@group);
                    _manager.AddVisualizationObjectsGroupWithId(@group, formatObject.InstanceId);
                    children.Add(formatObject);
                }
            }

            //конвертация строк в меню
            void FormatMenuStrings()
            {
                foreach (IMenuStringGroup @group in propertiesValues.OfType<IMenuStringGroup>())
                {
                    // Menu string groups use their own formatter but are registered and added just
                    // like plain groups.
                    FormatObject formatObject = _menuStringsGroupFormatter.MakeFormattedObject(@group);
                    _manager.AddVisualizationObjectsGroupWithId(@group, formatObject.InstanceId);
                    children.Add(formatObject);
                }
            }
        }
    }
}
