/*
 * Maps control names, and property names within a control, to one-byte type ids for one display
 * target; the tables are read once in the constructor from the embedded IDsFromTargets.xml. Every
 * lookup uses only the text after the last dot, so "A.B.Button" and "Button" resolve alike. The
 * two Get methods throw ArgumentException for unknown names, while CanGetAttributeTypeId reports
 * failure through its return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalmenex.FtVisualizationFormatAdapter.Properties;
using System.Xml.Serialization;
using Jalmenex.FtVisualizationFormatAdapter.Configuration;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    class VisualizationTypesRepository : IVisualizationTypesRepository
    {
        /// <summary>
        /// For each control, maps its property names to ids; holds only controls that list
        /// properties.
        /// </summary>
        private Dictionary<string, Dictionary<string, byte>> _controlsDict;
        private Dictionary<string, byte> _controlsIdDict;

        public VisualizationTypesRepository(string targetName)
        {
            ReadIdTables(targetName);
        }
        /// <summary>
        /// Из существующей таблицы типов получить идентификатор для указанного объекта
        /// </summary>
        public byte GetObjectTypeId(string typeName)
        {
            try
            {
                var temp = typeName.Split('.');
                // A name without dots splits into itself, so Last always has a value.
                return _controlsIdDict[temp.Last()];
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentException(typeName + " not found");
            }
        }
        /// <summary>
        /// Из существующей таблицы типов получить идентификатор для указанного атрибута в заданном объекте
        /// </summary>
        public byte GetAttributeTypeId(string controlName, string propertyName)
        {
            try
            {
                var temp = controlName.Split('.');
                var elements = _controlsDict[temp.Last()];
                temp = propertyName.Split('.');
                // A missing control and a missing property both end in the same ArgumentException,
                // which names both.
                return elements[temp.Last()];

            }
            catch (KeyNotFoundException)
            {

                throw new ArgumentException(string.Format(Resources.NotFoundIDInIDsFromTargetsxml, propertyName, controlName));
            }
        }

        public bool CanGetAttributeTypeId(string objectName, string attributeName, out byte id)
        {
            var temp = objectName.Split('.');

            if (_controlsDict.TryGetValue(temp.Last(), out var elements))
            {
                temp = attributeName.Split('.');
                if (elements.TryGetValue(temp.Last(), out id))
                {
                    return true;
                }
            }

            // The out value is set to zero on failure, so only the return value tells success from
            // an id of 0.
            id = 0;
            return false;
        }

        /// <summary>
        /// Duplicate element names, or duplicate property names within one element, make
        /// ToDictionary throw ArgumentException.
        /// </summary>
        private void ReadIdTables(string targetName)
        {
            var ass = Assembly.GetExecutingAssembly();
            var serializer = new XmlSerializer(typeof(Config));
            //Desirializer
            var elements = ((Config)serializer.
                Deserialize(ass.GetManifestResourceStream("Jalmenex.FtVisualizationFormatAdapter.IDsFromTargets.xml")))
                .Target.First(t => t.Name == targetName).Element;
            //Load controls names and types ids
            _controlsIdDict = elements.ToDictionary(e => e.Name, e => e.TypeId);

            //Load attributes ids in records for each control type
            _controlsDict = elements.Where(e => e.Property != null).ToDictionary(
                e => e.Name,
                e => e.Property.ToDictionary(p => p.Name, p => p.TypeId));
        }
    }
}
