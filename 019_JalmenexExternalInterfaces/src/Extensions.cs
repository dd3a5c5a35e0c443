/*
 * Sets how many text lines a PropertyGrid's description area shows. It reaches the grid's internal
 * help control by reflection, marks it as user-sized through a private field and then sets its
 * Lines value.
 */
namespace Jalmenex.ExternalInterfaces
{
	using System;
	using System.Reflection;
	using System.Windows.Forms;
	public sealed class Extensions
	{
		public static void ResizeDescriptionArea(PropertyGrid grid, int lines)
		{
			// Any exception, such as a missing field or property, is swallowed, so the call simply
			// returns.
			try
			{
				PropertyInfo pi = grid.GetType().GetProperty("Controls");

				Control.ControlCollection cc = (Control.ControlCollection)pi.GetValue(grid, null);

				foreach (Control ctrl in cc)
				{
					Type type1 = ctrl.GetType();
					// The type name is matched ignoring case; only the first matching control is
					// changed, and the help area is then made visible.
					if (String.Equals("DocComment", type1.Name, StringComparison.InvariantCultureIgnoreCase))
					{
						FieldInfo fi = type1.BaseType.GetField
							("userSized", BindingFlags.Instance | BindingFlags.NonPublic);
						fi.SetValue(ctrl, true);

						pi = type1.GetProperty("Lines");
						pi.SetValue(ctrl, lines, null);

						grid.HelpVisible = true;
						break;
					}
				}
			}
			catch (Exception)
			{ }
		}

		private Extensions()
		{
		}
	}
}
