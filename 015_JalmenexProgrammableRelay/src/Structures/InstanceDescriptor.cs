/*
 * Bingo layout of an instruction-typed code with a pointer-typed parameter array.
 */
using BingoSerialization;

namespace Jalmenex.ProgrammableRelay.Structures
{
	class InstanceDescriptor
	{
		[BingoField(BingoFieldType.Instruction)] public int type;
		[BingoField(BingoFieldType.Pointer)] public int[] parameters;
	}
}
