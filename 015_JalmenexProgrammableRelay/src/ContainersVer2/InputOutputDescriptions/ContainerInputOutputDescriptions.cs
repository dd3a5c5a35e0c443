/*
 * Loads a container's input and output descriptions from XML, then links and checks them. Each
 * description with a MapId gets the matching Map object from the same document, and any quick
 * setting id list is parsed and checked. Loading fails with InvalidOperationException when a map
 * id is missing, when a quick setting id is not an integer, or when it equals the description's
 * own ParameterId.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions
{
	[Serializable]
	public class ContainerInputOutputDescriptions
	{
		#region Поля

		private List<InputOutputDescription> _inputDescriptions;

		private List<InputOutputDescription> _outputDescriptions;

		private List<Map> _maps;

		#endregion

		#region Свойства

		public List<InputOutputDescription> InputDescriptions
		{
			get { return _inputDescriptions; }
			set { _inputDescriptions = value; }
		}

		public List<InputOutputDescription> OutputDescriptions
		{
			get { return _outputDescriptions; }
			set { _outputDescriptions = value; }
		}

		public List<Map> Maps
		{
			get { return _maps; }
			set { _maps = value; }
		}

		#endregion

		#region Методы

		/// <summary>
		/// Both the input and output lists must be present in the XML; a null list throws when the
		/// loop enumerates it.
		/// </summary>
		public static ContainerInputOutputDescriptions LoadDescriptions(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(nameof(stream));
			}

			var serializer = new XmlSerializer(typeof(ContainerInputOutputDescriptions));
			var descriptions = (ContainerInputOutputDescriptions)serializer.Deserialize(stream);

			foreach (var inputDescription in descriptions._inputDescriptions)
			{
				if (inputDescription.MapId.HasValue)
				{
					// The resolved map goes through the ParameterMap setter, so an oversized mode
					// data type is rejected during loading too.
					inputDescription.ParameterMap = GetMapById(descriptions, inputDescription.MapId.Value);
				}

				if (inputDescription.QuickSettingParameterIDs != null)
				{
					EnforceQuickSettingsInvariant(inputDescription);
				}
			}

			foreach (var outputDescription in descriptions._outputDescriptions)
			{
				if (outputDescription.MapId.HasValue)
				{
					outputDescription.ParameterMap = GetMapById(descriptions, outputDescription.MapId.Value);
				}
				if (outputDescription.QuickSettingParameterIDs != null)
				{
					EnforceQuickSettingsInvariant(outputDescription);
				}
			}

			return descriptions;
		}

		private static Map GetMapById(ContainerInputOutputDescriptions descriptions, Int32 id)
		{
			// If map ids repeat, the first matching map is used.
			var map = descriptions._maps.FirstOrDefault(item => item.Id == id);
			if (map == null)
			{
				throw new InvalidOperationException(string.Format(Properties.Resources.ParameterMapForIdNotFound, id));
			}
			return map;
		}

		private static void EnforceQuickSettingsInvariant(InputOutputDescription inputOutputDescription)
		{
			// Spaces are removed and the text is split on semicolons or commas, so "12; 15,18"
			// gives 12, 15 and 18. An empty entry, such as from a trailing separator, fails to
			// parse and throws.
			var parameterIds = inputOutputDescription.QuickSettingParameterIDs.Replace(" ", string.Empty).Split(new[] { ';', ',' });
			foreach (var parameterId in parameterIds)
			{
				if (!int.TryParse(parameterId, out int id))
				{
					throw new InvalidOperationException(string.Format(Properties.Resources.ParameterWithIdNotFoundInContainer,
						inputOutputDescription.ContainerName, parameterId));
				}

				// A quick setting id equal to the description's own parameter id is rejected.
				if (inputOutputDescription.ParameterId == id)
				{
					throw new InvalidOperationException(string.Format(Properties.Resources.QuickSettingsParameterHidesByOL,
						inputOutputDescription.Title, nameof(InputOutputDescription.QuickSettingParameterIDs)));
				}
			}
		}

		#endregion
	}
}
