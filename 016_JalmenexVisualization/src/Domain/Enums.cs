namespace Jalmenex.Visualization.Enums
{
	/// <summary>
	/// Type of the variable an int/float input shows; a float takes two more signs on the display.
	/// </summary>
	public enum BindingVariableType
	{
		Integer = 0,
		Float = 1,
	}
}

namespace Jalmenex.Visualization
{
	/// <summary>
	/// What starts a transition between screens: a device button or a variable.
	/// </summary>
	public enum TypeEvents
	{
		ButtonEvents = 0,
		VariableEvents = 1,
	}
}
