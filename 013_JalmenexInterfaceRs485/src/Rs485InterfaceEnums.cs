using Jalmenex.ExternalInterfaces;
using System;

namespace Jalmenex.InterfaceRs485;

/// <summary>
/// Количество информационных бит, передаваемых по lin      
/// </summary>
public enum Rs485DataBits
{
    /// <summary>
    /// 7
    /// </summary>
    [MultilingualDescription("Bits7")] Bits_7 = 7,

    /// <summary>
    /// 8
    /// </summary>
    [MultilingualDescription("Bits8")] Bits_8 = 8
}

/// <summary>
/// Четность
/// </summary>
public enum Rs485Parity
{
    /// <summary>
    /// нет
    /// </summary>
    [MultilingualDescription("ParityNo")] No = 0,

    /// <summary>
    /// нечетность 
    /// </summary>
    [MultilingualDescription("ParityOdd")] Odd = 1,

    /// <summary>
    /// четность
    /// </summary>
    [MultilingualDescription("ParityEven")] Even = 2
}

/// <summary>
/// Скорость обмена данными
/// </summary>
public enum Rs485Speed
{
    /// <summary>
    /// 9600 бит/с
    /// </summary>
    [MultilingualDescription("Speed9600")] Sp9600 = 9600,

    /// <summary>
    /// 14400 бит/с 
    /// </summary>
    [MultilingualDescription("Speed14400")] Sp14400 = 14400,

    /// <summary>
    /// 19200 бит/с
    /// </summary>
    [MultilingualDescription("Speed19200")] Sp19200 = 19200,

    /// <summary>
    /// 38400 бит/с
    /// </summary>
    [MultilingualDescription("Speed38400")] Sp38400 = 38400,

    /// <summary>
    /// 57600 бит/с
    /// </summary>
    [MultilingualDescription("Speed57600")] Sp57600 = 57600,

    /// <summary>
    /// 115200 бит/с 
    /// </summary>
    [MultilingualDescription("Speed115200")] Sp115200 = 115200
}

/// <summary>
/// Стоп Бит
/// </summary>
[Flags]
public enum Rs485StopBitsCount
{
    /// <summary>
    /// 1
    /// </summary>
    [MultilingualDescription("Bits1")] Bits_1 = 0x00, // One

    /// <summary>
    /// 2
    /// </summary>
    [MultilingualDescription("Bits2")] Bits_2 = 0x02 // Two
}
