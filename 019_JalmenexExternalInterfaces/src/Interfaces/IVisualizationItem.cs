/*
 * Named visualization item identified by a Guid.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IVisualizationItem
{
	string Name { get; }
	Guid UniqueId { get; }

}
