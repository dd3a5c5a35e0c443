/*
 * Creates the variable reference that links a screen transition to a variable, marked as referring
 * to its own document and as writing.
 */
using System;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Factories
{
	public sealed class TransitionVariableReferenceFactory
	{
		internal BaseReferenceToVariableDescriptor Create(TransitionToScreen transition, string propertyName)
		{
			if (transition == null)
			{
				throw new ArgumentNullException("transition");
			}
			// Only transition is checked for null; propertyName goes through unchecked.
			return new VariableReferenceFromTransition(transition, propertyName, ReferenceToDocumentType.Own, ReferenceAction.Writing);
		}
	}
}
