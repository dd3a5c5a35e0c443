using System.ComponentModel;

namespace Jalmenex.ProgrammableRelay.Modus
{
	/// <summary>
	/// Тип входа МОДУС80
	/// </summary>
	public enum InputTypeEnum
	{
        /// <summary>
        /// 0..5В
        /// </summary>
		[Description("0..5В")]
		Range1 = 0,

        /// <summary>
        /// 1..5В
        /// </summary>
		[Description("1..5В")]
		Range2 = 1,

        /// <summary>
        /// 0..10В
        /// </summary>
		[Description("0..10В")]
		Range3 = 2,

        /// <summary>
        /// -10..10В
        /// </summary>
		[Description("-10..10В")]
		Range4 = 3,

        /// <summary>
        /// 0..5мА
        /// </summary>
		[Description("0..5мА")]
		Range5 = 4,

        /// <summary>
        /// 0..20мА
        /// </summary>
		[Description("0..20мА")]
		Range6 = 5,

        /// <summary>
        /// 4..20мА
        /// </summary>
		[Description("4..20мА")]
		Range7 = 6,
	}
}
