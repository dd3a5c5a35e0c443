using System.ComponentModel;

namespace Jalmenex.ProgrammableRelay.Modus
{
	/// <summary>
	/// Тип входа МОДУС80 для термосопротивлений
	/// </summary>
	public enum InputTypeRTSEnum
	{
        /// <summary>
        /// R385_100
        /// </summary>
		[Description("R385_100")]
		Slot_0 = 3,

        /// <summary>
        /// TP_L
        /// </summary>
		[Description("TP_L")]
		Slot_1 = 5,

        /// <summary>
        /// TP_K
        /// </summary>
		[Description("TP_K")]
		Slot_2 = 6,

        /// <summary>
        /// TP_B
        /// </summary>
		[Description("TP_B")]
		Slot_3 = 17,

        /// <summary>
        /// TP_S
        /// </summary>
		[Description("TP_S")]
		Slot_4 = 18,

        /// <summary>
        /// TP_R
        /// </summary>
		[Description("TP_R")]
		Slot_5 = 19,

        /// <summary>
        /// TP_N
        /// </summary>
		[Description("TP_N")]
		Slot_6 = 20,

        /// <summary>
        /// TP_J
        /// </summary>
		[Description("TP_J")]
		Slot_7 = 21,

        /// <summary>
        /// TP_WR1
        /// </summary>
		[Description("TP_WR1")]
		Slot_8 = 22,

        /// <summary>
        /// TP_WR2
        /// </summary>
		[Description("TP_WR2")]
		Slot_9 = 23,

        /// <summary>
        /// TP_WR3
        /// </summary>
		[Description("TP_WR3")]
		Slot_10 = 24,

        /// <summary>
        /// R617_100
        /// </summary>
		[Description("R617_100")]
		Slot_11 = 30,

        /// <summary>
        /// R385_1000
        /// </summary>
		[Description("R385_1000")]
		Slot_12 = 38,

        /// <summary>
        /// R617_1000
        /// </summary>
		[Description("R617_1000")]
		Slot_13 = 40,

        /// <summary>
        /// Датчик не подключен
        /// </summary>
		[Description("Датчик не подключен")]
		Slot_14 = 45,
	}
}
