/*
 * Input/output description for Ver2 containers that adds configuration, mode, map, bit mask and
 * quick setting fields to the shared InOutDescription. It can be rebuilt from an
 * InputOutputDescriptionSnapshot and turned back into one with CreateSnapshot. Assigning a
 * ParameterMap checks that no mode data type is larger than the real variable type.
 */
using System;
using System.Linq;

using Jalmenex.ProgrammableRelay.Containers;
using Jalmenex.ProgrammableRelay.Exceptions;

namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions
{
	[Serializable]
	public sealed class InputOutputDescription : InOutDescription
	{
		#region Поля

		private Int32 _configurationParamNodeKatId;

		private Int32? _modeParamId;

		/// <summary>
		/// Id of the Map that ContainerInputOutputDescriptions.LoadDescriptions resolves into
		/// ParameterMap.
		/// </summary>
		private Int32? _mapId;

		private Boolean? _usedBitMask;

		private Map _parameterMap;
		private string _quickSettingParameterIDs;

		#endregion

		#region Свойства

		public Int32 ConfigurationParamNodeKatId
		{
			get { return _configurationParamNodeKatId; }
			set { _configurationParamNodeKatId = value; }
		}

		public Int32? ModeParamId
		{
			get { return _modeParamId; }
			set { _modeParamId = value; }
		}

		public Int32? MapId
		{
			get { return _mapId; }
			set { _mapId = value; }
		}

		public Map ParameterMap
		{
			get { return _parameterMap; }
			set
			{
				if (value != null)
				{
					// Compares byte sizes on the description's Architecture; e.g. an 8-byte mode
					// type against a 4-byte real type throws.
					var hasLargeModeDataType = value.Modes.Any(item => Architecture.SizeOf(RealVariableType) < Architecture.SizeOf(item.DataType));
					if (hasLargeModeDataType)
					{
						throw new RealVariableTypeDefinitionException();
					}
				}
				// Null is accepted and clears the map.
				_parameterMap = value;
			}
		}

		public override Boolean? UsedBitMask
		{
			get { return _usedBitMask; }
			set { _usedBitMask = value; }
		}

		public string QuickSettingParameterIDs { get => _quickSettingParameterIDs; set => _quickSettingParameterIDs = value; }

		/// <summary>
		/// Создает описание
		/// </summary>
		public InputOutputDescription()
		{
		}

		public InputOutputDescription(InputOutputDescriptionSnapshot snapshot)
			: base(snapshot.InOutDescriptionSnapshot)
		{
			_configurationParamNodeKatId = snapshot.ConfigurationParamNodeKatId;
			_mapId = snapshot.MapId;
			_modeParamId = snapshot.ModeParamId;
			// Set on the field, not through the ParameterMap setter, so no size check runs here.
			_parameterMap = snapshot.ParameterMap;
			_usedBitMask = snapshot.UsedBitMask;
			_quickSettingParameterIDs = snapshot.QuickSettingsParameterIds;
		}

		public InputOutputDescriptionSnapshot CreateSnapshot()
		{
			return new InputOutputDescriptionSnapshot(base.CreateSnapshot(), _configurationParamNodeKatId, _modeParamId,
				_mapId, _parameterMap, _usedBitMask, _quickSettingParameterIDs);
		}


		#endregion
	}
}
