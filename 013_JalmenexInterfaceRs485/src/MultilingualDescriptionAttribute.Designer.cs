namespace Jalmenex.InterfaceRs485;

[System.AttributeUsage(System.AttributeTargets.Enum | System.AttributeTargets.Field, AllowMultiple = false)]
public sealed class MultilingualDescriptionAttribute:System.ComponentModel.DescriptionAttribute
{
	public MultilingualDescriptionAttribute(string description)
		:base(rm.GetString(description))
	{
	}
	private static readonly System.Resources.ResourceManager rm=new System.Resources.ResourceManager(typeof(Properties.Resources));
}
