/*
 * Presents an analogue output's comment, its only setting, over an AnalogOutputModel. The
 * model-taking constructor uses the given model when it is an AnalogOutputModel and otherwise
 * creates a new one, so only the parameterless constructor leaves the sheet without a model.
 * Comment and Serialize check for that case, and the sheet produces no device parameters.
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
	sealed class AnaloqueOutputProperties : BaseElementProperties, IModelSerializable
	{
		readonly AnalogOutputModel _modelInfo;

		public AnaloqueOutputProperties()
		{
		}

		public AnaloqueOutputProperties([CanBeNull] IModelInfo modelInfo)
		{
			if(modelInfo is AnalogOutputModel am)
			{
				_modelInfo = am;
				return;
			}
			_modelInfo = new AnalogOutputModel();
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
			// Returns null instead of JSON when there is no model.
			if(Model == null)
				return null;
			_modelInfo.Comment = Comment;
			return JsonSerializer.Serialize(InputOutputTranslator.To(_modelInfo));
		}
	}
}
