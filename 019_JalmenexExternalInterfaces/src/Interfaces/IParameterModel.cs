/*
 * Named parameter with an id and a settable value, raising ValueChanged with
 * ValueChangedEventArgs.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IParameterModel
{
	string Name { get; }

	object ParameterValue { get; set; }

	int ParameterId { get; }

	event EventHandler<ValueChangedEventArgs> ValueChanged;
}
