/*
 * Loads the object-type and attribute-type id tables for one target from the injected read
 * service, once at construction, and answers id lookups from them. Lookups use only the text after
 * the last dot of each name, so "Ns.Button" and "Button" find the same entry. The Get methods
 * throw ArgumentException for missing names, while CanGetAttributeTypeId reports them without
 * throwing.
 */
using Jalmenex.BinaryVisualizationFormat.Configuration;
using Jalmenex.BinaryVisualizationFormat.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public class VisualizationTypesRepository : IVisualizationTypesRepository
    {
        private readonly IReadObjectIdsService _readObjectIdsService;
        Dictionary<string, Dictionary<string, byte>> _controlsDict;
        Dictionary<string, byte> _controlsIdDict;

        public VisualizationTypesRepository(string targetName, IReadObjectIdsService readObjectIdsService)
        {
            _readObjectIdsService = readObjectIdsService ?? throw new ArgumentNullException(nameof(readObjectIdsService));
            ReadIdTables(targetName);
        }

        public byte GetObjectTypeId(string typeName)
        {
            try
            {
                var controlTypeSimpleName = typeName.Split('.').Last();
                return _controlsIdDict[controlTypeSimpleName];
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentException(typeName + " not found");
            }
        }

        public byte GetAttributeTypeId(string controlName, string propertyName)
        {
            try
            {
                Dictionary<string, byte> values;
                // Both the control name and the property name are cut to their last segment; a
                // control with no property list in the table is reported as not found.
                var deviceName = controlName.Split('.').Last();

                values = _controlsDict[deviceName];

                var attributeName = propertyName.Split('.').Last();

                return values[attributeName];
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentException(string.Format(Properties.Resources.NotFoundIDInIDsFromTargetsxml, propertyName, controlName));
            }
        }

        public bool CanGetAttributeTypeId(string objectName, string attributeName, out byte id)
        {
            var deviceName = objectName.Split('.').Last();
            Dictionary<string,byte> values = null;
            if (_controlsDict.TryGetValue(deviceName, out values))
            {
                var attrName = attributeName.Split('.').Last();
                if (values.TryGetValue(attrName, out id))
                {
                    return true;
                }
            }
            // Failure always leaves id at 0.
            id = 0;
            return false;
        }

        private void ReadIdTables(string targetName)
        {
            // The table resource name is fixed; only the target name varies.
            ConfigTargetElement[] configTargetList = _readObjectIdsService.ReadIds("Jalmenex.BinaryVisualizationFormat.IDsFromTargets.xml", targetName).ToArray();

            // ToDictionary throws ArgumentException if two entries share a name. Only entries with
            // a property list enter _controlsDict, and their property names pass through
            // DeleteHiddenSymbols while lookup names do not.
            _controlsIdDict = configTargetList.ToDictionary(e => e.Name, e => e.TypeId);
            _controlsDict = configTargetList
                .Where(e => e.Property != null)
                .ToDictionary(e => e.Name, e => e.Property
                .ToDictionary(p => p.Name.DeleteHiddenSymbols(), p => p.TypeId));
        }
    }
}
