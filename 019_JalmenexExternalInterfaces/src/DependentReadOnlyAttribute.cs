/*
 * Property-level form of the dependent condition, which can be repeated on one property.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public sealed class DependentReadOnlyAttribute : DependentAttribute
	{
		public DependentReadOnlyAttribute()
		{
		}
	}
}
