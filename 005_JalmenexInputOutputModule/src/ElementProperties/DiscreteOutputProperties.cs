/*
 * Presents a discrete output's comment over a model that is kept only when the given one is a
 * DiscreteInputModel; anything else, including null, leaves the sheet without a model. In that
 * case Comment reads null, writes to it are dropped and Serialize returns null. The sheet
 * contributes no device parameters.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Annotations;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Serialization;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Jalmenex.InputOutputModule.ElementProperties
{
	[Serializable]
	sealed class DiscreteOutputProperties : BaseElementProperties, IModelSerializable
	{
		readonly DiscreteInputModel _modelInfo;

		public DiscreteOutputProperties()
		{
		}

		public DiscreteOutputProperties([CanBeNull] IModelInfo modelInfo)
		{
			if(modelInfo is DiscreteInputModel dm)
				_modelInfo = dm;
		}

		public override string Comment
		{
			get => _modelInfo?.Comment;
			set
			{
				if(_modelInfo != null)
					_modelInfo.Comment = value;
			}
		}
		bool ShouldSerializeComment() => false;

		public override IModelInfo Model => _modelInfo;

		public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
		{
			yield break;
		}

		public string Serialize()
		{
			if(_modelInfo == null)
				return null;
			_modelInfo.Comment = Comment;
			return JsonSerializer.Serialize(InputOutputTranslator.To(_modelInfo));
		}
	}
}
